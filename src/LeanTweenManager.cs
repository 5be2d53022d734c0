/*
 * Animates on-screen panels by moving LTRect positions with LeanTween, and pauses the game after
 * some of them slide in. setCurrentTween first rebuilds the rect array at off-screen start
 * positions, then starts the tween chosen by the state. PauseGame sets Time.timeScale to 0 two
 * seconds after a tween ends, unless the loaded scene is UpgradePage. Hiding the exit dialog
 * cancels that pending pause. SharedInstance finds the single instance in the scene lazily.
 */
using UnityEngine;

public class LeanTweenManager : MonoBehaviour {

    private static LeanTweenManager _instance = null;

    public static LeanTweenManager SharedInstance
    {
        get
        {
            // Searched on first access; if none exists it stays null and the scene is searched
            // again on the next access.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(LeanTweenManager)) as LeanTweenManager;
            }
            return _instance;
        }
        set { _instance = value; }

    }
    [HideInInspector]
    public LTRect[] btnRect;
    
    AreUSure r_u_Sure;
    
	void Start () {
        r_u_Sure = FindObjectOfType(typeof(AreUSure)) as AreUSure;
	}
    void SetToInitialState()
    {
        // A new array on every call, so each panel restarts from its start position. Only indices
        // 0 to 7 are filled, and 8 and 9 stay null.
        btnRect = new LTRect[10];
        // A y of -800 places panels above the top of the screen, since IMGUI y grows downward.
        btnRect[0] = new LTRect(163, -800, 0, 0);//sao
        btnRect[1] = new LTRect(163, -800, 0, 0);//watersplash
        btnRect[2] = new LTRect(0, -800, 0, 0);//yes Upgrade btn
        btnRect[3] = new LTRect(-200, 329.4f, 0, 0);//LevelScreen
        btnRect[4] = new LTRect(-200, 442.27f, 0, 0);//LevelScreen
        btnRect[5] = new LTRect(298, -800, 0, 0);//Are U Sure
        btnRect[6] = new LTRect(462.92f, -800, 0, 0);//Target Info
        btnRect[7] = new LTRect(0, -800, 0, 0);//No Upgrade btn

    }
    public void setCurrentTween(LEANTWEEN_STATES currentTween, bool isReturn = false)
    {
		SetToInitialState();
        switch (currentTween)
        {           
            case LEANTWEEN_STATES.SHOW_WAVE_COMPLETE:
                // 0.1 s delay plus a 0.8 s slide, then PauseGame waits 2 s, so time stops about
                // 2.9 s after this call.
                LeanTween.move(btnRect[0], new Vector2(163, 118), 0.8f).setEase(LeanTweenType.easeOutQuart).setDelay(0.1f).setOnComplete(PauseGame);
                break;

            case LEANTWEEN_STATES.SHOW_WAVE_FAILED:
                LeanTween.move(btnRect[1], new Vector2(163, 118), 0.8f).setEase(LeanTweenType.easeOutQuart).setDelay(0.1f).setOnComplete(PauseGame);
                break;
            
            case LEANTWEEN_STATES.SHOW_LEVEL_SCREEN:
                // The two level-screen panels slide in from x -200 with staggered delays of 0.5 s
                // and 0.8 s.
                LeanTween.move(btnRect[3], new Vector2(-5.55f, 329.4f), 0.8f).setEase(LeanTweenType.easeOutQuart).setDelay(0.5f);
                LeanTween.move(btnRect[4], new Vector2(-20.05f, 442.27f), 0.8f).setEase(LeanTweenType.easeOutQuart).setDelay(0.8f);
                break;

            case LEANTWEEN_STATES.SHOW_ARE_YOU_SURE_SCREEN:
                // With no delay, the dialog is in place after 0.8 s and time stops 2 s after that.
                LeanTween.move(btnRect[5], new Vector2(298, 290), 0.8f).setEase(LeanTweenType.easeOutQuart).setOnComplete(PauseGame); 
                break;

            case LEANTWEEN_STATES.DISABLE_ARE_YOU_SURE_SCREEN:
                // The pause the dialog's opening queued would otherwise stop the game after it closed.
                CancelInvoke("Delay");
                // Slides the dialog back to y -800 after a 0.5 s delay.
                LeanTween.move(btnRect[5], new Vector2(0, -800), 0.8f).setEase(LeanTweenType.easeOutQuart).setDelay(0.5f);
                break;

            case LEANTWEEN_STATES.SHOW_TARGET_INFO_SCREEN:
                // Starts after 2 s and is in place at 2.8 s. DisableTargetInfo then waits 3 s, so
                // the panel starts leaving at about 5.8 s.
                LeanTween.move(btnRect[6], new Vector2(462.92f, 331.26f), 0.8f).setEase(LeanTweenType.easeInOutQuint).setDelay(2.0f).setOnComplete(DisableTargetInfo);
                break;

            case LEANTWEEN_STATES.DISABLE_TARGET_INFO_SCREEN:
                LeanTween.move(btnRect[6], new Vector2(462.92f, -800), 0.8f).setEase(LeanTweenType.easeInQuad);
                break;
        }
    }
    public void PauseGame()
    {
        if (Application.loadedLevelName == "UpgradePage")
        {
            return;
        }
        // The pause is deferred by 2 s through Invoke, which is what lets the
        // DISABLE_ARE_YOU_SURE_SCREEN case cancel it by name.
        Invoke("Delay", 2f);
    }

    void Delay()
    {
        Time.timeScale = 0;
    }
    public void ToggleIsExitButtonClicked()
    {
        // Always sets the flag to false, which hides the dialog.
        r_u_Sure.isExitButtonClicked = false;
    }

    public void DisableTargetInfo()
    {
        // Keeps the target info panel on screen for 3 s before it slides out.
        Invoke("Disable", 3.0f);
    }

    void Disable()
    {
        setCurrentTween(LEANTWEEN_STATES.DISABLE_TARGET_INFO_SCREEN); 
    }
    
}
