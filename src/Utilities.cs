using System.Collections.Generic;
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

	/// <summary>The customizable items of the database for the gender (-1: all of them).</summary>
	public static List<DBItem> GetCustomizationDBItems(int gender)
	{
		List<DBItem> items = new List<DBItem>();
		foreach (DBItem item in DB.instance.GetCategory(1).items)
			if (item.type == DBItemType.Customizable && (gender == -1 || item.GetItemType().gender == gender))
				items.Add(item);
		return items;
	}

	public static bool isThaiLanguage()
	{
		return Application.systemLanguage == SystemLanguage.Thai;
	}
}
