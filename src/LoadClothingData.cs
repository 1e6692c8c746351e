/*
 * Fills a store card from the ClothingData asset at itemID with its sprite, title, description and
 * cost. Start looks up the card's Image and Text components by child index and calls LoadData
 * once, so a later change to itemID is not shown.
 */
using UnityEngine;

using UnityEngine.UI;

public class LoadClothingData : MonoBehaviour {

    // Use this for initialization

    public ClothingData[] clothingDataAssets;
    public int itemID;

    private Image cImage; //clothing image
    private Text cTitle; //clothing tile
    private Text cDescription;
    private Text cCost;

    void Start ()
    {


        cImage = transform.GetChild(0).GetComponent<Image>();
        cTitle = transform.GetChild(1).GetComponent<Text>();
        cDescription = transform.GetChild(2).GetComponent<Text>();
        // The cost Text sits at child 1 of child 3, the same layout the other store cards use.
        cCost = transform.GetChild(3).GetChild(1).GetComponent<Text>();
        LoadData();

    }

    void LoadData ()
	{
        //Display Children Objects
        cImage.sprite = clothingDataAssets[itemID].clothSprite;
        cTitle.text = clothingDataAssets[itemID].title;
        cDescription.text = clothingDataAssets[itemID].description;
        cCost.text = clothingDataAssets[itemID].cost.ToString(); // ToString function converts a number to string
	}
}
