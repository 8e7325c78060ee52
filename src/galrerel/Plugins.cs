using System;
using System.Collections.Generic;
using System.Reflection;
using miberen;

namespace galrerel
{
/// <summary>
/// The plug-in layer's start: registers each [Plugin] class, reads each generated configuration and
/// initialises each manager. The game's start runs it once.
/// </summary>
public static class Plugins
{
  internal static List< Action > managers = new List< Action >();
  private static bool started;

  public static void Start()
  {
    if ( started ) return;
    started = true;
    foreach ( Type type in typeof( Plugins ).Assembly.GetTypes() )
      if ( type.IsDefined( typeof( PluginAttribute ), false ) ) type.GetMethod( "RegisterPlugin" ).Invoke( null, null );
    foreach ( MethodInfo read in typeof( GeneratedPluginConfigurations ).GetMethods( BindingFlags.Public | BindingFlags.Static ) )
      read.Invoke( null, null );
    foreach ( Action initialize in managers.ToArray() ) initialize();
  }
}
}
