namespace galrerel
{
/// <summary>
/// A registered plug-in: its name, version and the text key of its disclaimer (empty for none).
/// </summary>
public class PluginDescriptor
{
  public string Name { get; private set; }
  public string Version { get; private set; }
  public string DisclaimerMacro { get; private set; }

  public PluginDescriptor( string name, string version, string disclaimerMacro )
  {
    Name = name;
    Version = version;
    DisclaimerMacro = disclaimerMacro;
  }
}
}
