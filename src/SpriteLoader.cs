using UnityEngine;
using System.Collections.Generic;

public class SpriteLoader  {

	class SpriteLoadInfo
	{

		// Laetakse sisse TexturePages kataloogist
		public Sprite[] sprites;
		public Dictionary<string,int> index = new Dictionary<string, int>();

		// Tagastab nime järgi otsitava sprite'i
		public Sprite GetSprite(string name)
		{
			int spriteIndex=0;
			if(!index.TryGetValue(name, out spriteIndex))
			{
				Debug.LogError("Key Not Found: "+name);
				return null;
			}
			else
			{
				return sprites[spriteIndex];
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
		
		SpriteLoadInfo loadInfo = null;
		if(spriteInfo.TryGetValue(pageName, out loadInfo))
			return loadInfo.GetSprite(spriteName);
		else
		{
			if(dontLoad)
			{
				Sprite [] pageSprites = Resources.LoadAll<Sprite>("TexturePages/"+pageName);

				for(int i =0; i < pageSprites.Length;i++)
				{
					if(pageSprites[i].name.Split('.')[0] == spriteName)
					{
						return pageSprites[i];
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
		SpriteLoadInfo loadInfo = null;

		if(spriteInfo.TryGetValue(pageName, out loadInfo))
			return loadInfo.GetSprite(spriteName);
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
		foreach(KeyValuePair<string,SpriteLoadInfo> page in spriteInfo)
		{
			foreach(Object obj in page.Value.sprites)
			{
				Resources.UnloadAsset(obj);
			}

			page.Value.index.Clear();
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
		
		SpriteLoadInfo loadInfo = new SpriteLoadInfo();
		loadInfo.sprites = Resources.LoadAll<Sprite>("TexturePages/"+pageName);

		for(int i=0; i< loadInfo.sprites.Length;i++)
		{
			if(loadInfo.sprites[i].name == pageName)
				continue;

			loadInfo.index.Add(loadInfo.sprites[i].name.Substring(0,loadInfo.sprites[i].name.IndexOf(".")), i);
		}

		spriteInfo.Add(pageName,loadInfo);
	}
}
