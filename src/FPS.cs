/*
 * Shows frames per second and milliseconds per frame, averaged over each second of real time, in a
 * hidden GUIText that is created on first use and destroyed when the component is disabled.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class FPS : MonoBehaviour {
	
	private GUIText gui;
	private float lastInterval;
	private float frames = 0;
	private float updateInterval = 1;
	
	//update UI Text every 1 second to show FPS
	
	// Use this for initialization
	void Start () {
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}
	
	void OnDisable()
	{
		if (gui)
			DestroyImmediate(gui.gameObject);
	}
	
	void Update()
	{
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		// Real time is used, so the count is unaffected by timeScale. For example, 45 frames over
		// 1.02 s give 44.12 fps and 22.7 ms.
		if (timeNow > lastInterval + updateInterval)
		{
			if (!gui)
			{
				GameObject go = new GameObject("FPS Display");
				go.AddComponent<GUIText>();
				// The display object is hidden and never saved with the scene, so OnDisable
				// destroys it.
				go.hideFlags = HideFlags.HideAndDontSave;

				go.transform.position = new Vector3(0, 0, 0);

				gui = go.GetComponent<GUIText>();
				gui.pixelOffset = new Vector2(10f,Screen.height/2);
				gui.color = Color.blue;
				gui.fontSize = 20;
				gui.fontStyle = FontStyle.Bold;
			}

			//set the FPS value and the frame time
			float fps = frames / (timeNow - lastInterval);
			// Raising fps to a tiny floor keeps the division from reaching zero.
			float ms = 1000.0f / Mathf.Max(fps, 0.00001f);
			
			gui.text = "ms: " + ms.ToString("f1") + "\nfps: " + fps.ToString("f2");

			frames = 0;
			lastInterval = timeNow;
		}

	}
}
