/*
 * Scripts the tutorial scene. Awake locks camera drag and zoom and plays a timed hint sequence.
 * The public methods forward tutorial steps to GUIController, and once the level-complete menu
 * shows, a hint points to the next level.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour {

	public Animator m_Animator;
	public Animator m_CameraTutorial;
	public GameObject m_Seesaw;
	public GameObject Slot;
	public GameObject LevelComplateMenu;

	void Awake()
	{

		// Drag and zoom stay off until EnableCameraMovement restores them.
		m_CameraTutorial.gameObject.GetComponent<CameraDragZoom> ().isEnabled = false;
		StartCoroutine ("StartTutorial");
	}

	/// <summary>
	/// Shows the mouse hint for 3.7 seconds, runs the camera animation for 8.1 seconds, then shows
	/// the finger hint.
	/// </summary>
	IEnumerator StartTutorial()
	{
		m_Animator.Play ("Mouse");
		yield return new WaitForSeconds (3.7f);
		m_Animator.Play ("Idle");
		m_CameraTutorial.enabled = true;
		yield return new WaitForSeconds (8.1f);
		m_CameraTutorial.enabled = false;
		m_Animator.Play ("Finger");

	}

	public void ShowSlots()
	{
		Game_Props.m_GameLogic.m_GUIController.ShowSlots (m_Seesaw);
	}

	public void SpawnObject()
	{
		Game_Props.m_GameLogic.m_GUIController.SpawnTutorialItem (Slot);

	}

	public void StartSimulation()
	{
		Game_Props.m_GameLogic.m_GUIController.StartSimulation ();
		// Swaps the GUI's first child for its second.
		Game_Props.m_GameLogic.m_GUIController.transform.GetChild (0).gameObject.SetActive (false);
		Game_Props.m_GameLogic.m_GUIController.transform.GetChild (1).gameObject.SetActive (true);
	}

	public void EnableCameraMovement()
	{
		m_CameraTutorial.gameObject.GetComponent<CameraDragZoom> ().isEnabled = true;
	}

	public void LoadLevel()
	{

		PlayerPrefs.SetInt ("ShouldPlayTutorial", 1);
		Game_Props.m_GameLogic.m_SoundManager.ButtonClick ();
		Invoke ("InvokeLoadLevel", 1);

	}

	void InvokeLoadLevel()
	{
		Application.LoadLevel ("Level_1");
	}

	void Update()
	{
		// Reschedules after each firing, so the hint replays every three seconds while the menu
		// stays open.
		if (LevelComplateMenu.activeSelf && !IsInvoking ("PlayLevelLoadFingerAnim")) {
			Invoke ("PlayLevelLoadFingerAnim", 3f);
		}
	}

	void PlayLevelLoadFingerAnim()
	{
		m_Animator.Play ("LoadLevel");
	}
}
