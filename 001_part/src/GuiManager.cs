/*
 * Turns mouse, keyboard or touch input into per-frame control values that PlayerControler reads,
 * and runs the on-screen menus as a small state machine kept in the static controlphase. Update
 * clears the per-frame values, turns input into a touch point and phase, and passes each one to
 * dealcontrol. dealcontrol hit-tests either the cached button rects of the chosen control set or
 * the menu elements for the current phase. Phase 0 is play, 1 the pause menu, 2 the exit
 * confirmation, 11 to 13 the weapon menu opening, open and closing, and 21 a state where any tap
 * loads the level select scene. LateUpdate animates the weapon menu and finishes the 11 and 13
 * transitions.
 */
using System;
using UnityEngine;

[Serializable]
public class GuiManager : MonoBehaviour
{
    public Player player;

    public GameManager manager;

    /// <summary>
    /// Index into controlButSets taken from GlobalData.controlType: 0 is the
    /// left/right/jump/fire-pad set, and 1 is the move-pad set whose members start with retard_.
    /// </summary>
    public int controlButSetType;

    public GameObject[] controlButSets;

    public GUITexture leftButGUI;

    public GUITexture leftButLargerGUI;

    public Rect leftButRect;

    public TextureControler leftButSpt;

    public GUITexture rightButGUI;

    public GUITexture rightButLargerGUI;

    public Rect rightButRect;

    public TextureControler rightButSpt;

    public GUITexture jumpButGUI;

    public Rect jumpButRect;

    public TextureControler jumpButSpt;

    /// <summary>
    /// Button states are 0 when untouched, 1 on the frame a press begins, 2 while held and 3 on
    /// release; Update resets them to 0 every frame.
    /// </summary>
    public int leftBut;

    public int rightBut;

    public int jumpBut;

    public GUITexture firePadGUI;

    public GUITexture firePadBigGUI;

    public Rect firePadRect;

    /// <summary>
    /// Aim offset from the fire pad, the move pad or the numpad; a zero vector means no aim this
    /// frame.
    /// </summary>
    public Vector3 shootDir;

    public GUITexture changeWeaponButGUI;

    public Rect changeWeaponButRect;

    public TextureControler changeWeaponButSpt;

    public int changeWeaponBut;

    public GUITexture retard_movePadGUI;

    public Rect retard_movePadRect;

    public GUITexture retard_fireButGUI;

    public Rect retard_fireButRect;

    public int retard_fireBut;

    public TextureControler retard_fireButSpt;

    public GUITexture retard_jumpButGUI;

    public Rect retard_jumpButRect;

    public int retard_jumpBut;

    public TextureControler retard_jumpButSpt;

    public GUITexture retard_changeWeaponButGUI;

    public Rect retard_changeWeaponButRect;

    public TextureControler retard_changeWeaponButSpt;

    public int retard_changeWeaponBut;

    /// <summary>
    /// Weapon menu animation progress, from 0 (hidden) to 1 (fully shown); static, so every
    /// instance shares it.
    /// </summary>
    public static float weaponButFlyRate;

    public GameObject weaponGroup;

    public GUITexture[] weaponSelectGUI;

    public TextureControler[] weaponSelectSpt;

    public stupidFlyingWeaponBut[] weaponSelectButSpt;

    public int[] weaponSelectIndex;

    public GameObject pauseGroup;

    public GUITexture resumeGUI;

    public TextureControler resumeSpt;

    public GUITexture exitGUI;

    public TextureControler exitSpt;

    public GameObject exitConfirmGroup;

    public GUITexture exitYesGUI;

    public TextureControler exitYesSpt;

    public GUITexture exitNoGUI;

    public TextureControler exitNoSpt;

    public GUITexture pauseButGUI;

    public Rect pauseButRect;

    public TextureControler pauseButSpt;

    public int pauseBut;

    public GameObject pauseBG;

    public Transform pauseButsTF;

    public GUIText winTitle;

    public GUIText winText;

    public GUITexture loading;

    /// <summary>
    /// Static, so one value is shared by every GuiManager instance; Start sets it back to 0 in each
    /// scene.
    /// </summary>
    public static int controlphase;

    /// <summary>
    /// True on any platform other than Android and iPhone, which makes Update emulate a single
    /// touch with the mouse and also read the keyboard.
    /// </summary>
    public bool notonmob;

