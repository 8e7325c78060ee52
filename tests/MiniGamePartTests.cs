/*
 * Checks the mini-game's coin, hand, gauge and background strokes one at a time. Each is driven
 * with Host.Step and Host.Run, then checked by position, angle, shader cutoff, vertex colour,
 * texture offset or whether it has been destroyed.
 */
using UnityEngine;
using Xunit;

public class MiniGamePartTests : SceneTest
{
	[Fact]
	public void CoinMovesStopsIsAbsorbedAndExplodes ()
	{
		GameObject lane = Make ("Lane");
		GameObject go = Make ("Coin", lane);
		go.AddComponent<Animator> ();
		MiniGameCoin coin = go.AddComponent<MiniGameCoin> ();
		coin.SetSpeed (0.5f);
		Assert.Equal (0.5f, coin.GetSpeed ());
		// SetSpeed caps the speed at 1, so 3 reads back as 1.
		coin.SetSpeed (3f);
		Assert.Equal (1f, coin.GetSpeed ());
		coin.SetSpeed (0.5f);
		// At speed 0.5, one second of movement carries the coin from x = 0 to x = -5.
		coin.StartMoving ();
		Host.Run (1f);
		Assert.Equal (-5f, coin.transform.position.x, 3);

		// A stopped coin holds still. After Continue, with the lane turned 90°, it keeps moving
		// along the lane's own axis: local x goes from -5 to -6 in 0.2 s, which lands at world (0,
		// -6).
		coin.StopMoving ();
		Host.Run (0.5f);
		Assert.Equal (-5f, coin.transform.position.x, 3);
		coin.Continue ();
		lane.transform.localRotation = Quaternion.Euler (0, 0, 90);
		Host.Run (0.2f);
		Near (new[] { 0f, -6f }, coin.transform.position.x, coin.transform.position.y);

		lane.transform.localRotation = Quaternion.identity;
		coin.transform.localPosition = new Vector3 (1, 2, 0);
		// AbsorbCoin from local (1, 2) pulls the coin to about x = -1 within 0.1 s and fires the
		// Hit trigger. The coin is destroyed by 0.22 s.
		coin.AbsorbCoin ();
		Host.Run (0.1f);
		Assert.InRange (coin.transform.localPosition.x, -1.5f, -0.5f);
		Assert.Contains ("Hit", coin.GetComponent<Animator> ().triggers);
		Host.Run (0.12f);
		Assert.True (coin == null);

		MiniGameCoin bomb = Make ("Coin", lane).AddComponent<MiniGameCoin> ();
		bomb.transform.localPosition = new Vector3 (-6, 0, 0);
		// An exploding coin still exists after 0.05 s and is gone by 0.15 s.
		bomb.ExplodeCoin ();
		Host.Step (0.05f);
		Assert.True (bomb != null);
		Host.Run (0.1f);
		Assert.True (bomb == null);
	}

	[Fact]
	public void HandStrokesDownAndBackAndSwaysOnlyWhileTimeRuns ()
	{
		MiniGameHand hand = Make ("Hand").AddComponent<MiniGameHand> ();
		Host.Step ();
		// The first Stroke takes the hand down to y = -1 and turns it to 335°, that is -25°,
		// within 0.1 s. A second Stroke brings both back to 0.
		hand.Stroke ();
		Host.Run (0.1f);
		Assert.Equal (-1f, hand.transform.localPosition.y, 1);
		Assert.Equal (335f, hand.transform.localEulerAngles.z, 2);
		hand.Stroke ();
		Host.Run (0.1f);
		Assert.Equal (0f, hand.transform.localPosition.y, 1);
		Assert.Equal (0f, hand.transform.localEulerAngles.z, 2);

		// Between strokes the hand moves every frame, but with timeScale 0 it stays put.
		Vector3 before = hand.transform.localPosition;
		Host.Step ();
		Assert.NotEqual (before, hand.transform.localPosition);
		Time.timeScale = 0f;
		before = hand.transform.localPosition;
		Host.Run (0.2f);
		Assert.Equal (before, hand.transform.localPosition);
	}

