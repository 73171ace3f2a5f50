/*
 * Static helpers for a Unity game: emptying a transform of its children, random numbers and
 * repeat-free random picks from one shared generator, millisecond Unix time, mm:ss and hh:mm:ss
 * text, parsing delimited integer strings, and finding dictionary keys by value. randomArrayItems
 * draws its indices through randomInt, and both string parsers convert each piece through Str2Int.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class  CSUtils
{
    public static bool IsIphoneXFamily()
    {
        bool ret = false;
        string devname = UnityEngine.SystemInfo.deviceModel;
        return ret;
    }

    public static bool IsIphoneXR()
    {
        bool ret = false;
        string devname = UnityEngine.SystemInfo.deviceModel;
        return ret;
    }

    public static void ClearAllChild(Transform transform)
    {
        if (transform == null)
        {
            return;
        }

        // Unity's Destroy takes effect only at the end of the frame, so the children stay in place
        // and the indices stay valid during the loop; DetachChildren then drops them from
        // childCount at once.
        for (int i = 0; i < transform.childCount; i ++)
        {
            GameObject.Destroy(transform.GetChild(i).gameObject);
        }
        transform.DetachChildren();
    }
    // One generator for all calls, so calls within the same clock tick still differ.
    static readonly System.Random random = new System.Random();

    /// <summary>
    /// Rounds min + r*(max-min) with r in [0,1), so both ends are inclusive but the end values are
    /// about half as likely as inner ones: for (0,2), 0 covers about 25%, 1 covers 50% and 2 covers
    /// 25%.
    /// </summary>
    public static int randomInt(int min, int max)
    {
        int distance = max - min;
        double rd = random.NextDouble();
        return (int)(Math.Round(min + rd * distance));
    }
    /// <summary>
    /// The result lies in [min, max), because NextDouble never returns 1.
    /// </summary>
    public static double randomFloat(double min, double max)
    {
        double distance = max - min;
        double rd = random.NextDouble();
        return (min + rd * distance);
    }
    //随机不重复获取列表部分物品
    public static List<T> randomArrayItems<T>(List<T> list, int count = 1)
    {
        // A null list gives an empty result, and so does a count of zero or less.
        List<T> result = new List<T>();
        if(list == null)
        {
            return result;
        }

        // Works on a copy so that drawn items can be removed without changing the caller's list.
        List<T> remaining = new List<T>();
        foreach(T a in list){
            remaining.Add(a);
        }

        // Clamping the count means a request for more than exists returns every item in random
        // order.
        count = Math.Min(list.Count, count);
        for(int i = 0; i < count; i ++){
            // randomInt(0, Count-1) gives an inclusive index that is always in range for the
            // shrinking copy.
            int index = randomInt(0, remaining.Count - 1);
            result.Add(remaining[index]);
            remaining.RemoveAt(index);
        }

        return result;
    }

    public static long GetTimestamp()
    {
        // Gives milliseconds since the Unix epoch in UTC; the epoch DateTime has no kind, and
        // subtraction ignores kind.
        TimeSpan ts = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1);
        return (long)ts.TotalMilliseconds;
    }


    public static string ChageSecondsToMinutes(int seconds)
    {
        string _strMintue = string.Empty;

        // Minutes are not capped at 59: 125 gives "02:05", and 3725 gives "62:05".
        int _min = seconds/60;
        int _second = seconds%60;
        return string.Format("{0:D2}:{1:D2}", _min, _second);

    }
    
    public static string ChageSecondsbyMinutes(int seconds)
    {
        string _strMintue = string.Empty;

        // Hours are not wrapped at 24: 3725 gives 1, 2 and 5, which format as "01:02:05".
        int _hour =  seconds/3600;
        int _min = (seconds % 3600)/60;
        int _second = seconds%60;
        
        return string.Format("{0:D2}:{1:D2}:{2:D2}", _hour, _min,_second);
    }
    
    public static int[] Str2IntArray(string str, char delimiter = ',')
{
    // An empty string yields an empty array. Empty pieces, as in "1,,3", parse to 0 through
    // Str2Int.
    if (str == "")
    {
        return new int[0];
    }
    int temInt = -1;
    var temStr = str.Split(delimiter);
    var tempIntList = new int[temStr.Length];

    for (int i = 0; i < temStr.Length; i ++)
    {
        temInt = CSUtils.Str2Int(temStr[i]);
        tempIntList[i] = (temInt);
    }

    return tempIntList;
}

    public static List<int> Str2IntList(string str, char delimiter = ',')
    {
        int temInt = -1;
        // Unlike Str2IntArray, there is no empty-string check here, so "" splits into one empty
        // piece and yields the list [0].
        var temStr = str.Split(delimiter);
        var tempIntList = new List<int>();
        for (int i = 0; i < temStr.Length; i++)
        {
            temInt = CSUtils.Str2Int(temStr[i]);
            tempIntList.Add(temInt);
        }

        return tempIntList;
    }

    public static int Str2Int(string str)
    {
        // Null or empty gives 0; any other text goes to Int32.Parse, which throws on non-numeric
        // or out-of-range input.
        if(!string.IsNullOrEmpty(str))
        {
            return Int32.Parse(str);
        }

        return 0;
    }


    public static TKey getFirstIdWithValue<TKey, TValue>(Dictionary<TKey, TValue> dic, TValue value)
    {
        if (dic == null)
        {
            return default;
        }
        // Returns the first match in dictionary enumeration order. When nothing matches, it
        // returns default(TKey), for example 0 for int keys, which is indistinguishable from a
        // real key of 0.
        return dic.FirstOrDefault(pair => pair.Value.Equals(value)).Key;
    }

    public static List<TKey> getAllIdsWithValue<TKey, TValue>(Dictionary<TKey, TValue> dic, TValue value)
    {
        if (dic == null)
        {
            // A null dictionary gives null, while a dictionary with no matching values gives an
            // empty list.
            return null;
        }
        return dic.Where(pair => pair.Value.Equals(value)).Select(pair => pair.Key).ToList();
    }
}
