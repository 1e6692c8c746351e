/*
 * Moves the player left and right from two on-screen buttons. PointerDown and PointerUp triggers
 * set the held state in leftDown and rightDown. Update turns that state into Rigidbody movement
 * only while alive and while gameState is 1. DeadMax swaps in the dead model and hides the
 * controls, and the slow-time pair raises speed while scaling down time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Controls : MonoBehaviour
{
    private Animator maxAnim;
    private GameObject max;
    private GameObject maxDead;

    public bool leftDown;
    public bool rightDown;    

    private Rigidbody rb;
    private BoxCollider bCollider;

    private Button leftButton;
    private Button rightButton;
    private GameObject pauseButton;

    public float playerSpeed = 8.0f;

    private bool alive = true;

    private void Awake()
    {
        // The UI object and its Left, Right and btn_Pause children are found by name, so renaming
        // them in the scene breaks these lookups.
        leftButton = GameObject.Find("UI").transform.FindChild("Left").GetComponent<Button>();
        rightButton = GameObject.Find("UI").transform.FindChild("Right").GetComponent<Button>();
        pauseButton = GameObject.Find("UI/btn_Pause");

        max = gameObject.transform.FindChild("max").gameObject;
        maxDead = gameObject.transform.FindChild("maxDead").gameObject;
        bCollider = transform.GetComponent<BoxCollider>();
    }
    
    /// <summary>
    /// Called on death. Setting playerState to 1 makes coins and bolts stop homing in on the player.
    /// </summary>
    public void DeadMax()
    {
        alive = false;

        GameData.GD.playerState = 1;

        max.SetActive(false);
        // Copying the rotation keeps the dead model facing the way the player last ran.
        maxDead.transform.eulerAngles = max.transform.eulerAngles;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        maxDead.SetActive(true);

        leftButton.gameObject.SetActive(false);
        rightButton.gameObject.SetActive(false);
        pauseButton.SetActive(false);
            
    }

    private void Start()
    {
        // The listeners are added in code, so each button needs an EventTrigger component already
        // attached.
        EventTrigger leftTrigger = leftButton.gameObject.GetComponent<EventTrigger>();
        EventTrigger rightTrigger = rightButton.gameObject.GetComponent<EventTrigger>();

        EventTrigger.Entry ldEntry = new EventTrigger.Entry();
        ldEntry.eventID = EventTriggerType.PointerDown;
        ldEntry.callback.AddListener((eventData) => { LeftDown(); });
        leftTrigger.triggers.Add(ldEntry);

        EventTrigger.Entry luEntry = new EventTrigger.Entry();
        luEntry.eventID = EventTriggerType.PointerUp;
        luEntry.callback.AddListener((eventData) => { LeftUp(); });
        leftTrigger.triggers.Add(luEntry);

        EventTrigger.Entry rdEntry = new EventTrigger.Entry();
        rdEntry.eventID = EventTriggerType.PointerDown;
        rdEntry.callback.AddListener((eventData) => { RightDown(); });
        rightTrigger.triggers.Add(rdEntry);

        EventTrigger.Entry ruEntry = new EventTrigger.Entry();
        ruEntry.eventID = EventTriggerType.PointerUp;
        ruEntry.callback.AddListener((eventData) => { RightUp(); });
        rightTrigger.triggers.Add(ruEntry);

        maxAnim = GetComponentInChildren<Animator>();
        rb = gameObject.GetComponent<Rigidbody>();
    }

    private void Update()
    {
        if (alive)
        {
            if (GameData.GD.gameState == 1)
            {
                // Holding both buttons or neither stops the run animation and leaves the player in
                // place.
                if (leftDown && !rightDown)
                {
                    // The limit is checked before the step, so x can pass -28 (or 28 on the right)
                    // by up to one frame's step before movement stops.
                    if (transform.position.x >= -28)
                    {
                        rb.MovePosition(transform.position - transform.right * Time.deltaTime * playerSpeed);
                        // Yaw 270 faces the model left and 90 faces it right. Only the child model
                        // turns, so this object's transform.right stays the movement axis.
                        max.transform.eulerAngles = new Vector3(0, 270, 0);
                        maxAnim.SetBool("run", true);
                    }
                    else
                    {
                        maxAnim.SetBool("run", false);
                    }
                }
                else if (rightDown && !leftDown)
                {
                    if (transform.position.x <= 28)
                    { 
                        rb.MovePosition(transform.position + transform.right * Time.deltaTime * playerSpeed);
                        max.transform.eulerAngles = new Vector3(0, 90, 0);
                        maxAnim.SetBool("run", true);
                    }
                    else
                    {
                        maxAnim.SetBool("run", false);
                    }
                }
                else
                {
                    maxAnim.SetBool("run", false);
                }
                if (Input.GetKey(KeyCode.Space))
                {
                    bCollider.enabled = false;
                }
            }
        }
    }

    public void LeftDown()
    {
        leftDown = true;
        // The run animation starts on press, before Update checks the bounds. At an edge, Update
        // then turns it off.
        maxAnim.SetBool("run", true);
    }
    public void LeftUp()
    {
        leftDown = false;
        maxAnim.SetBool("run", false);
    }

    public void RightDown()
    {
        rightDown = true;
        maxAnim.SetBool("run", true);
    }
    public void RightUp()
    {
        rightDown = false;
        maxAnim.SetBool("run", false);
    }

    public void ActivateSlowTime()
    {
        // Time.deltaTime shrinks with timeScale, so movement becomes 100 × 0.3 = 30 units per real
        // second instead of 8.
        playerSpeed = 100.0f;
        Time.timeScale = 0.3f;
        maxAnim.speed = 4.0f;
        GameUIManager.GUM.ActivateMotionBlur();
    }
    
    public void DeactivateSlowTime()
    {
        // These restore the field's starting speed and full time scale.
        playerSpeed = 8.0f;
        Time.timeScale = 1.0f;
        maxAnim.speed = 1.0f;
        GameUIManager.GUM.DeactivateMotionBlur();
    }
}
