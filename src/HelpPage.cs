/*
 * Runs a first-play tutorial as a step machine in which helpIndex moves from 1 to 5 as the player
 * taps an arrow, drags, taps zoom, hits the bar and taps shoot. Start hides every hint and, only
 * when the saved flag is 0, also hides the real controls, darkens the screen and opens step 1.
 * Update sends clicks to MovementControl in every step but 2, where a click on desktop or a
 * rightward touch drag on mobile moves on. Each step method shows its hint and glow when passed
 * true and hides them when passed false; TapToShoot(false) ends the tutorial.
 */
using UnityEngine;

public class HelpPage : MonoBehaviour {

	public GUITexture drag;
	public GUITexture slideTheHandle;
	public GUITexture tapToShoot;
	public GUITexture tapToZoom;
	public GUITexture useTheArrows;
	public SpriteRenderer blackScreen;
	public GUITexture leftArrow;
	public GUITexture rightArrow;
	public GUITexture zoom;
	public GUITexture shoot;
	public GUITexture gunChange;
	public GUITexture LeftArr_Glow;
	public GUITexture RightArr_Glow;
	public GUITexture Hand;
	public GUITexture zoom_Glow;
	public GUITexture shoot_Glow;
	public GUITexture slider;
	public SpriteRenderer slide_Glow;
	/// <summary>
	/// Filled in Start with every GUITexture under this object, so that all of them are rescaled
	/// once.
	/// </summary>
	private GUITexture[] allPages;
	/// <summary>
	/// Read from PlayerPrefs. GetInt returns 0 for a missing key, so a first run shows the
	/// tutorial, and 1 makes Update return at once.
	/// </summary>
	private int IsShownHelp;
	/// <summary>
	/// Current tutorial step. It stays 0 until UseArrows(true) sets it to 1.
	/// </summary>
	private int helpIndex;
	private Camera cam;
	/// <summary>
	/// Chooses the step 2 input: a mouse click when false, a touch drag when true.
	/// </summary>
	public bool IsMobile = true;

