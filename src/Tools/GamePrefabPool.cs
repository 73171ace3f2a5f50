/*
 * Keeps one hidden template instance per prefab name and creates working copies from it through
 * PoolHelper. GetObject loads the template on first request and caches it under the name;
 * RecycleGameObj returns an instance to PoolHelper with that template, or destroys it when the
 * name was never fetched.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Tools
{
    public class GamePrefabPool : MonoBehaviour
    {
        Dictionary<string, Transform> CacheDict = new Dictionary<string, Transform>();

        public Transform GetObject(string eType,string BasePath)
        {
            Transform template = null;
            if (!CacheDict.TryGetValue(eType,out template))
            {
                template = CreateNew(eType,BasePath);
                // A failed load caches null as well, so later requests for that name return null
                // without calling Resources.Load again.
                CacheDict.Add(eType, template);
            }
            // A missing prefab gives null, which the callers check.
            return template == null ? null : PoolHelper.Inst.Spawn(template);
        }

        public void RecycleGameObj(string eType,Transform tran, float delayTime)
        {
            Transform template = null;
            if (CacheDict.TryGetValue(eType, out template))
            {
                PoolHelper.Inst.Recycle(template, tran, delayTime);
            }
            else
            {
                Destroy(tran.gameObject, delayTime);
            }
        }

        Transform CreateNew(string eType, string BasePath)
        {
            GameObject temp = Resources.Load<GameObject>(BasePath + "/" + eType);
            if (temp != null)
            {
                temp = Transform.Instantiate<GameObject>(temp);
                // The template is an inactive scene copy of the prefab, and this copy, not the
                // loaded asset, is what Spawn receives.
                temp.SetActive(false);
            }
            return temp == null ? null : temp.transform;
        }
    }
}
