using System.Collections.Generic;

/// <summary>
/// The inventory: the item IDs the player holds, and the one selected in the bar (0 for none).
/// </summary>
public class Knapsack : MonoSingleton<Knapsack>
{
    public List<int> items = new List<int>();
    public int curItem;

    public void GetItemByID(int id)
    {
        items.Add(id);
    }

    public bool FindItemById(int id)
    {
        return items.Contains(id);
    }

    /// <summary>
    /// Uses up one held item id; false when none is held.
    /// </summary>
    public bool UserAndDestory(int id)
    {
        return items.Remove(id);
    }

    /// <summary>
    /// The player's click on a held item's slot in the bar selects it.
    /// </summary>
    public void SelectItem(int id)
    {
        if (items.Contains(id))
        {
            curItem = id;
        }
    }

    /// <summary>
    /// True when the selected item is id; the item is kept.
    /// </summary>
    public bool UserItem(int id)
    {
        return curItem == id && items.Contains(id);
    }

    public void DestoryCurItem()
    {
        items.Remove(curItem);
        curItem = 0;
    }
}