    public Vector2 touchpoint;

    public Vector2 lasttouchpoint;

    public TouchPhase touchphase;

    public int lasttouchcount;

    public bool didntmove;

    public bool lasttouchongui;

    /// <summary>
    /// Touch phase folded to 0 (canceled), 1 (began), 2 (moved or stationary) or 3 (ended); this is
    /// the value written into the button states.
    /// </summary>
    public int touchphasetoint;

    public float screenx;

    public float screeny;

    public GUITexture helpShower;

    /// <summary>
    /// 0 while the first help page is shown, 1 on the second.
    /// </summary>
    public int helpIndex;

    public Texture[] helpPage1;

    public Texture[] helpPage2;

    /// <summary>
    /// Loop counter kept as a field and used by the weapon menu scan in dealcontrol.
    /// </summary>
    public int i;

    public float foo;

    /// <summary>
    /// Scratch rect reused by isingui and isinguiwithpos.
    /// </summary>
    public Rect temprect;

    public GuiManager()
    {
        helpIndex = 0;
    }

    public virtual void Start()
    {
        int runtimePlatform = (int)Application.platform;
        if (runtimePlatform == (int)RuntimePlatform.Android || runtimePlatform == (int)RuntimePlatform.IPhonePlayer)
            notonmob = false;
        else
            notonmob = true;
        screenx = Screen.width;
        screeny = Screen.height;
        controlphase = 0;
        controlButSetType = GlobalData.controlType;
        // Only the chosen control set is shown; controlButSetType must be a valid index into
        // controlButSets.
        controlButSets[controlButSetType].SetActiveRecursively(true);
        // Hit areas are read once here, so the per-touch tests in dealcontrol compare against
        // plain rects. For set 0 the left and right areas come from the larger textures, not the
        // drawn buttons.
        if (controlButSetType == 0)
        {
            leftButRect = leftButLargerGUI.GetScreenRect();
            rightButRect = rightButLargerGUI.GetScreenRect();
            jumpButRect = jumpButGUI.GetScreenRect();
            firePadRect = firePadBigGUI.GetScreenRect();
            changeWeaponButRect = changeWeaponButGUI.GetScreenRect();
        }
        else if (controlButSetType == 1)
        {
            retard_movePadRect = retard_movePadGUI.GetScreenRect();
            retard_fireButRect = firePadBigGUI.GetScreenRect();
            retard_jumpButRect = retard_jumpButGUI.GetScreenRect();
            retard_changeWeaponButRect = retard_changeWeaponButGUI.GetScreenRect();
        }
        // The pause button is hit-tested in both control sets.
        pauseButRect = pauseButGUI.GetScreenRect();
        // Help pages appear only while the stored flag is 0. The flag is written before they are
        // shown, so they never come back even if the scene is left early. Time scale drops almost
        // to zero until dealcontrol hides the second page.
        if (PlayerPrefs.GetInt("RetardLookPlayTut") == 0)
        {
            PlayerPrefs.SetInt("RetardLookPlayTut", 1);
            helpShower.enabled = true;
            helpShower.texture = helpPage1[GlobalData.langType];
            Time.timeScale = 0.0001f;
        }
    }

    public virtual void Update()
    {
        // Per-frame values are cleared first, so a press lasts only for the frame it was detected
        // in; only the active set's values are reset.
        if (controlButSetType == 0)
        {
            leftBut = 0;
            rightBut = 0;
            jumpBut = 0;
            changeWeaponBut = 0;
        }
        else if (controlButSetType == 1)
        {
            retard_fireBut = 0;
            retard_jumpBut = 0;
            retard_changeWeaponBut = 0;
        }
        shootDir = Vector3.zero;
        pauseBut = 0;
        if (notonmob)
        {
            touchpoint = Input.mousePosition;
            // Canceled means no button is down, so dealcontrol is skipped. The checks below
            // overwrite one another, so Began and Ended win over Moved or Stationary on the frames
            // the button goes down or up, and an unmoved held mouse gives Stationary.
            touchphase = TouchPhase.Canceled;
            if (Input.GetMouseButton(0))
            {
                if (touchpoint == lasttouchpoint)
                    touchphase = TouchPhase.Stationary;
                else
                    touchphase = TouchPhase.Moved;
            }
            if (Input.GetMouseButtonDown(0))
                touchphase = TouchPhase.Began;
            if (Input.GetMouseButtonUp(0))
                touchphase = TouchPhase.Ended;
            if (touchphase != TouchPhase.Canceled)
                dealcontrol();
            // Saved after dealcontrol so the next frame can tell a still mouse from a moving one.
            lasttouchpoint = touchpoint;
            // Keyboard runs after the mouse, so a held key can overwrite a value the mouse set in
            // the same frame.
            dealkeyboardcontrol();
        }
        else
        {
            if (Input.touchCount > 0)
            {
                // Each touch goes through dealcontrol in turn using the shared touchpoint, so one
                // finger can hold a move button while another aims. When two touches hit the same
                // control, the later touch's value is the one kept.
                for (int touch = 0; touch < Input.touches.Length; touch++)
                {
                    touchpoint = Input.touches[touch].position;
                    touchphase = Input.touches[touch].phase;
                    dealcontrol();
                }
            }
        }
    }

