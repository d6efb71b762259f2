using System.Collections.Generic;

/// <summary>
/// The costumes the player owns and the ones currently equipped, set up in the scene.
/// </summary>
public class InventoryMaintainer : Singleton<InventoryMaintainer>
{
    [System.Serializable]
    public class EquippedItem
    {
        public string equipmentId;
    }

    public List<string> equippableItems;
    public List<EquippedItem> currentEquipped;
}
