using System.Collections.Generic;
using UnityEngine;

namespace miberen
{
/// <summary>
/// Base of a module's connector to its backend: the module's identifier, type and native class.
/// </summary>
public abstract class AbstractBackendConnector
{
  public string ModuleIdentifier { get; private set; }
  public string ModuleType { get; private set; }
  public string ModuleClass { get; private set; }

  public AbstractBackendConnector( string moduleIdentifier, string moduleType, string moduleClass )
  {
    ModuleIdentifier = moduleIdentifier;
    ModuleType = moduleType;
    ModuleClass = moduleClass;
  }

  public abstract bool Init();

  public abstract void Dispose();

  /// <summary>
  /// The backend data as a Java map, for the native init.
  /// </summary>
  protected static AndroidJavaObject convertDictionary( Dictionary< string, string > data )
  {
    AndroidJavaObject map = new AndroidJavaObject( "java.util.HashMap" );
    foreach ( KeyValuePair< string, string > entry in data ) map.Call< string >( "put", entry.Key, entry.Value );
    return map;
  }
}
}
