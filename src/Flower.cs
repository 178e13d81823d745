/*
 * Faces the camera, then waits a random 0 to 0.5 s before enabling the first child's Animator, so
 * the flowers start out of step.
 */
using UnityEngine;
using System.Collections;

public class Flower : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start ()
	{
		transform.rotation = Camera.main.transform.rotation;
		yield return new WaitForSeconds(Random.Range(0.0f, 0.5f));
		if(transform.GetChild(0).GetComponent<Animator>() != null)
		{
			transform.GetChild(0).GetComponent<Animator>().enabled = true;
		}
	}
}
