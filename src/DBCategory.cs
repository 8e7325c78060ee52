using System.Collections.Generic;

/// <summary>
/// One category of the item database with its items.
/// </summary>
public class DBCategory
{
	public int id;
	public List<DBItem> items = new List<DBItem>();

	public DBCategory(int id)
	{
		this.id = id;
	}

	public List<DBItem> getItemsFromSubCategory(int subcategory)
	{
		return items.FindAll(item => item.subcategory == subcategory);
	}
}