    public virtual void LateUpdate()
    {
        if (controlphase == 11)
        {
            // Lerp targets 1.2 rather than 1 so the value actually crosses 1; starting from 0 it
            // gains 10% of the remaining gap per frame and reaches 1 after 18 frames. The step
            // ignores deltaTime, so the animation still runs while Time.timeScale is 0.
            weaponButFlyRate = Mathf.Lerp(weaponButFlyRate, 1.2f, 0.1f);
            if (weaponButFlyRate >= 1)
            {
                weaponButFlyRate = 1;
                controlphase = 12;
            }
        }
        else if (controlphase == 13)
        {
            // Closing mirrors opening with a target of -0.2. Once the value reaches 0 the menu is
            // hidden, game time resumes and play input is read again.
            weaponButFlyRate = Mathf.Lerp(weaponButFlyRate, -0.2f, 0.1f);
            if (weaponButFlyRate <= 0)
            {
                weaponButFlyRate = 0;
                Time.timeScale = 1;
                weaponGroup.SetActiveRecursively(false);
                controlphase = 0;
            }
        }
    }

    public virtual void dealcontrol()
    {
        touchphasetoint = 0;
        if (touchphase == TouchPhase.Began)
            touchphasetoint = 1;
        else if (touchphase == TouchPhase.Moved || touchphase == TouchPhase.Stationary)
            touchphasetoint = 2;
        else if (touchphase == TouchPhase.Ended)
            touchphasetoint = 3;
        // While a help page is shown it takes every touch: the first new press switches to page 2,
        // and the next hides it and restores normal time.
        if (helpShower.enabled)
        {
            if (touchphasetoint == 1)
            {
                if (helpIndex == 0)
                {
                    helpShower.texture = helpPage2[GlobalData.langType];
                    helpIndex = 1;
                }
                else
                {
                    helpShower.enabled = false;
                    Time.timeScale = 1;
                }
            }
        }
        else if (controlphase == 0)
        {
            // Tests run in a fixed order and the first hit returns, so where rects overlap the
            // earlier one wins. The pause button is reached only when no other control of the set
            // was hit.
            if (controlButSetType == 0)
            {
                if (isinguirect(leftButRect))
                {
                    leftBut = touchphasetoint;
                    leftButSpt.BePushed();
                    return;
                }
                else if (isinguirect(rightButRect))
                {
                    rightBut = touchphasetoint;
                    rightButSpt.BePushed();
                    return;
                }
                else if (isinguirect(jumpButRect))
                {
                    jumpBut = touchphasetoint;
                    jumpButSpt.BePushed();
                    return;
                }
                else if (touchphasetoint == 1 && isinguirect(changeWeaponButRect))
                {
                    controlphase = 11;
                    Time.timeScale = 0;
                    weaponGroup.SetActiveRecursively(true);
                    changeWeaponButSpt.BePushed(5);
                    GlobalData.Play2DSound(0);
                    return;
                }
                else if (isinguirect(firePadRect))
                {
                    // inguipos gives center minus touch, so negating it yields touch minus center.
                    // With a pad at (0,0) sized 100x100 and a touch at (80,50), the center is
                    // (50,50) and shootDir becomes (30,0,0), aiming right.
                    shootDir = inguipos(firePadRect) * -1;
                    return;
                }
            }
            else if (controlButSetType == 1)
            {
                if (isinguirect(retard_fireButRect))
                {
                    // Fire records the full phase so holding it keeps firing; jump and weapon
                    // change below react only to a new press.
                    retard_fireBut = touchphasetoint;
                    retard_fireButSpt.BePushed();
                    return;
                }
                if (touchphasetoint == 1)
                {
                    if (isinguirect(retard_jumpButRect))
                    {
                        retard_jumpBut = 1;
                        retard_jumpButSpt.BePushed();
                        return;
                    }
                    else if (isinguirect(retard_changeWeaponButRect))
                    {
                        retard_changeWeaponBut = 1;
                        retard_changeWeaponButSpt.BePushed();
                        return;
                    }
                }
                if (isinguirect(retard_movePadRect))
                {
                    // In set 1 the move pad's offset goes into shootDir, which PlayerControler
                    // uses both to walk and to aim.
                    shootDir = inguipos(retard_movePadRect) * -1;
                    return;
                }
            }
            // Pausing sets time scale to 0 and shows the pause menu group.
            if (touchphasetoint == 1 && isinguirect(pauseButRect))
            {
                Time.timeScale = 0;
                pauseGroup.SetActiveRecursively(true);
                controlphase = 1;
                pauseButSpt.BePushed(5);
                GlobalData.Play2DSound(0);
            }
        }
        else if (controlphase == 1)
        {
            // Menu phases hit-test the elements' current screen rects through isingui and react
            // only to new presses.
            if (touchphasetoint == 1)
            {
                if (isingui(resumeGUI))
                {
                    Time.timeScale = 1;
                    pauseGroup.SetActiveRecursively(false);
                    controlphase = 0;
                    GlobalData.Play2DSound(0);
                }
                else if (isingui(exitGUI))
                {
                    exitConfirmGroup.SetActiveRecursively(true);
                    controlphase = 2;
                    exitSpt.BePushed(5);
                    GlobalData.Play2DSound(0);
                }
            }
        }
        else if (controlphase == 2)
        {
            if (touchphasetoint == 1)
            {
                if (isingui(exitNoGUI))
                {
                    exitConfirmGroup.SetActiveRecursively(false);
                    controlphase = 1;
                    GlobalData.Play2DSound(0);
                }
                else if (isingui(exitYesGUI))
                {
                    loading.gameObject.active = true;
                    Application.LoadLevel("levelselect");
                    // Time scale is set back to 1 because it is still 0 from the pause menu, and
                    // the setting carries over into the next scene.
                    Time.timeScale = 1;
                    exitYesSpt.BePushed(5);
                    GlobalData.Play2DSound(0);
                }
            }
        }
        else if (controlphase == 12)
        {
            if (touchphasetoint == 1)
            {
                // Every new press plays the sound. Tapping an owned weapon equips it, copies its
                // icons onto the change-weapon button and starts closing. Tapping a slot whose gun
                // has have equal to 0 leaves the menu open, and tapping outside every slot closes
                // it unchanged.
                GlobalData.Play2DSound(0);
                for (i = 0; i < weaponSelectGUI.Length; i++)
                {
                    if (isingui(weaponSelectGUI[i]))
                    {
                        if (weaponSelectButSpt[i].myGun.have != 0)
                        {
                            weaponSelectSpt[i].BePushed(5);
                            player.DontUseCurGun();
                            player.UseThisGun(weaponSelectIndex[i]);
                            changeWeaponButGUI.texture = weaponSelectButSpt[i].myGun.hameIcon;
                            changeWeaponButSpt.unPushedTexture[0] = weaponSelectButSpt[i].myGun.hameIcon;
                            changeWeaponButSpt.pushedTexture[0] = weaponSelectButSpt[i].myGun.selectIcon;
                            controlphase = 13;
                        }
                        return;
                    }
                }
                controlphase = 13;
            }
        }
        else if (controlphase == 21 && touchphasetoint == 1)
        {
            // In phase 21 any new press shows the loading element, loads the level select scene
            // and restores normal time.
            loading.gameObject.active = true;
            Application.LoadLevel("levelselect");
            Time.timeScale = 1;
        }
    }

