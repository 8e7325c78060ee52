/*
 * Builds small scenes with Make, adds an effect component next to the parts it drives, then moves
 * the host clock with Host.Run for a span of seconds or Host.Step for one frame. Each test then
 * checks the numbers the effect leaves on sprites, transforms, bodies and colliders.
 */
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
	[Fact]
	public void FlashFadesAfterItsDelayThenHides ()
	{
		SpriteRenderer sprite = Make ("Flash").AddComponent<SpriteRenderer> ();
		Flash flash = sprite.gameObject.AddComponent<Flash> ();
		flash.ShowFlash (0.5f, true, 0.2f);
		// The 0.2 s delay keeps alpha at 0 at 0.15 s; the fade then runs down from 1 over 0.5 s,
		// so at 0.45 s alpha is near 1 - 0.25 / 0.5 = 0.5, and by 0.75 s it has ended and the
		// renderer is off.
		Host.Run (0.15f);
		Assert.Equal (0f, sprite.color.a);
		Host.Run (0.3f);
		Assert.InRange (sprite.color.a, 0.4f, 0.6f);
		Assert.True (sprite.enabled);
		Host.Run (0.3f);
		Assert.False (sprite.enabled);

		// Without a third argument the fade starts at once: 0.1 s in, alpha is near 1 - 0.1 / 0.5
		// = 0.8.
		flash.ShowFlash (0.5f, false);
		Host.Run (0.1f);
		Assert.InRange (sprite.color.a, 0.75f, 0.85f);
	}

	[Fact]
	public void VignetteSetsEasesAndFitsTheCamera ()
	{
		Camera cam = Make ("Camera").AddComponent<Camera> ();
		SpriteRenderer sprite = Make ("Vignette", cam.gameObject).AddComponent<SpriteRenderer> ();
		sprite.sprite = new Sprite ();
		TweenColor white = sprite.gameObject.AddComponent<TweenColor> ();
		white.enabled = false;
		white.from = Color.white;
		white.to = Color.clear;
		Vignette vignette = sprite.gameObject.AddComponent<Vignette> ();

		vignette.SetAlpha (0.2f, 0f, true);
		Assert.Equal (0.2f, sprite.color.a);
		// Eases from 0.2 to 0.8 over 1 s: at 0.5 s alpha is near 0.5, and after 1.1 s it sits at
		// 0.8 with lerp cleared.
		vignette.SetAlpha (0.8f, 1f, false);
		Host.Run (0.5f);
		Assert.InRange (sprite.color.a, 0.45f, 0.55f);
		Host.Run (0.6f);
		Assert.Equal (0.8f, sprite.color.a, 4);
		Assert.False (vignette.lerp);
		vignette.SetAlpha (0.3f, 1f, false);
		Host.Run (0.2f);
		// An immediate set cancels the ease toward 0.3, since alpha holds at 0.1 while time runs
		// on.
		vignette.SetAlpha (0.1f, 0f, true);
		Host.Run (0.2f);
		Assert.Equal (0.1f, sprite.color.a);

		sprite.transform.localScale = new Vector3 (1, 2, 1);
		// The x scale becomes the y scale times the camera aspect, taken here as 16:9: 2 × 16 / 9
		// ≈ 3.556.
		vignette.AdjustAspect ();
		Assert.Equal (2f * 16f / 9f, sprite.transform.localScale.x, 4);

		vignette.WhiteEffect ();
		Assert.True (white.enabled);
		// The white TweenColor runs toward Color.clear, so after 1.1 s the alpha is 0.
		Host.Run (1.1f);
		Assert.Equal (Color.clear.a, sprite.color.a);
	}

	[Fact]
	public void HoverBobsAroundItsParentUntilCollected ()
	{
		GameObject coin = Make ("Coin");
		coin.transform.position = new Vector3 (0, 10, 0);
		GameObject child = Make ("Sprite", coin);
		child.transform.localPosition = new Vector3 (0, 1, 0);
		HoverScript hover = child.AddComponent<HoverScript> ();
		float low = 100, high = -100;
		// Over 150 frames the world y swings about 3 either side of its rest height 10 + 1 = 11,
		// between about 8 and 14.
		for (int i = 0; i < 150; i++) {
			Host.Step ();
			low = Mathf.Min (low, child.transform.position.y);
			high = Mathf.Max (high, child.transform.position.y);
		}
		Assert.InRange (low, 8f, 8.2f);
		Assert.InRange (high, 13.8f, 14f);
		hover.Collect (true);
		float y = child.transform.position.y;
		Host.Run (0.3f);
		// Once collected the bobbing stops and the height stays put.
		Assert.Equal (y, child.transform.position.y);
	}

	[Fact]
	public void ObstacleShakesThenSmashesAway ()
	{
		GameObject go = Make ("Obstacle");
		Rigidbody2D body = go.AddComponent<Rigidbody2D> ();
		Collider2D col = go.AddComponent<BoxCollider2D> ();
		ObstacleCollisionReaction reaction = go.AddComponent<ObstacleCollisionReaction> ();
		// Adding the reaction makes the body kinematic, so it stays still until smashed.
		Assert.True (body.isKinematic);
		go.transform.localPosition = new Vector3 (5, 0, 0);

		reaction.Shake ();
		Host.Run (0.1f);
		Assert.NotEqual (5f, go.transform.localPosition.x);
		Host.Run (0.3f);
		// The shake has ended by 0.4 s; the x reached then holds through a further 0.2 s.
		float x = go.transform.localPosition.x;
		Host.Run (0.2f);
		Assert.Equal (x, go.transform.localPosition.x);

		reaction.SmashAway (1f, 2f);
		Assert.False (body.isKinematic);
		Assert.False (col.enabled);
		// The force on the body is the second argument divided by one frame's time, a one-frame
		// push adding up to that amount.
		Assert.Equal (2f / Time.deltaTime, body.force.x, 2);
		go.SetActive (false);
		go.SetActive (true);
		// Switching the object off and on again restores the collider and the kinematic state.
		Assert.True (col.enabled && body.isKinematic);
	}

	[Fact]
	public void CollidersComeBackOnEnable ()
	{
		GameObject go = Make ("Obstacle");
		Collider2D own = go.AddComponent<BoxCollider2D> ();
		Collider2D child = Make ("Part", go).AddComponent<BoxCollider2D> ();
		go.AddComponent<ResetColliders> ();
		own.enabled = child.enabled = false;
		go.SetActive (false);
		go.SetActive (true);
		// ResetColliders turns the colliders of the object and of its children back on when the
		// object is enabled again.
		Assert.True (own.enabled && child.enabled);
	}

	[Fact]
	public void MenuAnchorsKeepToTheScreenEdges ()
	{
		Camera cam = Make ("Main Camera").AddComponent<Camera> ();
		cam.tag = "MainCamera";
		cam.aspect = 2f;
		cam.transform.position = new Vector3 (4, 0, -10);
		Make ("ScreenInfo").AddComponent<ScreenInfo> ();
		// The expected edges describe a view 10 high and, at aspect 2, 20 wide, centred on x 4:
		// left 4 - 10 = -6, right 4 + 10 = 14, top 5, bottom -5.
		Near (new[] { -6f, 14f, 5f, -5f, 20f, 10f }, ScreenInfo.cameraLeft, ScreenInfo.cameraRight, ScreenInfo.cameraTop, ScreenInfo.cameraBottom, ScreenInfo.screenWidth, ScreenInfo.screenHeight);

		GameObject menu = Make ("Menu");
		MenuAnchor anchor = menu.AddComponent<MenuAnchor> ();
		Host.Set (anchor, "offset", new Vector2 (1, 2));
		Host.Step ();
		// The offset counts from the top left corner: x -6 + 1 = -5, y 5 - 2 = 3.
		Assert.Equal (new Vector3 (-5, 3, 0), menu.transform.position);
		// The scale is 1024 divided by the 20-unit screen width, about 51.2.
		Assert.Equal (1024f / 20f, menu.transform.localScale.x, 3);
	}
}
