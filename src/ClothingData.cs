/*
 * Asset holding one clothing item's ID, display text, price and sprite.
 */
using UnityEngine;

[System.Serializable]

public class ClothingData : ScriptableObject 
{
    // Data to store
   public int itemID;
   public string title;
   public string description;
   public int cost;
   
   public Sprite clothSprite;
}
