/*
 * Turns the bought extra magazines, keyed by gun id, into one string joined by '!' and back; each
 * ExtendClipData formats and parses its own record, so this class only joins and splits them.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>The extra magazines bought, by gun id, kept as one string ("idGun&amp;count!idGun&amp;count").</summary>
public class AllExtendClipData
{
    public Dictionary<int, ExtendClipData> hashExtendClipSave = new Dictionary<int, ExtendClipData>();

    private const char ch = '!';

    public string getStrData()
    {
        StringBuilder builder = new StringBuilder();
        foreach (ExtendClipData data in hashExtendClipSave.Values)
        {
            if (builder.Length > 0)
            {
                builder.Append(ch);
            }
            builder.Append(data.getStrData());
        }
        return builder.ToString();
    }

    public void setInfoData(string strData)
    {
        foreach (string record in strData.Split(ch))
        {
            ExtendClipData data = new ExtendClipData();
            data.setInfoData(record);
            // A later record with the same idGun replaces the earlier one.
            hashExtendClipSave[data.idGun] = data;
        }
    }
}
