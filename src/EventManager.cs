/*
 * Routes named events to registered handlers through one static dictionary that maps each key to a
 * list of stored method, target and parameter count. Add and Remove take delegates of zero to four
 * parameters and keep only the delegate's Method, Target and parameter count. Trigger packs its
 * arguments into an object array and calls, by reflection, every entry under the key whose stored
 * count equals the number of arguments passed. Handlers must be added before the trigger they
 * should hear, and keys are plain strings such as the constants in EventEnum.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
public class EventManager
{
    public static void Add(String key, Action func)
    {
        Add(key, func.Target, func.Method, 0);
    }
    public static void Add<T1>(String key, Action<T1> func)
    {
        Add(key, func.Target, func.Method, 1);
    }
    public static void Add<T1, T2>(String key, Action<T1, T2> func)
    {
        Add(key, func.Target, func.Method, 2);
    }
    public static void Add<T1, T2, T3>(String key, Action<T1, T2, T3> func)
    {
        Add(key, func.Target, func.Method, 3);
    }
    public static void Add<T1, T2, T3, T4>(String key, Action<T1, T2, T3, T4> func)
    {
        Add(key, func.Target, func.Method, 4);
    }
    /// <summary>
    /// A list is created on the first Add for a key and kept, even after every handler is removed.
    /// The same handler added twice is stored twice and runs twice per trigger.
    /// </summary>
    private static Dictionary<String, List<Events>> FuncDict = new Dictionary<string, List<Events>>();
    private static void Add(String key, Object target, MethodInfo metod, int paramNum)
    {
        List<Events> list = null;
        if (!FuncDict.TryGetValue(key, out list))
        {
            list = new List<Events>();
            FuncDict[key] = list;
        }
        Events ev;
        ev.info = metod;
        ev.Target = target;
        ev.ParamCount = paramNum;
        FuncDict[key].Add(ev);
    }
    public static void Remove(String key, Action func)
    {
        Remove(key, func.Target, func.Method, 0);
    }
    public static void Remove<T1>(String key, Action<T1> func)
    {
        Remove(key, func.Target, func.Method, 1);
    }
    public static void Remove<T1, T2>(String key, Action<T1, T2> func)
    {
        Remove(key, func.Target, func.Method, 2);
    }
    public static void Remove<T1, T2, T3>(String key, Action<T1, T2, T3> func)
    {
        Remove(key, func.Target, func.Method, 3);
    }
    public static void Remove<T1, T2, T3, T4>(String key, Action<T1, T2, T3, T4> func)
    {
        Remove(key, func.Target, func.Method, 4);
    }

    /// <summary>
    /// An entry matches only when its target (compared by reference, null for static methods),
    /// method and parameter count all equal the given ones. All matching entries are removed,
    /// including duplicates, and an unknown key does nothing.
    /// </summary>
    private static void Remove(String key, Object target, MethodInfo method, int paramNum)
    {
        List<Events> list = null;
        List<Events> templist = new List<Events>();
        if (FuncDict.TryGetValue(key, out list))
        {
            foreach (var item in list)
            {
                if (item.Target == target && item.info == method && paramNum == item.ParamCount)
                {
                    templist.Add(item);
                }
            }
            if (templist.Count > 0)
            {
                foreach (var item in templist)
                {
                    list.Remove(item);
                }
                templist.Clear();
            }
        }
    }

    public static void Trigger(String key)
    {
        TriggerFinal(key);
    }
    public static void Trigger<T1>(String key, T1 t1)
    {
        TriggerFinal(key, t1);
    }
    public static void Trigger<T1, T2>(String key, T1 t1, T2 t2)
    {
        TriggerFinal(key, t1, t2);
    }
    public static void Trigger<T1, T2, T3>(String key, T1 t1, T2 t2, T3 t3)
    {
        TriggerFinal(key, t1, t2, t3);
    }
    public static void Trigger<T1, T2, T3, T4>(String key, T1 t1, T2 t2, T3 t3, T4 t4)
    {
        TriggerFinal(key, t1, t2, t3, t4);
    }

    /// <summary>
    /// The count check keeps, for example, a one-argument Trigger from calling zero- or
    /// two-parameter handlers under the same key. Argument types are not checked here, so a handler
    /// whose parameter types differ from the passed values makes MethodInfo.Invoke throw.
    /// </summary>
    private static void TriggerFinal(String key, params Object[] objlist)
    {
        List<Events> list = null;
        if (FuncDict.TryGetValue(key, out list))
        {
            int count = objlist.Length;
            // A copy is walked, so a handler may add or remove handlers under the same key; the
            // change takes effect from the next trigger.
            foreach (Events ev in list.ToArray())
            {
                if (ev.ParamCount == count)
                {
                    ev.Trigger(objlist);
                }
            }
        }
    }
}
/// <summary>
/// 保存要调用的方法
/// </summary>
public struct Events
{
    public MethodInfo info;
    public Object Target;
    public int ParamCount;
    /// <summary>
    /// Target is the delegate's instance, or null for a static method; objList must match info's
    /// parameters in count and type.
    /// </summary>
    public void Trigger(params Object[] objList)
    {
        //反射调用
        info.Invoke(Target, objList);
    }
}
