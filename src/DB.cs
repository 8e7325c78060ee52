using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The item database, read from Resources/Database.xml: categories of items. Each item element is read
/// once as the DBItem and once more as its type part, so the part's attributes and arrays come from the
/// same element.
/// </summary>
public class DB
{
	public static DB instance;

	private Dictionary<int, DBCategory> categories = new Dictionary<int, DBCategory>();
	private static Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();

	public static DB Load()
	{
		DB db = new DB();
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load<TextAsset>("Database").text);
		foreach (XmlElement categoryElement in doc.DocumentElement.SelectNodes("category")) {
			DBCategory category = new DBCategory(int.Parse(categoryElement.GetAttribute("id")));
			foreach (XmlElement itemElement in categoryElement.SelectNodes("item")) {
				DBItem item = (DBItem)Read(typeof(DBItem), itemElement);
				DBItemTypeBase part = item.GetItemType();
				if (part != null) {
					foreach (var property in typeof(DBItem).GetProperties())
						if (property.PropertyType == part.GetType())
							property.SetValue(item, Read(part.GetType(), itemElement));
				}
				category.items.Add(item);
			}
			db.categories[category.id] = category;
		}
		instance = db;
		return db;
	}

	private static object Read(Type type, XmlElement element)
	{
		XmlSerializer serializer;
		if (!serializers.TryGetValue(type, out serializer)) {
			// The type parts behind private setters are filled separately, not read as members of the item.
			XmlAttributeOverrides overrides = new XmlAttributeOverrides();
			foreach (var property in type.GetProperties())
				if (!property.GetSetMethod(true).IsPublic)
					overrides.Add(type, property.Name, new XmlAttributes { XmlIgnore = true });
			serializers[type] = serializer = new XmlSerializer(type, overrides, null, new XmlRootAttribute("item"), null);
		}
		return serializer.Deserialize(new XmlNodeReader(element));
	}

	public DBCategory GetCategory(int id)
	{
		DBCategory category;
		return categories.TryGetValue(id, out category) ? category : null;
	}
}
