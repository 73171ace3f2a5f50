/*
 * Static helpers for shortening large coin amounts into suffixed text and for moving a whole
 * object hierarchy onto one render layer.
 */
using UnityEngine;

namespace Game
{
    public class GameTool
    {
        /// <summary>
        /// Divides by the highest tier the amount reaches and keeps fixNum decimals. For example,
        /// 1234567 with fixNum 2 gives "1.23m". Amounts below 1000, negative ones included, are
        /// rounded to whole numbers with no suffix.
        /// </summary>
        public static string FormatCoin(decimal coin, int fixNum)
        {
            string result = string.Empty;
            string str = "0.";
            for (int i = 0; i < fixNum; i++)
            {
                str += "0";
            }
            // Each suffix covers a thousand-step tier, like the tiers below.
            if (coin >= 1E+27m)
            {
                result = (coin / 1E+27m).ToString(str) + "ae";
            }
            else if (coin >= 1E+24m)
            {
                result = (coin / 1E+24m).ToString(str) + "ad";
            }
            else if (coin >= 1E+21m)
            {
                result = (coin / 1E+21m).ToString(str) + "ac";
            }
            else if (coin >= 1E+18m)
            {
                result = (coin / 1E+18m).ToString(str) + "ab";
            }
            else if (coin >= 1E+15m)
            {
                result = (coin / 1E+15m).ToString(str) + "aa";
            }
            else if (coin >= 1E+12m)
            {
                result = (coin / 1E+12m).ToString(str) + "t";
            }
            else if (coin >= 1E+09m)
            {
                result = (coin / 1E+09m).ToString(str) + "b";
            }
            else if (coin >= 1E+06m)
            {
                result = (coin / 1E+06m).ToString(str) + "m";
            }
            else if (coin >= 1E+03m)
            {
                result = (coin / 1E+03m).ToString(str) + "k";
            }
            else
            {
                result = coin.ToString("0");
            }
            return result;
        }

        /// <summary>
        /// Sets the layer on obj and then recurses into every descendant, inactive ones included,
        /// because GetComponentsInChildren is called with true. Skipping obj itself keeps the
        /// recursion from calling back on the same transform.
        /// </summary>
        public static void ChangeLayer(Transform obj, int Layer)
        {
            obj.gameObject.layer = Layer;
            Transform[] componentsInChildren = obj.GetComponentsInChildren<Transform>(true);
            if (componentsInChildren != null && componentsInChildren.Length > 0)
            {
                foreach (Transform transform in componentsInChildren)
                {
                    if (transform != obj)
                    {
                        GameTool.ChangeLayer(transform, Layer);
                    }
                }
            }
        }

        public static void DoShake()
        {
            
        }
    }
}
