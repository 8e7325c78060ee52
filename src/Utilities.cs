using UnityEngine;

/// <summary>
/// Helpers the interface scripts share.
/// </summary>
public static class Utilities
{
	/// <summary>Chinese, Japanese and Korean, whose fonts need larger type.</summary>
	public static bool isAsianLanguage()
	{
		SystemLanguage language = Application.systemLanguage;
		return language == SystemLanguage.Chinese || language == SystemLanguage.Japanese || language == SystemLanguage.Korean;
	}

	public static bool isThaiLanguage()
	{
		return Application.systemLanguage == SystemLanguage.Thai;
	}
}
