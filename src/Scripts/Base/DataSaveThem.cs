using UnityEngine;
using System.Text;
using System;

/// <summary>
/// Them cac phuong thuc save rieng cua tung game vao
/// </summary>
public class DataSaveThem : MonoBehaviour
{
	private static readonly string keyExtendClip = "countExtendClip";
	public static AllExtendClipData allExtendClip;

	private static readonly string keyMoreGameSave = "moreGameSave";
	public static AllMoreGameDataSave allMoreGameDataSave;

	/// <summary>
	/// The static stores are created here, so the static helpers below fail until this Start has
	/// run.
	/// </summary>
	private void Start()
	{
		allExtendClip = new AllExtendClipData();
		allMoreGameDataSave = new AllMoreGameDataSave();

		FirstSetup();
	}

	public static void FirstSetup()
	{
		// An empty string means nothing has been saved yet, so the stores stay empty.
		if (!getDataExtendClip().Equals(string.Empty))
		{
			allExtendClip.setInfoData(getDataExtendClip());
		}
		if (!getMoreGame().Equals(string.Empty))
		{
			allMoreGameDataSave.setInfoData(getMoreGame());
		}
	}




	/// <summary>
	/// Buy extend clip 
	/// bạn gọi hàm này, code save riêng của bạn đã được tạo sẵn, nó sẽ tự lưu lại kết quả sau đó bạn chỉ việc gọi lại bằng hàm getExntendClip(idGun) để lấy số lượng tương ứng
	/// </summary>
	/// <param name="idGun">Id gun.</param>
	public static void BuyExntendClip(int idGun)
	{
		//save game
		if (allExtendClip.hashExtendClipSave.ContainsKey(idGun))
		{
			// The first purchase starts the count at 1, and each later purchase adds one. The
			// result is saved on every call.
			allExtendClip.hashExtendClipSave[idGun].buyExtendClip();
		}
		else
		{
			ExtendClipData dataStat = new ExtendClipData(idGun, 1);
			allExtendClip.hashExtendClipSave.Add(idGun, dataStat);
		}
		SaveDataExtendClip();
	}

	/// <summary>
	/// Gets the exntend clip.
	/// </summary>
	/// <returns>The exntend clip.</returns>
	/// <param name="idGun">Id gun.</param>
	public static int getExntendClip(int idGun)
	{
		// A gun with no purchases gives 0.
		int numberExtendClip = 0;

		if (allExtendClip.hashExtendClipSave.ContainsKey(idGun))
		{
			numberExtendClip = allExtendClip.hashExtendClipSave[idGun].countBuy;
		}
		return numberExtendClip;
	}

	public static void SaveDataExtendClip()
	{
		PlayerPrefs.SetString(keyExtendClip, allExtendClip.getStrData());
	}

	public static string getDataExtendClip()
	{
		return PlayerPrefs.GetString(keyExtendClip, string.Empty);
	}

	/// <summary>
	/// đánh dấu một tựa game đã được hiển thị và lưu lại
	/// </summary>
	public static void ShowMoreGame(string name)
	{
		//save game
		if (allMoreGameDataSave.hashMoreGameSave.ContainsKey(name))
		{
			allMoreGameDataSave.hashMoreGameSave[name].showMoreGame();
		}
		else
		{
			DataSaveMoreGame dataStat = new DataSaveMoreGame(name, true);
			allMoreGameDataSave.hashMoreGameSave.Add(name, dataStat);
		}
		SaveMoreGame();
	}

	/// <summary>
	/// kiểm tra một tựa game nên hiển thị sau khi đổi màu bg hay không
	/// </summary>
	public static bool GetCheckShowMoreGame(string name)
	{
		// Side effect: an unknown name is added as not shown and saved, so every checked game ends
		// up stored.
		if (allMoreGameDataSave.hashMoreGameSave.ContainsKey(name))
		{
			return allMoreGameDataSave.hashMoreGameSave[name].isShow;
		}
		else
		{
			DataSaveMoreGame dataStat = new DataSaveMoreGame(name, false);
			allMoreGameDataSave.hashMoreGameSave.Add(name, dataStat);
			SaveMoreGame();
			return false;
		}
	}

	public static void SaveMoreGame()
	{
		// The whole dictionary is written as one string under a single key.
		PlayerPrefs.SetString(keyMoreGameSave, allMoreGameDataSave.getStrData());
	}

	public static string getMoreGame()
	{
		return PlayerPrefs.GetString(keyMoreGameSave, string.Empty);
	}
}
