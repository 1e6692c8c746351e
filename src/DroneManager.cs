/*
 * Reads the equipped drone and up to three attachments from PlayerPrefs, spawns the drone prefab
 * and shows their sprites in the panel. Each bolt picked up drives UpdateMetalBar, which fills the
 * drone bar. Once the bolt count reaches an attachment's activation cost, it also steps that
 * attachment's recharge counter and fires the attachment whenever the counter is zero. Firing
 * switches child objects of the spawned drone on, and the public Deactivate methods switch them
 * back off. Stored indices are 1-based, with 0 meaning nothing equipped.
 */
using Random = UnityEngine.Random;
using UnityEngine;
using UnityEngine.UI;

public class DroneManager : MonoBehaviour
{
    public static DroneManager DM;
    public DroneData[] droneDataAssets;
    public AttachmentData[] attachment1DataAssets;
    public AttachmentData[] attachment2DataAssets;
    public AttachmentData[] attachment3DataAssets;

    public GameObject[] drones;
    public GameObject drone;
    public GameObject instantiatedDrone;

    private GameObject droneWHandler;
    private GameObject rapidFire;
    private GameObject doubleShot;
    private GameObject sideShot;
    private GameObject magnet;
    private GameObject shield;
    private GameObject slowTime;
    private GameObject luckyShot;
    private GameObject empBomb;

    public Image[] dronePanelImages;

    private int equipedDrone;
    private int equipedA1;
    private int equipedA2;
    private int equipedA3;
    public Scrollbar metalBar;
    public Scrollbar a1Bar;
    public Scrollbar a2Bar;
    public Scrollbar a3Bar;
    
    /// <summary>
    /// Recharge costs of the equipped attachments, cached in Start; they stay 0 for empty slots.
    /// </summary>
    private int rA1;
    private int rA2;
    private int rA3;
    
    /// <summary>
    /// Recharge progress per slot; 0 means the attachment fires on the next counted bolt.
    /// </summary>
    private float currentA1;
    private float currentA2;
    private float currentA3;

    
    private void Awake()
    {
        if (DM != null)
            Destroy(this);

        else
            DM = this;
        

    }

    private void Start()
    {
        equipedDrone = PlayerPrefs.GetInt("EquipedD");
        equipedA1 = PlayerPrefs.GetInt("EquipedA1");
        equipedA2 = PlayerPrefs.GetInt("EquipedA2");
        equipedA3 = PlayerPrefs.GetInt("EquipedA3");

        if (equipedA1 != 0)
        {
            rA1 = attachment1DataAssets[equipedA1 - 1].rechargeCost;
        }

        if (equipedA2 != 0)
        {
            rA2 = attachment2DataAssets[equipedA2 - 1].rechargeCost;
            
        }

        if (equipedA3 != 0)
        {
            rA3 = attachment3DataAssets[equipedA3 - 1].rechargeCost;
            
        }
        
        
        
        
        if (equipedDrone != 0)
        {
            dronePanelImages[0].sprite = droneDataAssets[equipedDrone - 1].droneSprite;
            // This reads the same key as equipedDrone, so drones and droneDataAssets must list the
            // drones in the same order.
            drone = drones[PlayerPrefs.GetInt("EquipedD") - 1];
            // CallDrone must run before any attachment fires, because the attachment object fields
            // are set only there.
            CallDrone();
        }

        if (equipedA1 != 0)
        {
            dronePanelImages[1].sprite = attachment1DataAssets[equipedA1 - 1].attachmentSprite;
            
        }

        if (equipedA2 != 0)
        {
            dronePanelImages[2].sprite = attachment2DataAssets[equipedA2 - 1].attachmentSprite;
        }

        if (equipedA3 != 0)
        {
            dronePanelImages[3].sprite = attachment3DataAssets[equipedA3 - 1].attachmentSprite;
        }
    }

    public void CallDrone()
    {
        // Children are looked up by position, so the prefab must keep droneWHandler as child 1 and
        // the attachments as children 2 to 9 in this order; child 0 is not used here.
        instantiatedDrone = Instantiate(drone, new Vector3(0f, 0f, 0f), Quaternion.identity);

        droneWHandler = instantiatedDrone.transform.GetChild(1).gameObject;
        rapidFire = instantiatedDrone.transform.GetChild(2).gameObject;
        doubleShot = instantiatedDrone.transform.GetChild(3).gameObject;
        sideShot = instantiatedDrone.transform.GetChild(4).gameObject;
        shield = instantiatedDrone.transform.GetChild(5).gameObject;
        slowTime = instantiatedDrone.transform.GetChild(6).gameObject;
        magnet = instantiatedDrone.transform.GetChild(7).gameObject;
        empBomb = instantiatedDrone.transform.GetChild(8).gameObject;
        luckyShot = instantiatedDrone.transform.GetChild(9).gameObject;

    }

    public void UpdateMetalBar()
    {
        //Update Drone's Bar
        if (GameData.GD.currentBoltCount <= 30)
        {
            //! DRONE ATTACK BAR AYARLANMASI
            // Fills linearly up to 30 bolts, so 15 bolts gives 0.5. Past 30 the bar keeps its last
            // size.
            metalBar.size = GameData.GD.currentBoltCount / 30f;
        }

        // Each slot updates only when something is equipped, because its value is used as an index
        // minus one into the asset arrays.
        if (equipedA1 != 0)
        {
            UpdateA1Bar();
        }

        if (equipedA2 != 0)
        {
            UpdateA2Bar();
        }

        if (equipedA3 != 0)
        {
            UpdateA3Bar();
        }
    }

