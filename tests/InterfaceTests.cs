/*
 * Checks interface components that move widget anchors, queue notifications, copy values into
 * tweens and stop spring scrolling. Each test builds them in a fresh scene, advances the host
 * clock and reads back anchors, alphas, labels and positions. Unless a test sets them, the anchors
 * start with left and bottom at 0 and right and top at 1.
 */
using UnityEngine;
using Xunit;

public class InterfaceTests : SceneTest
{
	[Fact]
	public void NotificationShowsQueuedMessagesInTurn ()
	{
		GameObject go = Make ("Notification");
		UIWidget widget = go.AddComponent<UIWidget> ();
		TweenOffset tween = go.AddComponent<TweenOffset> ();
		tween.enabled = false;
		tween.duration = 0.5f;
		UILabel label = Make ("Description", go).AddComponent<UILabel> ();
		GameNotification note = go.AddComponent<GameNotification> ();
		// The tween's finish event calls the notification's TweenDone, so the notification hears
		// when each slide ends.
		tween.onFinished.Add (new EventDelegate (note, "TweenDone"));
		// One frame lets the components start before the first message.
		Host.Step ();

		note.Show ("first");
		// A message sent while another is showing waits in the queue, and the label keeps the
		// first.
		note.Show ("second");
		Assert.Equal ("first", label.text);
		Host.Run (0.6f);
		// After the 0.5 s slide the top anchor sits at 0.78.
		Assert.Equal (0.78f, widget.topAnchor.relative, 3);
		note.Show ("third");
		Assert.Equal ("first", label.text);
		Host.Run (2f);
		Assert.Equal ("first", label.text);
		Host.Run (0.6f);
		// Each message stays up about 3 s: the first is still shown 2.6 s after it appeared and
		// gone by 3.2 s, and the second gives way to the third within a further 3.2 s.
		Assert.Equal ("second", label.text);
		Host.Run (3.2f);
		Assert.Equal ("third", label.text);
		Assert.True (tween.enabled);
	}

	[Fact]
	public void OffsetTweensMoveAndGrowAnchors ()
	{
		UIWidget moved = Make ("moved").AddComponent<UIWidget> ();
		moved.leftAnchor.relative = 0.2f;
		moved.rightAnchor.relative = 0.8f;
		TweenOffset offset = moved.gameObject.AddComponent<TweenOffset> ();
		offset.to = new Vector2 (0.1f, -0.2f);
		UIWidget grown = Make ("grown").AddComponent<UIWidget> ();
		grown.leftAnchor.relative = 0.2f;
		grown.rightAnchor.relative = 0.8f;
		TweenOffsetScale scale = grown.gameObject.AddComponent<TweenOffsetScale> ();
		scale.to = new Vector2 (0.2f, 0.4f);

		Host.Run (0.5f);
		Assert.InRange (moved.leftAnchor.relative, 0.22f, 0.28f);
		Host.Run (0.6f);
		// The offset tween shifts left and right by 0.1 and top and bottom by -0.2, so left goes
		// from 0.2 to 0.3 and top from 1 to 0.8. The scale tween splits its to across both edges:
		// left and right move 0.1 outward each, and top and bottom 0.2 each.
		Near (new[] { 0.3f, 0.9f, 0.8f, -0.2f }, moved.leftAnchor.relative, moved.rightAnchor.relative, moved.topAnchor.relative, moved.bottomAnchor.relative);
		Near (new[] { 0.1f, 0.9f, 1.2f, -0.2f }, grown.leftAnchor.relative, grown.rightAnchor.relative, grown.topAnchor.relative, grown.bottomAnchor.relative);
		Assert.False (offset.enabled);

		// to is the whole offset, not a step from the current one, so zero duration gives left 0.2
		// + 0.3 = 0.5 at once and leaves the tween disabled.
		TweenOffset jump = TweenOffset.Begin (moved.gameObject, 0f, new Vector2 (0.3f, 0f));
		Assert.Equal (0.5f, moved.leftAnchor.relative, 4);
		Assert.False (jump.enabled);
		TweenOffsetScale.Begin (grown.gameObject, 0f, new Vector2 (0.4f, 0f));
		// Half of 0.4 moves each side out: left 0.2 - 0.2 = 0 and right 1, while top and bottom
		// fall back to 1 and 0.
		Near (new[] { 0f, 1f, 1f, 0f }, grown.leftAnchor.relative, grown.rightAnchor.relative, grown.topAnchor.relative, grown.bottomAnchor.relative);
	}

	[Fact]
	public void HelpersPushTheirValues ()
	{
		GameObject go = Make ("helpers");
		UIWidget widget = go.AddComponent<UIWidget> ();
		TweenPosition tp = go.AddComponent<TweenPosition> ();
		tp.enabled = false;
		go.AddComponent<AnchorTweenPosition> ();
		go.AddComponent<AnimatedAlpha> ().alpha = 0.3f;
		go.AddComponent<AnimatedColor> ().color = new Color (1, 0, 0, 1);
		UIPanel panel = Make ("panel").AddComponent<UIPanel> ();
		panel.gameObject.AddComponent<AnimatedAlpha> ().alpha = 0.6f;
		go.transform.localPosition = new Vector3 (3, 4, 0);
		Host.Step ();
		// AnchorTweenPosition has copied the local position into the tween's from.
		Assert.Equal (new Vector3 (3, 4, 0), tp.from);
		Assert.Equal (0.6f, panel.alpha);
		// AnimatedColor runs last and sets the whole colour, alpha included.
		Assert.Equal (new Color (1, 0, 0, 1), widget.color);

		TweenAlpha fade = Make ("new").AddComponent<TweenAlpha> ();
		fade.enabled = false;
		fade.gameObject.AddComponent<UIWidget> ();
		fade.from = 1f;
		fade.to = 0f;
		NewUnlockedIndicator indicator = fade.gameObject.AddComponent<NewUnlockedIndicator> ();
		// Show(false, true) hides at once, leaving alpha at 0.
		indicator.Show (false, true);
		UIWidget shown = fade.GetComponent<UIWidget> ();
		Assert.Equal (0f, shown.alpha);
		Assert.False (indicator.IsVisible ());
		indicator.Show (true);
		// Showing ends at alpha 1, the fade tween's from value, even though that tween runs from 1
		// to 0.
		Host.Run (1.1f);
		Assert.Equal (1f, shown.alpha);
		Assert.True (indicator.IsVisible ());
	}

	[Fact]
	public void SpringStopsOnceTheViewIsPulledBack ()
	{
		GameObject go = Make ("ScrollView");
		// The next lines find a UIPanel and a UIScrollView with GetComponent, so adding this
		// component brings them along.
		go.AddComponent<AbortSpringPanelOnOutOfBounds> ();
		go.GetComponent<UIPanel> ().baseClipRegion = new Vector4 (0, 0, 100, 100);
		go.GetComponent<UIScrollView> ().bounds = new Bounds (Vector3.zero, new Vector3 (100, 300, 0));
		Host.Step ();
		// Content 300 high in a clip 100 high can scroll only (300 - 100) / 2 = 100, so the spring
		// aimed at y 500 is stopped, leaving the panel at y 100.
		SpringPanel spring = SpringPanel.Begin (go, new Vector3 (0, 500, 0), 8f);
		Host.Step ();
		Assert.True (spring.enabled);
		Host.Run (0.5f);
		Assert.False (spring.enabled);
		Assert.Equal (100f, go.transform.localPosition.y, 3);
	}
}
