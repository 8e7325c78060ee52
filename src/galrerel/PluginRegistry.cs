/*
 * Keeps registered plug-in descriptors in call order, duplicates included. Readers get a copy, so
 * changing that copy leaves the registry alone.
 */
using System.Collections.Generic;

namespace galrerel
{
public class PluginRegistry
{
  private static List< PluginDescriptor > plugins = new List< PluginDescriptor >();

  public static void RegisterPlugin( PluginDescriptor descriptor )
  {
    plugins.Add( descriptor );
  }

  public static List< PluginDescriptor > GetRegisteredPlugins()
  {
    return new List< PluginDescriptor >( plugins );
  }
}
}
