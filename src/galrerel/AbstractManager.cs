using System;
using System.Collections.Generic;
using miberen;
using UnityEngine;

namespace galrerel
{
/// <summary>
/// Base of the plug-in managers: one instance each, the modules its configuration creates with their
/// backend data, a connector for each module once initialised, and the delegates callers hand in.
/// </summary>
public abstract class AbstractManager< TManager, TConnector, TDelegate > where TManager : AbstractManager< TManager, TConnector, TDelegate >, new() where TConnector : AbstractBackendConnector
{
  private static TManager instance;
  public static TManager Instance {
    get {
      if ( instance == null ) {
        instance = new TManager();
        Plugins.managers.Add( instance.Initialize );
      }
      return instance;
    }
  }

  private List< string > moduleIdentifiers = new List< string >();
  private Dictionary< string, string > moduleTypes = new Dictionary< string, string >();
  private Dictionary< string, Dictionary< string, string > > backendData = new Dictionary< string, Dictionary< string, string > >();
  private Dictionary< string, TConnector > modules = new Dictionary< string, TConnector >();
  private List< KeyValuePair< string, TDelegate > > delegates = new List< KeyValuePair< string, TDelegate > >();

  public bool IsInitialized { get; private set; }

  /// <summary>
  /// Creates the module only where this platform is among the given ones.
  /// </summary>
  public void CreateModule( string moduleIdentifier, string moduleType, int platforms )
  {
    if ( platforms != Platform.ALL && ( platforms & CurrentPlatform() ) == 0 ) return;
    moduleIdentifiers.Add( moduleIdentifier );
    moduleTypes[ moduleIdentifier ] = moduleType;
    backendData[ moduleIdentifier ] = new Dictionary< string, string >();
  }

  public void SetBackendData( string moduleIdentifier, string key, string value )
  {
    if ( backendData.ContainsKey( moduleIdentifier ) ) backendData[ moduleIdentifier ][ key ] = value;
  }

  public Dictionary< string, string > GetBackendData( string moduleIdentifier )
  {
    Dictionary< string, string > data;
    return backendData.TryGetValue( moduleIdentifier, out data ) ? data : new Dictionary< string, string >();
  }

  /// <summary>
  /// Without an identifier, the first module.
  /// </summary>
  public TConnector GetModule( string moduleIdentifier = null )
  {
    if ( moduleIdentifier == null ) moduleIdentifier = moduleIdentifiers.Find( id => modules.ContainsKey( id ) );
    TConnector module;
    return moduleIdentifier != null && modules.TryGetValue( moduleIdentifier, out module ) ? module : null;
  }

  /// <summary>
  /// Hands in a delegate for one module, or for every module without an identifier.
  /// </summary>
  public void RegisterDelegate( TDelegate listener, string moduleIdentifier = null )
  {
    delegates.Add( new KeyValuePair< string, TDelegate >( moduleIdentifier, listener ) );
  }

  public List< TDelegate > GetDelegates( string moduleIdentifier )
  {
    return delegates.FindAll( d => d.Key == null || d.Key == moduleIdentifier ).ConvertAll( d => d.Value );
  }

  /// <summary>
  /// Creates each module's connector, the native one where this platform has one and else the dummy, and
  /// keeps those whose Init succeeds.
  /// </summary>
  public void Initialize()
  {
    if ( IsInitialized ) return;
    foreach ( string id in moduleIdentifiers ) {
      TConnector connector = CreateNativeConnector( id ) ?? CreateDummyConnector( id );
      if ( connector != null && connector.Init() ) modules[ id ] = connector;
    }
    IsInitialized = true;
  }

  protected virtual TConnector CreateDummyConnector( string moduleIdentifier )
  {
    return null;
  }

  private TConnector CreateNativeConnector( string moduleIdentifier )
  {
    if ( Application.platform != RuntimePlatform.Android ) return null;
    Type type = Type.GetType( "miberen." + typeof( TConnector ).Name + "Java" );
    if ( type == null ) return null;
    return (TConnector) Activator.CreateInstance( type, moduleIdentifier, moduleTypes[ moduleIdentifier ], moduleTypes[ moduleIdentifier ] );
  }

  private static int CurrentPlatform()
  {
    switch ( Application.platform ) {
      case RuntimePlatform.Android: return Platform.ANDROID;
      case RuntimePlatform.IPhonePlayer: return Platform.IOS;
      case RuntimePlatform.WP8Player: return Platform.WINDOWS_PHONE_8;
      case RuntimePlatform.MetroPlayerX86: return Platform.WINDOWS_RT;
      case RuntimePlatform.LinuxPlayer: return Platform.LINUX;
      case RuntimePlatform.WindowsPlayer: return Platform.WINDOWS;
      case RuntimePlatform.OSXPlayer: return Platform.MACOSX;
      default: return Platform.EDITOR;
    }
  }
}
}
