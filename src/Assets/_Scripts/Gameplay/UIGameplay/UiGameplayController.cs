/*
 * Relays gameplay input from on-screen controls to subscribers and holds references to the HUD
 * parts. Each control callback raises the matching C# event, except fire, which only sets a flag;
 * Update then raises onClickButtonFire every frame until the fire-up callback clears it.
 * Activating or deactivating this object shows or hides the action buttons, touch pads, joystick
 * and item overlay with it, and hiding also clears the harm effect. Pause and the display/hide
 * methods rely on this by toggling this GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PlayerData;
using ApplicationCore.Singletons;

public class UiGameplayController : MonoBehaviour {
    public event Action<Vector2> onMove;
    public event Action<Vector2> onMoveTouchRight;
    public event Action<Vector2> onMoveJoystick;
    public event Action onMoveEnd;
    public event Action onClickButtonFire;
    public event Action onClickButtonFireUp;
    public event Action onClickButtonSwitch;
    public event Action onClickButtonReload;

    public ETCJoystick joystick;
    public ETCTouchPad touchpad;
    public ETCTouchPad touchpadR;

    public UnitBarController shieldBar;
    public UnitBarController healthBar;

    public RevivePopUpController revivePopup;
    public BuyRevivePopUpController buyRevivePopup;
    public PausePopupController pausePopup;
    public WinPopupController winPopup;
    public HarmEffectController harmEffect;
    public LosePopupController losePopup;

    public ActionButtonGroup actionButtonGroup;
    public PauseButtonController pauseButton;

    public CrossHairController crosshair;
    public GameObject switchGunButton;
    public TutorialPopupController tutorial;

    public AmmoPanelController ammoPanelController;

    public BossHealthBarController bossHealthBar;
    [SerializeField] ItemOverlay itemOverlay;

    public Text textCountEnemy;

    bool isButtonFireTouched;
    public tk2dTextMesh txtGold;

    public void OnMove(Vector2 pos) {
        // Events are raised without a null check, so each needs a subscriber before its control is
        // used.
        onMove(pos);
    }

    public void OnMoveTouchRight (Vector2 pos) {
        onMoveTouchRight(pos);
    }

    public void OnMoveJoystick (Vector2 pos) {
        onMoveJoystick(pos);
    }

    public void OnMoveEnd () {
        onMoveEnd();
    }

    public void OnClickButtonFire () {
        // Turns a single press into continuous fire: the flag stays set until OnClickButtonFireUp.
        isButtonFireTouched = true;
    }

    void Update() {
        if (isButtonFireTouched)
            onClickButtonFire();
    }

    public void DisplayGameplayUIElements () {
        gameObject.SetActive(true);
    }

    public void HideGameplayUIElements () {
        gameObject.SetActive(false);
    }

    public void OnClickButtonFireUp () {
        isButtonFireTouched = false;
        // The flag is cleared before onClickButtonFireUp is raised, so firing stops from the next
        // Update on.
        onClickButtonFireUp();
    }

    public void OnClickButtonSwitch () {
        onClickButtonSwitch();
    }

    public void OnClickButtonReload () {
        onClickButtonReload();
    }

    /// <summary>
    /// Each reference is checked first, as some HUD parts may be unassigned or already destroyed.
    /// </summary>
    void OnDisable() {
        if (actionButtonGroup)
            actionButtonGroup.DisableActionButtons();

        if (touchpad)
            touchpad.gameObject.SetActive(false);

        if (touchpadR)
            touchpadR.gameObject.SetActive(false);

        if (joystick)
            joystick.gameObject.SetActive(false);

        // Only disabling clears the harm effect; enabling does not bring it back.
        if (harmEffect)
            harmEffect.Disappear();

        if (itemOverlay)
            itemOverlay.gameObject.SetActive(false);
    }

    void OnEnable () {
        if (actionButtonGroup)
            actionButtonGroup.EnableActionButtons();

        if (touchpad)
            touchpad.gameObject.SetActive(true);

        if (touchpadR)
            touchpadR.gameObject.SetActive(true);

        if (joystick)
            joystick.gameObject.SetActive(true);

        if (itemOverlay)
            itemOverlay.gameObject.SetActive(true);
    }
}
