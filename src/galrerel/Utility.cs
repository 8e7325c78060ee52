/*
 * Reads typed settings from a string-to-string dictionary. Each typed getter goes through
 * GetStringProperty and returns the default when the key is absent or the text does not convert.
 */
using System;
using System.Collections.Generic;

namespace galrerel
{
public class Utility
{
  public static string GetStringProperty( string propertyName, Dictionary< string, string > data, string defaultValue )
  {
    string value = null;
    // TryGetValue leaves value null on a missing key; a stored null also ends up as the default.
    // The data dictionary itself must not be null, or this throws.
    if ( value == null ) data.TryGetValue( propertyName, out value );
    if ( value == null ) value = defaultValue;
    return value;
  }

  public static int GetIntegerProperty( string propertyName, Dictionary< string, string > data, int defaultValue )
  {
    string stringValue = GetStringProperty( propertyName, data, null );
    if ( stringValue == null ) return defaultValue;
    int intValue = 0;
    try {
      // Parses with the current culture. Text such as "abc", or "3000000000" (which overflows),
      // throws and yields the default.
      intValue = Convert.ToInt32( stringValue );
    }
    catch ( Exception ) {
      intValue = defaultValue;
    }
    return intValue;
  }

  public static float GetFloatProperty( string propertyName, Dictionary< string, string > data, float defaultValue )
  {
    string stringValue = GetStringProperty( propertyName, data, null );
    if ( stringValue == null ) return defaultValue;
    float floatValue = 0.0f;
    try {
      // The invariant culture makes "1.5" read as 1.5 whatever the device locale.
      floatValue = Convert.ToSingle( stringValue, System.Globalization.CultureInfo.InvariantCulture );
    }
    catch ( Exception ) {
      floatValue = defaultValue;
    }
    return floatValue;
  }

  public static bool GetBooleanProperty( string propertyName, Dictionary< string, string > data, bool defaultValue )
  {
    string stringValue = GetStringProperty( propertyName, data, null );
    if ( stringValue == null ) return defaultValue;
    bool boolValue = false;
    try {
      // Accepts "true" or "false" in any letter case. Text such as "yes" or "1" throws and gives
      // the default.
      boolValue = Convert.ToBoolean( stringValue );
    }
    catch ( Exception ) {
      boolValue = defaultValue;
    }
    return boolValue;
  }
}
}
