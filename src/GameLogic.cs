/// <summary>
/// Game logic. to Handle properties and Manage AI.
/// </summary>

using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Scene-wide controller that builds zone and gate lists, starts and resets the simulation, and
/// polls human moods to drive the bad-mood alert.
/// </summary>
public class GameLogic : MonoBehaviour {

	//for local resourse
	public TextAsset DB_Family;
	public TextAsset DB_Object;

	//list of parkobjects chooses on inspector
	public List<ParkObject> ParkObjects;
	//for count level properties that will complate(possitive or negetive)
	public int LevelCompleteHappiness;
	public int LevelLoseHappiness;
	//happiness amounts that will get the levels
	public int[] HappinessToGetStars;

	/// <summary>
	/// Filled in Awake from the direct children of the scene objects named Zones and Gates.
	/// </summary>
	[HideInInspector] public List<GameObject> Zones;
	[HideInInspector] public List<GameObject> Gates; 
	[HideInInspector] public SoundManager m_SoundManager;
	[HideInInspector] public GUIController m_GUIController;
	[HideInInspector] public CameraDragZoom CameraBehavior;
	[HideInInspector] public ParticleSystem LevelComplate_PS;
	[HideInInspector] public ParticleSystem LevelLose_PS;

	public int Budget;
	public int ActiveButtonsCount;
	[HideInInspector] public Human_Container HumanContainer;

	/// <summary>
	/// Humans whose Mood was below zero at the last check; BadMoodHumanIndx is the cursor
	/// ShowBadMoodHuman cycles through it.
	/// </summary>
	private List<GameObject> BadMoodHumans = new List<GameObject>();
	private int BadMoodHumanIndx;


	void Awake()
	{
		// The tables live in static fields, so they are parsed only when Objects is still null and
		// are reused after later level loads.
		if(Game_Props.Objects == null)
			Game_Props.SetAllBihaviour(DB_Family.text,DB_Object.text);

		Game_Props.Init();
		Game_Props.m_GameLogic = this;

		if(GameObject.Find("CameraPoint"))
			CameraBehavior = GameObject.Find("CameraPoint").GetComponent<CameraDragZoom>();

		// Falls back to the object named CameraPoint_01 when CameraPoint is absent.
		if(CameraBehavior == null)
			CameraBehavior = GameObject.Find("CameraPoint_01").GetComponent<CameraDragZoom>();

		HumanContainer = GameObject.Find("Humans").GetComponent<Human_Container>();
		m_SoundManager = GameObject.Find("Sounds").GetComponent<SoundManager>();
		m_GUIController = GameObject.Find("GUI").GetComponent<GUIController>();

		m_GUIController.UpdateBadgetText(Budget);



		foreach(Transform zone in GameObject.Find("Zones").transform)
		{
			Zones.Add(zone.gameObject);
		}
		foreach(Transform gate in GameObject.Find("Gates").transform)
		{
			Gates.Add(gate.gameObject);
		}

		// Both effects are looked up under the first child of the camera rig.
		LevelComplate_PS = CameraBehavior.transform.GetChild(0).FindChild("PS_Excellent").GetComponent<ParticleSystem>();
		LevelLose_PS = CameraBehavior.transform.GetChild(0).FindChild("PS_GameOver").GetComponent<ParticleSystem>();
	
	}	


	public void HideSlots()
	{
		foreach(GameObject _zone in Zones)
		{
			_zone.GetComponent<Zone>().HideAvailableSlots();
		}
	}

	public void ShowSlots(ParkObject _obj)
	{
		// For Theater and Caffe, only zones reporting exactly 6 available slots are highlighted;
		// every other object highlights slots in all zones.
		if(_obj.m_ObjectName == "Theater" ||_obj.m_ObjectName == "Caffe")
		{
			foreach(GameObject _zone in Zones)
			{
				if(_zone.GetComponent<Zone>().AvailableSlotCount() == 6)
				{
					_zone.GetComponent<Zone>().ShowAvailableSlots();
				}
			}
		}	
		else
		{
			foreach(GameObject _zone in Zones)
			{
				_zone.GetComponent<Zone>().ShowAvailableSlots();
			}
		}
	}

