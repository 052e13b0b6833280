using UnityEngine;
using System.Collections;
using System.IO;

public class MoreGame : MonoBehaviour
{

	/// <summary>
	/// Subfolder of persistentDataPath that caches the downloaded image. PopupMoreGame reads from
	/// the same folder.
	/// </summary>
	public readonly string bookDir = "galaxyImage";
	// lay file tu he thong
	private readonly string urlAllMore = "http://203.0.113.10/resources/cpn/datalink.json";
	public bool isCheckDoneLoadData;
	public static bool isFirstOpenMoreGame;




	/// <summary>
	/// PlayerPrefs flag that is 0 on the very first run and 1 afterwards. The first run never
	/// downloads the list.
	/// </summary>
	private readonly string str_keyFirstMoreGame = "startNoMoreGame";//những người cũ dùng game này cho mở full, không bao gông thấy

	public AllMoreGame allMoreGame;
	public int indexMoreGame;
	private bool checkHasMoreGame;//kiểm tra có còn đồ chơi để chơi không.

	#region SINGLETON PATTERN

	private static MoreGame instance = null;
	public static MoreGame Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		// The first instance wins; later copies stay alive but cannot be reached through Instance.
		if (instance == null)
			instance = this;
	}
	#endregion
	// Use this for initialization
	void Start()
	{
		// On the first run, the flag is set and the popup counts as already opened, so
		// CheckOpenMoreGame returns false until restart.
		if (PlayerPrefs.GetInt(str_keyFirstMoreGame, 0) == 0)
		{
			Debug.Log("settttttttttttttttttttttttttttttttttttttttttt");
			PlayerPrefs.SetInt(str_keyFirstMoreGame, 1);
			isFirstOpenMoreGame = true;
		}
		else
		{
			StartCoroutine("loadMoreGameJson");
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// True only after the first run, and only while no popup has been shown since launch.
	/// </summary>
	public bool CheckOpenMoreGame()
	{
		if (PlayerPrefs.GetInt(str_keyFirstMoreGame, 0) == 1)
		{
			Debug.Log("11111111111111111111 : " + isFirstOpenMoreGame);
			if (isFirstOpenMoreGame)
				return false;
			else
				return true;
		}
		return false;
	}


	/// <summary>
	/// kiểm tra dữ liệu trong save , có hiển thị nếu cái còn lại nếu chưa thì show
	/// </summary>
	void checkDataSaveMoreGame()
	{
		checkHasMoreGame = false;
		// Picks the first game not yet marked shown. Unknown names are stored as not shown along
		// the way. If all were shown, indexMoreGame keeps its old value.
		for (int i = 0; i < allMoreGame.listgame.Length; i++)
		{
			if (!DataSaveThem.GetCheckShowMoreGame(allMoreGame.listgame[i].name))
			{
				checkHasMoreGame = true;
				indexMoreGame = i;
				break;
			}
		}
	}

	IEnumerator loadMoreGameJson()
	{
		using (WWW www = new WWW(urlAllMore))
		{
			yield return www;
			// On a network error nothing is parsed, and isCheckDoneLoadData stays false.
			if (!string.IsNullOrEmpty(www.error))
			{
				yield break;
			}
			allMoreGame = AllMoreGame.CreateFromJSON(www.text);
			checkDataSaveMoreGame();
			if (checkHasMoreGame)
			{
				StartCoroutine(loadBgImage(allMoreGame.listgame[indexMoreGame].img, allMoreGame.listgame[indexMoreGame].name));
			}
		}
	}

	#region BG image

	//load bg moi du lieu
	IEnumerator loadBgImage(string urlImgName, string nameImage)
	{
		using (WWW www = new WWW(urlImgName))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				yield break;
			}
			string folder = Application.persistentDataPath + "/" + bookDir;
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			// The file is named after the game name, not the image URL, so the reader must build
			// the path the same way.
			File.WriteAllBytes(folder + "/" + Path.GetFileName(nameImage), www.bytes);
			isCheckDoneLoadData = true;
		}
	}
	#endregion
}//end class