    private void UpdateA1Bar()
    {
        if (GameData.GD.currentBoltCount >= attachment1DataAssets[equipedA1 - 1].activateCost)
        {
            // Trace with rA1 = 4: the first call fires and sets 1 (bar 0.25), then 2 (0.5), then 3
            // (0.75). The fourth resets to 0 without touching the bar, and the fifth fires again,
            // so the attachment fires every fourth bolt and the bar never shows 1.
            if (currentA1 == 0)
            {
                Attachment1Picker();
            }

            if (currentA1 < (rA1 - 1))
            {
                currentA1++;
                // currentA1 is a float, so this divides as floats and yields fractions rather than
                // 0.
                a1Bar.size = currentA1 / rA1;

            }

            else
            {
                currentA1 = 0;
            }
        }
    }

    private void UpdateA2Bar()
    {
        if (GameData.GD.currentBoltCount >= attachment2DataAssets[equipedA2 - 1].activateCost)
        {
            // A recharge cost of 0 means no counter: the bar is shown full and the attachment
            // fires on every bolt at or past the activation cost.
            if (attachment2DataAssets[equipedA2 - 1].rechargeCost != 0)
            {
                if (currentA2 == 0)
                {
                    Attachment2Picker();
                }

                if (currentA2 < (rA2 - 1))
                {
                    currentA2++;
                    a2Bar.size = currentA2 / rA2;

                }

                else
                {
                    currentA2 = 0;
                }
                
            }

            else
            {
                a2Bar.size = 1;
                Attachment2Picker();
            }
        }
    }

    private void UpdateA3Bar()
    {
        if (GameData.GD.currentBoltCount >= attachment3DataAssets[equipedA3 - 1].activateCost)
        {
            // Same cycle as the second slot.
            if (attachment3DataAssets[equipedA3 - 1].rechargeCost != 0)
            {
                if (currentA3 == 0)
                {
                    Attachment3Picker();
                }

                if (currentA3 < (rA3 - 1))
                {
                    currentA3++;
                    a3Bar.size = currentA3 / rA3;

                }

                else
                {
                    currentA3 = 0;
                }
                
            }
            
            else
            {
                a3Bar.size = 1;
                Attachment3Picker();
            }
        }
    }

    /// <summary>
    /// Maps the stored slot value to an attachment; values outside 1 to 3 do nothing.
    /// </summary>
    private void Attachment1Picker()
    {
        if (equipedA1 == 1)
        {
            RapidFire();
        }

        if (equipedA1 == 2)
        {
            SideShot();
        }

        if (equipedA1 == 3)
        {
            DoubleShot();
        }
    }

    private void Attachment2Picker()
    {
        if (equipedA2 == 1)
        {
            Magnet();
        }

        if (equipedA2 == 2)
        {
            SlowTime();
        }

        if (equipedA2 == 3)
        {
            LuckyShot();
        }
    }

    /// <summary>
    /// Only values 1 and 2 pick anything in the third slot.
    /// </summary>
    private void Attachment3Picker()
    {
        if (equipedA3 == 1)
        {
            EmpBomb();
        }

        if (equipedA3 == 2)
        {
            Shield();
        }
    }

    /// <summary>
    /// Turns droneWHandler back on and hides rapidFire, sideShot, shield, slowTime and luckyShot,
    /// while doubleShot, magnet and empBomb are left as they are.
    /// </summary>
    public void NoAttachment()
    {
        rapidFire.SetActive(false);
        sideShot.SetActive(false);
        shield.SetActive(false);
        slowTime.SetActive(false);
        droneWHandler.SetActive(true);
        luckyShot.SetActive(false);
    }

    /// <summary>
    /// The first-slot attachments replace droneWHandler while active, and their deactivate methods
    /// turn it back on.
    /// </summary>
    private void RapidFire()
    {
        droneWHandler.SetActive(false);
        rapidFire.SetActive(true);
    }

    public void DeactivateRapidFire()
    {
        droneWHandler.SetActive(true);
        rapidFire.SetActive(false);
    }
    
    private void SideShot()
    {
        droneWHandler.SetActive(false);
        sideShot.SetActive(true);
    }
    
    public void DeactivateSideShot()
    {
        droneWHandler.SetActive(true);
        sideShot.SetActive(false);
    }

    private void DoubleShot()
    {
        droneWHandler.SetActive(false);
        doubleShot.SetActive(true);
    }

    public void DeactiveDoubleShot()
    {
        doubleShot.SetActive(false);
        droneWHandler.SetActive(true);
    }
    
    /// <summary>
    /// Second- and third-slot attachments only toggle their own object and leave droneWHandler as
    /// it is.
    /// </summary>
    private void Magnet()
    {
        magnet.SetActive(true);
    }
    
    public void DeactivateMagnet()
    {
        magnet.SetActive(false);
    }
    
    private void SlowTime()
    {
        slowTime.SetActive(true);
    }
    
    public void DeactivateSlowTime()
    {
        slowTime.SetActive(false);
    }

    private void LuckyShot()
    {
        luckyShot.SetActive(true);
    }

    /// <summary>
    /// Unlike the other second-slot deactivators, this one also turns droneWHandler on.
    /// </summary>
    public void DeactivateLuckyShot()
    {
        droneWHandler.SetActive(true);
        luckyShot.SetActive(false);
    }

    private void EmpBomb()
    {
        empBomb.SetActive(true);
    }

    public void DeactiveEmpBomb()
    {
        empBomb.SetActive(false);
    }
    
    private void Shield()
    {
        shield.SetActive(true);
    }

    public void DeactivateShield()
    {
        shield.SetActive(false);
    }
}