	public void AnimateParkObject()
	{
		foreach(GameObject _zone in Zones)
		{
			_zone.GetComponent<Zone>().AnimateParkObject();
		}

	}

	public void StartSimulation()
	{
		Game_Props.m_IsSimulationOn = true;
		HideSlots();

		HumanContainer.InitAIForSimulation();

		foreach(GameObject _gate in Gates)
		{
			_gate.GetComponent<Animator>().Play("Open");
		}

		if(Application.loadedLevelName != "Level_Tutorial")
		{
			// Polls moods once per second, starting after 1 s, in every level except the one named
			// Level_Tutorial.
			InvokeRepeating("CheckHumansMood", 1f, 1f);
		}
	}

	private void CheckHumansMood()
	{
		// While a game-over or end menu is up, the list and the alert are left as they were.
		if(Game_Props.m_IsGameOver || m_GUIController.LevelCompleteMenu.activeSelf || m_GUIController.GameOverMenu.activeSelf)
		{
			return;
		}

		foreach(GameObject _obj in HumanContainer.Humans)
		{
			if(_obj.GetComponent<AI>().Mood < 0)
			{
				// Find returns null when the human is absent, so each human is added once. A human
				// at Mood -2 is added and later removed once its Mood reaches 0 or more.
				if(BadMoodHumans.Find(w => w == _obj) == null)
				{
					BadMoodHumans.Add(_obj);
				}
			}
			else
			{
				if(BadMoodHumans.Find(w => w == _obj) != null)
				{
					BadMoodHumans.Remove(_obj);
				}
			}
		}

		if(BadMoodHumans != null && BadMoodHumans.Count > 0)
		{
			// The alert button is visible exactly while the list is non-empty; checking activeSelf
			// first avoids redundant SetActive calls.
			if(m_GUIController.Alert_NotificationButton.activeSelf == false)
			{
				m_GUIController.Alert_NotificationButton.SetActive(true);
			}
		}
		else
		{
			if(m_GUIController.Alert_NotificationButton.activeSelf == true)
			{
				m_GUIController.Alert_NotificationButton.SetActive(false);
			}
		}
	}

	public void ShowBadMoodHuman()
	{
		// Wraps the cursor so repeated calls cycle through the list: with 3 entries they show 0,
		// 1, 2, 0. It also resets when the list has shrunk. The list must be non-empty, which the
		// alert button signals.
		if(BadMoodHumanIndx >= BadMoodHumans.Count)
		{
			BadMoodHumanIndx = 0;
		}

		CameraBehavior.MoveToLocation(BadMoodHumans[BadMoodHumanIndx].transform.position);
		BadMoodHumanIndx ++;
		
	}

	public void RestartSimulation()
	{
		// Clears the bad-mood state and stops polling before the AI, gates and zones are reset.
		BadMoodHumanIndx = 0;

		if(BadMoodHumans != null)
		{
			BadMoodHumans.Clear();
		}
		CancelInvoke("CheckHumansMood");

		Game_Props.m_IsSimulationOn = false;

		HumanContainer.ResetAI();

		foreach(GameObject _gate in Gates)
		{
			_gate.GetComponent<Animator>().Play("Closed");
		}
		
		foreach(GameObject _zone in Zones)
		{
			_zone.GetComponent<Zone>().ResetZone();
		}
	}

	
	
	public bool HasPlayerSpawnedObject()
	{
		foreach(GameObject _zone in Zones)
		{
			// Returns true as soon as any zone holds at least one object.
			List<ParkObject> _ObjectList = _zone.GetComponent<Zone>().GetAllObjectsInZone();
			if(_ObjectList.Count > 0)
			{
				return true;
			}
		}	
		return false;

	}
}
