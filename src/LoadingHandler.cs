/*
 * Shows a loading screen whose bar drains as eased progress climbs toward 1, then loads
 * Loading.levelName. Update eases progress, OnGUI turns it into a 0–100 status and bar fill, and
 * once the status reaches 100 Update latches a completion flag, lights the glow after 0.4 s and
 * starts ChangeScene after 1.3 s. An invoke chain blinks three dots.
 */
using UnityEngine;
using UnityEngine.UI;



public class LoadingHandler : MonoBehaviour
{
    private float progress, endProgress;
    public GUIStyle fontStyle;

    public Transform loadingBar, glow;
    [HideInInspector]
    public int xpos, ypos, zpos, apos;



    public int x1, x2;
    public static int levelnumber;

    GUITexture[] allPages;

	public Transform[] dots;
   

    private bool isLoadingComplete = false;

    int i = 0;
    float proStatus = 0;

    void Start()
    {
        proStatus = 0;
        endProgress = 1;

        fontStyle.fontSize = 20;
        fontStyle.normal.textColor = Color.white;
        fontStyle.fontStyle = FontStyle.Bold;

        allPages = GetComponentsInChildren<GUITexture>();

        // Dot1, Dot2, Dot3 and DotOff run 0.5 s apart, so each 2 s cycle shows dots for 1.5 s and
        // none for 0.5 s; dots needs three entries.
        InvokeRepeating("Dot1", 1, 2f);

        ResolutionIndependent();
    }

    void ChangeScene()
    {
        CancelInvoke("fadeOutAndFadeIn");

        // Retries every 0.1 s until the level is fully streamed.
        if (Application.GetStreamProgressForLevel(Loading.levelName) == 1)
        {
            
            Application.LoadLevel(Loading.levelName);
        }
        else
        {
            Invoke("ChangeScene", 0.1f);
        }
    }

    void Update()
    {

        if (!isLoadingComplete)
        {

            // Each frame closes deltaTime*0.5 of the remaining gap (about 0.8% at 60 fps), so
            // progress never reaches 1 exactly.
            progress = Mathf.Lerp(progress, endProgress, Time.deltaTime * 0.5f);
        }


        if (proStatus >= 100 && !isLoadingComplete)
        {
            isLoadingComplete = true;

            Invoke("fadeOutAndFadeIn", 0.4f);
            Invoke("ChangeScene", 1.3f);


        }

    }




    void fadeOutAndFadeIn()
    {
        glow.GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }

    void OnGUI()
    {
        if (isLoadingComplete)
        {
            return;
        }

        setGUIScale();
        // Rounds to nearest, so progress 0.995 already gives 100; 0.734 gives 73 and a fill of
        // 0.27.
        proStatus = System.Convert.ToInt16(progress * 100);
        loadingBar.GetComponent<Image>().fillAmount = 1 - proStatus / 100;
    }





    private static Vector3 Vec3;
    public static void setGUIScale()
    {
        Vec3 = new Vector3(Screen.width / ScaleController.DesignWidth, Screen.height / ScaleController.DesignHeight, 1.0f);
        GUI.matrix = Matrix4x4.Scale(Vec3);
    }


    void ResolutionIndependent()
    {
        foreach (GUITexture gtex in allPages)
        {
            gtex.pixelInset = ScaleController.scaledRect(0, 0, gtex.pixelInset.width, gtex.pixelInset.height);
        }
    }


    void Dot1()
    {
		dots[0].GetComponent<Image> ().enabled = true;
		Invoke ("Dot2", 0.5f);
    }


	void Dot2(){
		dots[1].GetComponent<Image> ().enabled = true;
		Invoke ("Dot3", 0.5f);
	}

	void Dot3(){
		dots[2].GetComponent<Image> ().enabled = true;
		Invoke ("DotOff", 0.5f);
	}

	void DotOff(){
		dots [2].GetComponent<Image> ().enabled = false;
		dots [1].GetComponent<Image> ().enabled = false;
		dots [0].GetComponent<Image> ().enabled = false;
	}


}
