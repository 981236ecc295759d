using System.Collections.Generic;
using UnityEngine;

public class CSVReader
{
    /// <summary>
    /// Reads the Resources text asset "file": the first line names the columns, and each later
    /// line becomes one row. A cell that parses as an int is stored as an int, any other as text.
    /// </summary>
    public static List<Dictionary<string, object>> Read(string file)
    {
        List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
        string[] lines = Resources.Load<TextAsset>(file).text.Replace("\r", string.Empty).Split('\n');
        string[] header = lines[0].Split(',');

        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i] == string.Empty)
            {
                continue;
            }

            string[] cells = lines[i].Split(',');
            Dictionary<string, object> row = new Dictionary<string, object>();
            for (int j = 0; j < header.Length && j < cells.Length; j++)
            {
                int number;
                if (int.TryParse(cells[j], out number))
                {
                    row[header[j]] = number;
                }
                else
                {
                    row[header[j]] = cells[j];
                }
            }
            rows.Add(row);
        }

        return rows;
    }
}
