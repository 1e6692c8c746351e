/*
 * Runs the store screen: it switches between five category tabs, shows the saved coin total, and
 * lets the player buy, equip and upgrade drones, three attachment kinds and clothing. All lasting
 * state is kept in PlayerPrefs: the coin total, an ownership key per item, the equipped ID per
 * category and an upgrade level per attachment. Each handler reads that state fresh, writes its
 * change back, then refreshes the affected buttons, labels and preview images. Item IDs start at 1
 * and index every per-category array as itemId-1, so each category's data and button arrays must
 * follow ID order. Start brings the whole UI into line with the saved state.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour
{

    /// <summary>
    /// Static handle to the instance that Awake keeps.
    /// </summary>
    public static StoreManager SM;

	[Header("Equipables")]
	public DroneData[] droneDataAssets;
	public AttachmentData[] attachment1DataAssets;
	public AttachmentData[] attachment2DataAssets;
	public AttachmentData[] attachment3DataAssets;
	public ClothingData[] clothingDataAssets;

	[Header("Store Tab")]
	public GameObject storeScreen;
	/// <summary>
	/// Replaced with one fixed sentence by each tab method.
	/// </summary>
	public Text tabDescription;

	/// <summary>
	/// Each tab button needs an Image on itself and a Text on its first child, because
	/// CloseOtherTabs and the tab methods recolor both.
	/// </summary>
	public GameObject dronesButton;
	public GameObject a1Button;
	public GameObject a2Button;
	public GameObject a3Button;
	public GameObject clothingButton;

	/// <summary>
	/// Panels shown one at a time; CloseOtherTabs hides all five before a tab method shows one.
	/// </summary>
	public GameObject dronesTab;
	public GameObject a1Tab;
	public GameObject a2Tab;
	public GameObject a3Tab;
	public GameObject clothingTab;

	[Header("Coin Stuff")]
	public Text totalCoinString;
	/// <summary>
	/// Cached copy of the saved coin total; it is only as current as the last GetTotalCoin call, so
	/// every purchase and upgrade calls that first.
	/// </summary>
	public int totalCoinAmount;


	[Header("Buy Buttons")]
	public Button[] dBuyButtons;
	public Button[] a1BuyButtons;
	public Button[] a2BuyButtons;
	public Button[] a3BuyButtons;
	public Button[] cBuyButtons;

	[Header("Upgrade Buttons")]
	public Button[] a1UpgradeButtons;
	public Button[] a2UpgradeButtons;
	public Button[] a3UpgradeButtons;

	[Header("Equip Buttons")]
	public Button[] dEquipButtons;
	public Button[] a1EquipButtons;
	public Button[] a2EquipButtons;
	public Button[] a3EquipButtons;
	public Button[] cEquipButtons;

	[Header("Level Buttons")]
	public GameObject[] a1LevelButtons;
	public GameObject[] a2LevelButtons;
	public GameObject[] a3LevelButtons;

	[Header("Drone Images")]
	public Image[] droneImageSlots;//4
	/// <summary>
	/// Only index 0 is used, by CEquiped.
	/// </summary>
	public Image[] clothingImageSlots;

	[Header("Tabs")]
	public GameObject[] tabButtons;
	public GameObject[] tabLocks;

	//Tab button color stuff

	[Header("Visual Stuff")]
	public Color activeButtonColor = new Color32(41, 41, 41, 255);
	public Color passiveButtonColor = new Color32(80, 80, 80, 255);

	public Color activeTextColor = new Color32(226, 130, 37, 255);
	public Color passiveTextColor = new Color32(47, 47, 47, 255);


    void Awake() {
    	// When an instance already exists, this new one is destroyed and SM keeps the first.
    	if (SM != null) {
    		Destroy(this);
    	}

    	else {
    		SM = this;
    	}
    }
	/// <summary>
	/// Order here: open the drones tab, load coins, reapply the saved equipped IDs (which also sets
	/// the preview images and locks), toggle buy and equip buttons by ownership, draw upgrade
	/// levels, then refresh the locks once more.
	/// </summary>
	void Start () {
		DronesTab();
		GetTotalCoin();
		UpdateButtonText();
		

		CloseEquipButtons();

		UpdateLevelButtons();
		UpdateLocks();
	}

	public void GetTotalCoin() {
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install shows 0 coins.
		totalCoinAmount = PlayerPrefs.GetInt("data_totalCoinCount");
		totalCoinString.text = totalCoinAmount.ToString();
	}

	public void CloseOtherTabs() {
		dronesTab.SetActive(false);
		a1Tab.SetActive(false);
		a2Tab.SetActive(false);
		a3Tab.SetActive(false);
		clothingTab.SetActive(false);

		dronesButton.GetComponent<Image>().color = passiveButtonColor;
		a1Button.GetComponent<Image>().color = passiveButtonColor;
		a2Button.GetComponent<Image>().color = passiveButtonColor;
		a3Button.GetComponent<Image>().color = passiveButtonColor;
		clothingButton.GetComponent<Image>().color = passiveButtonColor;

		dronesButton.transform.GetChild(0).GetComponent<Text>().color = passiveTextColor;
		a1Button.transform.GetChild(0).GetComponent<Text>().color = passiveTextColor;
		a2Button.transform.GetChild(0).GetComponent<Text>().color = passiveTextColor;
		a3Button.transform.GetChild(0).GetComponent<Text>().color = passiveTextColor;
		clothingButton.transform.GetChild(0).GetComponent<Text>().color = passiveTextColor;
	}

	public void DronesTab() {
		// Clearing runs before the highlight; in the reverse order CloseOtherTabs would repaint
		// this button passive again.
		CloseOtherTabs();
		dronesTab.SetActive(true);

		dronesButton.GetComponent<Image>().color = activeButtonColor;
		dronesButton.transform.GetChild(0).GetComponent<Text>().color = activeTextColor;

		tabDescription.text = "Drones constantly follows the player around while performing its attachment functions";
	}

	public void A1Tab() {
		// Same pattern as DronesTab for the first attachment tab; A2Tab, A3Tab and ClothingTab
		// follow it too.
		CloseOtherTabs();
		a1Tab.SetActive(true);
		a1Button.GetComponent<Image>().color = activeButtonColor;
		a1Button.transform.GetChild(0).GetComponent<Text>().color = activeTextColor;
		tabDescription.text = "ATTACHMENT 1 : REQUIRES 10 METAL SCRAPS TO ACTIVATE";
	}

	public void A2Tab() {
		CloseOtherTabs();
		a2Tab.SetActive(true);
		a2Button.GetComponent<Image>().color = activeButtonColor;
		a2Button.transform.GetChild(0).GetComponent<Text>().color = activeTextColor;
		tabDescription.text = "ATTACHMENT 2 : REQUIRES 20 METAL SCRAPS TO ACTIVATE";
	}

	public void A3Tab() {
		CloseOtherTabs();
		a3Tab.SetActive(true);
		a3Button.GetComponent<Image>().color = activeButtonColor;
		a3Button.transform.GetChild(0).GetComponent<Text>().color = activeTextColor;
		tabDescription.text = "ATTACHMENT 3 : REQUIRES 30 METAL SCRAPS TO ACTIVATE";
	}

	public void ClothingTab() {
		CloseOtherTabs();
		clothingTab.SetActive(true);

		clothingButton.GetComponent<Image>().color = activeButtonColor;
		clothingButton.transform.GetChild(0).GetComponent<Text>().color = activeTextColor;

		tabDescription.text = "HATS, TSHORTS, PANTS";
	}

	//-------------------------------
	// Equip UI stuff
	public void CloseEquipButtons() {

		//DRONES
		for (int i = 0; i < droneDataAssets.Length; i++) {
			// Example: itemID 2 with key "D2" unset reads 0, so dEquipButtons[1] is hidden and
			// dBuyButtons[1] shown; any nonzero value counts as owned.
			int itemId = droneDataAssets[i].itemID;

			if (PlayerPrefs.GetInt("D" + itemId) == 0)	 {
				dEquipButtons[itemId-1].gameObject.SetActive(false);	
				dBuyButtons[itemId-1].gameObject.SetActive(true);
			}

			else {
				dEquipButtons[itemId-1].gameObject.SetActive(true);
				dBuyButtons[itemId-1].gameObject.SetActive(false);
			}
		}

		//ATTACHMENT 1
		for (int i = 0; i < attachment1DataAssets.Length; i++) {
			int itemId = attachment1DataAssets[i].itemID;

			// An attachment counts as owned only when its "A1"+id key is nonzero and its "LA1"+id
			// key is not 3; otherwise buy is shown with equip and upgrade hidden.
			if (PlayerPrefs.GetInt("A1" + itemId) == 0 || PlayerPrefs.GetInt("LA1" + itemId) == 3)	 {
				a1EquipButtons[itemId-1].gameObject.SetActive(false);	
				a1BuyButtons[itemId-1].gameObject.SetActive(true);
				a1UpgradeButtons[itemId-1].gameObject.SetActive(false);
			}

			else {
				a1EquipButtons[itemId-1].gameObject.SetActive(true);
				a1BuyButtons[itemId-1].gameObject.SetActive(false);
				a1UpgradeButtons[itemId-1].gameObject.SetActive(true);
			}
		}

		//ATTACHMENT 2
		for (int i = 0; i < attachment2DataAssets.Length; i++) {
			int itemId = attachment2DataAssets[i].itemID;

			if (PlayerPrefs.GetInt("A2" + itemId) == 0 || PlayerPrefs.GetInt("LA2" + itemId) == 3)	 {
				a2EquipButtons[itemId-1].gameObject.SetActive(false);	
				a2BuyButtons[itemId-1].gameObject.SetActive(true);
				a2UpgradeButtons[itemId-1].gameObject.SetActive(false);
			}

			else {
				a2EquipButtons[itemId-1].gameObject.SetActive(true);
				a2BuyButtons[itemId-1].gameObject.SetActive(false);
				a2UpgradeButtons[itemId-1].gameObject.SetActive(true);
			}
		}

		//ATTACHMENT 3
		for (int i = 0; i < attachment3DataAssets.Length; i++) {
			// Toggles the third attachment's buy, equip and upgrade buttons, starting from its
			// "A3" ownership key.
			int itemId = attachment3DataAssets[i].itemID;

			if (PlayerPrefs.GetInt("A3" + itemId) == 0 || PlayerPrefs.GetInt("LA2" + itemId) == 3)	 {
				a3EquipButtons[itemId-1].gameObject.SetActive(false);	
				a3BuyButtons[itemId-1].gameObject.SetActive(true);
				a3UpgradeButtons[itemId-1].gameObject.SetActive(false);
			}

			else {
				a3EquipButtons[itemId-1].gameObject.SetActive(true);
				a3BuyButtons[itemId-1].gameObject.SetActive(false);
				a3UpgradeButtons[itemId-1].gameObject.SetActive(true);
			}
		}

		//CLOTHINGS
		for (int i = 0; i < clothingDataAssets.Length; i++) {
			// Clothing follows the drone rule: a nonzero "C"+id key means owned.
			int itemId = clothingDataAssets[i].itemID;

			if (PlayerPrefs.GetInt("C" + itemId) == 0)	 {
				cEquipButtons[itemId-1].gameObject.SetActive(false);	
				cBuyButtons[itemId-1].gameObject.SetActive(true);
			}

			else {
				cEquipButtons[itemId-1].gameObject.SetActive(true);
				cBuyButtons[itemId-1].gameObject.SetActive(false);
			}
		}
	}

	public void UpdateButtonText() {

		// An unset key reads 0, which every Equiped method treats as nothing equipped in that
		// category.
		int dItemId = PlayerPrefs.GetInt("EquipedD");
		int a1ItemId = PlayerPrefs.GetInt("EquipedA1");
		int a2ItemId = PlayerPrefs.GetInt("EquipedA2");
		int a3ItemId = PlayerPrefs.GetInt("EquipedA3");

		int cItemId = PlayerPrefs.GetInt("EquipedC");

		// Each call writes the ID back unchanged and redraws that category's labels and preview;
		// the four drone and attachment calls also run UpdateLocks.
		DEquiped(dItemId);
		A1Equiped(a1ItemId);
		A2Equiped(a2ItemId);
		A3Equiped(a3ItemId);
		CEquiped(cItemId);
	}

	/// <summary>
	/// A tab button stays non-interactable, with its lock shown, while the matching equipped key is
	/// 0. Example: EquipedA1 is 0, so tabButtons[1] is disabled and tabLocks[1] shown; after
	/// A1Equiped(2) saves 2, the next call unlocks it.
	/// </summary>
	public void UpdateLocks() {
		//DRONES
		if (PlayerPrefs.GetInt("EquipedD") == 0) {
			tabButtons[0].GetComponent<Button>().interactable = false;
			tabLocks[0].SetActive(true);
		}

		else {
			tabButtons[0].GetComponent<Button>().interactable = true;
			tabLocks[0].SetActive(false);
		}

		//ATTACHMENT 1
		if (PlayerPrefs.GetInt("EquipedA1") == 0) {
			tabButtons[1].GetComponent<Button>().interactable = false;
			tabLocks[1].SetActive(true);
		}

		else {
			tabButtons[1].GetComponent<Button>().interactable = true;
			tabLocks[1].SetActive(false);
		}

		//ATTACHMENT 2
		if (PlayerPrefs.GetInt("EquipedA2") == 0) {
			tabButtons[2].GetComponent<Button>().interactable = false;
			tabLocks[2].SetActive(true);
		}

		else {
			tabButtons[2].GetComponent<Button>().interactable = true;
			tabLocks[2].SetActive(false);
		}
	}

	/// <summary>
	/// Resets every label in the category so the previously equipped item loses its "Equiped" text
	/// before the new one is marked.
	/// </summary>
	public void DAllEquip() {
		foreach(Button item in dEquipButtons) {
			item.transform.GetChild(0).GetComponent<Text>().text = "Equip";
		}
	}

	public void A1AllEquip() {
		foreach(Button item in a1EquipButtons) {
			item.transform.GetChild(0).GetComponent<Text>().text = "Equip";
		}
	}
	public void A2AllEquip() {
		foreach(Button item in a2EquipButtons) {
			item.transform.GetChild(0).GetComponent<Text>().text = "Equip";
		}
	}
	public void A3AllEquip() {
		foreach(Button item in a3EquipButtons) {
			item.transform.GetChild(0).GetComponent<Text>().text = "Equip";
		}
	}
	public void CAllEquip() {
		foreach(Button item in cEquipButtons) {
			item.transform.GetChild(0).GetComponent<Text>().text = "Equip";
		}
	}


	/// <summary>
	/// itemId 0 clears the drone; any other value must be between 1 and the lengths of
	/// dEquipButtons and droneDataAssets, since both are indexed at itemId-1.
	/// </summary>
	public void DEquiped(int itemId) {
		PlayerPrefs.SetInt("EquipedD", itemId);

		itemId = PlayerPrefs.GetInt("EquipedD");

		DAllEquip();
		
		if (itemId !=0) {

		// Example: itemId 3 marks dEquipButtons[2] as "Equiped" and takes slot 0's sprite from
		// droneDataAssets[2].
		dEquipButtons[itemId-1].transform.GetChild(0).GetComponent<Text>().text = "Equiped";
        
        //DRONE IMAGE CHANGE
        droneImageSlots[0].sprite = droneDataAssets[itemId - 1].droneSprite;
        droneImageSlots[0].gameObject.SetActive(true);

        }
        else {
        	// With nothing equipped, the drone preview is hidden instead of keeping its last
        	// sprite.
        	droneImageSlots[0].gameObject.SetActive(false);
        }
        
        // Runs after the save, so the lock tied to this category sees the new equipped value.
        UpdateLocks();

	}

	/// <summary>
	/// Same flow as DEquiped for the first attachment kind, with preview slot 1 and the "EquipedA1"
	/// key.
	/// </summary>
	public void A1Equiped(int itemId) {
		PlayerPrefs.SetInt("EquipedA1", itemId);

		itemId = PlayerPrefs.GetInt("EquipedA1");

		A1AllEquip();

		if (itemId !=0) {

		a1EquipButtons[itemId-1].transform.GetChild(0).GetComponent<Text>().text = "Equiped";

		
		//DRONE IMAGE CHANGE
        droneImageSlots[1].sprite = attachment1DataAssets[itemId - 1].attachmentSprite;
        droneImageSlots[1].gameObject.SetActive(true);

        }
        else {
        	droneImageSlots[1].gameObject.SetActive(false);

        }

		UpdateLocks();
		
	}

	/// <summary>
	/// Same flow for the second attachment kind, with preview slot 2.
	/// </summary>
	public void A2Equiped(int itemId) {
		PlayerPrefs.SetInt("EquipedA2", itemId);

		itemId = PlayerPrefs.GetInt("EquipedA2");

		A2AllEquip();

		if (itemId !=0) {

		a2EquipButtons[itemId-1].transform.GetChild(0).GetComponent<Text>().text = "Equiped";

        //DRONE IMAGE CHANGE
        droneImageSlots[2].sprite = attachment2DataAssets[itemId - 1].attachmentSprite;
        droneImageSlots[2].gameObject.SetActive(true);

        }
		else {
        	droneImageSlots[2].gameObject.SetActive(false);

        }

		UpdateLocks();
	}

	/// <summary>
	/// Same flow for the third attachment kind, with preview slot 3.
	/// </summary>
	public void A3Equiped(int itemId) {
		PlayerPrefs.SetInt("EquipedA3", itemId);

		itemId = PlayerPrefs.GetInt("EquipedA3");

		A3AllEquip();
		
		if (itemId !=0) {

		a3EquipButtons[itemId-1].transform.GetChild(0).GetComponent<Text>().text = "Equiped";
        
        //DRONE IMAGE CHANGE
        droneImageSlots[3].sprite = attachment3DataAssets[itemId - 1].attachmentSprite;
        droneImageSlots[3].gameObject.SetActive(true);

        }
		else {
        	droneImageSlots[3].gameObject.SetActive(false);

        }
        UpdateLocks();
		
	}

	/// <summary>
	/// Same flow for clothing, with clothingImageSlots[0] as the preview; this method does not call
	/// UpdateLocks.
	/// </summary>
	public void CEquiped(int itemId) {
		PlayerPrefs.SetInt("EquipedC", itemId);

		itemId = PlayerPrefs.GetInt("EquipedC");

		CAllEquip();

		if (itemId !=0) {
		cEquipButtons[itemId-1].transform.GetChild(0).GetComponent<Text>().text = "Equiped";

        clothingImageSlots[0].sprite = clothingDataAssets[itemId - 1].clothSprite;
        clothingImageSlots[0].gameObject.SetActive(true);
		}
        else {
        	clothingImageSlots[0].gameObject.SetActive(false);
        }
	}



	//-------------------------------------
	//BUYING ITEMS

	// DRONE BUY
	public void BuyDrone(int itemId) {
		// Rereads the saved total so the check below uses PlayerPrefs and not an older cached
		// value.
		GetTotalCoin();

		// The comparison is >=, so an exact balance buys. Example: 150 coins and cost 100 save 50;
		// with cost 200 nothing changes.
		if (totalCoinAmount >= droneDataAssets[itemId-1].cost) {
			dBuyButtons[itemId-1].gameObject.SetActive(false);
			dEquipButtons[itemId-1].gameObject.SetActive(true);
			PlayerPrefs.SetInt("D"+itemId, 1);
			// The new total is built from the value read at the top of the method.
			PlayerPrefs.SetInt("data_totalCoinCount", totalCoinAmount - droneDataAssets[itemId-1].cost);
			// The second read pushes the reduced total to the coin label.
			GetTotalCoin();
			FirebaseManager.FM.UserBoughtAnItem(droneDataAssets[itemId-1].title);
		}
	}


	// Attachment1 BUY
	public void BuyA1(int itemId) {
		GetTotalCoin();

		// Attachments are priced by buyCost instead of cost, and a purchase reveals the upgrade
		// button along with the equip button.
		if (totalCoinAmount >= attachment1DataAssets[itemId-1].buyCost) {
			
			storeScreen.SendMessage("CallLoadData");

			a1BuyButtons[itemId-1].gameObject.SetActive(false);
			a1UpgradeButtons[itemId-1].gameObject.SetActive(true);
			a1EquipButtons[itemId-1].gameObject.SetActive(true);
			PlayerPrefs.SetInt("A1"+itemId, 1);
			PlayerPrefs.SetInt("data_totalCoinCount", totalCoinAmount - attachment1DataAssets[itemId-1].buyCost);
			
			GetTotalCoin();
			FirebaseManager.FM.UserBoughtAnItem(attachment1DataAssets[itemId-1].title);
		}
	}

	// Attachment2 BUY
	public void BuyA2(int itemId) {
		// Same purchase flow as BuyA1, with the second attachment kind's arrays and "A2" key.
		GetTotalCoin();

		if (totalCoinAmount >= attachment2DataAssets[itemId-1].buyCost) {
			
			storeScreen.SendMessage("CallLoadData");

			a2BuyButtons[itemId-1].gameObject.SetActive(false);
			a2UpgradeButtons[itemId-1].gameObject.SetActive(true);
			a2EquipButtons[itemId-1].gameObject.SetActive(true);
			PlayerPrefs.SetInt("A2"+itemId, 1);
			PlayerPrefs.SetInt("data_totalCoinCount", totalCoinAmount - attachment2DataAssets[itemId-1].buyCost);
			
			GetTotalCoin();
			FirebaseManager.FM.UserBoughtAnItem(attachment2DataAssets[itemId-1].title);
		}
	}

	// Attachment3 BUY
	public void BuyA3(int itemId) {
		// Same purchase flow as BuyA1, with the third attachment kind's arrays and "A3" key.
		GetTotalCoin();

		if (totalCoinAmount >= attachment3DataAssets[itemId-1].buyCost) {
			
			storeScreen.SendMessage("CallLoadData");

			a3BuyButtons[itemId-1].gameObject.SetActive(false);
			a3UpgradeButtons[itemId-1].gameObject.SetActive(true);
			a3EquipButtons[itemId-1].gameObject.SetActive(true);
			PlayerPrefs.SetInt("A3"+itemId, 1);
			PlayerPrefs.SetInt("data_totalCoinCount", totalCoinAmount - attachment3DataAssets[itemId-1].buyCost);
			GetTotalCoin();
			FirebaseManager.FM.UserBoughtAnItem(attachment3DataAssets[itemId-1].title);
		}
	}

	// Clothing BUY
	public void BuyC(int itemId) {
		GetTotalCoin();

		// Same purchase flow as BuyDrone, with clothing's cost and "C" key.
		if (totalCoinAmount >= clothingDataAssets[itemId-1].cost) {
			cBuyButtons[itemId-1].gameObject.SetActive(false);
			cEquipButtons[itemId-1].gameObject.SetActive(true);
			PlayerPrefs.SetInt("C"+itemId, 1);
			PlayerPrefs.SetInt("data_totalCoinCount", totalCoinAmount - clothingDataAssets[itemId-1].cost);
			GetTotalCoin();
			FirebaseManager.FM.UserBoughtAnItem(clothingDataAssets[itemId-1].title);
		}
	}


	// The buy and upgrade methods send this to the store screen, which holds this script, so that
	// the panels of the open tab reload; panels of closed tabs reload when they open.
	void CallLoadData() {
		// BroadcastMessage calls LoadData on every MonoBehaviour of this GameObject and its active
		// children; by default Unity logs an error if nothing there receives it.
		BroadcastMessage("LoadData");
	}


	//------------------------
	// UPGRADE LEVEL (for each attachment)

	public void UpdateLevelButtons() {
		
		// A1 CHECK
		int amount = a1LevelButtons.Length;
		

		// i runs from 1 to Length inclusive, so button i-1 shows key "LA1_"+i. Example: "LA1_2"
		// holding 2 gives the label "Level 2 ", white images at children 1 and 2, and grey at
		// child 3. A value outside 0 to 3 matches no branch and leaves the button as it was.
		for ( int i = 1; i < amount + 1; i++) {

			//CHECK LEVELS
			if (PlayerPrefs.GetInt("LA1_" + i) == 0) {
				a1LevelButtons[i-1].transform.GetChild(0).GetComponent<Text>().text = "Level ";
				a1LevelButtons[i-1].transform.GetChild(1).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
				a1LevelButtons[i-1].transform.GetChild(2).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
				a1LevelButtons[i-1].transform.GetChild(3).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
			}

			if (PlayerPrefs.GetInt("LA1_" + i) == 1) {
				a1LevelButtons[i-1].transform.GetChild(0).GetComponent<Text>().text = "Level 1 ";
				a1LevelButtons[i-1].transform.GetChild(1).GetComponent<Image>().color = new Color32(255,255,255,255);
				a1LevelButtons[i-1].transform.GetChild(2).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
				a1LevelButtons[i-1].transform.GetChild(3).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
			}

			if (PlayerPrefs.GetInt("LA1_" + i) == 2) {
				a1LevelButtons[i-1].transform.GetChild(0).GetComponent<Text>().text = "Level 2 ";
				a1LevelButtons[i-1].transform.GetChild(1).GetComponent<Image>().color = new Color32(255,255,255,255);
				a1LevelButtons[i-1].transform.GetChild(2).GetComponent<Image>().color = new Color32(255,255,255,255);
				a1LevelButtons[i-1].transform.GetChild(3).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
			}

			if (PlayerPrefs.GetInt("LA1_" + i) == 3) {
				a1LevelButtons[i-1].transform.GetChild(0).GetComponent<Text>().text = "Level 3 ";
				a1LevelButtons[i-1].transform.GetChild(1).GetComponent<Image>().color = new Color32(255,255,255,255);
				a1LevelButtons[i-1].transform.GetChild(2).GetComponent<Image>().color = new Color32(255,255,255,255);
				a1LevelButtons[i-1].transform.GetChild(3).GetComponent<Image>().color = new Color32(255,255,255,255);
			}
		}

		// A2 CHECK
		int amount2 = a2LevelButtons.Length;

		// Same drawing as the first loop, for the "LA2_" keys and a2LevelButtons.
		for ( int j = 1; j < amount2 + 1; j++) {

			//CHECK LEVELS
			if (PlayerPrefs.GetInt("LA2_" + j) == 0) {
				a2LevelButtons[j-1].transform.GetChild(0).GetComponent<Text>().text = "Level ";
				a2LevelButtons[j-1].transform.GetChild(1).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
				a2LevelButtons[j-1].transform.GetChild(2).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
				a2LevelButtons[j-1].transform.GetChild(3).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
			}

			if (PlayerPrefs.GetInt("LA2_" + j) == 1) {
				a2LevelButtons[j-1].transform.GetChild(0).GetComponent<Text>().text = "Level 1 ";
				a2LevelButtons[j-1].transform.GetChild(1).GetComponent<Image>().color = new Color32(255,255,255,255);
				a2LevelButtons[j-1].transform.GetChild(2).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
				a2LevelButtons[j-1].transform.GetChild(3).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
			}

			if (PlayerPrefs.GetInt("LA2_" + j) == 2) {
				a2LevelButtons[j-1].transform.GetChild(0).GetComponent<Text>().text = "Level 2 ";
				a2LevelButtons[j-1].transform.GetChild(1).GetComponent<Image>().color = new Color32(255,255,255,255);
				a2LevelButtons[j-1].transform.GetChild(2).GetComponent<Image>().color = new Color32(255,255,255,255);
				a2LevelButtons[j-1].transform.GetChild(3).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
			}

			if (PlayerPrefs.GetInt("LA2_" + j) == 3) {
				a2LevelButtons[j-1].transform.GetChild(0).GetComponent<Text>().text = "Level 3 ";
				a2LevelButtons[j-1].transform.GetChild(1).GetComponent<Image>().color = new Color32(255,255,255,255);
				a2LevelButtons[j-1].transform.GetChild(2).GetComponent<Image>().color = new Color32(255,255,255,255);
				a2LevelButtons[j-1].transform.GetChild(3).GetComponent<Image>().color = new Color32(255,255,255,255);
			}
		}

		// A3 CHECK
		int amount3 = a3LevelButtons.Length;

		// Same drawing as the first loop, for the "LA3_" keys and a3LevelButtons.
		for ( int k = 1; k < amount3 + 1; k++) {

			//CHECK LEVELS
			if (PlayerPrefs.GetInt("LA3_" + k) == 0) {
				a3LevelButtons[k-1].transform.GetChild(0).GetComponent<Text>().text = "Level ";
				a3LevelButtons[k-1].transform.GetChild(1).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
				a3LevelButtons[k-1].transform.GetChild(2).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
				a3LevelButtons[k-1].transform.GetChild(3).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
			}

			if (PlayerPrefs.GetInt("LA3_" + k) == 1) {
				a3LevelButtons[k-1].transform.GetChild(0).GetComponent<Text>().text = "Level 1 ";
				a3LevelButtons[k-1].transform.GetChild(1).GetComponent<Image>().color = new Color32(255,255,255,255);
				a3LevelButtons[k-1].transform.GetChild(2).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
				a3LevelButtons[k-1].transform.GetChild(3).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
			}

			if (PlayerPrefs.GetInt("LA3_" + k) == 2) {
				a3LevelButtons[k-1].transform.GetChild(0).GetComponent<Text>().text = "Level 2 ";
				a3LevelButtons[k-1].transform.GetChild(1).GetComponent<Image>().color = new Color32(255,255,255,255);
				a3LevelButtons[k-1].transform.GetChild(2).GetComponent<Image>().color = new Color32(255,255,255,255);
				a3LevelButtons[k-1].transform.GetChild(3).GetComponent<Image>().color = new Color32(124, 124 ,124, 255);
			}

			if (PlayerPrefs.GetInt("LA3_" + k) == 3) {
				a3LevelButtons[k-1].transform.GetChild(0).GetComponent<Text>().text = "Level 3 ";
				a3LevelButtons[k-1].transform.GetChild(1).GetComponent<Image>().color = new Color32(255,255,255,255);
				a3LevelButtons[k-1].transform.GetChild(2).GetComponent<Image>().color = new Color32(255,255,255,255);
				a3LevelButtons[k-1].transform.GetChild(3).GetComponent<Image>().color = new Color32(255,255,255,255);
			}
		}
		

	}
	
	//ATTACHMENT 1
	public void UpgradeA1(int itemId) {
		GetTotalCoin();

		// Needs coins of at least the cost indexed by the current level, and a level other than 3.
		// Example: level 1, 500 coins and upgradeCosts[1] of 200 leave 300 coins and save level 2.
		if (totalCoinAmount >= attachment1DataAssets[itemId-1].upgradeCosts[PlayerPrefs.GetInt("LA1_" + itemId)] && PlayerPrefs.GetInt("LA1_" + itemId) != 3) {	

			int currentLevel = PlayerPrefs.GetInt("LA1_" + itemId);
			
			// The label shows the next upgrade's cost, so after an upgrade from level 0 it shows
			// upgradeCosts[1].
			a1UpgradeButtons[itemId-1].transform.GetChild(1).GetComponent<Text>().text = attachment1DataAssets[itemId-1].upgradeCosts[currentLevel + 1].ToString();

			// Charges the price at the current level because the level key is still unchanged at
			// this point; saving the new level first would charge the next level's price.
			PlayerPrefs.SetInt("data_totalCoinCount", totalCoinAmount - attachment1DataAssets[itemId-1].upgradeCosts[PlayerPrefs.GetInt("LA1_" + itemId)]) ;

			PlayerPrefs.SetInt("LA1_" + itemId, currentLevel + 1);
			
			// Sent after the new level is saved; SendMessage runs its receivers at once, so
			// LoadData reads the raised level.
			storeScreen.SendMessage("CallLoadData");

			// Redraws the level images so the new level shows right away.
			UpdateLevelButtons();
		}

		// Runs whether or not the upgrade happened, so the coin label always matches the saved
		// total.
		GetTotalCoin();
	}


	//ATTACHMENT 2
	public void UpgradeA2(int itemId) {
		GetTotalCoin();

		// Same flow as UpgradeA1, using the "LA2_" keys and the second attachment kind's data and
		// buttons.
		if (totalCoinAmount >= attachment2DataAssets[itemId-1].upgradeCosts[PlayerPrefs.GetInt("LA2_" + itemId)] && PlayerPrefs.GetInt("LA2_" + itemId) != 3) {	

			int currentLevel = PlayerPrefs.GetInt("LA2_" + itemId);
			
			a2UpgradeButtons[itemId-1].transform.GetChild(1).GetComponent<Text>().text = attachment2DataAssets[itemId-1].upgradeCosts[currentLevel + 1].ToString();

			PlayerPrefs.SetInt("data_totalCoinCount", totalCoinAmount - attachment2DataAssets[itemId-1].upgradeCosts[PlayerPrefs.GetInt("LA2_" + itemId)]) ;

			PlayerPrefs.SetInt("LA2_" + itemId, currentLevel + 1);
			
			storeScreen.SendMessage("CallLoadData");

			UpdateLevelButtons();
		}

		GetTotalCoin();
	}


	//ATTACHMENT 3
	public void UpgradeA3(int itemId) {
		GetTotalCoin();

		// Same flow as UpgradeA1, using the "LA3_" keys and the third attachment kind's data and
		// buttons.
		if (totalCoinAmount >= attachment3DataAssets[itemId-1].upgradeCosts[PlayerPrefs.GetInt("LA3_" + itemId)] && PlayerPrefs.GetInt("LA3_" + itemId) != 3) {	

			int currentLevel = PlayerPrefs.GetInt("LA3_" + itemId);
			
			a3UpgradeButtons[itemId-1].transform.GetChild(1).GetComponent<Text>().text = attachment3DataAssets[itemId-1].upgradeCosts[currentLevel + 1].ToString();

			PlayerPrefs.SetInt("data_totalCoinCount", totalCoinAmount - attachment3DataAssets[itemId-1].upgradeCosts[PlayerPrefs.GetInt("LA3_" + itemId)]) ;

			PlayerPrefs.SetInt("LA3_" + itemId, currentLevel + 1);
			
			storeScreen.SendMessage("CallLoadData");

			UpdateLevelButtons();
		}

		GetTotalCoin();
	}

}
