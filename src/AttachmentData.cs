using UnityEngine;

[System.Serializable]

public class AttachmentData : ScriptableObject 
{
    // Data to store
    public int itemID;
    public string title;
    public string description;
    public int buyCost;
    public int activateCost;
    public int rechargeCost;
    /// <summary>
    /// Read by stored level in LoadAttachmentData, and one level up in StoreManager's upgrades.
    /// Levels 0 to 3 need entries here.
    /// </summary>
    public int[] upgradeCosts;
    public string[] upgradeDescriptions;
    public Sprite attachmentSprite;
    public float[] fireRates;
    public float[] durations;
}
