/*
 * Collects player input each frame into public flags and axis values. On-screen controls call the
 * small Down/Up methods to set hold flags. When MyGameConstants.isJoystick is set, Update turns
 * the SimpleJoystick into those same left/right/forward/back flags. Update then merges them with
 * Unity input axes into moveX, moveY, lookX and lookY. Weapon cycling walks the guns unlocked in
 * Start from PlayerPrefs, raises one select flag per slot, and swaps the change-weapon button
 * sprite to preview the next gun. reloadPress is never cleared in this class, so it stays true
 * until something else resets it.
 */
using CnControls;
using Examples.Scenes.TouchpadCamera;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputControl : MonoBehaviour
{
    /// <summary>
    /// Cached in Start; Update reads input only while this exists and its restarting flag is false.
    /// </summary>
    private FPSPlayer FPSPlayerComponent;
    /// <summary>
    /// Its sprite is swapped by enableNextWeaponImage to preview the gun that the next
    /// change_weapon call would select.
    /// </summary>
    public Image changeWeaponButton;

   

    /// <summary>
    /// Sprites for slots 1 to 4 in order, matching the mapping used in enableNextWeaponImage:
    /// pistol 1, shotgun 2, mp5 3, ak 4.
    /// </summary>
    public Sprite pistolImage;
    public Sprite shotgunImage;
    public Sprite mp5Image;
    public Sprite akImage;

    /// <summary>
    /// Set by fireNow and firestop, and forced false by Update whenever input is not being read.
    /// </summary>
    public bool fireHold;

    /// <summary>
    /// Latched true by reload_gun or the Reload button; nothing in this class sets it back to
    /// false.
    /// </summary>
    public bool reloadPress;

    public bool fireModePress;

    [HideInInspector]
    public bool jumpHold;

    [HideInInspector]
    public bool jumpPress;
    
    public bool crouchHold;

    [HideInInspector]
    public bool proneHold;

    public bool sprintHold;

    [HideInInspector]
    public bool zoomHold;
    
    [HideInInspector]
    public bool leanLeftHold;

    [HideInInspector]
    public bool leanRightHold;

    [HideInInspector]
    public bool useHold;
    
    public bool holsterPress;

    [HideInInspector]
    public bool dropPress;

    [HideInInspector]
    public bool bulletTimePress;

    [HideInInspector]
    public bool moveHold;

    [HideInInspector]
    public bool movePress;

    [HideInInspector]
    public bool throwHold;

    [HideInInspector]
    public bool helpPress;

    [HideInInspector]
    public bool pausePress;

    [HideInInspector]
    public bool restartHold;

    [HideInInspector]
    public bool exitHold;

    public bool selectNextPress;
    public bool selectPrevPress;

    public bool selectWeap1Press;
    public bool selectWeap2Press;
    public bool selectWeap3Press;
    public bool selectWeap4Press;
    public bool selectWeap5Press;
    public bool selectWeap6Press;
    public bool selectWeap7Press;
    public bool selectWeap8Press;
    public bool selectWeap9Press;
    public bool selectWeap0Press;

    [HideInInspector]
    public float mouseWheel;

    /// <summary>
    /// Stick magnitudes below this read as zero; above it, magnitudes in the range deadzone to 1
    /// are rescaled to 0 to 1, so motion starts smoothly at the edge of the deadzone.
    /// </summary>
    [HideInInspector]
    public float deadzone = 0.25f;

    public bool leftHold;

    public bool rightHold;

    public bool forwardHold;

    public bool backHold;

    /// <summary>
    /// -1, 0 or 1 from leftHold and rightHold, computed only in joystick mode; otherwise it keeps
    /// its last value.
    /// </summary>
    [HideInInspector]
    public float moveXButton;

    [HideInInspector]
    public float moveYButton;

    private Vector2 moveInput;
    private Vector2 lookInput;

    [HideInInspector]
    public float moveX;
    [HideInInspector]
    public float moveY;
    [HideInInspector]
    public float lookX;
    [HideInInspector]
    public float lookY;

    [HideInInspector]
    public bool xboxDpadLeftHold;
    [HideInInspector]
    public bool xboxDpadRightHold;
    [HideInInspector]
    public bool xboxDpadUpHold;
    [HideInInspector]
    public bool xboxDpadDownHold;

    [HideInInspector]
    public bool xboxDpadLeftPress;
    [HideInInspector]
    public bool xboxDpadRightPress;
    [HideInInspector]
    public bool xboxDpadUpPress;
    [HideInInspector]
    public bool xboxDpadDownPress;

    /// <summary>
    /// Each remembers whether its D-pad direction was already held on the previous frame, so the
    /// matching Press flag is true only on the first frame of a push.
    /// </summary>
    private bool xbdpLstate;
    private bool xbdpRstate;
    private bool xbdpUstate;
    private bool xbdpDstate;

    /// <summary>
    /// Current weapon slot, 1 to 4, starting at the pistol; advanced by enableNextWeapon.
    /// </summary>
    public int weaponNo=1;

    public bool game_started_guards=false;
    public bool game_started_animation = false;

    public bool fire_gun_now;
    /// <summary>
    /// Flipped by zoom_toggle_Pressed and ORed into zoomHold, so zoom stays on until toggled again.
    /// </summary>
    public bool zooming_now;
    public bool change_weapon_now;
    public bool sprint_now;
    public bool axe_equipt;

    public SimpleJoystick joystickValue;
    public RotateCamera rc;

    public GameObject sniperEnabled;
   
    /// <summary>
    /// Which slots are unlocked; slot 1 is always set in Start, the others only when their
    /// PlayerPrefs value is 1.
    /// </summary>
    public bool isGun1;
    public bool isGun2;
    public bool isGun3;
    public bool isGun4;

    public int maxAllowed;

    // Use this for initialization
    private void Start()
    {
        // Looked up on the same GameObject; if absent, Update never reads input.
        FPSPlayerComponent = GetComponent<FPSPlayer>();

        isGun1 = true;
        // PlayerPrefs.GetInt returns 0 for a missing key, so a gun with no saved value stays
        // locked.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.gun2) == 1)
        {
            isGun2 = true;
        }
        if (PlayerPrefs.GetInt(MyPlayerPrefs.gun3) == 1)
        {
            isGun3 = true;
        }
        if (PlayerPrefs.GetInt(MyPlayerPrefs.gun4) == 1)
        {
            isGun4 = true;
        }

        // Runs after the unlock flags are loaded, so the first preview skips locked guns.
        enableNextWeaponImage();
    }
        // Update is called once per frame
    private void Update()
    {
        //don't take input if restarting
        if (FPSPlayerComponent && !FPSPlayerComponent.restarting)
        {
            
            if (MyGameConstants.isJoystick)
            {
                // Horizontal thresholds are ±0.2 and vertical ones ±0.3. While joystickUp is true,
                // every direction is released.
                if(joystickValue.horizontalJoyStick_Movement < -0.2f && !joystickValue.joystickUp)
                {
                    left_button_Down();
                }
                else
                {
                    left_button_Up();
                }

                if (joystickValue.horizontalJoyStick_Movement > 0.2f && !joystickValue.joystickUp)
                {
                    right_button_Down();
                }
                else
                {
                    right_button_Up();
                }

                if (joystickValue.verticalJoyStick_Movement > 0.3f && !joystickValue.joystickUp)
                {
                    forward_button_Down();
                }
                else
                {
                    forward_button_Up();
                }

                // Above 0.8 the stick also sprints, and forwardHold stays set because 0.8 exceeds
                // 0.3. For example, 0.9 gives forward plus sprint, while 0.5 gives forward only.
                if (joystickValue.verticalJoyStick_Movement > 0.8f && !joystickValue.joystickUp)
                {
                    sprintButton_Down();
                }
                else
                {
                    sprintButton_Up();
                }


                if (joystickValue.verticalJoyStick_Movement < -0.3f && !joystickValue.joystickUp)
                {
                    back_button_Down();
                }
                else
                {
                    back_button_Up();
                }

                // Holding both or neither direction cancels to 0.
                if (leftHold && rightHold == false)
                {
                    moveXButton = -1;
                }
                else if (rightHold && leftHold == false)
                {
                    moveXButton = 1;
                }
                else
                {
                    moveXButton = 0;
                }

                if (forwardHold && backHold == false)
                {
                    moveYButton = 1;
                }
                else if (forwardHold == false && backHold)
                {
                    moveYButton = -1;
                }
                else
                {
                    moveYButton = 0;
                }
            }
            else
            {
                // Without the joystick, forward wins when both forward and back are held, unlike
                // the joystick branch, which gives 0; moveXButton is not updated here.
                if (forwardHold)
                {
                    moveYButton = 1;
                }
                else if (forwardHold == false && backHold)
                {
                    moveYButton = -1;
                }
                else
                {
                    moveYButton = 0;
                }
            }
            

            //fetch the input
            moveInput = new Vector2(Input.GetAxis("Joystick Move X"), Input.GetAxis("Joystick Move Y"));

            //adjust the input for the specified deadzone
            if (moveInput.magnitude < deadzone)
            {
                moveInput = Vector2.zero;
            }
            else
            {
                // Worked example: a raw magnitude of 0.625 becomes (0.625 - 0.25) / 0.75 = 0.5,
                // and the direction is kept.
                moveInput = moveInput.normalized * ((moveInput.magnitude - deadzone) / (1 - deadzone));
            }

            //fetch the input
            lookInput = new Vector2(Input.GetAxis("Joystick Look X"), Input.GetAxis("Joystick Look Y"));

            //adjust the input for the specified deadzone
            if (lookInput.magnitude < deadzone)
            {
                lookInput = Vector2.zero;
            }
            else
            {
                lookInput = lookInput.normalized * ((lookInput.magnitude - deadzone) / (1 - deadzone));
            }

            //combine input from both the joystick and keyboard axis
            moveX = moveXButton + moveInput.x;
            // Button and stick values are summed without clamping. For example, forwardHold plus a
            // stick Y of 0.5 gives moveY = 1.5.
            moveY = moveYButton + moveInput.y;

            //combine input from both the joystick and mouse axis
            lookX = Input.GetAxisRaw("Mouse X") + AccelerateInput(lookInput.x);
            // Mouse deltas are taken raw, while the stick look values pass through
            // AccelerateInput, which applies a curve and a frame-time scale.
            lookY = Input.GetAxisRaw("Mouse Y") + AccelerateInput(lookInput.y);


            // Zoom is held while the left trigger is beyond 0.1, the Zoom button is down, or the
            // on-screen toggle is on.
            if (Input.GetAxisRaw("Xbox L Trigger") > 0.1f || Input.GetButton("Zoom") || zooming_now)
            {
                zoomHold = true;
            }
            else
            {
                zoomHold = false;
            }

            

            // The Hold flags follow the sign of the axis. The Press flags are true only on the
            // frame a direction begins. Moving straight from left to right clears the left state,
            // so pushing left again fires a fresh press.
            if(Input.GetAxis("Xbox Dpad X") > 0)
            {
                xboxDpadRightHold = true;
                xboxDpadLeftHold = false;
                xbdpLstate = false;
                if (xbdpRstate == false)
                {
                    xboxDpadRightPress = true;
                    xbdpRstate = true;
                }
                else
                {
                    xboxDpadRightPress = false;
                }
            }
            else if (Input.GetAxis("Xbox Dpad X") < 0)
            {
                xboxDpadRightHold = false;
                xboxDpadLeftHold = true;
                xbdpRstate = false;
                if (xbdpLstate == false)
                {
                    xboxDpadLeftPress = true;
                    xbdpLstate = true;
                }
                else
                {
                    xboxDpadLeftPress = false;
                }
            }
            else
            {
                // A centred axis clears both holds, both presses and both remembered states.
                xboxDpadRightHold = false;
                xboxDpadLeftHold = false;
                xboxDpadRightPress = false;
                xboxDpadLeftPress = false;
                xbdpLstate = false;
                xbdpRstate = false;
            }

            // Same edge detection as the X axis, applied to up and down.
            if (Input.GetAxis("Xbox Dpad Y") > 0)
            {
                xboxDpadUpHold = true;
                xboxDpadDownHold = false;
                xbdpDstate = false;
                if (xbdpUstate == false)
                {
                    xboxDpadUpPress = true;
                    xbdpUstate = true;
                }
                else
                {
                    xboxDpadUpPress = false;
                }
            }
            else if (Input.GetAxis("Xbox Dpad Y") < 0)
            {
                xboxDpadUpHold = false;
                xboxDpadDownHold = true;
                xbdpUstate = false;
                if (xbdpDstate == false)
                {
                    xboxDpadDownPress = true;
                    xbdpDstate = true;
                }
                else
                {
                    xboxDpadDownPress = false;
                }
            }
            else
            {
                xboxDpadUpHold = false;
                xboxDpadDownHold = false;
                xboxDpadUpPress = false;
                xboxDpadDownPress = false;
                xbdpUstate = false;
                xbdpDstate = false;
            }

            mouseWheel = Input.GetAxis("Mouse Scroll Wheel");
            // The button is polled only while the flag is false, so a latched true is not
            // overwritten on later frames when GetButtonDown returns false.
            if (reloadPress == false)
                reloadPress = Input.GetButtonDown("Reload");

        }
        else
        {
            // Clearing fire here keeps a held fire button from carrying through a restart.
            fireHold = false;
        }
    }

    /// <summary>
    /// These Down/Up pairs are called by on-screen buttons and by Update's joystick mapping; each
    /// only sets its hold flag.
    /// </summary>
    public void left_button_Down()
    {
        leftHold = true;
    }
    public void left_button_Up()
    {
        leftHold = false;
    }
    public void right_button_Down()
    {
        rightHold = true;
    }
    public void right_button_Up()
    {
        rightHold = false;
    }
    public void forward_button_Down()
    {
        forwardHold = true;
    }
    public void forward_button_Up()
    {
        forwardHold = false;
    }
    public void back_button_Down()
    {
        backHold = true;
    }
    public void back_button_Up()
    {
        backHold = false;
    }
    public void fire_gun_down()
    {
        fire_gun_now = true;
    }
    public void fire_gun_up()
    {
        fire_gun_now = false;
    }
    public void zoom_toggle_Pressed()
    {
        zooming_now = !zooming_now;
    }
    public void sprintButton_Down()
    {
        sprintHold = true;
    }
    public void sprintButton_Up()
    {
        sprintHold = false;
    }
    public void crouch_Button_Down()
    {
        crouchHold = true;
    }
    public void crouch_Button_Up()
    {
        crouchHold = false;
    }
    /// <summary>
    /// Each call flips holsterPress, so successive calls alternate between true and false.
    /// </summary>
    public void holster_weapon()
    {
        if (holsterPress==false)
        {
            holsterPress = true;
        }
        else
        {
            holsterPress = false;
        }
        
    }
    /// <summary>
    /// Advances weaponNo first, then raises the select flag for the new slot and refreshes the
    /// preview.
    /// </summary>
    public void change_weapon()
    {
        enableNextWeapon();
        get_weapon(weaponNo);
    }

    /// <summary>
    /// Cycles 1, 2, 3, 4, back to 1, skipping locked slots. For example, with guns 1 and 3
    /// unlocked, 1 goes to 3 and 3 goes back to 1. If no other gun is unlocked, weaponNo stays the
    /// same.
    /// </summary>
    void enableNextWeapon()
    {
        if (weaponNo == 1)
        {
            if (isGun2)
            {
                weaponNo = 2;
            }
            else if(isGun3)
            {
                weaponNo = 3;
            }
            else if (isGun4)
            {
                weaponNo = 4;
            }
            
        }
        else if(weaponNo == 2)
        {
            if (isGun3)
            {
                weaponNo = 3;
            }
            else if (isGun4)
            {
                weaponNo = 4;
            }
            else if (isGun1)
            {
                weaponNo = 1;
            }
        }
        else if(weaponNo == 3)
        {
            if (isGun4)
            {
                weaponNo = 4;
            }
            else if(isGun1)
            {
                weaponNo = 1;
            }
        }
        else if(weaponNo == 4)
        {
            if (isGun1)
            {
                weaponNo = 1;
            }
        }
    }

    /// <summary>
    /// Repeats the search in enableNextWeapon without changing weaponNo, so the button shows the
    /// gun the next change would pick. If nothing is found, the sprite is left unchanged.
    /// </summary>
    void enableNextWeaponImage()
    {
        if (weaponNo == 1)
        {
            if (isGun2)
            {
                changeWeaponButton.sprite = shotgunImage;
            }
            else if (isGun3)
            {
                changeWeaponButton.sprite = mp5Image;
            }
            else if (isGun4)
            {
                changeWeaponButton.sprite = akImage;
            }

        }
        else if (weaponNo == 2)
        {
            if (isGun3)
            {
                changeWeaponButton.sprite = mp5Image;
            }
            else if (isGun4)
            {
                changeWeaponButton.sprite = akImage;
            }
            else if (isGun1)
            {
                changeWeaponButton.sprite = pistolImage;
            }
        }
        else if (weaponNo == 3)
        {
            if (isGun4)
            {
                changeWeaponButton.sprite = akImage;
            }
            else if (isGun1)
            {
                changeWeaponButton.sprite = pistolImage;
            }
        }
        else if (weaponNo == 4)
        {
            if (isGun1)
            {
                changeWeaponButton.sprite = pistolImage;
            }
        }
    }

    /// <summary>
    /// Sets exactly one of the four select flags for slots 1 to 4. A slot outside that range leaves
    /// all flags as they were. The flags are not reset after being read.
    /// </summary>
    void get_weapon(int slot)
    {
        if(slot == 1)
        {
            selectWeap1Press = true;
            selectWeap2Press = false;
            selectWeap3Press = false;
            selectWeap4Press = false;
        }
        else if(slot == 2)
        {
            selectWeap1Press = false;
            selectWeap2Press = true;
            selectWeap3Press = false;
            selectWeap4Press = false;
        }
        else if(slot == 3)
        {
            selectWeap1Press = false;
            selectWeap2Press = false;
            selectWeap3Press = true;
            selectWeap4Press = false;
        }
        else if(slot == 4)
        {
            selectWeap1Press = false;
            selectWeap2Press = false;
            selectWeap3Press = false;
            selectWeap4Press = true;
        }

        enableNextWeaponImage();
    }

    private IEnumerator delayed_call_guards()
    {
        yield return new WaitForSeconds(2f);
    }


    public void fireNow()
    {
        fireHold =true;
    }
    public void firestop()
    {
        fireHold = false;
    }

    /// <summary>
    /// Latches reloadPress. Because Update only polls the Reload button while the flag is false,
    /// the latch persists.
    /// </summary>
    public void reload_gun()
    {
        reloadPress = true;
    }

    private IEnumerator reload_done()
    {
        reloadPress = true;
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Reduces to input * |input| * smoothDeltaTime * 60: a sign-preserving square scaled to a 60
    /// fps frame. For example, at 1/60 s an input of 0.5 gives 0.25 and an input of 1 gives 1.
    /// </summary>
    private float AccelerateInput(float input)
    {
        return 0.25f * input * (Mathf.Abs(input) * 4) * Time.smoothDeltaTime * 60;
    }
}
