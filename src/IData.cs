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
		// Rows split on '\r', so each later row keeps a leading '\n' from CRLF line ends.
		string[] array = textAsset.text.Split('\r');
		string[][] array2 = new string[array.Length][];
		for (int i = 0; i < array.Length; i++)
		{
			array2[i] = array[i].Split(',');
		}
		// Row 0 is the header; its cells name the columns.
		int num = array2.Length;
		int num2 = array2[0].Length;
		DataRow = num - 1;
		for (int j = 1; j < num; j++)
		{
			// Blank lines come through as "\n" or "" and are skipped without a count.
			if (array2[j][0] == "\n" || array2[j][0] == "")
			{
				DataRow--;
				continue;
			}
			// Trimming drops the '\n' left by the split, so keys match plain ids.
			string text = array2[j][0].Trim();
			for (int k = 1; k < num2; k++)
			{
				// The key is "<column>_<id>"; Hashtable.Add throws on a repeated id.
				DataTable.Add(array2[0][k] + "_" + text, array2[j][k]);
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
		// A missing key gives "" rather than null.
		return "";
	}

	public void JustInit()
	{
	}
}
