/*
 * Asset holding one drone's ID, display text, price, speed and sprite.
 */
using UnityEngine;

[System.Serializable]

public class DroneData : ScriptableObject 
{
    // Data to store
    public int itemID;
    public string title;
    public string description;
    public int cost;
    public float speed;
    
    public Sprite droneSprite;

}
