using System.Collections.Generic;
using UnityEngine;

namespace galrerel
{
/// <summary>
/// The game's texts, from Resources/Texts/ in the device's language (KEY=text lines), English where a
/// language has none. A key without text gives the key.
/// </summary>
public class Language
{
  private static Dictionary< string, string > texts;
  private static SystemLanguage loadedLanguage;

  public static string Get( string key )
  {
    if ( texts == null || loadedLanguage != Application.systemLanguage ) Load();
    string text;
    return key != null && texts.TryGetValue( key, out text ) ? text : key;
  }

  /// <summary>
  /// The first entry is the key; each following pair is a name and the value that fills {name}.
  /// </summary>
  public static string GetStringWithParams( params string[] keyAndParams )
  {
    string text = Get( keyAndParams[ 0 ] );
    for ( int i = 1; i + 1 < keyAndParams.Length; i += 2 )
      text = text.Replace( "{" + keyAndParams[ i ] + "}", keyAndParams[ i + 1 ] );
    return text;
  }

  private static void Load()
  {
    loadedLanguage = Application.systemLanguage;
    texts = new Dictionary< string, string >();
    TextAsset asset = Resources.Load< TextAsset >( "Texts/" + loadedLanguage ) ?? Resources.Load< TextAsset >( "Texts/English" );
    foreach ( string line in asset.text.Split( '\n' ) ) {
      int split = line.IndexOf( '=' );
      if ( split > 0 ) texts[ line.Substring( 0, split ).Trim() ] = line.Substring( split + 1 ).TrimEnd( '\r' ).Replace( "\\n", "\n" );
    }
  }
}
}