	void Start () {
		// Must run before ResplutionIndependent, which loops over this array.
		allPages = GetComponentsInChildren<GUITexture>();
		ResplutionIndependent();

		IsShownHelp = PlayerPrefs.GetInt(GameEnums.ShownGameHelp);
		// The step 4 raycast goes through this camera because the bar is hit as a physics
		// collider, not as a GUITexture rect.
		cam = GameObject.Find("ScopeSpriteCam").GetComponent<Camera>();

		//hide image
		useTheArrows.gameObject.SetActive(false);
		drag.gameObject.SetActive(false);
		tapToZoom.gameObject.SetActive(false);
		slideTheHandle.gameObject.SetActive(false);
		tapToShoot.gameObject.SetActive(false);
		LeftArr_Glow.gameObject.SetActive(false);
		RightArr_Glow.gameObject.SetActive(false);
		Hand.gameObject.SetActive(false);
		zoom_Glow.gameObject.SetActive(false);
		shoot_Glow.gameObject.SetActive(false);
		slideTheHandle.gameObject.SetActive(false);
		slide_Glow.gameObject.SetActive(false);

		if (IsShownHelp == 0) {
			//hide
			leftArrow.gameObject.SetActive(false);
			rightArrow.gameObject.SetActive(false);
			zoom.gameObject.SetActive(false);
			shoot.gameObject.SetActive(false);
			gunChange.gameObject.SetActive(false);

			//show 
			UseArrows(true);

			GameEnums.IsInHelp = true;
			blackScreen.gameObject.GetComponent<SpriteRenderer>().enabled = true;

		} else {
			//show
			//..that's a default

			blackScreen.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	void Update () {

		if (IsShownHelp == 1) {
			return;
		}

		// Clicks in step 2 skip MovementControl, so that step can only be passed by the drag or
		// click branches below.
		if (Input.GetMouseButtonDown(0) && helpIndex != 2) {
			MovementControl(Input.mousePosition);
		} 
		else if (helpIndex == 2 && IsMobile == false && Input.GetMouseButtonDown(0)) {
			DragToMove(false);
			TapToZoom(true);
		} 
		else if (helpIndex == 2 && IsMobile) {
			//get all touches
			Touch[] touches = Input.touches;
			foreach (Touch touch in touches) {
				//check for drag touch phase
				if (touch.deltaPosition.x > 0) {
					DragToMove(false);
					TapToZoom(true);
				}
			}
		}
	}

	private void MovementControl(Vector3 pos) {
		// OMG WORST CODE EVER ;_;

		if ((leftArrow.GetScreenRect().Contains(pos) || rightArrow.GetScreenRect().Contains(pos)) && helpIndex == 1) {
			UseArrows(false);
			DragToMove(true);
		} else {

			//if you tap on the zoom icon, but didnt drag the screen
			if (helpIndex == 3 && zoom.GetScreenRect().Contains(pos)) {
				blackScreen.GetComponent<Renderer>().enabled = false;
				TapToZoom(false);
				SlideTheHandle(true);
			} 
			//if you tapped the bar
			else if (helpIndex == 4) {
				RaycastHit hit;

				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				// Step 4 moves on only when the ray's first collider is named "Bar". A miss leaves
				// the step unchanged.
				if (Physics.Raycast(ray, out hit))
					if (hit.collider && hit.collider.name == "Bar") {
						SlideTheHandle(false);
						TapToShoot(true);
					}
			} 
			//if its last tap
			else if (helpIndex == 5 && shoot.GetScreenRect().Contains(pos)) {
				TapToShoot(false);
			}	
		}
	}

	/// <summary>
	/// Passing false hides only the hint and glows, so the real arrows stay visible for the rest of
	/// the game.
	/// </summary>
	private void UseArrows (bool state) {
		if (state) {
			helpIndex = 1;
			leftArrow.gameObject.SetActive(true);
			rightArrow.gameObject.SetActive(true);
		}
		
		useTheArrows.gameObject.SetActive(state);
		LeftArr_Glow.gameObject.SetActive(state);
		RightArr_Glow.gameObject.SetActive(state);
	}

	private void DragToMove (bool state) {
		if (state) 
			helpIndex = 2;
		drag.gameObject.SetActive(state);
		Hand.gameObject.SetActive(state);
	}

	private void TapToZoom (bool state) {
		if (state) {
			helpIndex = 3;
			zoom.gameObject.SetActive(true);
		}
		tapToZoom.gameObject.SetActive(state);
		zoom_Glow.gameObject.SetActive(state);
	}

	private void SlideTheHandle (bool state) {
		if (state) {
			helpIndex = 4;
			slide_Glow.gameObject.SetActive(true);
		}
				
		slide_Glow.gameObject.SetActive(state);
		slideTheHandle.gameObject.SetActive(state);
	}

	private void TapToShoot (bool state) {
		if (state) {
			helpIndex = 5;
			shoot.gameObject.SetActive(true);
			blackScreen.GetComponent<Renderer>().enabled = false;
		} else {
			// Saving 1 here keeps Start from opening the tutorial on later runs, and setting
			// IsShownHelp to 1 stops Update at once.
			PlayerPrefs.SetInt(GameEnums.ShownGameHelp, 1);
			GameEnums.IsInHelp = false;
			IsShownHelp = 1;
		}
		tapToShoot.gameObject.SetActive(state);
		shoot_Glow.gameObject.SetActive(state);
	}

	//scaling help images to good resolution, FIRST my own scalecontroller didn't worked on this object, later same error
	private void ResplutionIndependent () {
		foreach (GUITexture page in allPages) {
			// Keeps each texture's width and height scaled by ScaleController but resets the inset
			// offset to 0,0.
			page.pixelInset = ScaleController.scaledRect(0, 0, page.pixelInset.width , page.pixelInset.height);
		}
	}
}
