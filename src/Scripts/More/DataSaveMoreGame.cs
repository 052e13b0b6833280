using UnityEngine;

/// <summary>
/// Mỗi game có một phương thức save data của riêng nó, dũng class này, kiểm tra more game name
/// đã show hay chưa ( đổi màu bg)
/// </summary>
public class DataSaveMoreGame
{
	public string name;
	public bool isShow;

	const char ch = '&';
	const char ch2 = '*';

	public DataSaveMoreGame()
	{

	}

	public DataSaveMoreGame(string name, bool isShow)
	{
		this.name = name;
		this.isShow = isShow;
	}

	/// <summary>
	/// Gets the string data.
	/// </summary>
	/// <returns>The string data.</returns>
	public string getStrData()
	{
		// Writes "name&True" or "name&False", which bool.Parse reads back.
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		builder.Append(name);
		builder.Append(ch);
		builder.Append(isShow);
		return builder.ToString();

	}

	/// <summary>
	/// Sets the info data.
	/// </summary>
	/// <param name="strData">String data.</param>
	public void setInfoData(string strData)
	{
		// A '&' inside the name would shift the fields, so isShow would be parsed from part of the
		// name.
		string[] arrStrSplit = strData.Split(ch);
		name = arrStrSplit[0];//tên game
		isShow = bool.Parse(arrStrSplit[1]);
	}

	/// <summary>
	/// hiển thị đối với more game
	/// </summary>

	public void showMoreGame()
	{
		isShow = true;
	}
}
