/*
 * Turns vertical mouse drags and touch drags inside a screen rectangle into a clamped integer,
 * currentValue, and a float smoothValue that follows the pointer during a drag and eases toward
 * currentValue afterwards. Start waits briefly and, unless skipAutoSetup is set, calls Setup,
 * which fixes the drag scale and the click-switch rectangles. Update then reads input every frame
 * while controlEnabled is set. On release, a short tap on the left or right half steps the value
 * by one, while a longer drag projects the recent motion forward and rounds it to a step. A
 * five-slot history of smoothValue supplies that motion, and xVelocity carries it into the
 * SmoothDamp easing.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SwipeControlForFreeCash : MonoBehaviour
{
	private static SwipeControlForFreeCash _instance = null;
	public static SwipeControlForFreeCash SharedInstance
	{
		get
		{
			// The first instance found in the scene is cached; while none exists, the scene is
			// searched again on every access.
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(SwipeControlForFreeCash)) as SwipeControlForFreeCash;
			}

			return _instance;
		}
	}

	public bool skipAutoSetup;

	/// <summary>
	/// Drag distance, in the coordinates of mouseRect, that moves smoothValue by one step; Setup
	/// turns it into partFactor.
	/// </summary>
	public float partWidth;
	public int startValue;
	public int currentValue;
	public int maxValue;

    public bool controlEnabled = true;
    public bool allowInput = true;

	public Rect mouseRect;
	public Rect leftEdgeRectForClickSwitch;
	public Rect rightEdgeRectForClickSwitch;

	public bool clickEdgeToSwitch = true;

	/// <summary>
	/// Reciprocal of partWidth, set by Setup; with float division a partWidth of zero gives an
	/// infinite factor rather than an exception.
	/// </summary>
	private float partFactor = 1;
	public Matrix4x4 matrix = Matrix4x4.identity;


	private bool touched;
	/// <summary>
	/// 1 while a mouse press that began inside mouseRect is held, 0 otherwise; fingerStartArea
	/// holds the same flag for each finger id.
	/// </summary>
	private int mouseStartArea;
	private int[] fingerStartArea = new int[5];
	
	public float smoothValue;
	private float smoothStartPos;
	/// <summary>
	/// Minimum gap between currentValue and the projected release value before a drag changes the
	/// selection.
	/// </summary>
	private float smoothDragOffset = 0.2f;
	private float lastSmoothValue;
	/// <summary>
	/// Recent smoothValue samples, newest first; their mean is compared with smoothValue to
	/// estimate drag speed at release.
	/// </summary>
	private float[] prevSmoothValue = new float[5];
	

	private Vector2 mStartPos;
	public float maxSpeed = 20;
	/// <summary>
	/// How far smoothValue may be dragged past either end of the range 0 to maxValue.
	/// </summary>
	public float tempSmoothValue = 0.12f;
	/// <summary>
	/// Smooth time in seconds given to Mathf.SmoothDamp; maxSpeed caps the easing speed.
	/// </summary>
	public float tempSpeed = 0.12f;
	/// <summary>
	/// Real time of the previous enabled Update, so the easing step uses unscaled time and still
	/// runs when Time.timeScale is 0.
	/// </summary>
	private float realtimeStamp;
	
	/// <summary>
	/// Velocity passed by reference to SmoothDamp; a release seeds it with the last drag speed so
	/// the easing continues that motion.
	/// </summary>
	private float xVelocity;
	private float xyVelocity;

	private Vector3 pos;
	private Vector2 tPos;

	public int NumberOfLevel;

	public bool debug = false;


	private IEnumerator Start ()
	{
		// Warn if clickEdgeToSwitch is enabled, but allowInput is disabled. It won't work!
		if (clickEdgeToSwitch && !allowInput)  
            Debug.LogWarning("You have enabled clickEdgeToSwitch, but it will not work because allowInput is disabled!", this);
		
		// Uses realtimeSinceStartup so the 0.2 s wait still ends when time is scaled or paused.
		float setupTime = Time.realtimeSinceStartup + 0.2f;
		while (Time.realtimeSinceStartup < setupTime)
			yield return null;

		if (!skipAutoSetup)
			Setup();
	}
	
	public void Setup ()
	{
		// Calculate partFactor
		partFactor = 1/partWidth;
		// smoothValue takes the value currentValue holds before the next line overwrites it with
		// startValue, so the easing afterwards glides from that earlier value to startValue.
		smoothValue = float.Parse (currentValue.ToString ());

		// Set currentValue to startValue
		currentValue = startValue;
		startValue = currentValue;
		

		// Set the mouseRect if theres's been one set
		if (mouseRect != new Rect(0, 0, 0, 0))
			SetMouseRect(mouseRect);

		// If there's no edge rects, calculate a default setting
		if (leftEdgeRectForClickSwitch == new Rect(0, 0, 0, 0))
			CalculateEdgeRectsFromMouseRect();

        // This probably never happens, but if it does, try and fix it!
        if (matrix == Matrix4x4.zero)
            matrix = Matrix4x4.identity.inverse;
	}
	
	public void SetMouseRect ( Rect myRect )
	{
		mouseRect = myRect;
	}

	public void CalculateEdgeRectsFromMouseRect ()
	{
		CalculateEdgeRectsFromMouseRect(mouseRect);
	}

	/// <summary>
	/// Splits myRect into equal halves, e.g. (100, 50, 400, 300) gives left (100, 50, 200, 300) and
	/// right (300, 50, 200, 300).
	/// </summary>
	public void CalculateEdgeRectsFromMouseRect ( Rect myRect )
	{
		// Calculate left edge rect
		leftEdgeRectForClickSwitch.x = myRect.x;
		leftEdgeRectForClickSwitch.y = myRect.y;
		leftEdgeRectForClickSwitch.width = myRect.width*0.5f;
		leftEdgeRectForClickSwitch.height = myRect.height;

		// Calculate right edge rect
		rightEdgeRectForClickSwitch.x = myRect.x + myRect.width*0.5f;
		rightEdgeRectForClickSwitch.y = myRect.y;
		rightEdgeRectForClickSwitch.width = myRect.width*0.5f;
		rightEdgeRectForClickSwitch.height = myRect.height;
	}

	public void SetEdgeRects ( Rect leftRect, Rect rightRect )
	{
		leftEdgeRectForClickSwitch = leftRect;
		rightEdgeRectForClickSwitch = rightRect;
	}
    
	
	
	/// <summary>
	/// Mean of all entries; an empty array would divide zero by zero and give NaN.
	/// </summary>
	private float GetAvgValue ( float[] arr )
	{
		float val = 0;
		
		for (int i = 0; i < arr.Length; i++)
		{
			val += arr[i];
		}
		return val/arr.Length;
	}
	
	private void FillArrayWithValue ( float[] arr, float val )
	{
		for (int i = 0; i < arr.Length; i++)
		{
			arr[i] = val;
		}
	}
	
	private void Update()
	{
		if (controlEnabled)
		{
			touched = false;
			if (allowInput)
			{
				if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
				{
					// Flips y because Input.mousePosition counts from the bottom of the screen
					// while GUI rects count from the top, then maps the point through the inverse
					// of matrix into the space of mouseRect.
					pos = new Vector3(Input.mousePosition[0], Screen.height-Input.mousePosition[1], 0);
					tPos = matrix.inverse.MultiplyPoint3x4(pos);

					// If you just started touching
					if (Input.GetMouseButtonDown(0) && mouseRect.Contains(tPos))
					{
						mouseStartArea = 1;
					}
					
					if (mouseStartArea == 1)
					{
						touched = true;			
						
						if (Input.GetMouseButtonDown(0))
						{						
							mStartPos = tPos;	
							// Chosen so the next line leaves smoothValue unchanged on the press
							// frame; afterwards moving up raises it, e.g. with partWidth 200 a
							// 200-unit upward drag adds 1.
							smoothStartPos = smoothValue + tPos.y*partFactor;
							FillArrayWithValue(prevSmoothValue, smoothValue);
						}
						
						smoothValue = smoothStartPos - tPos.y*partFactor;
						
						// With maxValue 4 and tempSmoothValue 0.12, the clamp keeps smoothValue
						// between -0.12 and 4.12.
						if (smoothValue < -tempSmoothValue)
						{
							smoothValue = -tempSmoothValue;
						}
						else if (smoothValue > maxValue + tempSmoothValue)
						{
							smoothValue = maxValue + tempSmoothValue;
						}
						
						if (Input.GetMouseButtonUp(0))
						{
							// A release within 5 units of the press point (squared distance under
							// 25) counts as a tap rather than a drag.
							if ((tPos - mStartPos).sqrMagnitude < 25)
							{
								if (clickEdgeToSwitch)
								{
									if (leftEdgeRectForClickSwitch.Contains(tPos))
									{
										currentValue--;
										if (currentValue < 0)
										{
											currentValue = 0;
										}
									}
									else if (rightEdgeRectForClickSwitch.Contains(tPos))
									{
										currentValue++;
										if (currentValue > maxValue)
										{
											currentValue = maxValue;
										}									
									}
								}
							}
							else if ((currentValue - (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)))) > smoothDragOffset || (currentValue - (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)))) < -smoothDragOffset)
							{
								// Reached when smoothValue plus its gap from the history mean is
								// more than 0.2 from currentValue; e.g. currentValue 2,
								// smoothValue 2.4 and mean 2.1 project to 2.7, so currentValue
								// becomes 3.
								currentValue = (int) Mathf.Round ( (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue))) );
								
								// In that example xVelocity becomes 0.3, so the easing keeps
								// moving in the drag direction after release.
								xVelocity = (smoothValue - GetAvgValue(prevSmoothValue));
								if (currentValue > maxValue)
								{
									currentValue = maxValue;
								}
								else if (currentValue < 0)
								{
									currentValue = 0;
								}
							}
							
							// Ends the mouse drag; the history update below still records this
							// frame.
							mouseStartArea = 0;
						}
						
						
						// Runs downward, so each slot takes the one before it and the average
						// covers the last few frames.
						for (int i = prevSmoothValue.Length - 1; i > 0; i--)
						{
							prevSmoothValue[i] = prevSmoothValue[i-1];
						}
						prevSmoothValue[0] = smoothValue;
					}
				}
				
				foreach (Touch touch in Input.touches)
				{
					pos = new Vector3(touch.position.x, Screen.height-touch.position.y, 0);
					tPos = matrix.inverse.MultiplyPoint3x4(pos);
                    
					// If you just started touching
					if (touch.phase == TouchPhase.Began && mouseRect.Contains(tPos))
					{
						// Each finger keeps its own start flag, the way mouseStartArea does for
						// the mouse.
						fingerStartArea[touch.fingerId] = 1;
					}
					
					
					if (fingerStartArea[touch.fingerId] == 1)
					{
						touched = true;			
						
						if (touch.phase == TouchPhase.Began)
						{						
							smoothStartPos = smoothValue + tPos.y*partFactor;
							FillArrayWithValue(prevSmoothValue, smoothValue);
						}
						
						smoothValue = smoothStartPos - tPos.y*partFactor;
						
						if (smoothValue < -tempSmoothValue)
						{
							smoothValue = -tempSmoothValue;
						}
						else if (smoothValue > maxValue + tempSmoothValue)
						{
							smoothValue = maxValue + tempSmoothValue;
						}
						
						// Touch release only projects the drag; it has no tap-to-switch branch
						// like the mouse path.
						if (touch.phase == TouchPhase.Ended)
						{
							if ((currentValue - (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)))) > smoothDragOffset || (currentValue - (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)))) < -smoothDragOffset)
							{
								currentValue = (int) Mathf.Round ( (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue))) );
								
								xVelocity = (smoothValue - GetAvgValue(prevSmoothValue));
								if (currentValue > maxValue)
								{
									currentValue = maxValue;
								}
								else if (currentValue < 0)
								{
									currentValue = 0;
								}
							}
						}
						
						
						for (int i = prevSmoothValue.Length - 1; i > 0; i--)
						{
							prevSmoothValue[i] = prevSmoothValue[i-1];
						}
						prevSmoothValue[0] = smoothValue;
					}
					
					
					// Canceled clears the flag without the projection above, so smoothValue then
					// eases back toward the unchanged currentValue.
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						fingerStartArea[touch.fingerId] = 0;
					}
				}
			}

			// Easing runs only on frames with no active drag, since a drag sets smoothValue
			// directly from the pointer.
			if (!touched)
			{
				smoothValue = Mathf.SmoothDamp(smoothValue, currentValue, ref xVelocity, tempSpeed, maxSpeed, Time.realtimeSinceStartup - realtimeStamp);
			}

		
			realtimeStamp = Time.realtimeSinceStartup;
		}
	}

	private void OnGUI ()
	{
		// With debug on, draws an empty button over mouseRect so the input area can be seen; its
		// click does nothing.
		if (debug && GUI.Button(new Rect(mouseRect.x, mouseRect.y, mouseRect.width, mouseRect.height), string.Empty))
		{

		}
	}
}
