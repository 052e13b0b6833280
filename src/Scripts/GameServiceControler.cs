/*
 * Keeps one GameServiceControler reachable through Instance: Awake stores the first object and
 * destroys the GameObject of any later duplicate.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;


public class GameServiceControler : MonoBehaviour
{
	private static GameServiceControler instance;
	string TEST_ACHIEVEMENT_1_ID = "AchievementSample_1";
	string TEST_ACHIEVEMENT_2_ID = "AchievementSample_2";
	private bool canUseGoogleLogin;
	public static GameServiceControler Instance
	{
		get
		{
			return instance;
		}
	}


	void Awake()
	{
		// A second copy is removed whole, leaving instance set to the first object.
		if (instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
		}
	}


	void Start()
	{
	}
}