    public virtual void dealkeyboardcontrol()
    {
        if (controlphase == 0)
        {
            // Keys mimic the touch values, 1 on the press frame and 2 while held; keys never
            // produce 3.
            if (Input.GetKeyDown(KeyCode.A))
                leftBut = 1;
            else if (Input.GetKey(KeyCode.A))
                leftBut = 2;
            if (Input.GetKeyDown(KeyCode.D))
                rightBut = 1;
            else if (Input.GetKey(KeyCode.D))
                rightBut = 2;
            // Jump and weapon change set the values of both control sets, so the keys work
            // whichever set is active.
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.X))
            {
                jumpBut = 1;
                retard_jumpBut = 1;
            }
            if (Input.GetKeyDown(KeyCode.E))
            {
                changeWeaponBut = 1;
                retard_changeWeaponBut = 1;
            }
            if (Input.GetKeyDown(KeyCode.Z))
                retard_fireBut = 1;
            else if (Input.GetKey(KeyCode.Z))
                retard_fireBut = 2;
            // Pause toggles between phases 0 and 1 and raises pauseBut, which PlayerControler uses
            // to flip Time.timeScale.
            if (Input.GetKeyDown(KeyCode.Pause))
            {
                controlphase = 1;
                pauseBut = 1;
            }
            // Numpad keys give eight fixed directions, and the first held key in this order wins.
            // Keys 2 and 8 carry a tiny positive x, so straight up or down counts as x > 0
            // wherever the sign of x is tested.
            if (Input.GetKey(KeyCode.Keypad1))
            {
                shootDir = new Vector3(-1, -1, 0);
            }
            else if (Input.GetKey(KeyCode.Keypad2))
            {
                shootDir = new Vector3(0.01f, -1, 0);
            }
            else if (Input.GetKey(KeyCode.Keypad3))
            {
                shootDir = new Vector3(1, -1, 0);
            }
            else if (Input.GetKey(KeyCode.Keypad4))
            {
                shootDir = new Vector3(-1, 0, 0);
            }
            else if (Input.GetKey(KeyCode.Keypad6))
            {
                shootDir = new Vector3(1, 0, 0);
            }
            else if (Input.GetKey(KeyCode.Keypad7))
            {
                shootDir = new Vector3(-1, 1, 0);
            }
            else if (Input.GetKey(KeyCode.Keypad8))
            {
                shootDir = new Vector3(0.01f, 1, 0);
            }
            else if (Input.GetKey(KeyCode.Keypad9))
            {
                shootDir = new Vector3(1, 1, 0);
            }
        }
        else if (controlphase == 1)
        {
            if (Input.GetKeyDown(KeyCode.Pause))
            {
                controlphase = 0;
                pauseBut = 1;
            }
        }
    }

    public virtual void DisplayWinText(String _title, String _text)
    {
        winTitle.text = _title;
        winText.text = _text;
    }

    public virtual bool isingui(GUIElement guitransform)
    {
        // Reads the element's screen rect at call time, which suits menu elements that are active
        // only in some phases.
        temprect = guitransform.GetScreenRect();
        return temprect.Contains(touchpoint);
    }

    public virtual bool isinguirect(Rect guirect) => guirect.Contains(touchpoint);

    public virtual Vector3 isinguiwithpos(GUIElement guitransform)
    {
        temprect = guitransform.GetScreenRect();
        if (!temprect.Contains(touchpoint))
            return Vector3.zero;
        // Returns center minus touch point, or zero when the touch is outside; a touch at the
        // exact center also gives zero.
        return new Vector3(temprect.x + temprect.width / 2 - touchpoint.x, temprect.y + temprect.height / 2 - touchpoint.y, 0);
    }

    public virtual Vector3 isinguirectwithpos(Rect guirect)
    {
        // Same as isinguiwithpos, but for an already cached rect.
        if (!guirect.Contains(touchpoint))
            return Vector3.zero;
        return new Vector3(guirect.x + guirect.width / 2 - touchpoint.x, guirect.y + guirect.height / 2 - touchpoint.y, 0);
    }

    /// <summary>
    /// No bounds check, so callers test containment first. For example, rect (0,0,100,100) with a
    /// touch at (20,70) gives (30,-20,0).
    /// </summary>
    public virtual Vector3 inguipos(Rect guirect) => new Vector3(guirect.x + guirect.width / 2 - touchpoint.x, guirect.y + guirect.height / 2 - touchpoint.y, 0);
}
