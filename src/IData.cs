/*
 * Base class for CSV tables loaded from Resources. The header row names the columns, and column 0
 * of every later row is the id. Each value is stored under "column_id".
 */
using System.Collections;
using UnityEngine;
public class IData
{
	protected Hashtable DataTable;

	private int DataRow;

	protected void InitData(string fileName)
	{
		DataTable = new Hashtable();
		TextAsset textAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
		// Rows split on '\r', so each later row starts with the '\n' left over from "\r\n".
		// Trimming removes it from the id.
		string[] rows = textAsset.text.Split('\r');
		string[][] cells = new string[rows.Length][];
		for (int i = 0; i < rows.Length; i++)
		{
			cells[i] = rows[i].Split(',');
		}
		int rowCount = cells.Length;
		int columnCount = cells[0].Length;
		DataRow = rowCount - 1;
		for (int j = 1; j < rowCount; j++)
		{
			// Blank lines yield "\n" or "" here. They are skipped and not counted in DataRow.
			if (cells[j][0] == "\n" || cells[j][0] == "")
			{
				DataRow--;
				continue;
			}
			string id = cells[j][0].Trim();
			for (int k = 1; k < columnCount; k++)
			{
				// Hashtable.Add throws on a duplicate id, and a row shorter than the header throws
				// IndexOutOfRangeException.
				DataTable.Add(cells[0][k] + "_" + id, cells[j][k]);
			}
		}
	}

	public int GetDataRow()
	{
		return DataRow;
	}

	protected virtual string GetProperty(string name, int id)
	{
		return GetProperty(name, id.ToString());
	}

	protected virtual string GetProperty(string name, string id)
	{
		string key = name + "_" + id;
		if (DataTable.ContainsKey(key))
		{
			return DataTable[key].ToString();
		}
		return "";
	}

	public void JustInit()
	{
	}
}
