/*
 * Each frame that is not paused, casts a ray forward from this object up to AimFarthest. When the
 * first collider hit has a tag in targetTags, it sets hitEnemy and the crosshair's FoundTarget and
 * divides the touch and joystick axis speeds by aimSensitivityRatio. Otherwise it clears both
 * flags and restores the configured speeds. Awake takes the controls and crosshair from the
 * scene's UiGameplayController, and disabling restores default speeds.
 */
using System.Collections.Generic;
using ApplicationCore.Singletons;
using Guns;
using UnityEngine;

public class AimAssist : MonoBehaviour
{
	private UiGameplayController     gameplayUI;
	private ETCTouchPad                     touchpad;
	private ETCTouchPad                    touchpadR;
	private ETCJoystick                     joystick;
	/// <summary>
	/// Divisor used while on a target: a sensitivity of 6 with a ratio of 2 gives an axis speed of
	/// 3.
	/// </summary>
	[SerializeField] private float                 aimSensitivityRatio;

	[SerializeField, ApplicationCore.HelperComponent.TagsDropDown]
	private List<string> targetTags;
	public float AimFarthest = 10f;
	public bool useAutoAim = true;
	private float defaultSensitivityX;
	private float defaultSensitivityY;
	public CrossHairController crosshair;
	private BaseMainCharacter        mainCharacterRef;
	public bool hitEnemy;


	private void Awake()
	{
		gameplayUI = FindObjectOfType<UiGameplayController>();
		touchpad = gameplayUI.touchpad;
		if (gameplayUI.touchpadR)
		{
			touchpadR = gameplayUI.touchpadR;
		}

		if (gameplayUI.joystick)
		{
			joystick = gameplayUI.joystick;
		}

		if (touchpad)
		{
			// The stored sensitivity must be loaded before it is applied, because
			// UseDefaultSensitivity writes the fields this call fills.
			GetDefaultSensitivityFromConfig();
			UseDefaultSensitivity();
		}

		mainCharacterRef = GetComponentInParent<BaseMainCharacter>();
		crosshair = gameplayUI.crosshair;
	}

	bool IsGamePaused()
	{
		// Any time scale below 1, slow motion included, counts as paused, so Update skips
		// targeting.
		return Time.timeScale < 1f;
	}

	public void GetDefaultSensitivityFromConfig()
	{
		// A single configured value drives both axes.
		defaultSensitivityX = SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.Config.Sensitivity;
		defaultSensitivityY = defaultSensitivityX;
	}

	void OnDisable()
	{
		UseDefaultSensitivity();
	}

	private void UseAimSensitivity()
	{
		// With auto aim off, aiming at a target leaves the speeds unchanged.
		if (useAutoAim)
		{
			touchpad.axisX.speed = defaultSensitivityX / aimSensitivityRatio;
			touchpad.axisY.speed = defaultSensitivityX / aimSensitivityRatio;
			if (touchpadR)
			{
				touchpadR.axisX.speed = defaultSensitivityX / aimSensitivityRatio;
				touchpadR.axisY.speed = defaultSensitivityX / aimSensitivityRatio;
			}

			if (joystick)
			{
				joystick.axisX.speed = defaultSensitivityX / aimSensitivityRatio;
				joystick.axisY.speed = defaultSensitivityX / aimSensitivityRatio;
			}
		}
	}

	private void UseDefaultSensitivity()
	{
		touchpad.axisX.speed = defaultSensitivityX;
		touchpad.axisY.speed = defaultSensitivityY;
		if (touchpadR)
		{
			touchpadR.axisX.speed = defaultSensitivityX;
			touchpadR.axisY.speed = defaultSensitivityX;
		}

		if (joystick)
		{
			joystick.axisX.speed = defaultSensitivityX;
			joystick.axisY.speed = defaultSensitivityY;
		}
	}

	void Update()
	{
		if (IsGamePaused())
			return;

		RaycastHit hit;
		Vector3 rayDirection = transform.TransformDirection(Vector3.forward);
		Vector3 forward = transform.TransformDirection(Vector3.forward) * AimFarthest;
		Debug.DrawRay(transform.position, forward, Color.green);
		// Only the nearest collider counts, so a non-target in front hides a target behind it.
		if (Physics.Raycast(transform.position, rayDirection, out hit, AimFarthest))
		{
			var hitTag = hit.collider.gameObject.tag;
			if (targetTags.Contains(hitTag) == true && hit.distance <= AimFarthest)
			{
				crosshair.FoundTarget = true;
				hitEnemy = true;

				// This runs every frame while on target, so the speeds are rewritten each frame
				// rather than only when the state changes.
				UseAimSensitivity();
			}
			else
			{
				hitEnemy = false;
				crosshair.FoundTarget = false;
				UseDefaultSensitivity();
			}
		}
		else
		{
			hitEnemy = false;
			crosshair.FoundTarget = false;
			UseDefaultSensitivity();
		}
	}
}
