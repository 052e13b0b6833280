using System.Collections.Generic;
using ApplicationCore.Singletons;
using Guns;
using UnityEngine;
using UnityEngine.Events;

public static class TextUtilities
{
	public static string NumberStandardization(int number)
	{
		return string.Format("{0:n0}", number);
	}
}

public class AimAssist : MonoBehaviour
{
	private UiGameplayController     gameplayUI;
	private ETCTouchPad                     touchpad;
	private ETCTouchPad                    touchpadR;
	private ETCJoystick                     joystick;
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
			GetDefaultSensitivityFromConfig();
			UseDefaultSensitivity();
		}

		mainCharacterRef = GetComponentInParent<BaseMainCharacter>();
		crosshair = gameplayUI.crosshair;
	}

	bool IsGamePaused()
	{
		return Time.timeScale < 1f;
	}

	public void GetDefaultSensitivityFromConfig()
	{
		defaultSensitivityX = SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.Config.Sensitivity;
		defaultSensitivityY = defaultSensitivityX;
	}

	void OnDisable()
	{
		UseDefaultSensitivity();
	}

	private void UseAimSensitivity()
	{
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
		if (Physics.Raycast(transform.position, rayDirection, out hit, AimFarthest))
		{
			var target = hit.collider.gameObject.tag;
			if (targetTags.Contains(target) == true && hit.distance <= AimFarthest)
			{
				crosshair.FoundTarget = true;
				hitEnemy = true;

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

public static class AnimatorUtilities
{
	public static void SetUpdateMode(Animator anim, AnimatorUpdateMode mode)
	{
		anim.updateMode = mode;
	}

	public static AnimationClip GetAnimationClipFromAnimatorByName(Animator animator, string name)
	{
		if (animator == null)
			return null;
		
		var clips = animator.runtimeAnimatorController.animationClips;
		for (int i = 0; i < clips.Length; i++)
		{
			if (clips[i].name == name)
				return animator.runtimeAnimatorController.animationClips[i];
		}
		return null;
	}

	public static float GetClipTime(Animator animator, string name)
	{
		var clip = GetAnimationClipFromAnimatorByName(animator, name);
		if (null != clip)
			return clip.length;
		
		return 0;
	}

	public static float GetCurrentClipTime(Animator anim)
	{
		return anim.GetCurrentAnimatorStateInfo(0).length;
	}

	public static float GetAnimationClipDuration(Animator anim, string animNameKeyword)
	{
		if (anim == null)
			return 0;

		float duration = 0f;
		AnimationClip[] list = anim.runtimeAnimatorController.animationClips;
		for(int i = 0; i < list.Length; i ++)
		{
			string str = list[i].name;
			if (str.Contains(animNameKeyword) && list[i].length > duration)
			{
				duration = list[i].length;
			}
		}
		return duration;
	}

	public static bool HasParameter(Animator animator, string param)
	{
		foreach (var p in animator.parameters)
		{
			if (p.name == param)
				return true;
		}
		return false;
	}
}

public class CameraFacingBillboard : MonoBehaviour 
{
    private Camera mainCam;

	private void Awake()
	{
		mainCam = Camera.main;
	}

    void Update()
    {
		FaceCamera();
    }

    private void FaceCamera()
    {
		transform.LookAt(transform.position + mainCam.transform.rotation * Vector3.forward,
						 mainCam.transform.rotation * Vector3.up);
    }
}

[RequireComponent(typeof(Collider))]
public class ColliderHitController : MonoBehaviour
{
	[SerializeField] float sleepTime;
	[SerializeField] float resetTime;
	[SerializeField, ApplicationCore.HelperComponent.TagsDropDown]
	private List<string> targetTags;
	public UnityEvent ontHit;
	public GameObjectEvent onHitTarget;
	public Vector3UnityEvent onCollide;
	bool isWorking;
	bool isHit;

	private void Awake()
	{
		Init();
	}

	void Init()
	{
		isWorking = true;
		if (sleepTime > 0)
		{
			isWorking = false;
			Invoke("Enable", sleepTime);
		}
		isHit = false;
	}

	void Enable()
	{
		isWorking = true;
	}

	private void OnTriggerEnter(Collider obj)
	{
		CheckHit(obj, obj.gameObject.transform.position);
		
	}

	private void OnCollisionEnter(Collision collision)
	{
		CheckHit(collision.collider, collision.contacts[0].point);
	}

	void CheckHit(Collider col, Vector3 pos)
	{
		if (isWorking == false)
			return;

		
		if (isHit == false && targetTags.Contains(col.gameObject.tag))
		{
			ontHit.Invoke();
			onHitTarget.Invoke(col.gameObject);
			onCollide.Invoke(pos);
			isHit = true;

			if (resetTime > 0)
			{
				Invoke("ResetValue", resetTime);
			}
		}
	}

	void OnEnable()
	{
		Init();
	}

	void ResetValue()
	{
		isWorking = true;
		isHit = false;
	}
}
