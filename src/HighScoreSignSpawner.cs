/*
 * In endless levels, spawns distance signs at growing intervals, one highscore sign as the run
 * nears the stored best, and a stage sign at start. In other levels it disables itself. Each sign
 * spawns ahead of the right camera edge and is pulled back by how far the run has overshot its
 * threshold, then handed to the scroll controller.
 */
using UnityEngine;

public class HighScoreSignSpawner : MonoBehaviour 
{
	private ScrollController sCtrl;
	private bool HsignSpawned = false;
	private float ScoreSignOffset = 2.5f;
    private readonly float meterToDist = 2.5f;

	private float playerPosition;

	private float ScreenSizeM;
	private float parallaxOffset = 3f; // extra distance to prevent sign from displaying early
	private int nextDistanceValue;

	/// <summary>
	/// The distances run 10, 25, 50, 75 … 200, 250 … 1000, 1100 and so on.
	/// </summary>
	private void SetNextValue()
	{
		if (nextDistanceValue < 25)
		{
			nextDistanceValue += 15;
		}
		else if (nextDistanceValue < 200)
		{
			nextDistanceValue += 25;
		}
		else if (nextDistanceValue < 1000)
		{
			nextDistanceValue += 50;
		}
		else
		{
			nextDistanceValue += 100;
		}
	}

	void Init()
	{
		nextDistanceValue = 10;
		sCtrl = GameController.Instance.ScrollController;
		
		playerPosition = PlayerControl.GetDefaultPositionX();

		// For example, cameraRight 10 and player x 2 give (10 − 2 + 2.5) × 0.4 = 4.2. A sign then
		// spawns 6.3 meters before its distance.
		ScreenSizeM = (ScreenInfo.cameraRight - playerPosition + ScoreSignOffset) * .4f;

        if (GameController.Instance.IsEndlessLevel())
        {
            SpawnStageSign(2.35f);
        }
        else
        {
            this.enabled = false;
        }
	}

	public void Reset()
	{
		HsignSpawned = false;
		nextDistanceValue = 10;
	}

	void Update () 
	{
		// The first Update only initializes. Reset keeps the cached controller, so it does not
		// re-run Init.
		if (sCtrl == null)
		{
            Init();
            return;
		}

		float currentMeters = sCtrl.GetMetersF();

		CheckForDistanceSign(currentMeters);
	
		if (GameController.Instance.IsEndlessLevel())
			CheckForHighscore(currentMeters);
	}

	// only in endless runner
	private void CheckForHighscore(float currentMeters)
	{
		// For example, a highscore of 300 and a lead of 6.3 arm the sign from 293.7 meters. A run
		// already past that spawns it at once with a larger pull-back.
		if (currentMeters >= GameController.Instance.GetPlayerHighscore( -1 ) - (ScreenSizeM * 1.5f)) //Account for 2 coins that get placed
		{
			if (!HsignSpawned && GameController.Instance.GetPlayerHighscore( -1 ) != 0)
				SpawnHSign((currentMeters - (GameController.Instance.GetPlayerHighscore( -1 ) - ScreenSizeM * 1.5f))* meterToDist);
		}
		else
		{
			// Dropping back below the threshold rearms the highscore sign.
			if (HsignSpawned)
				HsignSpawned = false;
		}
	}

	private void CheckForDistanceSign(float currentMeters)
	{
		if (currentMeters >= nextDistanceValue - ScreenSizeM * 1.5f)
		{
			SpawnMeterSign((currentMeters - (nextDistanceValue - ScreenSizeM * 1.5f))* meterToDist);
		}
	}
		
	private void SpawnHSign(float xDiff = 0)
	{
		HsignSpawned = true;

        // The flag is set before this check, so a highscore under 7 never gets a sign.
        if (GameController.Instance.GetPlayerHighscore(-1) < 7)
            return;

        GameObject signObj = AssetLoaderSDL.Instance.GetAsset(4015);
		
		signObj.transform.position = new Vector3(GameController.Instance.ScrollController.GetGameOffset() + ScreenInfo.cameraRight + ScreenSizeM * .5f + ScoreSignOffset + parallaxOffset - xDiff, 0.9f, 2.3f);
        signObj.transform.Find("Score Text").GetComponent<TextMesh>().text = GameController.Instance.GetPlayerHighscore( -1 ) + "m";
		
		sCtrl.AddMiscItem( signObj, 0 );
	}

    public void SpawnStageSign (float xDiff = 0)
    {
        // Unlike the others, xDiff here is a multiple of ScreenSizeM. Init passes 2.35.
        xDiff = xDiff * ScreenSizeM;
        GameObject signObj = AssetLoaderSDL.Instance.GetAsset(4032);

        signObj.transform.position = new Vector3(GameController.Instance.ScrollController.GetGameOffset() + ScreenInfo.cameraRight + ScreenSizeM * .5f + ScoreSignOffset + parallaxOffset - xDiff, 0.9f, 2.3f);
        signObj.transform.localScale = new Vector3(1.4f, 1.4f, 1);
        signObj.transform.Find("Score Text").GetComponent<TextMesh>().text = GameController.Instance.GetPlayerHighscore(-1) + "m";

        sCtrl.AddMiscItem(signObj, 0);
    }

	private void SpawnMeterSign(float xDiff = 0)
	{		
        if (!GameController.Instance.IsEndlessLevel())
            return;

		GameObject signObj = AssetLoaderSDL.Instance.GetAsset(4016);
		
		signObj.transform.position = new Vector3(GameController.Instance.ScrollController.GetGameOffset() + ScreenInfo.cameraRight + ScreenSizeM * .5f + ScoreSignOffset + parallaxOffset - xDiff, 0.3f, 2.4f);
        signObj.transform.Find("Distance Text").GetComponent<TextMesh>().text = nextDistanceValue + "m";

		sCtrl.AddMiscItem( signObj, 0 );

		// Distances under 100 use the small board. From 100 to 999 the large board is narrowed to
		// 0.75 in x.
		bool isSmallSign = nextDistanceValue < 100;
		signObj.transform.Find("DistanceSign_Large").gameObject.SetActive(!isSmallSign);
		signObj.transform.Find("DistanceSign_Small").gameObject.SetActive(isSmallSign);

		if (nextDistanceValue < 1000 && nextDistanceValue >= 100)
		{
			signObj.transform.Find("DistanceSign_Large").localScale = new Vector3(0.75f, 1f, 1);
		}
		
		// The next value advances only after a sign spawns, so one sign spawns per frame until the
		// threshold catches up.
		SetNextValue();
	}
		
}
