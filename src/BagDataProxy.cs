/*
 * Keeps item counts in a dictionary keyed by item id, and opens the item confirmation panel
 * through UIPanelManager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's bag: item counts by item id.
/// </summary>
public class BagDataProxy
{
	public Dictionary<int, int> mItems = new Dictionary<int, int>();

	public void AddItem(int itemId, int count)
	{
		int have;
		// For an id not yet in the bag, TryGetValue leaves have at 0, so adding 3 and then 2
		// stores 3 and then 5.
		mItems.TryGetValue(itemId, out have);
		mItems[itemId] = have + count;
		Debug.Log("AddItem:" + itemId + ",count:" + mItems[itemId]);
	}

	public void ShowItemConfirm(int itemId)
	{
		Debug.Log("ShowItemConfirm:" + itemId);
		UIPanelManager.Instance.OpenUI("UIItemConfirm");
	}
}
