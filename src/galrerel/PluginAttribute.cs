using System;

namespace galrerel
{
/// <summary>
/// Marks a manager whose static RegisterPlugin the plug-in start calls.
/// </summary>
[AttributeUsage( AttributeTargets.Class )]
public class PluginAttribute : Attribute
{
}
}
