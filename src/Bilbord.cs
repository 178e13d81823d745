using UnityEngine;

public class Bilbord : MonoBehaviour
{
	public bool m_UseUpdate = true;

	// Use this for initialization
	void Start ()
	{
		// Copying the camera rotation makes the sprite face the view plane. Update repeats this
		// only while m_UseUpdate is set.
		transform.rotation = Camera.main.transform.rotation;
		if(GetComponent<Animator>()!= null)
		{
			GetComponent<Animator>().enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_UseUpdate)
		{
			transform.rotation = Camera.main.transform.rotation;
		}
	}
}
