/*
 * Registers plugin modules and their settings. Each read method creates modules with CreateModule,
 * giving a module identifier, a backend type and Platform.ALL, then stores string key/value pairs
 * for that module with SetBackendData. Methods with empty bodies configure nothing for their
 * manager. Every value is a string, and modules can refer to one another by identifier, as the
 * billing module does with the analytics one.
 */
using galrerel;

namespace miberen
{
public class GeneratedPluginConfigurations
{
  /// <summary>
  /// No ad module is created, so this manager gets no configuration here.
  /// </summary>
  public static void readAdManagerConfiguration()
  {}
  public static void readAnalyticsManagerConfiguration()
  {
    // The billing settings below refer to the identifier "MyAnalytics", so both must change
    // together.
    AnalyticsManager.Instance.CreateModule( "MyAnalytics", "google", Platform.ALL );
    AnalyticsManager.Instance.SetBackendData( "MyAnalytics", "google.application.identifier", "YOUR_ANALYTICS_TRACKING_ID" );
  }
  public static void readApkExpansionFilesConfiguration()
  {
    // The module identifier and the backend type are separate arguments: the SetBackendData calls
    // name "ApkExpansion", not the type.
    ApkExpansionFiles.Instance.CreateModule( "ApkExpansion", "googleplay", Platform.ALL );
    // Kept as the text "6"; Utility.GetIntegerProperty would return 6, or its default if the text
    // were not a number.
    ApkExpansionFiles.Instance.SetBackendData( "ApkExpansion", "googleplay.obb.version", "6" );
    ApkExpansionFiles.Instance.SetBackendData( "ApkExpansion", "googleplay.developer.key", "YOUR_GOOGLE_PLAY_LICENSE_KEY" );
  }
  public static void readBillingManagerConfiguration()
  {
    // Every SetBackendData call below names the identifier passed here. BillingConnector.Init
    // later reads this module's data through GetBackendData, so these calls must run before that
    // Init.
    BillingManager.Instance.CreateModule( "MyBillingModule", "googleplay", Platform.ALL );
    BillingManager.Instance.SetBackendData( "MyBillingModule", "googleplay.developer.key", "YOUR_GOOGLE_PLAY_LICENSE_KEY" );
    // Links this billing module by identifier to the analytics module created in
    // readAnalyticsManagerConfiguration.
    BillingManager.Instance.SetBackendData( "MyBillingModule", "googleplay.analytics.module", "MyAnalytics" );
    // Consumable items use indexes 0 to 5 without gaps. BillingConnector.Init stops at the first
    // missing index, so a new item must be item.6, and removing one in the middle drops every item
    // after it.
    BillingManager.Instance.SetBackendData( "MyBillingModule", "billingmanager.consumable.item.0", "com.hg.sdl.hearts1" );
    BillingManager.Instance.SetBackendData( "MyBillingModule", "billingmanager.consumable.item.1", "com.hg.sdl.hearts2" );
    BillingManager.Instance.SetBackendData( "MyBillingModule", "billingmanager.consumable.item.2", "com.hg.sdl.hearts3" );
    BillingManager.Instance.SetBackendData( "MyBillingModule", "billingmanager.consumable.item.3", "com.hg.sdl.coins1" );
    BillingManager.Instance.SetBackendData( "MyBillingModule", "billingmanager.consumable.item.4", "com.hg.sdl.coins2" );
    BillingManager.Instance.SetBackendData( "MyBillingModule", "billingmanager.consumable.item.5", "com.hg.sdl.coins3" );
    // Boolean settings are stored as text such as "false"; Utility.GetBooleanProperty reads it in
    // any letter case.
    BillingManager.Instance.SetBackendData( "MyBillingModule", "googleplay.debug.logs", "false" );
    // Managed items count from 0 on their own, separate from the consumable indexes, and load with
    // the consumable flag false.
    BillingManager.Instance.SetBackendData( "MyBillingModule", "billingmanager.managed.item.0", "com.hg.sdl.removeads" );
  }
  public static void readCoreFrameworkConfiguration()
  {}
  public static void readInterstitialManagerConfiguration()
  {}
  public static void readMoreGamesManagerConfiguration()
  {
    MoreGamesManager.Instance.CreateModule( "MyMoreGames", "moregames", Platform.ALL );
    MoreGamesManager.Instance.SetBackendData( "MyMoreGames", "moregames.platform", "androidtv" );
  }
  public static void readSocialGamingManagerConfiguration()
  {
    // Each achievement and leaderboard entry follows one key pattern, a fixed prefix plus a name,
    // with one value per name. Adding an entry means adding another SetBackendData line in the
    // same form.
    SocialGamingManager.Instance.CreateModule( "GooglePlay", "googleplay", Platform.ALL );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.niceballoon", "YOUR_ACHIEVEMENT_ID_NICEBALLOON" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.globetrotter", "YOUR_ACHIEVEMENT_ID_GLOBETROTTER" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.ontheroad", "YOUR_ACHIEVEMENT_ID_ONTHEROAD" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.masterofdisguise", "YOUR_ACHIEVEMENT_ID_MASTEROFDISGUISE" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.rockstar", "YOUR_ACHIEVEMENT_ID_ROCKSTAR" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.fashionvictim", "YOUR_ACHIEVEMENT_ID_FASHIONVICTIM" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.carnival", "YOUR_ACHIEVEMENT_ID_CARNIVAL" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.marathonman", "YOUR_ACHIEVEMENT_ID_MARATHONMAN" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.hitthekeys", "YOUR_ACHIEVEMENT_ID_HITTHEKEYS" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.headbanger", "YOUR_ACHIEVEMENT_ID_HEADBANGER" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.slideguitar", "YOUR_ACHIEVEMENT_ID_SLIDEGUITAR" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.dontstopmenow", "YOUR_ACHIEVEMENT_ID_DONTSTOPMENOW" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.rocktheboat", "YOUR_ACHIEVEMENT_ID_ROCKTHEBOAT" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.globalsuperstar", "YOUR_ACHIEVEMENT_ID_GLOBALSUPERSTAR" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.perfectlyequipped", "YOUR_ACHIEVEMENT_ID_PERFECTLYEQUIPPED" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.recordmillionaire", "YOUR_ACHIEVEMENT_ID_RECORDMILLIONAIRE" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.timeforachange", "YOUR_ACHIEVEMENT_ID_TIMEFORACHANGE" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.heartbreaker", "YOUR_ACHIEVEMENT_ID_HEARTBREAKER" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.missionpossible", "YOUR_ACHIEVEMENT_ID_MISSIONPOSSIBLE" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.iknowwhatsup", "YOUR_ACHIEVEMENT_ID_IKNOWWHATSUP" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.hairyrocker", "YOUR_ACHIEVEMENT_ID_HAIRYROCKER" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.turboboost", "YOUR_ACHIEVEMENT_ID_TURBOBOOST" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.kingofthewaves", "YOUR_ACHIEVEMENT_ID_KINGOFTHEWAVES" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.achievement.stagedivelegends", "YOUR_ACHIEVEMENT_ID_STAGEDIVELEGENDS" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.leaderboard.distance_europe", "YOUR_LEADERBOARD_ID_DISTANCE_EUROPE" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.leaderboard.distance_north_america", "YOUR_LEADERBOARD_ID_DISTANCE_NORTH_AMERICA" );
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.map.leaderboard.stars", "YOUR_LEADERBOARD_ID_STARS" );
    // A setting outside the achievement and leaderboard keys, stored for the same module.
    SocialGamingManager.Instance.SetBackendData( "GooglePlay", "googleplay.popup.gravity.vertical", "bottom" );
  }
  /// <summary>
  /// Empty, like the ad, core framework and interstitial methods, so these managers get no module
  /// here.
  /// </summary>
  public static void readVirtualCurrencyManagerConfiguration()
  {}
}
}
