/*
 * Lazy singleton that loads the "Data/BubbleData" table on first access and reads each bubble's
 * sprite name and score by id.
 */
using UnityEngine;
public class BubbleData : IData
{
	private static BubbleData _instance = null;

	private static string dataName = "";

	public static BubbleData Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new BubbleData();
				dataName = "Data/BubbleData";
				_instance.InitData(dataName);
			}
			return _instance;
		}
	}

	public void Refresh()
	{
		// Rebuilds the table from the same resource, replacing the earlier Hashtable.
		InitData(dataName);
	}

	public string GetSpriteName(int id)
	{
		return GetProperty("SpriteName", id);
	}

	public int GetSingleScore(int id)
	{
		// A missing id makes GetProperty return "", which int.Parse rejects with a
		// FormatException.
		return int.Parse(GetProperty("SingleScore", id));
	}
}
