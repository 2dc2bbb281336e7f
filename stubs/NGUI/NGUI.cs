// Stand-in for the NGUI label widget and the inventory classes that EquipItems uses, written from their
// callers in src/: called members only, plus the fields that a scene fills.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public static class NGUITools
{
	/// <summary>A whole number from min to max, both included.</summary>
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}

public class InvBaseItem
{
	public int id;
	public string name;
	public int minItemLevel = 1;
	public int maxItemLevel = 1;
}

/// <summary>A scene's list of items.</summary>
public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The item with that ID among the databases of the active objects, or null.</summary>
	public static InvBaseItem FindByID(int id)
	{
		return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<InvDatabase>()
			.SelectMany(d => d.items).FirstOrDefault(i => i.id == id);
	}
}

public class InvGameItem
{
	/// <summary>0 to 11; the names are not used here.</summary>
	public enum Quality
	{
	}

	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

/// <summary>The items that an object has equipped.</summary>
public class InvEquipment : MonoBehaviour
{
	public List<InvGameItem> equipped = new List<InvGameItem>();

	public void Equip(InvGameItem item) { equipped.Add(item); }
}
