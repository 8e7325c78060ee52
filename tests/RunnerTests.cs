/*
 * Tests single obstacles and effects inside a running level, without the menu. Run reuses one
 * game, sets the level (endless 3101 unless another is given) and loads the game room. It then
 * builds the camera, the screen edges, the height colliders and a player that starts running, so
 * calling Run again gives a fresh player on the same save data. Touch fakes a trigger by sending
 * OnTriggerEnter2D, and Shockwave makes a collider tagged as a shockwave. Dead and Missions read
 * the result from the current player control and from the first two mission slots.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RunnerTests : SceneTest
{
	GameController game;
	GameObject player;

	// The game room of a level with its camera, screen edges and a running player.
	void Run (int level = 3101)
	{
		if (game == null)
			game = StartGame ();
		game.CurrentLevel = DB.instance.GetCategory (4).items.Find (i => i.code == level);
		game.LoadGameRoom ();
		Sounds ("BoostScaffold", "RopeSwing");
		Camera cam = Make ("Main Camera").AddComponent<Camera> ();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3 (0, 0, -10);
		Make ("ScreenInfo").AddComponent<ScreenInfo> ();
		// Makes HeightColliders with one child, HeightCol, and puts the HeightColliders component
		// on the parent; the gap test finds the child by that path.
		Make ("HeightCol", Make ("HeightColliders")).transform.parent.gameObject.AddComponent<HeightColliders> ();
		player = Make ("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody2D> ();
		player.AddComponent<BoxCollider2D> ();
		player.AddComponent<StateSwitcher> ();
		player.AddComponent<PlayerCollisionResponder> ();
		player.AddComponent<PlayerControl_Stage> ().StartRunning ();
	}

	Collider2D Body { get { return player.GetComponent<Collider2D> (); } }
	bool Dead { get { return game.stateSwitcher.GetCurrentControl ().playerDead; } }

	static Collider2D Shockwave ()
	{
		GameObject wave = Make ("Shockwave");
		wave.tag = "Shockwave";
		return wave.AddComponent<BoxCollider2D> ();
	}

	static void Touch (Component target, Collider2D col) { target.SendMessage ("OnTriggerEnter2D", col); }

	/// <summary>
	/// Slot 0 then slot 1, for example '1/5 0/4' after one dodge has counted for the first mission.
	/// </summary>
	string Missions { get { return game.GetComponent<MissionController> ().GetActiveMissions () [0].GetIconDescription () + " " + game.GetComponent<MissionController> ().GetActiveMissions () [1].GetIconDescription (); } }

	[Fact]
	public void FlamesFitTheirSpriteAndKillThePlayer ()
	{
		Run ();
		GameObject volcano = Make ("ObstacleVolcano");
		AudioSource source = volcano.AddComponent<AudioSource> ();
		source.clip = new AudioClip ();
		GameObject[] flames = { Make ("Flame", volcano), Make ("Flame", volcano) };
		foreach (GameObject flame in flames) {
			flame.AddComponent<BoxCollider2D> ();
			// Each flame shows frame 01, whose bounds are 0.8 by 2; after a step the box collider
			// takes that size, and frame 08 shrinks it to zero.
			flame.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = "spr_Pyro01_01.png", bounds = new Bounds (new Vector3 (0, 0.5f, 0), new Vector3 (0.8f, 2, 0)) };
			flame.AddComponent<FlameAnimationEvents> ();
		}
		BoxCollider2D box = flames [0].GetComponent<BoxCollider2D> ();
		Host.Step ();
		Assert.Equal (new Vector2 (0.8f, 2), box.size);
		flames [0].GetComponent<SpriteRenderer> ().sprite = new Sprite { name = "spr_Pyro01_08.png" };
		Host.Step ();
		Assert.Equal (Vector2.zero, box.size);
		flames [0].SendMessage ("Activate");
		// Activate plays the volcano's sound exactly once.
		Assert.Single (source.played);

		// A shockwave hides the flame's sprite, and the hidden flame then no longer kills;
		// reactivating the object shows it again, and touching the other, untouched flame ends the
		// run.
		Touch (flames [0].GetComponent<FlameAnimationEvents> (), Shockwave ());
		Assert.False (flames [0].GetComponent<SpriteRenderer> ().enabled);
		Touch (flames [0].GetComponent<FlameAnimationEvents> (), Body);
		Assert.False (Dead);
		flames [0].SetActive (false);
		flames [0].SetActive (true);
		Assert.True (flames [0].GetComponent<SpriteRenderer> ().enabled);
		Touch (flames [1].GetComponent<FlameAnimationEvents> (), Body);
		Assert.True (Dead);
		Assert.Equal (GameController.GameState.GameOver, game.State ());
	}

	[Fact]
	public void GapTakesTheCrowdAndSwitchesTheHeightCollider ()
	{
		Run ();
		GameObject heightCol = GameObject.Find ("HeightColliders/HeightCol");
		GameObject gap = Make ("Gap");
		GameObject front = Make ("FrontSupportFront", gap), back = Make ("BackSupportFront", gap);
		Make ("FrontSupportBack", gap);
		Make ("BackSupportBack", gap);
		Make ("Barrier", front);
		Make ("Barrier", back);
		back.transform.localPosition = new Vector3 (7, 0, 0);
		GameObject floor = Make ("Floor", front);
		floor.AddComponent<MeshRenderer> ();
		floor.AddComponent<MeshFilter> ().sharedMesh.vertices = new Vector3[4];
		// The floor material is set through Host.Set before the two steps that let the gap build
		// its pieces.
		Host.Set (gap.AddComponent<Gap> (), "floorMat", new Material ());
		Host.Step ();
		Host.Step ();
		// The gap makes an object named 'Gap 0 2' at its own x and places FrontSupportBack 0.7 to
		// the right of it.
		Transform row = GameObject.Find ("Gap 0 2").transform;
		Assert.Equal (row.position.x, gap.transform.position.x);
		Assert.Equal (row.position.x + 0.7f, gap.transform.Find ("FrontSupportBack").position.x, 3);
		Assert.Equal ("Floor", floor.GetComponent<MeshRenderer> ().sortingLayerName);

		// While the player is over the gap the height collider is off: after 1.2 s it is disabled,
		// and after a further second it is back on.
		Host.Run (1.2f);
		Assert.False (heightCol.activeSelf);
		Host.Run (1f);
		Assert.True (heightCol.activeSelf);
		// Disabling the gap removes its 'Gap 0 2' object and counts as one dodge for the first
		// mission.
		gap.SetActive (false);
		Host.Step ();
		Assert.Null (GameObject.Find ("Gap 0 2"));
		Assert.Equal ("1/5 0/4", Missions);

		gap.SetActive (true);
		Host.Run (1.2f);
		Assert.False (heightCol.activeSelf);
		// On a second pass, dropping the player to y -2 while the height collider is off kills it.
		player.transform.position = new Vector3 (player.transform.position.x, -2, 0);
		Host.Step ();
		Assert.True (Dead);
		GameObject barrier = Make ("Barrier");
		barrier.AddComponent<GapBarrier> ();
		// A barrier touch stops the scroll, and a shockwave destroys the gap by the next step.
		Touch (barrier.GetComponent<GapBarrier> (), Body);
		Assert.Equal (0f, game.ScrollController.GetScrollSpeed ());
		Touch (gap.GetComponent<Gap> (), Shockwave ());
		Host.Step ();
		Assert.True (gap == null);
	}

	GameObject Bomb ()
	{
		GameObject bomb = Make ("Bomb");
		bomb.AddComponent<SpriteRenderer> ();
		bomb.AddComponent<CircleCollider2D> ();
		bomb.AddComponent<Rigidbody2D> ();
		Make ("Explosion", bomb).SetActive (false);
		Make ("Glow", bomb).AddComponent<SpriteRenderer> ();
		Make ("Fuse", bomb).AddComponent<SpriteRenderer> ();
		// Velocity is set to zero right after AddComponent, yet with gravity scale 0 the bomb
		// still moves down and turns on its own.
		bomb.AddComponent<ObstacleBomb> ().SetVelocity (Vector2.zero);
		return bomb;
	}

	[Fact]
	public void BombFallsExplodesAndCountsWhenDodged ()
	{
		Run ();
		GameObject bomb = Bomb (), dodged = Bomb ();
		Host.Run (0.5f);
		Assert.InRange (bomb.transform.position.y, -1.4f, -1f);
		Assert.NotEqual (0f, bomb.transform.eulerAngles.z);
		Assert.Equal (0f, bomb.GetComponent<Rigidbody2D> ().gravityScale);
		// Explode swaps the bomb for its Explosion child, leaving nothing that can be seen or hit.
		bomb.GetComponent<ObstacleBomb> ().Explode ();
		Assert.True (bomb.transform.Find ("Explosion").gameObject.activeSelf);
		Assert.False (bomb.GetComponent<SpriteRenderer> ().enabled || bomb.GetComponent<Collider2D> ().enabled);

		// 5.5 units behind the scroll's game offset is far enough that both bombs are removed
		// within two steps. Only the unexploded one counts as dodged, so the mission reads 1/5 and
		// the first dodge counter reads 1.
		float behind = game.ScrollController.GetGameOffset () - 5.5f;
		dodged.transform.position = new Vector3 (behind, 0, 0);
		bomb.transform.position = new Vector3 (behind, 0, 0);
		Host.Step ();
		Host.Step ();
		Assert.True (bomb == null && dodged == null);
		Assert.Equal ("1/5 0/4", Missions);
		Assert.Equal (1, game.GetSaveDataContainer ().hallOfFameSaveData.dodged [0]);
	}

	[Fact]
	public void BombsAndSharksTouchingThePlayerEndTheRun ()
	{
		Run ();
		GameObject bomb = Bomb (), rope = Make ("Rope");
		bomb.tag = "Obstacle_Bomb";
		rope.tag = "Obstacle_Rope";
		Host.Step ();
		// Hitting a rope is harmless, while a bomb kills and explodes; after a new Run, a shark
		// tag kills too.
		Touch (player.GetComponent<PlayerCollisionResponder> (), rope.AddComponent<BoxCollider2D> ());
		Assert.False (Dead);
		Touch (player.GetComponent<PlayerCollisionResponder> (), bomb.GetComponent<Collider2D> ());
		Assert.True (Dead && bomb.transform.Find ("Explosion").gameObject.activeSelf);
		Assert.Equal (GameController.GameState.GameOver, game.State ());

		Run ();
		GameObject shark = Make ("Sharky");
		shark.tag = "Obstacle_Shark";
		Touch (player.GetComponent<PlayerCollisionResponder> (), shark.AddComponent<BoxCollider2D> ());
		Assert.True (Dead);
	}

	[Fact]
	public void RopeCarriesThePlayerAndDiesDown ()
	{
		Run ();
		PlayerControl_Balloon balloon = player.AddComponent<PlayerControl_Balloon> ();
		balloon.enabled = false;
		balloon.HandTransform = Make ("Hand", player).transform;
		Animator rig = Make ("Player_Rig", Make ("Player_Rig_Pivot", player)).AddComponent<Animator> ();
		GameObject rope = Make ("Rope");
		List<ObstacleRopePiece> pieces = new List<ObstacleRopePiece> ();
		for (int i = 0; i < 6; i++) {
			GameObject piece = Make ("Piece" + i, rope);
			// Six pieces 0.275 apart hang straight down; after one step the last one is turned to
			// 330 degrees.
			piece.transform.localPosition = new Vector3 (0, -0.275f * i, 0);
			pieces.Add (piece.AddComponent<ObstacleRopePiece> ());
		}
		rope.AddComponent<ObstacleRope> ();
		Host.Step ();
		Assert.Equal (330f, pieces [5].transform.localEulerAngles.z, 1);

		StateSwitcher switcher = player.GetComponent<StateSwitcher> ();
		// With powerup 4 or 1 active, or with the piece shocked, a touch does not catch the rope,
		// and the rig gets no trigger.
		switcher.currentPowerupID = 4;
		Touch (pieces [5], Body);
		switcher.currentPowerupID = 1;
		Touch (pieces [5], Body);
		switcher.currentPowerupID = 0;
		pieces [5].SetShocked ();
		Touch (pieces [5], Body);
		Assert.Empty (rig.triggers);
		// Cycling the rope's active state clears the shocked piece, so the next plain touch is
		// caught.
		rope.SetActive (false);
		rope.SetActive (true);

		Touch (pieces [5], Body);
		Assert.Contains ("TriggerCatchRope", rig.triggers);
		// Catching holds the player kinematic at scroll speed 13; 0.6 s later the player is let
		// go, with the speed already dropping to between 8 and 12.9.
		Assert.Equal (13f, game.ScrollController.GetScrollSpeed ());
		Assert.True (player.GetComponent<Rigidbody2D> ().isKinematic);
		Assert.Equal (1, Plays ("RopeSwing"));
		Assert.Equal ("0/5 1/4", Missions);
		Host.Run (0.6f);
		Assert.False (player.GetComponent<Rigidbody2D> ().isKinematic);
		Assert.InRange (game.ScrollController.GetScrollSpeed (), 8f, 12.9f);
		float angle = pieces [5].transform.localEulerAngles.z;
		Host.Run (6f);
		// The rope keeps swinging over those six seconds and has stopped by their end, since one
		// more step leaves the angle unchanged.
		Assert.NotEqual (angle, pieces [5].transform.localEulerAngles.z);
		angle = pieces [5].transform.localEulerAngles.z;
		Host.Step ();
		Assert.Equal (angle, pieces [5].transform.localEulerAngles.z);
	}

	[Fact]
	public void SharkHoversFallsAndCountsWhenLeftBehind ()
	{
		Run ();
		GameObject root = Make ("ObstacleShark");
		SharkWithBalloons balloons = root.AddComponent<SharkWithBalloons> ();
		GameObject bundle = Make ("BalloonBundle", root);
		SharkScript shark = Make ("Sharky", Make ("Holder", root)).AddComponent<SharkScript> ();
		Rigidbody2D body = shark.GetComponent<Rigidbody2D> ();
		// The shark starts kinematic and hovers, so its y moves away from 0 within 0.3 s.
		Assert.True (body.isKinematic);
		Host.Run (0.3f);
		Assert.NotEqual (0f, shark.transform.position.y);

		// PlopAndFall hides the balloon bundle and hands the body to physics; staying in a crowd
		// then pushes it to a velocity of (-0.08, 0.65).
		balloons.PlopAndFall (false);
		Assert.False (bundle.activeSelf || body.isKinematic);
		shark.transform.position = Vector3.zero;
		GameObject crowd = Make ("Crowd");
		crowd.tag = "Obstacle_Crowd";
		shark.SendMessage ("OnTriggerStay2D", crowd.AddComponent<BoxCollider2D> ());
		Assert.Equal (0.65f, body.velocity.y, 3);
		Assert.Equal (-0.08f, body.velocity.x, 3);

		// Leaving the shark 5 units behind the game offset and disabling it counts one dodge for
		// the first mission and one in the second dodge counter.
		shark.transform.position = new Vector3 (game.ScrollController.GetGameOffset () - 5, 0, 0);
		shark.gameObject.SetActive (false);
		Assert.Equal ("1/5 0/4", Missions);
		Assert.Equal (1, game.GetSaveDataContainer ().hallOfFameSaveData.dodged [1]);
	}

	[Fact]
	public void WarningMovesWithTheScrollUntilRemoved ()
	{
		Run ();
		GameObject sign = Make ("Warning");
		sign.AddComponent<ObstacleWarning> ();
		Host.Step ();
		Host.Run (0.5f);
		// The sign moves with the scroll and sits between x 4 and 4.2 after half a second.
		Assert.InRange (sign.transform.position.x, 4f, 4.2f);
		// A shockwave removes the free sign, and a sign under an obstacle is removed once it is
		// reactivated; both are gone by the next step.
		Touch (sign.GetComponent<ObstacleWarning> (), Shockwave ());
		GameObject attached = Make ("Warning", Make ("Obstacle"));
		attached.AddComponent<ObstacleWarning> ();
		Host.Step ();
		attached.SetActive (false);
		attached.SetActive (true);
		Host.Step ();
		Assert.True (sign == null && attached == null);
	}

	[Fact]
	public void ShockwaveKnocksObjectsAwayAndRestoresThem ()
	{
		Run ();
		GameObject crate = Make ("Scaffold");
		Rigidbody2D body = crate.AddComponent<Rigidbody2D> ();
		body.isKinematic = true;
		Collider2D col = crate.AddComponent<BoxCollider2D> ();
		Host.SetVisible (crate.AddComponent<SpriteRenderer> (), true);
		crate.AddComponent<DBItemID> ().itemCode = 1002;
		// With item code 1002, SmashAway(1, 2) gives a push of 80 in x, makes the body dynamic
		// with its collider off and plays the scaffold sound once. Disabling the crate restores
		// the kinematic body and the collider.
		crate.AddComponent<ObjectSmashAway> ().SmashAway (1f, 2f);
		Assert.False (body.isKinematic || col.enabled);
		Assert.Equal (80f, body.force.x, 3);
		Assert.Equal (1, Plays ("BoostScaffold"));
		crate.SetActive (false);
		Assert.True (body.isKinematic && col.enabled);

		// On the player, the smash component removes itself without a push; an invisible crate is
		// destroyed, and a rope piece takes its whole rope with it.
		player.AddComponent<ObjectSmashAway> ().SmashAway (1f, 2f);
		GameObject hidden = Make ("Crate");
		hidden.AddComponent<SpriteRenderer> ();
		hidden.AddComponent<ObjectSmashAway> ().SmashAway (1f, 2f);
		GameObject rope = Make ("Rope");
		GameObject piece = Make ("Piece", rope);
		piece.tag = "Obstacle_Rope";
		piece.AddComponent<ObjectSmashAway> ().SmashAway (1f, 2f);
		Host.Step ();
		Assert.Null (player.GetComponent<ObjectSmashAway> ());
		Assert.False (player.GetComponent<Rigidbody2D> ().force.x != 0);
		Assert.True (hidden == null && rope == null && crate.GetComponent<ObjectSmashAway> () == null);
	}

	[Fact]
	public void GearTurnsBySpeedAndSize ()
	{
		Run ();
		GameObject big = Make ("Big");
		big.transform.localScale = new Vector3 (1.5f, 1.5f, 1);
		Gear gear = Make ("Gear", big).AddComponent<Gear> ();
		gear.SetRotationSpeed (1f);
		Host.Run (0.1f);
		// Under a parent scaled 1.5, at speed 1, 0.1 s turns the gear 5 degrees; after
		// ChangeDirection the next 0.1 s turns it back to 0.
		Assert.Equal (5f, gear.transform.localEulerAngles.z, 2);
		gear.ChangeDirection ();
		Host.Run (0.1f);
		Assert.Equal (0f, gear.transform.localEulerAngles.z % 360, 2);
		// Deserialize with true sets the same state that Serialize writes back, and the gear again
		// turns forward 5 degrees.
		gear.Deserialize (new List<object> { true });
		Assert.Equal (new List<object> { true }, gear.Serialize ());
		Host.Run (0.1f);
		Assert.Equal (5f, gear.transform.localEulerAngles.z, 2);
	}

	static void Sign (string path, params string[] parts)
	{
		GameObject prefab = new GameObject (path);
		// Prefabs are registered under 'LevelObjects/', so the spawned signs appear as
		// '<path>(Clone)', each with TextMesh children under the given names.
		Host.RegisterPrefab ("LevelObjects/" + path, prefab);
		foreach (string part in parts)
			Make (part, prefab).AddComponent<TextMesh> ();
	}

	[Fact]
	public void SignsMarkDistancesAndTheHighscore ()
	{
		Sign ("StageSign", "Score Text");
		Sign ("HighscoreSign", "Score Text");
		Sign ("DistanceSign", "Distance Text", "DistanceSign_Large", "DistanceSign_Small");
		Run ();
		// A record of 300 for slot 0 and a scroll speed of 200 make the signs pass quickly; the
		// stage sign shows 300m at scale 1.4.
		game.GetSaveDataContainer ().playerSaveData.distance.Add (new SaveGameData.DistanceClass (0) { distance = 300 });
		game.ScrollController.SetScrollSpeed (200f, false, true);
		Make ("Spawner").AddComponent<HighScoreSignSpawner> ();
		Host.Step ();
		TextMesh stage = GameObject.Find ("StageSign(Clone)").GetComponentInChildren<TextMesh> ();
		Assert.Equal ("300m", stage.text);
		Assert.Equal (1.4f, stage.transform.parent.localScale.x);

		HashSet<string> seen = new HashSet<string> ();
		bool smallUnder100 = true;
		// Over 300 steps every text seen is collected, and each distance sign below 100 m must
		// show its small board.
		for (int i = 0; i < 300; i++) {
			Host.Step ();
			foreach (TextMesh text in Object.FindObjectsOfType<TextMesh> ()) {
				seen.Add (text.name + " " + text.text);
				if (text.name == "Distance Text" && int.Parse (text.text.TrimEnd ('m')) < 100)
					smallUnder100 &= text.transform.parent.Find ("DistanceSign_Small").gameObject.activeSelf;
			}
		}
		// Each listed text must have appeared among those seen, which may hold more.
		Assert.Subset (seen, new HashSet<string> { "Distance Text 10m", "Distance Text 25m", "Distance Text 50m", "Distance Text 75m", "Distance Text 100m", "Distance Text 250m", "Score Text 300m" });
		Assert.True (smallUnder100);

		Run (3001);
		HighScoreSignSpawner story = Make ("Spawner").AddComponent<HighScoreSignSpawner> ();
		Host.Step ();
		// On a story level the spawner turns itself off after one step.
		Assert.False (story.enabled);
	}

	[Fact]
	public void TheRunsMetersAreTheRecordThatTheNextRunSigns ()
	{
		Sign ("StageSign", "Score Text");
		Sign ("HighscoreSign", "Score Text");
		Sign ("DistanceSign", "Distance Text", "DistanceSign_Large", "DistanceSign_Small");
		Run ();
		Host.Run (5f);
		// A fire collision after 5 s ends the run and stores 16 m as the slot 0 highscore.
		game.stateSwitcher.GetCurrentControl ().Collision ("Obstacle_Fire", PlayerCollisionResponder.BodyPart.Body, null);
		Assert.Equal (16, game.GetPlayerHighscore (0));
		Run ();
		Make ("Spawner").AddComponent<HighScoreSignSpawner> ();
		Host.Run (1f);
		// The next run shows no highscore sign after 1 s, but by 4 s one reads 16m; ending this
		// shorter run leaves the record at 16.
		Assert.Null (GameObject.Find ("HighscoreSign(Clone)"));
		Host.Run (3f);
		Assert.Equal ("16m", GameObject.Find ("HighscoreSign(Clone)").GetComponentInChildren<TextMesh> ().text);
		game.stateSwitcher.GetCurrentControl ().Collision ("Obstacle_Fire", PlayerCollisionResponder.BodyPart.Body, null);
		Assert.Equal (16, game.GetPlayerHighscore (0));
	}

	[Fact]
	public void InvincibilityPulsesThenFades ()
	{
		Run ();
		player.GetComponent<StateSwitcher> ().invincible = true;
		SpriteRenderer glow = Make ("Invincible").AddComponent<SpriteRenderer> ();
		InvincibleEffect effect = glow.gameObject.AddComponent<InvincibleEffect> ();
		float low = 1, high = 0;
		for (int i = 0; i < 60; i++) {
			Host.Step ();
			low = Mathf.Min (low, glow.color.a);
			high = Mathf.Max (high, glow.color.a);
		}
		// Over 60 steps the glow's alpha swings between about 0.25 to 0.3 and 1. After StopEffect
		// it stays up for 0.5 s, and by 1.1 s it is hidden and invincibility is cleared.
		Assert.InRange (low, 0.25f, 0.3f);
		Assert.Equal (1f, high);
		effect.StopEffect ();
		Host.Run (0.5f);
		Assert.True (glow.gameObject.activeSelf);
		Host.Run (0.6f);
		Assert.False (glow.gameObject.activeSelf || player.GetComponent<StateSwitcher> ().invincible);
	}
}
