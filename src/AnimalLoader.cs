/*
 * Spawns the animals for the current level at distinct random waypoints and starts the intro
 * camera on one of them. Start collects every object tagged WayPoints, moves this loader onto one
 * of them and schedules LoadAnimals a second later. LoadAnimals parses the per-level count strings
 * that the XML loader stored in GameEnums and instantiates each species' prefab at the loader's
 * current position. After each spawn it calls ChangePosition, so the next animal lands on another
 * waypoint. SetupIntroCamera runs for each new animal and turns on the child camera of the first
 * animal whose species has a kill target, at most once per loader.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalLoader : MonoBehaviour
{

    private Transform posToInstAnimal;
    private GameObject animalToLoad;
    private XMLLoader xmlLoader;
    private bool IsIntroEnabled;

    private GameObject[] instantiationPoints;
    private int currentLev;
    int animalsToLoad = 2;
    int animalIndex = 1;
    int randomPosIndex;

    /// <summary>
    /// Indexes of waypoints already taken by an animal, or by the loader in Start, so
    /// ChangePosition never picks the same one twice.
    /// </summary>
    List<int> wayPointsUsedList = new List<int>();
    char delimiterChar = '-';
    /// <summary>
    /// Per-species counts for this level, indexed as in the table inside LoadAnimals; with 11
    /// slots, a level string with more than 11 parts throws IndexOutOfRangeException.
    /// </summary>
    int[] animalsToLoadArray = new int[11];
    /// <summary>
    /// Kill targets per species with the same indexing; SetupIntroCamera only checks whether an
    /// entry is above zero.
    /// </summary>
    int[] targetsToLoadArray = new int[11];

    void Start()
    {
        xmlLoader = GetComponentInParent<XMLLoader>();
        currentLev = GameEnums.CurrentLevelNo;
        instantiationPoints = GameObject.FindGameObjectsWithTag("WayPoints");
        // LoadAnimals runs after Start has returned, so the intro flag and the first waypoint
        // below are already set when it spawns.
        Invoke("LoadAnimals", 1f);
        IsIntroEnabled = false;
        // Puts the loader on its first random waypoint; the first animal spawns here, and each
        // later one spawns where the previous spawn moved the loader.
        ChangePosition(transform.position);
    }

    void ChangePosition(Vector3 lastPos)
    {
        // Rerolls until it draws an index not in wayPointsUsedList: with 5 waypoints and 0 and 3
        // used, only 1, 2 or 4 end the loop. The int overload of Random.Range excludes its upper
        // bound, so every drawn index is valid.
        do
        {
            randomPosIndex = Random.Range(0, instantiationPoints.Length);
        } while (wayPointsUsedList.Contains(randomPosIndex));

        transform.position = instantiationPoints[randomPosIndex].transform.position;
        wayPointsUsedList.Add(randomPosIndex);
    }
    public void LoadAnimals()
    {
        // Levels are numbered from 1, so level 3 reads slot 2; both strings are dash-separated
        // numbers in the species order of the table below.
        string tempA = GameEnums.loadingAnimalsList[GameEnums.CurrentLevelNo - 1];
        string tempT = GameEnums.TargetListString[GameEnums.CurrentLevelNo - 1];
        string[] animalCounts = tempA.Split(delimiterChar);
        string[] targetCounts = tempT.Split(delimiterChar);

        // For "2-0-1-0-0-0-0-0-0-0-0" this loop yields two elephants and one fox. An empty part,
        // as in a slot that was never filled, makes int.Parse throw a FormatException, and then
        // nothing is spawned.
        for (int i = 0; i < animalCounts.Length; i++)
        {
            animalsToLoadArray[i] = int.Parse(animalCounts[i]);
        }
        for (int i = 0; i < animalCounts.Length; i++)
        {
            targetsToLoadArray[i] = int.Parse(targetCounts[i]);
        }
        /*
         * 0  - Elephant
         * 1  - Bear
         * 2  - Fox
         * 3  - Goat
         * 4  - Lion
         * 5  - Dino
         * 6  - Sheep
         * 7  - Stag
         * 8  - Wolf
         * 9  - Zebra
         * 10 - Eagle
        */
        for (int i = 0; i < animalsToLoadArray.Length; i++)
        {
            // Each case loads its prefab from Resources under Animals/, renames the clone and
            // repeats once per count; a count of zero skips the species.
            switch (i)
            {
                case 0:
                    if (animalsToLoadArray[i] > 0)
                    {
                        for (int j = 0; j < animalsToLoadArray[i]; j++)
                        {
                            GameObject animalObj = Instantiate(Resources.Load("Animals/ELEPHANT") as GameObject, transform.position, Quaternion.identity);
                            animalObj.name = "Elephant";
                            // Species are visited in index order, so the lowest-index species that
                            // has a target gets the intro.
                            SetupIntroCamera(animalObj, i);
                            // Reserves a fresh waypoint for the next animal, so a level with N
                            // animals takes N + 1 distinct waypoints, counting the one reserved in
                            // Start.
                            ChangePosition(transform.position);
                        }
                    }
                    break;
                case 1:
                    if (animalsToLoadArray[i] > 0)
                    {
                        for (int j = 0; j < animalsToLoadArray[i]; j++)
                        {
                            GameObject animalObj = Instantiate(Resources.Load("Animals/BEAR") as GameObject, transform.position, Quaternion.identity);
                            animalObj.name = "Bear";
                            SetupIntroCamera(animalObj, i);
                            ChangePosition(transform.position);
                        }
                    }
                    break;
                case 2:
                    if (animalsToLoadArray[i] > 0)
                    {
                        for (int j = 0; j < animalsToLoadArray[i]; j++)
                        {
                            GameObject animalObj = Instantiate(Resources.Load("Animals/FOX") as GameObject, transform.position, Quaternion.identity);
                            animalObj.name = "Fox";
                            SetupIntroCamera(animalObj, i);
                            ChangePosition(transform.position);

                        }
                    }
                    break;
                case 3:
                    if (animalsToLoadArray[i] > 0)
                    {
                        for (int j = 0; j < animalsToLoadArray[i]; j++)
                        {
                            GameObject animalObj = Instantiate(Resources.Load("Animals/GOAT") as GameObject, transform.position, Quaternion.identity);
                            animalObj.name = "Goat";
                            SetupIntroCamera(animalObj, i);
                            ChangePosition(transform.position);
                        }
                    }
                    break;
                case 4:
                    if (animalsToLoadArray[i] > 0)
                    {
                        for (int j = 0; j < animalsToLoadArray[i]; j++)
                        {
                            GameObject animalObj = Instantiate(Resources.Load("Animals/LION") as GameObject, transform.position, Quaternion.identity);
                            animalObj.name = "Lion";
                            SetupIntroCamera(animalObj, i);
                            ChangePosition(transform.position);

                        }
                    }
                    break;
                case 5:
                    if (animalsToLoadArray[i] > 0)
                    {
                        for (int j = 0; j < animalsToLoadArray[i]; j++)
                        {
                            GameObject animalObj = Instantiate(Resources.Load("Animals/ANKYLOSAUROUS") as GameObject, transform.position, Quaternion.identity);
                            animalObj.name = "Dino";
                            SetupIntroCamera(animalObj, i);
                            ChangePosition(transform.position);

                        }
                    }
                    break;
                case 6:
                    if (animalsToLoadArray[i] > 0)
                    {
                        for (int j = 0; j < animalsToLoadArray[i]; j++)
                        {
                            GameObject animalObj = Instantiate(Resources.Load("Animals/SHEEP") as GameObject, transform.position, Quaternion.identity);
                            animalObj.name = "Sheep";
                            SetupIntroCamera(animalObj, i);
                            ChangePosition(transform.position);

                        }
                    }
                    break;
                case 7:
                    if (animalsToLoadArray[i] > 0)
                    {
                        for (int j = 0; j < animalsToLoadArray[i]; j++)
                        {
                            GameObject animalObj = Instantiate(Resources.Load("Animals/STAG") as GameObject, transform.position, Quaternion.identity);
                            animalObj.name = "Stag";
                            SetupIntroCamera(animalObj, i);
                            ChangePosition(transform.position);

                        }
                    }
                    break;
                case 8:
                    if (animalsToLoadArray[i] > 0)
                    {
                        for (int j = 0; j < animalsToLoadArray[i]; j++)
                        {
                            GameObject animalObj = Instantiate(Resources.Load("Animals/WOLF") as GameObject, transform.position, Quaternion.identity);
                            animalObj.name = "Wolf";
                            SetupIntroCamera(animalObj, i);
                            ChangePosition(transform.position);

                        }
                    }
                    break;
                case 9:
                    if (animalsToLoadArray[i] > 0)
                    {
                        for (int j = 0; j < animalsToLoadArray[i]; j++)
                        {
                            GameObject animalObj = Instantiate(Resources.Load("Animals/ZEBRA") as GameObject, transform.position, Quaternion.identity);
                            animalObj.name = "Zebra";
                            SetupIntroCamera(animalObj, i);
                            ChangePosition(transform.position);

                        }
                    }
                    break;


            }
        }
    }
    /// <summary>
    /// Outside bonus and free modes, this gives the intro view to the first spawned animal whose
    /// species has a kill target: it enables the Camera in that animal's hierarchy and switches the
    /// page state to intro. IsIntroEnabled keeps later animals from taking over. On a bonus level
    /// every call sets the in-game state instead; in free mode outside bonus levels neither branch
    /// runs. With targets "0-0-3-..." and counts "2-0-1-...", both elephants fail the target test
    /// and the fox gets the camera.
    /// </summary>
    void SetupIntroCamera(GameObject g,int i)
    {
        if (targetsToLoadArray[i] > 0 && !IsIntroEnabled && !GameEnums.isBonusLevel && !GameEnums.IsFreeMode)
        {
            // The prefab must carry a Camera in its hierarchy, otherwise this throws
            // NullReferenceException.
            g.GetComponentInChildren<Camera>().enabled = true;
            GameEnums.CurrentPage_State = GameEnums.PageStates.State_Intro;
            IsIntroEnabled = true;
        }
        else if(GameEnums.isBonusLevel){
            GameEnums.CurrentPage_State = GameEnums.PageStates.State_Ingame;
        }
    }
}
