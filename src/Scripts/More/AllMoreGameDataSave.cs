using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Class save du lieu moud game , bản này áp dụng dùng cho tất cả các game có [moregame
/// </summary>
public class AllMoreGameDataSave
{
	/// <summary>
	/// Records are joined with '!', so two games give "A&amp;True!B&amp;False".
	/// </summary>
	public Dictionary<string, DataSaveMoreGame> hashMoreGameSave = new Dictionary<string, DataSaveMoreGame>();

	private const char ch = '!';

	public AllMoreGameDataSave()
	{

	}

	//get data save mà string;
	public string getStrData()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		bool start = true;
		foreach (string key in hashMoreGameSave.Keys)
		{
			if (start)
			{
				start = false;
			}
			else
			{
				builder.Append(ch);

			}
			builder.Append(hashMoreGameSave[key].getStrData());
		}
		return builder.ToString();
	}

	public void setInfoData(string strData)
	{
		// Dictionary.Add throws on a repeated name, so names must be unique and must contain
		// neither '!' nor '&'. An empty string would yield one empty record.
		string[] arrStrMoreGameSave = strData.Split(ch);

		if (hashMoreGameSave == null)
		{
			hashMoreGameSave = new Dictionary<string, DataSaveMoreGame>();
		}

		for (int i = 0; i < arrStrMoreGameSave.Length; i++)
		{
			DataSaveMoreGame dataStat = new DataSaveMoreGame();
			dataStat.setInfoData(arrStrMoreGameSave[i]);
			hashMoreGameSave.Add(dataStat.name, dataStat);
		}
	}


	/// <summary>
	/// Đánh dấu more game đã hiển thị
	/// </summary>
	/// <param name="name">Tên game.</param>
	public void ShowMoreGameSave(string name)
	{
		//save game
		if (hashMoreGameSave.ContainsKey(name))
		{
			hashMoreGameSave[name].showMoreGame();
		}
		else
		{
			DataSaveMoreGame dataStat = new DataSaveMoreGame(name, true);
			hashMoreGameSave.Add(name, dataStat);
		}
	}

	/// <summary>
	/// Thêm luôn object moregame vào dòng dữ liệu nếu chưa có trước đó
	/// </summary>
	public void setFirstInfoData(DataSaveMoreGame[] arrMoreGameSave)
	{
		if (hashMoreGameSave == null)
		{
			hashMoreGameSave = new Dictionary<string, DataSaveMoreGame>();
		}

		// Existing entries win, and only names not seen before are added.
		foreach (DataSaveMoreGame save in arrMoreGameSave)
		{
			//Kiểm tra 1 dòng nếu nó chưa xuất hiện trước đó mới tạo giá trị
			if (!hashMoreGameSave.ContainsKey(save.name))
			{
				hashMoreGameSave.Add(save.name, save);
			}
		}
	}
}
