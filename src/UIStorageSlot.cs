using UnityEngine;

/// <summary>
/// This is an example script showing how to specialize UIItemSlot to respect "storage" logic rather than just be a plain slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// With no storage assigned, the slot is empty.
	/// </summary>
	protected override InvGameItem observedItem { get { return storage != null ? storage.GetItem(slot) : null; } }
	/// <summary>
	/// With no storage assigned, the offered item is returned unchanged.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
