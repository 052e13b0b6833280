/*
 * Keeps one FacebookControl reachable through Instance: Awake stores the first object created and
 * destroys the GameObject of any later copy.
 */
using UnityEngine;


public class FacebookControl : MonoBehaviour
{
	private static FacebookControl instance;
	private int STAGE_CONTROL_FACEBOOK;

	public static FacebookControl Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		// A duplicate is destroyed as a whole GameObject, so Instance keeps pointing at the first
		// object and is never replaced by a second copy.
		if (instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
		}
	}

	private void InitCallback()
	{
	}

	private void OnHideUnity(bool isGameShown)
	{
	}

	public void LoginFacebook(int type)
	{
	}

	public void CallFBLogout()
	{
	}

	public void TakeAndUploadScreenshot()
	{


	}

	private void CallFBLoginForPublish(int type)
	{
	}

	private void CallInviteFriends()
	{
	}


	public void InviteRequestFacebook()
	{
	}
}
