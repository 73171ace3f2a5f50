/*
 * Wraps PrefabPool in a lazily created MonoBehaviour so callers can spawn, recycle, count and
 * recycle all pooled copies of a prefab. The spawn, recycle, recycle-all and count calls forward
 * to PrefabPool.Inst, and the shorter Spawn overloads fill in the world origin and identity
 * rotation. The delayed Recycle is the only call that does its own work, running a coroutine on
 * this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolHelper : MonoBehaviour
{
	private static PoolHelper _inst;
	public static PoolHelper Inst
	{
		get
		{
			if (_inst == null)
			{
				// First access attaches the helper to the root object, and later accesses reuse
				// it. Unity treats a destroyed component as equal to null, so a new helper is
				// added after a destroy.
				_inst = GameRoot.Inst.RootObject.AddComponent<PoolHelper>();
			}
			return _inst;
		}
	}

	public T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		return PrefabPool.Inst.Spawn(prefab, position, rotation);
	}

	public T Spawn<T>(T prefab, Vector3 position) where T : Component
	{
		return PrefabPool.Inst.Spawn(prefab, position, Quaternion.identity);
	}

	public T Spawn<T>(T prefab) where T : Component
	{
		return PrefabPool.Inst.Spawn(prefab, Vector3.zero, Quaternion.identity);
	}

	public void Recycle<T>(T prefab, T obj) where T : Component
	{
		PrefabPool.Inst.Recycle(prefab, obj);
	}

	/// <summary>
	/// The object stays out for delayTime seconds of scaled game time. If this component stops first,
	/// the object is never handed back.
	/// </summary>
	public void Recycle<T>(T prefab, T obj, float delayTime) where T : Component
	{
		StartCoroutine(_recycle(prefab, obj, delayTime));
	}

	private IEnumerator _recycle<T>(T prefab, T obj, float delayTime) where T : Component
	{
		yield return new WaitForSeconds(delayTime);
		PrefabPool.Inst.Recycle(prefab, obj);
	}

	public void RecycleAll<T>(T prefab) where T : Component
	{
		PrefabPool.Inst.RecycleAll(prefab);
	}

	public int Count<T>(T prefab) where T : Component
	{
		return PrefabPool.Inst.Count(prefab);
	}
}
