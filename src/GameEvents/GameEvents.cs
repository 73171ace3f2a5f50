/*
 * A static event bus keyed by strings, which stores each handler as a reflected method plus its
 * target object. Registering splits a delegate into Target and Method and appends it under the key
 * together with its parameter count. Dispatching boxes the arguments into an array and invokes, by
 * reflection, each handler under that key whose stored count equals the number of arguments.
 * Removing deletes every entry that matches key, target, method and count. All state lives in one
 * static dictionary shared by every caller.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using System;

namespace GameEvents
{
    //自定义一个Event
    public static class Events
    {
        //触发一个无参事件
        public static void DispatchEvnet(string key)
        {
            // No arguments gives an empty array, so only handlers registered with count 0 run.
            Dispatch(key);
        }

        //触发一个一个参数的的事件
        public static void DispatchEvnet<T>(string key,T t)
        {
            Dispatch(key, t);
        }

        //触发一个两个参数的的事件
        public static void DispatchEvnet<T1,T2>(string key,T1 t1,T2 t2)
        {
            Dispatch(key, t1,t2);
        }

        //触发一个三个参数的的事件
        public static void DispatchEvnet<T1,T2,T3>(string key,T1 t1, T2 t2,T3 t3)
        {
            Dispatch(key, t1, t2,t3);
        }

        //触发一个四个参数的的事件
        public static void DispatchEvnet<T1,T2,T3,T4>(string key,T1 t1, T2 t2, T3 t3,T4 t4)
        {
            Dispatch(key, t1, t2, t3,t4);
        }

        //分发
        static void Dispatch(string key,params object[] objlist)
        {
            List<TEvent> list = null;
            // An unknown key dispatches to nothing and raises no error.
            if (FuncDict.TryGetValue(key,out list))
            {
                int count = objlist.Length;
                // A copy is walked, so handlers added or removed during a dispatch take effect from
                // the next pass.
                list = new List<TEvent>(list);
                for (int i = 0,length =list.Count; i < length; i++)
                {
                    
                    TEvent e = list[i];
                    // Only the count is compared, not the types: DispatchEvnet(key) skips a
                    // handler registered as Action<int>, while a same-count type mismatch makes
                    // Invoke throw, which Trigger catches and logs.
                    if (e.ParamCount == count)
                    {
                        e.Trigger(objlist);
                    }
                }
            }
        }

        //订阅无参
        public static void RegistEvent(string key,Action funs)
        {
            // Removal matches on this Target and Method pair, so unsubscribing needs a delegate
            // for the same method on the same object; Target is null for static methods.
            Add(key, funs.Target, funs.Method, 0);
        }

        //订阅一个参数
        public static void RegistEvent<T>(string key,Action<T> funs)
        {
            Add(key, funs.Target, funs.Method, 1);
        }


        //订阅两个参数
        public static void RegistEvent<T1, T2>(string key, Action<T1,T2> funs)
        {
            Add(key, funs.Target, funs.Method, 2);
        }

        //订阅三个参数
        public static void RegistEvent<T1, T2,T3>(string key, Action<T1, T2,T3> funs)
        {
            Add(key, funs.Target, funs.Method, 3);
        }

        //订阅四个参数
        public static void RegistEvent<T1, T2,T3,T4>(string key, Action<T1, T2,T3,T4> funs)
        {
            Add(key, funs.Target, funs.Method, 4);
        }


        /// <summary>
        /// Handlers per key in registration order; a key's list stays in the dictionary after all
        /// its handlers are removed.
        /// </summary>
        static Dictionary<string, List<TEvent>> FuncDict = new Dictionary<string, List<TEvent>>();
        static void Add(string key,object target,MethodInfo metod,int paramNum)
        {
            List<TEvent> list = null;
            if (!FuncDict.TryGetValue(key,out list))
            {
                list = new List<TEvent>();
                FuncDict[key] = list;
            }
            TEvent e;
            e.info = metod;
            e.Target = target;
            e.ParamCount = paramNum;
            // There is no duplicate check: registering one handler twice stores two entries, so it
            // runs twice per dispatch.
            FuncDict[key].Add(e);
        }

      
        //无参退订
        public static void RemoveEvent(string key, Action funs)
        {
            Remove(key, funs.Target, funs.Method, 0);
        }

        //一个参数退订
        public static void RemoveEvent<T>(string key, Action<T> funs)
        {
            Remove(key, funs.Target, funs.Method, 1);
        }
        //两个参数退订
        public static void RemoveEvent<T1, T2>(string key, Action<T1, T2> funs)
        {
            Remove(key, funs.Target, funs.Method, 2);
        }
        //三个参数退订
        public static void RemoveEvent<T1, T2,T3>(string key, Action<T1, T2,T3> funs)
        {
            Remove(key, funs.Target, funs.Method, 3);
        }
        //四个参数退订
        public static void RemoveEvent<T1, T2, T3,T4>(string key, Action<T1, T2, T3,T4> funs)
        {
            Remove(key, funs.Target, funs.Method, 4);
        }
        static void Remove(string key, object target, MethodInfo method, int paramNum)
        {
            List<TEvent> list = null;
            if (FuncDict.TryGetValue(key, out list))
            {
                int length = list.Count;
                // Walks backwards so RemoveAt doesn't shift entries not yet visited; every
                // matching entry is removed, including duplicates.
                for (int i = length - 1; i >= 0; i--)
                {
                    TEvent e = list[i];
                    if (e.Target==target&&e.info==method&&paramNum==e.ParamCount)
                    {
                        list.RemoveAt(i);
                    }
                }
            }
        }
    }

    //自定义Event
    public struct TEvent
    {
        public MethodInfo info;
        public object Target;
        public int ParamCount;


        //反射获取target调用方法
        public void Trigger(params object[] objList)
        {
            try
            {
                // Exceptions thrown inside the handler arrive wrapped in
                // TargetInvocationException, so the logged message is the wrapper's; dispatch then
                // goes on to the next handler.
                info.Invoke(Target, objList);
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError(ex.Message);
            }
        }
    }
}
