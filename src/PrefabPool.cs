/*
 * Keeps, for each template, a stack of recycled copies and a list of live ones. Spawn pops a kept
 * copy or instantiates a new one, then places, activates and records it as live. Recycle
 * deactivates a copy and moves it to the stack, and RecycleAll repeats Recycle until the live list
 * is empty. The single instance is created on first access to Inst.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of template components, kept per template for reuse. Spawned copies start unparented;
/// a recycled copy is deactivated and stays where it is until it is spawned again.
/// </summary>
public class PrefabPool
{
    private static PrefabPool _inst;
    public static PrefabPool Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new PrefabPool();
            }
            return _inst;
        }
    }

    /// <summary>
    /// Both dictionaries are keyed by the template object itself, so the same template must be
    /// passed to Spawn and to Recycle.
    /// </summary>
    private readonly Dictionary<Component, Stack<Component>> _kept = new Dictionary<Component, Stack<Component>>();
    private readonly Dictionary<Component, List<Component>> _spawned = new Dictionary<Component, List<Component>>();

    public T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        T obj;
        Stack<Component> kept;
        if (_kept.TryGetValue(prefab, out kept) && kept.Count > 0)
        {
            obj = (T)kept.Pop();
        }
        else
        {
            obj = Object.Instantiate(prefab);
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.gameObject.SetActive(true);
        Spawned(prefab).Add(obj);
        return obj;
    }

    public void Recycle<T>(T prefab, T obj) where T : Component
    {
        obj.gameObject.SetActive(false);
        Spawned(prefab).Remove(obj);
        Stack<Component> kept;
        if (!_kept.TryGetValue(prefab, out kept))
        {
            kept = new Stack<Component>();
            _kept[prefab] = kept;
        }
        kept.Push(obj);
    }

    public void RecycleAll<T>(T prefab) where T : Component
    {
        List<Component> spawned = Spawned(prefab);
        while (spawned.Count > 0)
        {
            // Each Recycle removes the last item, so the list shrinks every pass and the loop
            // ends; taking from the end avoids shifting the list.
            Recycle(prefab, (T)spawned[spawned.Count - 1]);
        }
    }

    /// <summary>
    /// The number of recycled copies kept for this template.
    /// </summary>
    public int Count<T>(T prefab) where T : Component
    {
        Stack<Component> kept;
        return _kept.TryGetValue(prefab, out kept) ? kept.Count : 0;
    }

    /// <summary>
    /// Creates and stores an empty list on first use, so callers never get null.
    /// </summary>
    private List<Component> Spawned(Component prefab)
    {
        List<Component> list;
        if (!_spawned.TryGetValue(prefab, out list))
        {
            list = new List<Component>();
            _spawned[prefab] = list;
        }
        return list;
    }
}
