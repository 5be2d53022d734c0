/*
 * Holding scene for the scene named in the static levelName: Start stretches menuBg over the
 * screen and animates it with iTween, and Update polls that scene's streaming progress, switching
 * to it 2 seconds after the progress reaches 1.
 */
using System.Collections;
using UnityEngine;
using System.Xml.Serialization;
using P31;
using System.Collections.Generic;


public class Loading : MonoBehaviour
{
	public  static int getLevelName;
	//level name
	public static string levelName = "Loading";
    
    GUITexture bgtexture;
    private Rect wheelPosition;
    private Vector2 wheelCenter;
    GUITexture loadingtext;

    GUITexture title, TxtThree, backBtn, homeBtn, continueBtn, moregameBtn, bloodTitlePage, menuBg, menuScreenButtonStrip, downStrip;
    private float min;
    private float angle = 10f;
    Vector2 deltaPivot = Vector2.zero;

    private Vector3 _homePos = new Vector3(0f, 0.9f, 6f);
    private Vector3 _backPos = new Vector3(0f, 0f, 5f);
    private Vector3 _moreGamesPos = new Vector3(0.865f, 0.91f, 10f);
    private Vector3 _continuePos = new Vector3(0.82f, 0f, 5f);
    private Vector3 _titlePos = new Vector3(0.76f, 0.05f, 1f);
    private Vector3 _wheelPos = new Vector3(0.4f, 1.2f, 6f);
    void Start()
    {
        menuBg = GameObject.Find("menuBg").GetComponent<GUITexture>();
        menuBg.pixelInset = new Rect(0, 0, Screen.width, Screen.height);

        iTween.FadeTo(menuBg.gameObject, iTween.Hash("alpha", 1, "time", 0.8f, "delay", 0.1, "easetype", "easeOutQuint"));
        iTween.ScaleTo(menuBg.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.8f, "delay", 0.1, "easetype", "easeOutQuint"));

    }
    void Update()
    {
        angle += 100 * Time.deltaTime;
        float current = Application.GetStreamProgressForLevel(levelName);
        // min rises by 1 in each frame in which it is at or below the progress; with progress at
        // most 1 it goes 0, 1, then 2 only once progress is 1, and stops there.
        if (min <= current)
        {
            min++;
        }
        // Each frame with full progress starts another wait coroutine, so several may be pending
        // when the first loads the scene.
        if (Application.GetStreamProgressForLevel(levelName) == 1)
        {

            StartCoroutine(wait());
        }
        if (Input.GetMouseButtonDown(0))
        {
            MovingControls(Input.mousePosition);
        }

    }
    void MovingControls(Vector2 position)
    {
    }

    void OnGUI()
    {
        var oldMat = GUI.matrix;

        GUI.matrix = oldMat;
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);
        Application.LoadLevel(levelName);

    }
}
