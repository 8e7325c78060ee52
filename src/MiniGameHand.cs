/*
 * Animates the strumming hand. Stroke flips the direction and restarts a 0.05-second timer, and
 * StrokeUpdate moves the hand down one unit and tilts it 25 degrees. Strokes alternate between
 * going down and going back up. A small circular drift is added each frame while time runs.
 */
using UnityEngine;

public class MiniGameHand : MonoBehaviour {
	
	private Vector3 origPosition;
	private Vector3 origRotation;
	
	private Vector3 endPosition;
	private Vector3 endRotation;
	
	public bool stroke;
	public int direction;
	public float counter;
	public float time;
	
	private float movementCounter;
	private float moveAmplitude;
	private float moveFrequency;
	
	void Start () {
		origPosition = transform.localPosition;
		endPosition = origPosition + Vector3.down;
		
		origRotation = transform.localEulerAngles;
		endRotation = origRotation - Vector3.forward * 25;
		
		time = 0.05f;
		counter = time;
		
		direction = -1;
		
		moveAmplitude = 0.0025f;
		moveFrequency = 10.0f;
	}
	
	public void Stroke() {
		stroke = true;
		direction *= -1;
		counter = time;
	}
	
	void LateUpdate() {
		StrokeUpdate();
		BasicMovementUpdate();
	}
	
	private void StrokeUpdate() {
		if (stroke) {
			if (counter > 0) {
				counter -= Time.deltaTime;
				if (counter <= 0) {
					counter = 0.0f;
					stroke = false;
				}
			}
			
			// With a direction of 1, t rises from 0 to 1 as the counter falls; with -1 it falls
			// from 1 to 0. Halfway through, both give 0.5.
			float t = direction == 1 ? 1f - (counter / time) : (counter / time);
				
			transform.localPosition = Vector3.Lerp(origPosition, endPosition, t);
			transform.localEulerAngles = Vector3.Lerp(origRotation, endRotation, t);
		}
	}
	
	private void BasicMovementUpdate() {
		if(Time.timeScale > 0.0f){
			movementCounter += Time.deltaTime;
			float offsetX = moveAmplitude * Mathf.Cos(moveFrequency * movementCounter);
			float offsetY = moveAmplitude * Mathf.Sin(moveFrequency * movementCounter);
			transform.localPosition += new Vector3(offsetX, offsetY, 0f);
		}
	}
}
