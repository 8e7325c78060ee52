/*
 * Measures the main camera's visible world area at depth 10 and publishes it through static fields
 * shared by all instances. Awake records the camera's starting x, caches Camera.main, then
 * measures. Reset takes a new starting x and measures again.
 */
using UnityEngine;


public class ScreenInfo : MonoBehaviour
{
	[HideInInspector]
	public static float screenHeight=0;

	[HideInInspector]
	public static float screenWidth=0;

	[HideInInspector]
	public static float perspectiveScreenHeight=0;

	[HideInInspector]
	public static float perspectiveScreenWidth=0;

	[HideInInspector]
	public static float cameraLeft=0;

	[HideInInspector]
	public static float cameraTop=0;

	[HideInInspector]
	public static float cameraBottom=0;

	[HideInInspector]
	public static float cameraRight=0;

	private static Camera mainCam;
	private float leftRightSubtraction;
	private float origXpos;

	void Awake()
	{
		if(Camera.main != null)
			origXpos = Camera.main.transform.position.x;

		InitCameras();
		UpdateScreenInformation();
	}

	/// <summary>
	/// Needs Camera.main to exist, unlike Awake, which checks for null first.
	/// </summary>
	public void Reset()
	{
		origXpos = Camera.main.transform.position.x;
		UpdateScreenInformation();
	}

	public void UpdateScreenInformation()
	{
		if(mainCam != null)
		{
			// Horizontal camera movement since the recorded start is subtracted from the left and
			// right edges, so they stay where they were. Example: with a start x of 0 and the
			// camera now at 3, a viewport left of -5 gives a cameraLeft of -8, the value at the
			// start.
			leftRightSubtraction = mainCam.transform.position.x-origXpos;

			float distance = 10f;

			cameraBottom = mainCam.ViewportToWorldPoint(new Vector3(0,0,distance)).y;
			cameraTop = mainCam.ViewportToWorldPoint(new Vector3(0,1,distance)).y;
			cameraLeft = mainCam.ViewportToWorldPoint(new Vector3(0,0,distance)).x - leftRightSubtraction;
			cameraRight =  mainCam.ViewportToWorldPoint(new Vector3(1,0,distance)).x - leftRightSubtraction;

			screenWidth = cameraRight-cameraLeft;
			screenHeight = cameraTop - cameraBottom;
		}
	}

	void InitCameras()
	{
		mainCam = Camera.main;
	}

	public static Camera GetMainCamera()
	{
		return mainCam;
	}
}
