// Stand-in for NGUI, the UI plug-in, which can't be had here: its widgets (nothing is drawn, but
// colour, alpha, sprite names and texts are kept), TweenPosition, NGUITools.RandomRange, and the
// inventory example classes that src/'s inventory scripts use. Written from those scripts' calls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int depth;

	public float alpha { get => color.a; set => color.a = value; }
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;

	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text;
}

public class UITexture : UIWidget { }

/// <summary>Once started, moves localPosition from from to to over duration seconds.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	private float mStart;

	void Start()
	{
		mStart = Time.time;
	}

	void Update()
	{
		float t = duration > 0f ? System.Math.Min(1f, (Time.time - mStart) / duration) : 1f;
		transform.localPosition = from + (to - from) * t;
	}
}

public static class NGUITools
{
	/// <summary>Both ends are included.</summary>
	public static int RandomRange(int min, int max) => Random.Range(min, max + 1);
}

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield }

	public string name;
	public Slot slot;
	public int minItemLevel;
	public int maxItemLevel;
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Lowest = 0, Highest = 11 }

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

/// <summary>The item databases in the scene; an item's id is its index.</summary>
public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static List<InvDatabase> list => Engine.Scene.SelectMany(g => g.components.OfType<InvDatabase>()).ToList();

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
		{
			if (id >= 0 && id < db.items.Count) return db.items[id];
		}
		return null;
	}
}

/// <summary>One item a slot; each change attaches the item's model at that slot's attachment point.</summary>
public class InvEquipment : MonoBehaviour
{
	private readonly Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item) => Replace(item.baseItem.slot, item);

	public InvGameItem GetItem(InvBaseItem.Slot slot) => mItems.TryGetValue(slot, out InvGameItem item) ? item : null;

	/// <summary>Returns the item that was in the slot, or the offered one if it belongs in another slot.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem previous = GetItem(slot);
		mItems[slot] = item;
		foreach (MonoBehaviour point in GetComponentsInChildren<MonoBehaviour>())
		{
			// InvAttachmentPoint is one of src/'s scripts, so it is reached by name.
			if (point.GetType().Name == "InvAttachmentPoint" && (InvBaseItem.Slot)point.GetType().GetField("slot").GetValue(point) == slot)
			{
				Engine.Call(point, "Attach", new object[] { item?.baseItem.attachment });
			}
		}
		return previous;
	}
}

public class UIItemStorage : MonoBehaviour
{
	public List<InvGameItem> items = new List<InvGameItem>();

	public InvGameItem GetItem(int slot) => slot < items.Count ? items[slot] : null;

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		while (items.Count <= slot) items.Add(null);
		InvGameItem previous = items[slot];
		items[slot] = item;
		return previous;
	}
}

/// <summary>Shows the observed item's name; a click swaps it with the item held on the cursor.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	private static InvGameItem mHeld;
	public UILabel label;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	protected void Update()
	{
		if (label != null) label.text = observedItem?.baseItem.name ?? "";
	}

	protected void OnClick()
	{
		mHeld = Replace(mHeld);
	}
}
