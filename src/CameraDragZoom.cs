/*
 * Pans a camera rig by one-finger or mouse drag and zooms the main camera's field of view by
 * two-finger pinch or scroll wheel, once per frame unless time is paused, the script is disabled
 * or the game is over. After each drag the rig's x and z are clamped to the minX..maxX and
 * minZ..maxZ bounds. MoveToLocation, called by GameLogic, glides the rig toward a clamped target
 * at 100 units per second through a coroutine that restarts itself each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;





public class CameraDragZoom : MonoBehaviour{

	private Vector3 dragOrigin;
	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float perspectiveZoomSpeedAndroidWP = 0.5f;    // The rate of change of the field of view in perspective Android mode.
	
	public bool isEnabled = true;
	
	public float dragSpeed = -10f;
	/// <summary>
	/// World-space bounds for the rig's x and z; y is never clamped here.
	/// </summary>
	public int minX = -892, maxX = 1111, minZ = -880, maxZ = 1145;
	public Vector3 delta = Vector3.zero;
	private Vector3 lastPos = Vector3.zero;
	
	void Awake(){
		
		// Caps the frame rate at 30 and overwrites perspectiveZoomSpeed with the Android value, so
		// only perspectiveZoomSpeedAndroidWP set in the inspector takes effect.
		Application.targetFrameRate = 30;
		perspectiveZoomSpeed = perspectiveZoomSpeedAndroidWP;
	}	
	
	void Update() {
		// Returning when timeScale is 0 also keeps moveCamera from dividing by zero.
		if (Time.timeScale == 0 || isEnabled == false || Game_Props.m_IsGameOver)
			return;
		
		moveCamera();
		zoomCamera();
	}
	
	void moveCamera() {	
		if (Input.touchCount == 2) {
			//there are 2 finger pinch instead, so ignore me because I'm a 1 finger hold'n'drag
			return;	
		}
		
		// The press frame only records the pointer, so the rig does not jump; each later held
		// frame moves by the change since the previous frame.
		if (Input.GetMouseButtonDown(0)){
			lastPos = Input.mousePosition;
		}else{
			if (Input.GetMouseButton(0)){
				delta = Input.mousePosition - lastPos;
				// Caps the pointer motion used in one frame at 40 pixels.
				delta = Vector3.ClampMagnitude (delta, 40.0f);
				// Dividing by timeScale cancels the scaling in deltaTime. With the negative
				// dragSpeed, a 40-pixel rightward move at 0.033 s and timeScale 1 gives -40 *
				// 0.033 * -10 = 13.2 units along local x.
				transform.Translate(-delta.x * Time.deltaTime*(dragSpeed/(Time.timeScale)),0,-delta.y*Time.deltaTime * (dragSpeed/(Time.timeScale)));
				lastPos = Input.mousePosition;
			}
		}
		
		
		// Each axis is clamped on its own after the drag, so a rig past a corner is pulled back on
		// both x and z.
		if(isWithinRightBorder() == false){
			transform.position = new Vector3(maxX,transform.position.y,transform.position.z);
		}
		
		
		
		
		if(isWithinLeftBorder() == false){
			transform.position = new Vector3(minX,transform.position.y,transform.position.z);
		}
		
		
		
		
		if(isWithinTopBorder() == false){
			transform.position = new Vector3(transform.position.x,transform.position.y,maxZ);
		}
		
		
		
		if(isWithinBottomBorder() == false){
			transform.position = new Vector3(transform.position.x,transform.position.y,minZ);
		}
		
		
	}
	
	void zoomCamera(){
		if (Input.touchCount == 2) {
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Positive when the fingers move together. At 200 px apart and then 180 px, the
			// difference is 20, and at speed 0.5 the field of view grows by 10 degrees, which
			// zooms out.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			//perspective mode
			Camera.main.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
			Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView, 40, 65);
			
		}
		
		
		// Scroll steps keep the same 40 to 65 range: +5 only from 60 or below, -5 only from 45 or
		// above.
		if (Input.GetAxis("Mouse ScrollWheel") < 0) {
			//scrolling up
			if(Camera.main.fieldOfView <= 60)
				Camera.main.fieldOfView += 5;
		}
		if (Input.GetAxis("Mouse ScrollWheel") > 0) {
			//scrolling down
			if(Camera.main.fieldOfView >= 45)
				Camera.main.fieldOfView -= 5;
		}	
	}
	
	
	bool isWithinBorders(){
		return isWithinLeftBorder() && isWithinBottomBorder() && isWithinRightBorder() && isWithinTopBorder();
	}
	
	bool isWithinLeftBorder(){
		if(transform.position.x >= minX)	return true;
		return false;
	}
	bool isWithinRightBorder(){
		if(transform.position.x <= maxX)	return true;
		return false;
	}
	bool isWithinTopBorder(){
		if(transform.position.z <= maxZ)	return true;
		return false;
	}
	bool isWithinBottomBorder(){
		if(transform.position.z >= minZ)	return true;
		return false;
	}
	
	
	//added for moving camera when bad mood human exists
	
	public void MoveToLocation(Vector3 objLocation)
	{
		// The target is clamped to the same bounds as dragging, and y is kept at the rig's height,
		// so the glide is horizontal.
		Vector3 _newPos = objLocation;
		if(_newPos.x >= maxX)
		{
			_newPos.x = maxX;
		}
		if(_newPos.x <= minX)
		{
			_newPos.x = minX;
		}
		if(_newPos.z >= maxZ)
		{
			_newPos.z = maxZ;
		}
		if(_newPos.z <= minZ)
		{
			_newPos.z = minZ;
		}

		_newPos.y = transform.position.y;
		// A new target replaces the move still in progress.
		StopCoroutine("Move");
		// Stopping by name ends any Move started by name, so only one glide runs.
		StartCoroutine("Move", _newPos);
	}
	IEnumerator Move(Vector3 loc)
	{
		// MoveTowards never overshoots. At 30 fps a step is about 3.3 units, so a 300-unit trip
		// takes about 90 frames.
		float step = 100*Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, loc, step);
		yield return new WaitForSeconds(0); //So that otherwise the recursive call in if statement wont screw up the script
		
		// After one step and a one-frame wait, a fresh Move starts until the rig is within 1 unit
		// of the target.
		if(Mathf.Abs(Vector3.Distance(transform.position,loc)) > 1f)
		{
			StartCoroutine("Move", loc);
		}
	}
}
