/*
 * Fills one store card from the AttachmentData asset at itemID: sprite, title, description, buy,
 * activate and recharge costs, and an upgrade cost chosen by the level saved in PlayerPrefs under
 * "L" plus itemName. Awake finds the card's Image and Text components by child position and fills
 * the card, and each later enable fills it again, so the card follows the saved level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadAttachmentData : MonoBehaviour {

	// Use this for initialization

	public AttachmentData[] attachmentDataAssets;
	public int itemID;
	public string itemName;
	
	private Image aImage; //atttachment image
	private Text aTitle; //atttachment tile
	private Text aDescription;    
	private Text aBuyCost;
	private Text aUpgradeCost;
	private Text aActivateCost;
	private Text aRechargeCost;

	private GameObject aUpgradeButton;
	
	void Awake()
	{


		// Child order is fixed: 0 image, 1 title, 2 description; children 3 and 4 hold their cost
		// Text at child 1, children 7 and 8 at child 2. Reordering the hierarchy breaks these
		// lookups.
		aImage = transform.GetChild(0).GetComponent<Image>();
		aTitle = transform.GetChild(1).GetComponent<Text>();
		aDescription = transform.GetChild(2).GetComponent<Text>();   
		aBuyCost = transform.GetChild(3).GetChild(1).GetComponent<Text>();
		aUpgradeCost = transform.GetChild(4).GetChild(1).GetComponent<Text>();
		aUpgradeButton = transform.GetChild(4).gameObject;
		aActivateCost = transform.GetChild(7).GetChild(2).GetComponent<Text>();
		aRechargeCost = transform.GetChild(8).GetChild(2).GetComponent<Text>();
		
		LoadData();

	
	}
	
	void OnEnable ()
	{

		LoadData();	
	}

	void LoadData()
	{
		
		aImage.sprite = attachmentDataAssets[itemID].attachmentSprite;
		aTitle.text = attachmentDataAssets[itemID].title;

		// Levels 1 and 2 show the cost at that index, e.g. level 2 shows upgradeCosts[2]. Level 0,
		// which is also what GetInt returns for an unset key, uses the final branch and shows
		// upgradeCosts[0].
		if (PlayerPrefs.GetInt("L" + itemName) != 0 && PlayerPrefs.GetInt("L" + itemName) != 3)
		{
			aDescription.text = attachmentDataAssets[itemID].description;
			aUpgradeCost.text = attachmentDataAssets[itemID].upgradeCosts[PlayerPrefs.GetInt("L"+itemName)].ToString();
		}
		else if(PlayerPrefs.GetInt("L" + itemName) == 3)
		{
			// Level 3 counts as the top level: the upgrade panel is hidden and its cost text is
			// left unchanged.
			aUpgradeButton.SetActive(false);
			aDescription.text = attachmentDataAssets[itemID].description;
		}
		else
		{
			aDescription.text = attachmentDataAssets[itemID].description;
			aUpgradeCost.text = attachmentDataAssets[itemID].upgradeCosts[0].ToString();
		}

		aBuyCost.text = attachmentDataAssets[itemID].buyCost.ToString();  
		aActivateCost.text = attachmentDataAssets[itemID].activateCost.ToString();
		aRechargeCost.text = attachmentDataAssets[itemID].rechargeCost.ToString(); // ToString function converts a number to string
	}
}
