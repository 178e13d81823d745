using UnityEngine;

/// <summary>
/// Spins about the Y axis at speed degrees per second, from a random start angle.
/// </summary>
public class SwarmCenter : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
		transform.Rotate(new Vector3(0, Random.Range(0f, 360f), 0));
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0, speed * Time.deltaTime, 0));
	}
}
