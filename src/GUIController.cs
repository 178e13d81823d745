/*
 * Runs the level's in-game interface. It keeps the budget as the number shown in Budget_Text. Left
 * clicks in Update place, delete or act on people and gates, depending on m_Mode. Mood changes
 * reported to UpdateHappinessLevel become stars, a needle angle and a win or loss. Outcomes run
 * through delayed Invoke calls, such as ShowLevelComplateMenu, then ShowLevelComplateInvoke, then
 * repeated CountScore. Because of that, Time.timeScale and the CancelInvoke calls in
 * RestartSimulation decide whether and when those calls fire.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GUIController : MonoBehaviour {

	public enum EditorMode
	{
		E_EditMode,
		E_DeleteMode,
		E_IdleMode,
		E_PlayMode
	}

	/// <summary>
	/// Chooses what a left click in Update does: place in edit mode, refund and delete in delete
	/// mode, move the camera or reopen a gate in play mode, and nothing in idle mode.
	/// </summary>
	public EditorMode m_Mode;
	public Text Budget_Text;
	/// <summary>
	/// Running happiness score; it drives the stars, the needle target and the final score of
	/// m_CurrentHappinessLevel × 1000.
	/// </summary>
	public int m_CurrentHappinessLevel  ;
	public GameObject GameOverMenu;
	public GameObject LevelCompleteMenu;
	public GameObject InGameMenu;
	public GameObject EditModeMenu;
	public GameObject HappyIndicator;
	public GameObject LevelComplateButton;
	public GameObject LoadingMenu;
	public GameObject Alert_NotificationButton;
	public Material DesaturatedMaterials;
	public Color m_ButtonSelectedColor;

	/// <summary>
	/// Number of the level after this one, parsed from the scene name in Start; it stays 0 in the
	/// tutorial scene.
	/// </summary>
	private int nextLevelIndx;
	private Color ButtonDefaultColor = new Color(0, 80.0f/255  , 200.0f/255 , 1);
	private Canvas canvas ;
	private ParkObject m_SelectedObject;
	/// <summary>
	/// The three star objects under Happy_Bar/Stars, indexed in step with HappinessToGetStars.
	/// </summary>
	private GameObject[] Stars;
	private Text ComplateScoreText;
	private Text GameOverScoreText;
	/// <summary>
	/// Points at whichever score text the current end menu counts up, the game-over one or the
	/// level-complete one.
	/// </summary>
	private Text ScoreText;
	/// <summary>
	/// Target z angle for the happiness needle; Update eases the needle toward it.
	/// </summary>
	private float HappyArrowAngleZ;
	public Text M_LevelName;

	// Use this for initialization
	void Start () {
		canvas = GetComponent<Canvas> ();

		Stars = new GameObject[3];
		for (int i = 0; i < Stars.Length; i++) {
			// Stars are found by path, so InGameMenu must contain Happy_Bar/Stars with at least
			// three children.
			Stars[i] = InGameMenu.transform.FindChild ("Happy_Bar").FindChild("Stars").GetChild (i).gameObject;
		}
			
		// Child 2 of child 3 of EditModeMenu holds the object buttons. The first
		// ActiveButtonsCount of them lose their materials and get the default text color, while
		// later buttons keep theirs, which ShowSlots checks.
		for (int i = 0; i < Game_Props.m_GameLogic.ActiveButtonsCount; i++) {
			EditModeMenu.transform.GetChild (3).GetChild(2).GetChild(i).GetComponent<Image> ().material = null ; 
			EditModeMenu.transform.GetChild (3).GetChild(2).GetChild(i).GetChild(0).GetComponent<Image>().material = null ; 
			EditModeMenu.transform.GetChild (3).GetChild(2).GetChild(i).GetChild(1).GetComponent<Text>().color = ButtonDefaultColor; 

			EditModeMenu.transform.GetChild (3).GetChild(2).GetChild(i).GetChild (2).GetChild (0).GetComponent<Image> ().material = null;
			EditModeMenu.transform.GetChild (3).GetChild(2).GetChild(i).GetChild (2).GetChild (1).GetComponent<Image> ().material = null;
			EditModeMenu.transform.GetChild (3).GetChild(2).GetChild(i).GetChild (2).GetChild (2).GetComponent<Image> ().material = null;
		}
			
		ComplateScoreText = LevelCompleteMenu.transform.FindChild("Score_Board").FindChild ("Score").GetComponent<Text>();
		// The game-over menu may lack a Score_Board, which leaves GameOverScoreText null;
		// ShowgameOverMenu then skips counting.
		if (GameOverMenu.transform.FindChild ("Score_Board")) {
			GameOverScoreText = GameOverMenu.transform.FindChild("Score_Board").FindChild ("Score").GetComponent<Text>();
		}

		// For a scene named Level_7, levelName[1] is "7", so nextLevelIndx becomes 8 and the label
		// reads Level 7.
		string[] levelName = Application.loadedLevelName.Split ('_');
		if (Application.loadedLevelName != "Level_Tutorial") {
			nextLevelIndx = int.Parse (levelName [1]) + 1;
			M_LevelName.text =  "Level " + (nextLevelIndx-1).ToString();
		}
		else{
			M_LevelName.text = "Tutorial";
		}

	}

	/// <summary>
	/// Reads the budget back from Budget_Text and writes the sum there; a negative amount spends
	/// and a positive one refunds. The text must hold an integer.
	/// </summary>
	public void UpdateBadgetText(int moneyCount )
	{
		int currentMoney = int.Parse (Budget_Text.text) ;
		Budget_Text.text = (currentMoney + moneyCount).ToString();
	}

	/// <summary>
	/// True when the shown budget covers the price, including an exact match such as 50 against a
	/// price of 50.
	/// </summary>
	public bool IsBadgetAvailableForObject(int price)
	{
		int currentMoney = int.Parse (Budget_Text.text) ;
		if ((currentMoney - price) >= 0)
			return true;
		else
			return false;
		
	}

	/// <summary>
	/// Adds a mood change to the score, then refreshes the stars, the needle and the outcome.
	/// Reaching LevelCompleteHappiness schedules a win check four seconds later. Reaching
	/// LevelLoseHappiness ends the game. Otherwise, once everyone is happy, the level is won if any
	/// star was earned and lost if none was.
	/// </summary>
	public void UpdateHappinessLevel(int humanMood, int LevelCompleteHappiness, int LevelLoseHappiness)
	{
		// Once an outcome is decided or a completion check or menu is pending, later mood changes
		// no longer move the score.
		if (LevelCompleteMenu.activeSelf || GameOverMenu.activeSelf || Game_Props.m_IsGameOver || IsInvoking ("ShowLevelComplate") || IsInvoking ("ShowLevelComplateMenu")) {
			return;
		}
		m_CurrentHappinessLevel += humanMood;

		int numOfStars = 0;
		// Each threshold met lights its star and unlocks the level-complete button by clearing its
		// materials. HappinessToGetStars may have no more entries than Stars.
		for (int i = 0; i < Game_Props.m_GameLogic.HappinessToGetStars.Length; i++) {
			if (m_CurrentHappinessLevel >= Game_Props.m_GameLogic.HappinessToGetStars [i]) {
				numOfStars++;
				Stars [i].SetActive (true);
				LevelComplateButton.GetComponent<Image> ().material = null;
				LevelComplateButton.transform.GetChild (0).GetComponent<Image> ().material = null;
			} else {
				Stars [i].SetActive (false);
			}
		}

		// The needle swings up to 13.5 degrees each way. With LevelCompleteHappiness 10 and a
		// score of 5, the target is 360 - 6.75 = 353.25. With LevelLoseHappiness -10 and a score
		// of -5, it is 6.75. A score past either bound leaves the target unchanged.
		if (m_CurrentHappinessLevel >= 0) {
			if(m_CurrentHappinessLevel <= LevelCompleteHappiness)
				HappyArrowAngleZ = 360f - (13.5f * m_CurrentHappinessLevel) / LevelCompleteHappiness;
		} 
		else if (m_CurrentHappinessLevel >= LevelLoseHappiness) {
			HappyArrowAngleZ  = (13.5f * m_CurrentHappinessLevel) / LevelLoseHappiness ;
		} 


		if ( m_CurrentHappinessLevel >= LevelCompleteHappiness) {
			// ShowLevelComplate rechecks the score when it fires. While it is pending, the early
			// return above ignores further mood changes.
			Invoke("ShowLevelComplate",4);
		}  
		else if (m_CurrentHappinessLevel <= LevelLoseHappiness) {
			InGameMenu.SetActive (false);
			Game_Props.m_IsGameOver = true;
			Game_Props.m_GameLogic.m_SoundManager.PlayGameOverSound ();
			ScoreText = GameOverScoreText;
			Game_Props.m_GameLogic.LevelLose_PS.Play(true);
			Invoke ("ShowgameOverMenu", 4);
		}

		else if (Game_Props.m_GameLogic.HumanContainer.IsEveryoneHappy()) {
			if (numOfStars > 0) {
				// The time scale is reset to 1 so that SpeedUp does not shorten the four-second
				// delay.
				Time.timeScale = 1;
					Invoke ("ShowLevelComplateMenu", 4);

			} else {
				InGameMenu.SetActive (false);
				Game_Props.m_IsGameOver = true;
				Game_Props.m_GameLogic.m_SoundManager.PlayGameOverSound ();
				ScoreText = GameOverScoreText;
				Game_Props.m_GameLogic.LevelLose_PS.Play(true);
				Invoke ("ShowgameOverMenu", 4);
			}

		}
	}
		
	public void ShowgameOverMenu()
	{
		GameOverMenu.SetActive (true);
		// A game-over menu without a Score_Board has no score to count.
		if (ScoreText == null)
			return;
		Game_Props.m_GameLogic.m_SoundManager.PlayScoreCounterSound ();
		// Counts the score up from the text's current value every 0.01 seconds until CountScore
		// cancels itself.
		InvokeRepeating ("CountScore", 0, 0.01f);
	}

	public void LevelComplateClicked()
	{
		
		Game_Props.m_GameLogic.m_SoundManager.ButtonClick ();
		// The button stays locked while its material is still the desaturated one.
		// UpdateHappinessLevel clears it at the first star threshold, and RestartSimulation
		// assigns DesaturatedMaterials again.
		if (LevelComplateButton.GetComponent<Image> ().material.name == "Desaturate_M")
			return;
		// Cancels the pending automatic check so the completion sequence does not start a second
		// time.
		CancelInvoke ("ShowLevelComplate");
		ShowLevelComplateMenu ();
	}

	/// <summary>
	/// Sets m_IsGameOver, which also makes UpdateHappinessLevel ignore later moods, plays the win
	/// effects and shows the results four seconds later.
	/// </summary>
	void ShowLevelComplateMenu()
	{
		Time.timeScale = 1;
			InGameMenu.SetActive (false);
			Game_Props.m_IsGameOver = true;
			Game_Props.m_GameLogic.m_SoundManager.PlayLevelComplateSound ();
			Game_Props.m_GameLogic.LevelComplate_PS.Play (true);

			Invoke ("ShowLevelComplateInvoke", 4);

	}

	void ShowLevelComplateInvoke()
	{
		// Stars are recounted from the final score; thresholds 3, 6 and 9 with a score of 7 give
		// two stars.
		int numOfStars = 0;
		for (int i = 0; i < Game_Props.m_GameLogic.HappinessToGetStars.Length; i++) {
			if (m_CurrentHappinessLevel >= Game_Props.m_GameLogic.HappinessToGetStars [i]) {
				numOfStars++;
			}
		}

		if (Application.loadedLevelName != "Level_Tutorial") {
			// Stars and the unlock count are written only when this run beats the saved stars, and the
			// count only when it grows. Level_24 writes no unlock, so the count never reaches 25.
			if (PlayerPrefs.GetInt ("Level_" + (nextLevelIndx - 1).ToString () + "_Stars") < numOfStars) {
				PlayerPrefs.SetInt ("Level_" + (nextLevelIndx - 1).ToString () + "_Stars", numOfStars);

				if (Application.loadedLevelName != "Level_24" && PlayerPrefs.GetInt ("UnlockedLevelCount") < nextLevelIndx) {
					PlayerPrefs.SetInt ("UnlockedLevelCount", nextLevelIndx);
				}
			}



		}
		LevelCompleteMenu.SetActive (true);
		// Animator states are named Star_0N, so two stars play Star_02.
		LevelCompleteMenu.GetComponent<Animator> ().Play ("Star_0" + numOfStars.ToString ());
		ScoreText = ComplateScoreText;
		Game_Props.m_GameLogic.m_SoundManager.PlayScoreCounterSound ();
		InvokeRepeating ("CountScore", 0, 0.01f);
	}

	/// <summary>
	/// Adds 100 per tick until the shown score reaches m_CurrentHappinessLevel × 1000; a score of
	/// 12 needs 120 ticks from 0.
	/// </summary>
	void CountScore()
	{
		if (int.Parse (ScoreText.text) >= (m_CurrentHappinessLevel * 1000)) {
			Game_Props.m_GameLogic.m_SoundManager.PlayScoreCounterEndSound();
			Game_Props.m_GameLogic.m_SoundManager.StopScoreCounterSound();
			CancelInvoke("CountScore");
		} else {
			ScoreText.text = (int.Parse (ScoreText.text) + 100).ToString ();
		}
	}

	void ShowLevelComplate()
	{
		// Compares against GameLogic's LevelCompleteHappiness at the moment this delayed check
		// fires.
		if (m_CurrentHappinessLevel >= Game_Props.m_GameLogic.LevelCompleteHappiness) {
			ShowLevelComplateMenu ();
		}
	}

	public void Pause()
	{
		// A time scale of 0 also holds every pending Invoke, since those run on scaled time.
		Time.timeScale = 0;
		Game_Props.m_GameLogic.m_SoundManager.ButtonClick ();
	}

	public void UnPause()
	{
		Game_Props.m_GameLogic.m_SoundManager.ButtonClick ();
		Time.timeScale = 1;

		// Returns to whichever menu belongs to the phase the pause interrupted.
		if (Game_Props.m_IsSimulationOn) {
			InGameMenu.SetActive (true);
		}
		else{
			EditModeMenu.SetActive (true);
		}
	}

	public void LoadNextLevel()
	{
		Game_Props.m_GameLogic.m_SoundManager.ButtonClick ();
		// The time scale goes back to 1 first, because from a pause the one-second Invoke would
		// never fire.
		Time.timeScale = 1;
		LoadingMenu.SetActive (true);
		Invoke ("NextLevelInvoke", 1);

	}

	void NextLevelInvoke()
	{
		Application.LoadLevel ("Level_" + nextLevelIndx);
	}

	public void LoadMainMenu()
	{
		Game_Props.m_GameLogic.m_SoundManager.ButtonClick ();
		Time.timeScale = 1;
		LoadingMenu.SetActive (true);
		Invoke ("LoadMainMenuInvoke", 1);

	}

	void LoadMainMenuInvoke()
	{
		Application.LoadLevel ("MainMenu");
	}


	public void LoadCurrentLevel()
	{
		Game_Props.m_GameLogic.m_SoundManager.ButtonClick ();
		Time.timeScale = 1;
		LoadingMenu.SetActive (true);
		Application.LoadLevel (Application.loadedLevel);
	}
		
	public void SpeedUp()
	{
		Game_Props.m_GameLogic.m_SoundManager.ButtonClick ();
		// Cycles the speed 1 → 1.5 → 2 → 1 and shows the matching one of the three icons under
		// child 2 of InGameMenu.
		if (Time.timeScale == 2) {
			InGameMenu.transform.GetChild (2).GetChild (0).gameObject.SetActive (true);
			InGameMenu.transform.GetChild (2).GetChild (1).gameObject.SetActive (false);
			InGameMenu.transform.GetChild (2).GetChild (2).gameObject.SetActive (false);
			Time.timeScale = 1;
		} else {
			
			Time.timeScale += 0.5f;
			if (Time.timeScale == 1.5f) {
				InGameMenu.transform.GetChild (2).GetChild (0).gameObject.SetActive (false);
				InGameMenu.transform.GetChild (2).GetChild (1).gameObject.SetActive (true);
				InGameMenu.transform.GetChild (2).GetChild (2).gameObject.SetActive (false);
			} else {
				InGameMenu.transform.GetChild (2).GetChild (0).gameObject.SetActive (false);
				InGameMenu.transform.GetChild (2).GetChild (1).gameObject.SetActive (false);
				InGameMenu.transform.GetChild (2).GetChild (2).gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Returns the level to its state before the simulation: normal speed, the first speed icon, a
	/// locked level-complete button, no stars, a zeroed score and needle, and idle mode. It then
	/// lets GameLogic reset the world.
	/// </summary>
	public void RestartSimulation()
	{
		Time.timeScale = 1;

		InGameMenu.transform.GetChild (2).GetChild (0).gameObject.SetActive (true);
		InGameMenu.transform.GetChild (2).GetChild (1).gameObject.SetActive (false);
		InGameMenu.transform.GetChild (2).GetChild (2).gameObject.SetActive (false);
		LevelComplateButton.GetComponent<Image> ().material = DesaturatedMaterials;
		LevelComplateButton.transform.GetChild (0).GetComponent<Image> ().material = DesaturatedMaterials;
		// Pending outcome calls are cancelled so that a finished run cannot end the restarted one.
		CancelInvoke ("ShowLevelComplate");
		CancelInvoke ("ShowLevelComplateMenu");
		CancelInvoke ("CountScore");
		Game_Props.m_GameLogic.m_SoundManager.ButtonClick ();

		for (int i = 0; i < Stars.Length; i++) {
			Stars [i].SetActive (false);
		}
		HappyArrowAngleZ = 0;
		m_CurrentHappinessLevel = 0;
		HappyIndicator.transform.eulerAngles = Vector3.zero;
		m_Mode = EditorMode.E_IdleMode;
		Alert_NotificationButton.SetActive (false);
		m_SelectedObject = null;
		Game_Props.m_GameLogic.RestartSimulation ();
	}

	public void ShowSlots(GameObject _obj)
	{
		// Locked buttons are ignored.
		if (_obj.GetComponent<Image> ().material.name == "Desaturate_M")
			return;
		foreach (Transform child in _obj.transform.parent) {
			child.GetComponent<Image> ().color = Color.white;
		}

		_obj.GetComponent<Image> ().color = m_ButtonSelectedColor;
		m_Mode = EditorMode.E_EditMode;
		Game_Props.m_GameLogic.m_SoundManager.ObjectSpawnButtonClick();
		Game_Props.m_GameLogic.HideSlots ();
		// Button and ParkObject names must match; when none matches, m_SelectedObject is null.
		m_SelectedObject = Game_Props.m_GameLogic.ParkObjects.Find (w => w.name == _obj.name);
		Game_Props.m_GameLogic.ShowSlots (m_SelectedObject);
	}

	/// <summary>
	/// Toggles delete mode. Either way the selection and the slots are cleared; entering the mode
	/// also clears button highlights and lets GameLogic animate the park objects.
	/// </summary>
	public void DeleteMode()
	{
		Game_Props.m_GameLogic.m_SoundManager.ObjectDeleteButtonClick();
		m_SelectedObject = null;
		Game_Props.m_GameLogic.HideSlots ();
		if (m_Mode == EditorMode.E_DeleteMode) {
			m_Mode = EditorMode.E_IdleMode;

		} else {
			m_Mode = EditorMode.E_DeleteMode;
			foreach (Transform child in EditModeMenu.transform.GetChild(3).GetChild(2)) {
				child.GetComponent<Image> ().color = Color.white;
			}
			Game_Props.m_GameLogic.AnimateParkObject ();
		}

	}


	/// <summary>
	/// Raycasts through the canvas's GraphicRaycaster at a screen point and reports whether any UI
	/// element was hit; the canvas needs a GraphicRaycaster.
	/// </summary>
	bool IsPointerOverUIObject(Canvas _canvas, Vector2 screenPosition)
	{
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = new Vector2(screenPosition.x, screenPosition.y);
		
		GraphicRaycaster uiRaycaster = _canvas.gameObject.GetComponent <GraphicRaycaster>();
		List<RaycastResult> results = new List<RaycastResult>();
		uiRaycaster.Raycast(eventDataCurrentPosition, results);
		
		return results.Count > 0;
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)) {
			LoadMainMenu ();
		}


		if (Input.GetMouseButtonDown (0)) {

			// Clicks over UI belong to the event system, so a button press does not also act on
			// the world.
			if (EventSystem.current.IsPointerOverGameObject ())
				return;
			
			RaycastHit _Hit;
			Ray _Ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			// Only colliders within 100 units of the camera respond.
			if (!Physics.Raycast (_Ray, out _Hit, 100)) {
				return;
			}
			
			if (m_Mode == EditorMode.E_EditMode) {
				if (_Hit.collider.gameObject.GetComponent<Slot> () != null) {
					// Placing spends the selected object's price; ShowSlots sets m_SelectedObject
					// before edit mode is entered.
					if(IsBadgetAvailableForObject(m_SelectedObject.m_Price))
					{
						Game_Props.m_GameLogic.m_SoundManager.ObjectSpawnPlaceClick();
						UpdateBadgetText(-m_SelectedObject.m_Price);
						_Hit.collider.gameObject.GetComponent<Slot> ().SpawnParkObject (m_SelectedObject);
					}
					else
					{
						print ("Not enough badget");
					}
				}
			} else if (m_Mode == EditorMode.E_DeleteMode) {
				if (_Hit.collider.gameObject.GetComponent<ParkObject> () != null) {

					Game_Props.m_GameLogic.m_SoundManager.ObjectDeletePlaceClick();
					// Deleting refunds the object's full price.
					UpdateBadgetText (_Hit.collider.gameObject.GetComponent<ParkObject> ().m_Price);
					_Hit.collider.gameObject.GetComponent<ParkObject> ().Delete ();
				}

			} else if (m_Mode == EditorMode.E_PlayMode) {
				if (_Hit.collider.gameObject.GetComponent<AI> () != null) {

					Game_Props.m_GameLogic.CameraBehavior.MoveToLocation(_Hit.transform.position);
				} else if(_Hit.collider.tag == "Gate") {
					// A gate reacts only while its base layer is in the Open state.
					if(_Hit.collider.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash ==  Animator.StringToHash("Base Layer.Open"))
					{
						_Hit.collider.GetComponent<Animator>().Play("ReOpen");
					}
				}
			}
		}

		if (m_Mode == EditorMode.E_PlayMode) {
			// Each frame the needle eases 10% of the remaining angle toward HappyArrowAngleZ, and
			// it holds still while paused.
			if(Time.timeScale != 0)
				HappyIndicator.transform.eulerAngles = new Vector3 (HappyIndicator.transform.eulerAngles.x, HappyIndicator.transform.eulerAngles.y, Mathf.LerpAngle (HappyIndicator.transform.eulerAngles.z, HappyArrowAngleZ, 0.1f));
		}


	}

	/// <summary>
	/// Clears the button highlights, enters play mode so that clicks reach people and gates and the
	/// needle moves, then starts GameLogic's simulation.
	/// </summary>
	public void StartSimulation()
	{

		foreach (Transform child in EditModeMenu.transform.GetChild(3).GetChild(2)) {
			child.GetComponent<Image> ().color = Color.white;
		}
		Game_Props.m_GameLogic.m_SoundManager.ButtonClick();
		m_Mode = EditorMode.E_PlayMode;
		Game_Props.m_GameLogic.StartSimulation ();
	}


	public void ShowBadMoodHuman()
	{
		Game_Props.m_GameLogic.ShowBadMoodHuman();
	}


	/// <summary>
	/// Places the selected object into the given slot without a budget check, so m_SelectedObject
	/// must already be set, for example by ShowSlots.
	/// </summary>
	public void SpawnTutorialItem (GameObject Slot)
	{
		Game_Props.m_GameLogic.m_SoundManager.ObjectSpawnPlaceClick();
		UpdateBadgetText(-m_SelectedObject.m_Price);
		Slot.GetComponent<Slot> ().SpawnParkObject (m_SelectedObject);
	}

	public void ShareButtonClicked()
	{
		// Asks the page hosting the web build to open a share dialog in a popup window.
		Application.ExternalEval ("window.open('https://www.facebook.com/dialog/feed?" +
		                           "app_id=YOUR_FACEBOOK_APP_ID" +
		                           "&display=popup" +
		                           "&description=Let%27sBuild%20Peace%20Park" +
		                           "&link=http://game.example/" +
		                           "&redirect_uri=http://share.example/"+
		                           "','Peace Park')");
		
		
	}


}
