/*
 * Maps platforms to single-bit integer flags so several can be combined into one mask, and picks
 * one AbstractPlatform for the running player on first use. Instance builds that object once by
 * reflection from the Unity platform name and keeps it in a static field. When that fails it falls
 * back to DummyPlatform.
 */
using System;
using miberen;
using UnityEngine;

namespace galrerel
{
/** Simple utility class that contains constants for various platforms. */
public class Platform
{
  /// <summary>
  /// Every bit is set in two's complement, so a bitwise AND with any flag or group below is
  /// nonzero.
  /// </summary>
  public const int ALL                   = -1;
  public const int EDITOR                = 1;
  public const int ANDROID               = 2;
  public const int IOS                   = 4;
  public const int WINDOWS_PHONE_8       = 8;
  public const int BLACKBERRY            = 16;
  public const int TIZEN                 = 32;
  public const int WINDOWS_RT            = 64;
  public const int LINUX                 = 128;
  public const int WINDOWS               = 256;
  public const int MACOSX                = 512;
  public const int XBOX_360              = 1024;
  public const int XBOX_ONE              = 2048;
  public const int PS3                   = 4096;
  public const int PS4                   = 8192;
  public const int WII                   = 16384;
  public const int FLASH                 = 32768;
  public const int NACL                  = 65536;
  public const int WEB                   = 131072;
  public const int OSX_DASHBOARD         = 262144;
  public const int PSP2                  = 524288;
  public const int PSM                   = 1048576;
  public const int SAMSUNG_TV            = 2097152;
  /// <summary>
  /// Each group is an OR of flags; for example, mobile is 2|4|16|8|32 = 62. The flags must stay
  /// distinct powers of two for groups to work.
  /// </summary>
  public const int GROUP_MOBILE          = ANDROID | IOS | BLACKBERRY | WINDOWS_PHONE_8 | TIZEN;
  public const int GROUP_CONSOLE         = XBOX_360 | XBOX_ONE | PS3 | PS4 | WII;
  public const int GROUP_DESKTOP         = WINDOWS | MACOSX | LINUX | WINDOWS_RT;
  public const int GROUP_BROWSER         = FLASH | NACL | WEB;

  private static AbstractPlatform currentPlatform = null;
  public static AbstractPlatform Instance {
    get {
      if ( currentPlatform == null ) {
        // The class name is the namespace plus the Unity platform enum name, such as
        // "miberen.Android".
        string className = "miberen." + Application.platform.ToString();
        try {
          // GetType returns null for a name it cannot resolve, and CreateInstance then throws, so
          // an unsupported platform lands in the catch below.
          Type type = Type.GetType( className );
          currentPlatform = Activator.CreateInstance( type ) as AbstractPlatform;
        }
        catch ( Exception ) {
          Debug.Log( "Could not instantiate class for platform: " + className );
          currentPlatform = new DummyPlatform();
        }
      }
      return currentPlatform;
    }
  }
}
}
