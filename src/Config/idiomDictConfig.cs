/*
 * Keeps one shared instance, created and given its InitData call on first access, and looks up
 * cells by string key; the int overload converts its number to text first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    public partial class idiomDictConfig
    {
        private static idiomDictConfig _inst = null;
        public readonly int RowNum = 3769;
        private idiomDictConfig() { }
        public Dictionary<string, idiomDictCell> AllData;
        public static idiomDictConfig getInstace()
        {
            if (_inst != null)
            {
                return _inst;
            }
            _inst = new idiomDictConfig();
            _inst.InitData();
            return _inst;
        }
        public idiomDictCell getCell(string key)
        {
            idiomDictCell res = null;
            // A missing key leaves res null, so callers get null rather than an exception.
            AllData.TryGetValue(key, out res);
            return res;
        }
        public idiomDictCell getCell(int key)
        {
            idiomDictCell res = null;
            // For example, 42 is looked up as "42".
            AllData.TryGetValue(key.ToString(), out res);
            return res;
        }
    }
}
