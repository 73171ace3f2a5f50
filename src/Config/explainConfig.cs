/*
 * Lazily creates one shared explainConfig, fills AllData through InitData on first request, and
 * serves explainCell lookups by key that return null when the key is absent.
 */
using System.Collections.Generic;

namespace Config
{
	public partial class explainConfig
	{
		private static explainConfig _inst;

		public Dictionary<string, explainCell> AllData;

		public readonly int RowNum = 10;

		public static explainConfig getInstace()
		{
			if (_inst != null)
			{
				return _inst;
			}
			_inst = new explainConfig();
			_inst.InitData();
			return _inst;
		}

		public explainCell getCell(string key)
		{
			explainCell value = null;
			AllData.TryGetValue(key, out value);
			return value;
		}

		public explainCell getCell(int key)
		{
			explainCell value = null;
			// Integer keys are matched by their decimal text, so getCell(7) looks up "7".
			AllData.TryGetValue(key.ToString(), out value);
			return value;
		}

		private explainConfig()
		{
		}
	}
}
