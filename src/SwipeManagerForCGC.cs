/*
 * Lays out the store strip items driven by the SwipeControlForCGC instance. Start configures that
 * control's touch rect, item count and scroll range. Each frame, Update places every item from the
 * control's smoothValue. Items are spaced evenly along one axis and slide as smoothValue changes.
 * On the other axis, each item's coordinate is 1 when it is the current item and falls to 0 one
 * step away. SelectedStrip is written by StorePage.
 */
using UnityEngine;

public class SwipeManagerForCGC : MonoBehaviour
{
    public Transform[] obj = new Transform[0];
    public float minXPos;
    public float maxXPos = 115;
    public float minYPos;
    public float maxYPos = 115;
    public float MouseRectX;
    public float MouseRectY;
    public float MouseRectWidth;
    public float MouseRectHeight;
    public bool HorizontalSlide;
    public float xDist;
    public float yDist;
    float swipeSmoothFactor = 1;
    public string SelectedStrip = string.Empty;

    /// <summary>
    /// Found lazily by FindObjectOfType on first access, then cached.
    /// </summary>
    private static SwipeManagerForCGC _instance = null;

    public static SwipeManagerForCGC SharedInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(SwipeManagerForCGC)) as SwipeManagerForCGC;
            }
            return _instance;
        }
    }
    
    //textures goldstrip
    public Texture2D[] GoldStrip;
    public Texture2D[] CashStrip;
    public Texture2D[] ConvertStrip;
    public Texture2D TEX_LOCK;
    public Texture2D TEX_GLOW;

    public int selectedIndex;
    public int limiter;
    public Texture buyBtn;
    public GUIStyle guiStyle;
    public GUIStyle convertTextStyle;

    public int x1,x2,x3,x4;

    // Use this for initialization
    void Start()
    {
        xDist = maxXPos - minXPos;
        yDist = maxYPos - minYPos;
        SwipeControlForCGC.SharedInstance.skipAutoSetup = true;
        SwipeControlForCGC.SharedInstance.clickEdgeToSwitch = false;
        SwipeControlForCGC.SharedInstance.SetMouseRect(ScaleController.scaledRect(MouseRectX, MouseRectY, MouseRectWidth, MouseRectHeight));
        SwipeControlForCGC.SharedInstance.NumberOfLevel = obj.Length;
        // limiter items are held back from the scroll range, e.g. 5 items with limiter 1 give
        // maxValue 4.
        SwipeControlForCGC.SharedInstance.maxValue = (SwipeControlForCGC.SharedInstance.NumberOfLevel) - limiter;
        SwipeControlForCGC.SharedInstance.partWidth = 960 / SwipeControlForCGC.SharedInstance.maxValue;
        SwipeControlForCGC.SharedInstance.Setup();
        // With maxValue 4, each unit of smoothValue moves the items by a quarter of xDist or
        // yDist.
        swipeSmoothFactor = 1.0f / SwipeControlForCGC.SharedInstance.maxValue;        
        guiStyle.fontSize = Mathf.RoundToInt(Screen.width * 0.020f);
        convertTextStyle.fontSize = Mathf.RoundToInt(Screen.width * 0.020f);
    }

    // Update is called once per frame
    void Update()
    {
        if (HorizontalSlide)
        {
            for (int i = 0; i < SwipeControlForCGC.SharedInstance.NumberOfLevel; i++)
            {
                // Example: minXPos 0, maxXPos 115, maxValue 4 and smoothValue 1 put item 2 at 57.5
                // - 28.75 = 28.75.
                obj[i].position = new Vector3(minXPos + (i * (xDist * swipeSmoothFactor)) - (SwipeControlForCGC.SharedInstance.smoothValue * swipeSmoothFactor) * xDist, obj[i].position.y, obj[i].position.z);
                // Overwrites y with 1 minus |i - smoothValue| clamped to 0..1, so at smoothValue 1
                // item 1 gets 1 and item 2 gets 0.
                obj[i].position = new Vector3(obj[i].position.x, 1f * (1f - Mathf.Clamp(Mathf.Abs(i - SwipeControlForCGC.SharedInstance.smoothValue), 0, 1)), obj[i].position.z);
            }
        }
        else
        {
            for (int i = 0; i < SwipeControlForCGC.SharedInstance.NumberOfLevel; i++)
            {
                obj[i].position = new Vector3(obj[i].position.x, minYPos + (i * (yDist * swipeSmoothFactor)) - (SwipeControlForCGC.SharedInstance.smoothValue * swipeSmoothFactor) * yDist, obj[i].position.z);
                obj[i].position = new Vector3(1f * (1f - Mathf.Clamp(Mathf.Abs(i - SwipeControlForCGC.SharedInstance.smoothValue), 0, 1)), obj[i].position.y, obj[i].position.z);
            }
        }
    }
}
