using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named timers on scaled game time, ticked by this component's Update (GameRoot adds it). One
/// timer per key: adding a key again replaces its timer. A one-shot timer drops its key before
/// its callback runs, so the callback may add it again; callbacks may add or destroy any key.
/// </summary>
public class TimerMgr : MonoBehaviour
{
    private class Timer
    {
        public float interval;
        public float remain;
        public bool repeat;
        public Action cb;
    }

    public static TimerMgr Instance { get; private set; }

    private readonly Dictionary<string, Timer> _timers = new Dictionary<string, Timer>();
    private readonly List<KeyValuePair<string, Timer>> _ticking = new List<KeyValuePair<string, Timer>>();

    void Awake()
    {
        Instance = this;
    }

    public void AddTimer(string key, float delay, Action cb)
    {
        _timers[key] = new Timer { interval = delay, remain = delay, repeat = false, cb = cb };
    }

    public void AddTimerRepeat(string key, float interval, Action cb)
    {
        _timers[key] = new Timer { interval = interval, remain = interval, repeat = true, cb = cb };
    }

    public void Destroy(string key)
    {
        _timers.Remove(key);
    }

    void Update()
    {
        float dt = Time.deltaTime;
        _ticking.Clear();
        _ticking.AddRange(_timers);
        foreach (var pair in _ticking)
        {
            Timer cur;
            // Skips timers that an earlier callback of this frame destroyed or replaced.
            if (!_timers.TryGetValue(pair.Key, out cur) || cur != pair.Value)
                continue;
            cur.remain -= dt;
            if (cur.remain > 0)
                continue;
            if (cur.repeat)
                cur.remain += cur.interval;
            else
                _timers.Remove(pair.Key);
            cur.cb();
        }
    }
}
