/*
 * Slides a task panel in and out when its arrow button is clicked. A click inside the arrow's
 * screen rectangle starts an iTween move between two viewport positions, and the arrow texture
 * changes when the move finishes. While a move is running, isRunning blocks further clicks.
 */
using UnityEngine;

public class TaskInGamePage : MonoBehaviour 
{
	private static TaskInGamePage _instance;
	
	public static TaskInGamePage Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(TaskInGamePage)) as TaskInGamePage;
			}
			return _instance;
		}
	}
	
	public GameObject g_Btn_Arrow;
	[SerializeField]private Texture2D[] g_Arrow;
	
	/// <summary>
	/// Set to 1 while the panel is shown and 0 while it is hidden; it also indexes g_Arrow, so that
	/// array needs at least two textures.
	/// </summary>
	private int taskCount;

	private bool isRunning = false;
	
	void Update() 
	{
		if (Input.GetMouseButtonDown (0)) 
		{
			InputHandler(Input.mousePosition);
		}
	}

	void InputHandler(Vector2 position)
	{
		if (!isRunning)
		{
			// Input.mousePosition and GetScreenRect both use pixels measured from the bottom-left
			// corner.
			if(g_Btn_Arrow.GetComponent<GUITexture>().GetScreenRect().Contains(position))
			{
				if(taskCount==0)
				{
					ShowTask();
				}else
				{
					HideTask();
				}
			}
		}
	}

	void ShowTask()
	{
		isRunning = true;
		taskCount = 1;
		// The delay plus the tween time means the move takes about 0.6 seconds in all; after that,
		// iTween sends OnAnimationComplete to this gameObject.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0.88f, 0.28f, 0.0f), 
		                                      "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack,
		                                      "oncomplete", "OnAnimationComplete", "oncompletetarget", gameObject));
		
	}

	void HideTask()
	{
		isRunning = true;
		taskCount = 0;
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0.96f, 0.28f, 0.0f), 
		                                                  "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack,
		                                                  "oncomplete", "OnAnimationComplete", "oncompletetarget", gameObject));

	}

	void OnAnimationComplete()
	{
		g_Btn_Arrow.GetComponent<GUITexture>().texture = g_Arrow[taskCount];
		isRunning = false;
	}
}
