/*
 * Loads a CSV text asset from Resources and turns each data row into a dictionary keyed by the
 * trimmed header names. Lines are split on any line ending and fields on commas outside quotes.
 * Each value is stored as the first of int, float or string that parses. A file with only one line
 * gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Reads a CSV text asset from Resources: the first row names the columns; each value comes back as an int
/// when it is one, else a float, else the text. A missing file throws.
/// </summary>
public class CSVReader
{
    /// <summary>
    /// Matches a comma only when an even number of quote marks follows it to the line's end, so
    /// a,"b,c",d splits into a, "b,c" and d.
    /// </summary>
    private static readonly Regex SplitRegex = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");
    private static readonly char[] TrimChars = { '"' };

    public static List<Dictionary<string, object>> Read(string file)
    {
        TextAsset data = Resources.Load(file) as TextAsset;
        if (data == null)
        {
            throw new ArgumentException("CSVReader: no file " + file);
        }

        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
        string[] lines = Regex.Split(data.text, "\r\n|\n\r|\n|\r");
        if (lines.Length <= 1)
        {
            return list;
        }

        string[] header = SplitRegex.Split(lines[0]);
        for (int i = 1; i < lines.Length; i++)
        {
            string[] values = SplitRegex.Split(lines[i]);
            // Rows whose first field is empty, such as a trailing blank line, are skipped.
            if (values.Length == 0 || values[0] == string.Empty)
            {
                continue;
            }

            Dictionary<string, object> entry = new Dictionary<string, object>();
            // Values beyond the header's columns are dropped, and a short row leaves its last
            // columns out of the entry.
            for (int j = 0; j < header.Length && j < values.Length; j++)
            {
                string value = values[j].Trim().TrimStart(TrimChars).TrimEnd(TrimChars).Replace("\\", "");
                int n;
                float f;
                // Int is tried first, so "3" becomes int 3 while "3.5" falls through to float 3.5,
                // read with the invariant culture.
                if (int.TryParse(value, out n))
                {
                    entry[header[j].Trim()] = n;
                }
                else if (float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f))
                {
                    entry[header[j].Trim()] = f;
                }
                else
                {
                    entry[header[j].Trim()] = value;
                }
            }
            list.Add(entry);
        }
        return list;
    }
}
