/*
 * Checks the billing plugin and the property helpers. A Listener turns every billing callback into
 * a line of text, so a test can compare the exact sequence it heard. A BillingManager made before
 * Plugins.Start stays inert, while the started Instance answers through its configured backend. On
 * Android the modules initialize through AndroidJavaObject calls that the test inspects. The
 * Utility property getters are checked for parsing and for falling back to the given default.
 */
using System.Collections.Generic;
using galrerel;
using miberen;
using UnityEngine;
using Xunit;

public class PluginTests : SceneTest
{
	class Listener : BillingManager.Delegate
	{
		public List<string> heard = new List<string> ();
		public void OnInAppPurchaseAvailable (string module, bool available) { heard.Add ("available " + available); }
		public void OnPurchaseSuccess (string module, BillingManager.PurchaseInfo info) { heard.Add ("bought " + info.itemIdentifier); }
		public void OnPurchaseRestored (string module, BillingManager.PurchaseInfo info) { heard.Add ("restored " + info.itemIdentifier); }
		public void OnPurchaseFailure (string module, BillingManager.PurchaseInfo info) { heard.Add ("failed " + info.itemIdentifier + " " + info.errorCode); }
		public void OnReceivedProductInformation (string module) { heard.Add ("information " + module); }
	}

	[Fact]
	public void StoreAnswersThroughTheDummyBackend ()
	{
		// Created before Plugins.Start, this manager stays silent: no callback reaches the
		// listener and it lists no items.
		BillingManager early = new BillingManager ();
		Listener unheard = new Listener ();
		early.RegisterDelegate (unheard);
		early.RequestInAppPurchaseAvailable ();
		early.RequestPurchase ("com.hg.sdl.coins1");
		Assert.Empty (unheard.heard);
		Assert.Empty (early.GetAvailableItems ());

		Plugins.Start ();
		BillingManager billing = BillingManager.Instance;
		Assert.True (billing.IsInitialized);

		Listener listener = new Listener ();
		billing.RegisterDelegate (listener, "MyBillingModule");
		billing.RequestInAppPurchaseAvailable ();
		billing.RequestPurchase ("com.hg.sdl.coins1");
		billing.RequestRestoreTransactions ();
		billing.RequestItemInformation ();
		// The restore request adds no line, so exactly these three callbacks are heard, in request
		// order, with the module name given at registration.
		Assert.Equal (new[] { "available False", "failed com.hg.sdl.coins1 ERROR_DEVELOPER_ERROR", "information MyBillingModule" }, listener.heard);
	}

	[Fact]
	public void AndroidUsesTheJavaConnectorWhichNeverBuys ()
	{
		Host.SetPlatform (RuntimePlatform.Android);
		BillingManager android = new BillingManager ();
		// Only the module created for the Android platform sends an init call; the desktop one is
		// skipped, and a purchase then gives no callback.
		android.CreateModule ("Store", "googleplay", Platform.ANDROID);
		android.CreateModule ("Desktop", "googleplay", Platform.GROUP_DESKTOP);
		android.Initialize ();
		Assert.Contains (AndroidJavaObject.calls, c => (string)c [1] == "init" && (string)((object[])c [2]) [0] == "Store");
		Assert.DoesNotContain (AndroidJavaObject.calls, c => (string)c [1] == "init" && (string)((object[])c [2]) [0] == "Desktop");
		Assert.Null (android.GetModule ());
		Listener listener = new Listener ();
		android.RegisterDelegate (listener);
		android.RequestPurchase ("com.hg.sdl.coins1");
		Assert.Empty (listener.heard);
	}

	[Fact]
	public void ConfigurationsSetTheModulesBackendData ()
	{
		Plugins.Start ();
		Assert.Equal ("YOUR_ANALYTICS_TRACKING_ID", AnalyticsManager.Instance.GetBackendData ("MyAnalytics") ["google.application.identifier"]);
		Assert.Equal (6, Utility.GetIntegerProperty ("googleplay.obb.version", ApkExpansionFiles.Instance.GetBackendData ("ApkExpansion"), 0));
		Assert.Equal ("androidtv", MoreGamesManager.Instance.GetBackendData ("MyMoreGames") ["moregames.platform"]);
		// The backend data dictionaries are filled from configuration; the social gaming module's
		// holds 28 entries.
		Assert.Equal (28, SocialGamingManager.Instance.GetBackendData ("GooglePlay").Count);
		Assert.Contains (PluginRegistry.GetRegisteredPlugins (), p => p.Name == "BillingManager");
	}

	[Fact]
	public void PlatformAndPropertiesFallBackToDefaults ()
	{
		Assert.IsType<DummyPlatform> (Platform.Instance);
		Assert.Equal ("1.0.0", Platform.Instance.GetApplictionVersion ());

		Dictionary<string, string> data = new Dictionary<string, string> { { "name", "x" }, { "count", "12" }, { "bad", "abc" }, { "ratio", "0.5" }, { "flag", "TRUE" } };
		Assert.Equal ("x", Utility.GetStringProperty ("name", data, "d"));
		Assert.Equal ("d", Utility.GetStringProperty ("none", data, "d"));
		// Integer parsing gives the default both for a missing key and for text that does not
		// parse: 12, then 7 for 'abc' and 7 for no key.
		Assert.Equal (new[] { 12, 7, 7 }, new[] { Utility.GetIntegerProperty ("count", data, 7), Utility.GetIntegerProperty ("bad", data, 7), Utility.GetIntegerProperty ("none", data, 7) });
		Assert.Equal (new[] { 0.5f, 2f }, new[] { Utility.GetFloatProperty ("ratio", data, 2f), Utility.GetFloatProperty ("bad", data, 2f) });
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// Under a culture that uses a comma as its decimal separator, '0.5' must still read as
		// 0.5, so float parsing does not follow the current culture. The culture is restored
		// before the assert, so a failure cannot leave it changed for later tests.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo ("de-DE");
		float ratio = Utility.GetFloatProperty ("ratio", data, 2f);
		System.Globalization.CultureInfo.CurrentCulture = culture;
		Assert.Equal (0.5f, ratio);
		// Upper-case 'TRUE' reads as true, while unparsable text or a missing key falls back to
		// the default.
		Assert.Equal (new[] { true, false, true }, new[] { Utility.GetBooleanProperty ("flag", data, false), Utility.GetBooleanProperty ("bad", data, false), Utility.GetBooleanProperty ("none", data, true) });
	}
}
