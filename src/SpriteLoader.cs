using UnityEngine;
using System.Collections.Generic;

public class SpriteLoader  {

	class SpriteLoadInfo
	{

		// Laetakse sisse TexturePages kataloogist
		public Sprite[] sprites;
		public Dictionary<string,int> index = new Dictionary<string, int>();

		// Tagasta kasutaja poolt takistab otsitava sprite
		public Sprite GetSprite(string name)
		{
			int value=0;
			if(!index.TryGetValue(name, out value))
			{
				Debug.LogError("Key Not Found: "+name);
				return null;
			}
			else
			{
				return sprites[value];
			}
		}
	}



	// ========================================================================================

	static Dictionary<string,SpriteLoadInfo> spriteInfo = new Dictionary<string, SpriteLoadInfo>();

	// Funktsioon Kontrollib, kas dictionarist pagename on olemas spritename
	public static bool SpriteExists(string pageName, string spriteName)
	{
		if(spriteInfo.ContainsKey(pageName))
			return spriteInfo[pageName].index.ContainsKey(spriteName);
		else
			return false;
	}

	// Kui sprite on mujal pages, siis lae dynamic
	public static Sprite GetSprite(string pageName, string spriteName, bool dontLoad=false)
	{	
		// Safety Checking
		if(pageName==null || spriteName==null)
			return null;
		
		SpriteLoadInfo value = null;
		if(spriteInfo.TryGetValue(pageName, out value))
			return value.GetSprite(spriteName);
		else
		{
			if(dontLoad)
			{
				Sprite [] arr = Resources.LoadAll<Sprite>("TexturePages/"+pageName);

				for(int i =0; i < arr.Length;i++)
				{
					if(arr[i].name.Split('.')[0] == spriteName)
					{
						return arr[i];
					}
				}

				return null;
			}
			else
			{
				AddNewPage(pageName);
				return spriteInfo[pageName].GetSprite(spriteName);
			}
		}
	}

	#if !DebugTesting
	public static Sprite GetSprite(DBItem item)
	{
		if(item.GetItemType().spritePage == null)
		{
			Debug.LogError("Item "+item.name+ " SpritePage equals zero");
			return null;
		}

		if(item.GetItemType().spriteName == null)
		{
			Debug.LogError("Item "+item.name+ " SpriteName equals zero");
			return null;
		}

		string pageName = item.GetItemType().spritePage;
		string spriteName = item.GetItemType().spriteName;
		SpriteLoadInfo value = null;

		if(spriteInfo.TryGetValue(pageName, out value))
			return value.GetSprite(spriteName);
		else
		{
			AddNewPage(pageName);
			return spriteInfo[pageName].GetSprite(spriteName);
		}
	}
	#endif

	#if RELEASE_BUILD
	public static string GetSpritePageName(string spriteName)
	{
		return string.Empty;
	}
	#endif

	public static void Flush()
	{
		foreach(KeyValuePair<string,SpriteLoadInfo> data in spriteInfo)
		{
			foreach(Object obj in data.Value.sprites)
			{
				Resources.UnloadAsset(obj);
			}

			data.Value.index.Clear();
		}

		spriteInfo.Clear();
	}

	// Lae sisse uus texture page (sprite'id)
	// Salvestab ka sprite'ide loetelu laiendi mappimiseks
	public static void AddNewPage(string pageName)
	{
		if(spriteInfo.ContainsKey(pageName))
		{
			return;
		}	
		
		SpriteLoadInfo spl = new SpriteLoadInfo();
		spl.sprites = Resources.LoadAll<Sprite>("TexturePages/"+pageName);

		for(int i=0; i< spl.sprites.Length;i++)
		{
			if(spl.sprites[i].name == pageName)
				continue;

			spl.index.Add(spl.sprites[i].name.Substring(0,spl.sprites[i].name.IndexOf(".")), i);
		}

		spriteInfo.Add(pageName,spl);
	}
}
