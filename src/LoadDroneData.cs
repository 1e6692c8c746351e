/*
 * Fills a store card from the DroneData asset at itemID with its sprite, title, description and
 * cost, after Start looks up the card's components by child index. LoadData first calls
 * StoreManager.SM.GetTotalCoin, so StoreManager.SM must already be set when Start runs.
 */
using UnityEngine;

using UnityEngine.UI;

public class LoadDroneData : MonoBehaviour {

	// Use this for initialization
	public DroneData[] droneDataAssets;
    public int itemID;
    
    private Image droneImage; //drone image
    private Text droneTitle; //drone tile
    private Text droneDescription;  
    private Text droneCost;
    
	void Start ()
	{
		
		
		droneImage = transform.GetChild(0).GetComponent<Image>();
		droneTitle = transform.GetChild(1).GetComponent<Text>();
        droneDescription = transform.GetChild(2).GetComponent<Text>();   
        droneCost = transform.GetChild(3).GetChild(1).GetComponent<Text>();
        LoadData();
	
	}
	
	void LoadData ()
	{
        StoreManager.SM.GetTotalCoin ();

        //Display Children Objects
        droneImage.sprite = droneDataAssets[itemID].droneSprite;
        droneTitle.text = droneDataAssets[itemID].title;
        droneDescription.text = droneDataAssets[itemID].description;        
        droneCost.text = droneDataAssets[itemID].cost.ToString(); // ToString function converts a number to string
	}
    void CallButtonStatus()
	{
      // Reaches every active component on this object and its children; with the default options
      // Unity logs an error if none has CheckButtonStatus.
      BroadcastMessage("CheckButtonStatus");  
    }
        
}