	[Fact]
	public void GaugeEasesItsCutoffThroughTheCurve ()
	{
		MiniGameGauge gauge = Make ("Gauge").AddComponent<MiniGameGauge> ();
		Material material = Make ("Radial_Renderer", gauge.gameObject).AddComponent<MeshRenderer> ().material;
		// The curve maps 0 to 1 and 1 to 0, so an empty gauge shows a cutoff of 1.
		Host.Set (gauge, "AlphaAdjustment", new AnimationCurve (new Keyframe (0, 1), new Keyframe (1, 0)));
		Host.Step ();
		Assert.Equal (1f, material.GetFloat ("_Cutoff"));

		// 150 is clamped to 100. The cutoff then eases from just under 1 down to 0 over two
		// seconds instead of jumping.
		gauge.SetPercentage (150f);
		Assert.Equal (100f, gauge.GetPercentage ());
		Host.Step ();
		Assert.InRange (material.GetFloat ("_Cutoff"), 0.8f, 0.99f);
		Host.Run (2f);
		Assert.InRange (material.GetFloat ("_Cutoff"), 0f, 0.01f);

		// Passing true jumps straight to the value for 40 %, a cutoff of 0.6.
		gauge.SetPercentage (40f, true);
		Host.Step ();
		Assert.Equal (0.6f, material.GetFloat ("_Cutoff"), 4);
		// A new target while easing eases on from the value shown.
		gauge.SetPercentage (100f);
		Host.Step ();
		float shown = material.GetFloat ("_Cutoff");
		gauge.SetPercentage (0f);
		Host.Step ();
		Assert.InRange (material.GetFloat ("_Cutoff"), shown, 0.6f);
	}

	[Fact]
	public void BackgroundSpawnsScrollingStrokes ()
	{
		GameObject prefab = new GameObject ("BGStroke");
		prefab.AddComponent<MeshRenderer> ();
		prefab.AddComponent<MeshFilter> ().sharedMesh.uv = new Vector2[4];
		// The prefab carries a four-UV mesh and a MiniGameBGLine with resetTime 0.5.
		Host.Set (prefab.AddComponent<MiniGameBGLine> (), "resetTime", 0.5f);
		Host.RegisterPrefab ("MiniGame/BGStroke", prefab);
		GameObject spawner = Make ("Background");
		spawner.transform.position = new Vector3 (0, 1, 0);
		spawner.AddComponent<MiniGameLineSpawner> ();
		// Two steps fill the spawner with 50 strokes at x = 4, rising 0.2 apart: -5 + 49 × 0.2 =
		// 4.8.
		Host.Step ();
		Host.Step ();

		Assert.Equal (50, spawner.transform.childCount);
		Transform first = spawner.transform.GetChild (0), last = spawner.transform.GetChild (49);
		Near (new[] { 4f, -5f, 4f, 4.8f }, first.position.x, first.position.y, last.position.x, last.position.y);
		Assert.Equal (0.2f, spawner.transform.GetChild (1).position.y - first.position.y, 4);
		Assert.Equal ("MiniGame", first.GetComponent<Renderer> ().sortingLayerName);
		// Vertex alpha differs along the column, from 0.25 on the first stroke's fourth vertex to
		// 0.24 on the last stroke's first.
		Assert.Equal (0.25f, first.GetComponent<MeshFilter> ().mesh.colors [3].a, 4);
		Assert.Equal (0.24f, last.GetComponent<MeshFilter> ().mesh.colors [0].a, 4);

		Material material = first.GetComponent<Renderer> ().material;
		float x = material.mainTextureOffset.x;
		// The texture offset moves left every step and still lies between -1.6 and 1 after two
		// seconds.
		Host.Step ();
		Assert.True (material.mainTextureOffset.x < x);
		Host.Run (2f);
		Assert.InRange (material.mainTextureOffset.x, -1.6f, 1f);
	}
}
