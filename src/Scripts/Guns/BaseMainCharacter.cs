/*
 * Player aiming rig. Start gathers every GunHubController below it; Init then finds the
 * UiGameplayController, caches its touch pads, joystick and crosshair, subscribes to its move
 * events and initializes the guns. Each move event rotates this transform by the input scaled by
 * the matching control's axis speeds and clamps pitch and yaw to the PlayerRotation limits. Any
 * move sets isUsingJoystick, and the move-end event clears it. Activate and Deactivate are
 * forwarded to all guns.
 */
using System.Collections.Generic;
using Interfaces;
using UnityEngine;

namespace Guns
{
    public class BaseMainCharacter : ApplicationCore.CustomMonoBehaviours.CustomMonoBehaviour, IBase, IControllable
    {
        /// <summary>
        /// Serialized, but Start refills it from children, inactive ones included.
        /// </summary>
        [SerializeField] private List<GunHubController> controllers = new List<GunHubController>();

        private CrossHairController crosshair;

        public AimAssist aim;

        public Camera mainCamera;

        public EnemyIndicatorController enemyIndicator;

        private ETCTouchPad touchpad;
        private ETCTouchPad touchpadR;
        private ETCJoystick joystick;
        private UiGameplayController gameplayUI;

        [SerializeField] private PlayerRotation rotationLimits;

        /// <summary>
        /// Set by any of the three move sources, not only the joystick.
        /// </summary>
        public bool isUsingJoystick
        {
            get { return usingJoystick; }
        }

        private bool usingJoystick = false;

        #region Main
        private void Start()
        {
            // Must run before Init so that InitAllControllers sees the guns it found.
            SetAllControllers();
            Init();
        }
        private void Update()
        {

        }
        #endregion
        #region IBase

        public void Init()
        {
            // Requires a UiGameplayController in the scene; the following lines dereference the
            // result.
            gameplayUI = FindObjectOfType<UiGameplayController>();
            touchpad = gameplayUI.touchpad;
            touchpadR = gameplayUI.touchpadR;
            joystick = gameplayUI.joystick;
            crosshair = gameplayUI.crosshair;
            usingJoystick = false;
            // Handlers are added on each Init without removal, so a second Init would apply each
            // rotation twice per event.
            InitJoystickEvents();
            InitAllControllers();
        }

        private void InitJoystickEvents()
        {
            gameplayUI.onMove += OnMove;
            gameplayUI.onMoveTouchRight += OnMoveTouchRight;
            gameplayUI.onMoveEnd += OnMoveEnd;
            gameplayUI.onMoveJoystick += OnMoveJoystcik;
        }

        public void Activate()
        {
            ActivateAllControllers();
        }

        public void Deactivate()
        {
            DeactivateAllControllers();
        }

        #endregion
        #region IControllable

        public void ActivateAllControllers()
        {
            controllers.ForEach(gunController => gunController.Activate());
        }

        public void DeactivateAllControllers()
        {
            controllers.ForEach(gunController => gunController.Deactivate());
        }

        public void InitAllControllers()
        {
            controllers.ForEach(gunController => gunController.Init());
        }

        public void SetAllControllers()
        {
            GetComponentsInChildren(true, controllers);
        }

        #endregion
        private void OnMoveEnd()
        {
            DisableAimAssist();
        }

        private void OnMove(Vector2 pos)
        {
            RotateCameraFolowPoint(pos);
        }

        private void OnMoveTouchRight(Vector2 pos)
        {
            RotateCameraFolowPointTouchRight(pos);
        }

        private void OnMoveJoystcik(Vector2 pos)
        {
            RotateCameraFolowPointJoystick(pos);
        }

        public void DisableAimAssist()
        {
            usingJoystick = false;
        }

        public void RotateCameraFolowPoint(Vector2 pos)
        {
            usingJoystick = true;
            // Uses Time.fixedDeltaTime, so the step per event does not depend on frame time. Input
            // y drives pitch and input x drives yaw; pos.y 1, speed 100 and step 0.02 give 1.2° of
            // pitch.
            var angle = Time.fixedDeltaTime * new Vector3(pos.y * touchpad.axisY.speed, pos.x * touchpad.axisX.speed, 0) * 0.6f;
            var currentRotation = transform.eulerAngles + angle;

            currentRotation.x = NormalizeRotationAxis(currentRotation.x, rotationLimits.minRotationX, rotationLimits.maxRotationX);
            currentRotation.y = NormalizeRotationAxis(currentRotation.y, rotationLimits.minRotationY, rotationLimits.maxRotationY);

            transform.eulerAngles = currentRotation;
        }

        public void RotateCameraFolowPointTouchRight(Vector2 pos)
        {
            usingJoystick = true;
            // Same as the left pad, but with the right pad's speeds and a 0.4 factor.
            var angle = Time.fixedDeltaTime * new Vector3(pos.y * touchpadR.axisY.speed, pos.x * touchpadR.axisX.speed, 0) * 0.4f;

            var currentRotation = transform.eulerAngles + angle;

            currentRotation.x = NormalizeRotationAxis(currentRotation.x, rotationLimits.minRotationX, rotationLimits.maxRotationX);
            currentRotation.y = NormalizeRotationAxis(currentRotation.y, rotationLimits.minRotationY, rotationLimits.maxRotationY);

            transform.eulerAngles = currentRotation;
        }

        public void RotateCameraFolowPointJoystick(Vector2 pos)
        {
            usingJoystick = true;
            // Vertical speed is cut to two-thirds; a horizontal speed between -0.5 and 0.5 is
            // divided by 3 (0.3 → 0.1), while 2 stays 2. The later factor 4 makes joystick steps
            // larger than the touch-pad steps.
            float speedY = joystick.axisY.speed / 1.5f;
            float speedX = joystick.axisX.speed;
            if (speedX<=0.5f && speedX >= -0.5f)
            {
                speedX /= 3;
            }  
            var angle = Time.fixedDeltaTime * new Vector3(pos.y * speedY, pos.x * speedX, 0) * 4f;
            var currentRotation = transform.eulerAngles + angle;

            currentRotation.x = NormalizeRotationAxis(currentRotation.x, rotationLimits.minRotationX, rotationLimits.maxRotationX);
            currentRotation.y = NormalizeRotationAxis(currentRotation.y, rotationLimits.minRotationY, rotationLimits.maxRotationY);

            transform.eulerAngles = currentRotation;
        }

        /// <summary>
        /// eulerAngles reports 0–360, so values above 180 are shifted negative before clamping; 350
        /// becomes -10, which a -30..30 range keeps. Exactly 180 is left as 180.
        /// </summary>
        private float NormalizeRotationAxis(float axisValue, float min, float max)
        {
            var newAxisValue = axisValue;
            if (axisValue > 180f)
                newAxisValue -= 360f;
            newAxisValue = Mathf.Clamp(newAxisValue, min, max);
            return newAxisValue;
        }
    }
}
