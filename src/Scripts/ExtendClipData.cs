using UnityEngine;

/// <summary>
/// Mỗi game có một phương thức save data của riêng nó, dũng class này, map save extend clip với id gun: Số lượng extend clip
/// </summary>
public class ExtendClipData
{
	/// <summary>
	/// Serialized as "idGun&amp;countBuy", so id 3 bought twice gives "3&amp;2".
	/// </summary>
	public int idGun;
	public int countBuy;//song luong extend buy


	const char ch = '&';
	const char ch2 = '*';

	public ExtendClipData()
	{

	}

	public ExtendClipData(int idGun, int countBuy)
	{
		this.idGun = idGun;
		this.countBuy = countBuy;
	}



	/// <summary>
	/// Gets the string data.
	/// </summary>
	/// <returns>The string data.</returns>
	public string getStrData()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		builder.Append(idGun);
		builder.Append(ch);
		builder.Append(countBuy);
		return builder.ToString();

	}

	/// <summary>
	/// Sets the info data.
	/// </summary>
	/// <param name="strData">String data.</param>
	public void setInfoData(string strData)
	{
		// Expects exactly that form. A non-number makes int.Parse throw, and a missing '&' throws
		// on index 1.
		string[] arrStrSplit = strData.Split(ch);
		idGun = int.Parse(arrStrSplit[0]);
		countBuy = int.Parse(arrStrSplit[1]);
	}

	public void buyExtendClip()
	{
		countBuy++;
	}
}
