/*
 * Spawns a pooled or loaded effect at a position and direction, restarts it, and destroys it after
 * a set time. An optional callback runs just before the destruction.
 */
using System;
using UnityEngine;

namespace Game
{
    public class PlayEffect : MonoBehaviour
    {
        public static PlayEffect PlayGameEffect(ObjType eType, Vector3 vPos, Vector3 vDir, GameObject FollowObj = null, float TotalTime = 0f, Action action = null)
        {
            // Returns null without doing anything when no effect exists for eType.
            Transform effect = ResourceMgr.GetEffect(eType);
            if (effect != null)
            {
                if (FollowObj != null)
                {
                    // With a FollowObj, vPos and the rotation become relative to that object, so
                    // the effect moves with it.
                    effect.parent = FollowObj.transform;
                }
                effect.localScale = Vector3.one;
                effect.localPosition = vPos;
                // The rotation is cleared first, so vDir sets the final direction.
                effect.localRotation = Quaternion.identity;
                effect.forward = vDir;
                PlayEffect playEffect = ExtendTool.AddMissingComponent<PlayEffect>(effect.gameObject);
                playEffect.m_CallBack = action;
                playEffect.Init(TotalTime);
                return playEffect;
            }
            return null;
        }

        /// <summary>
        /// Turning the object off and on re-runs its enable logic, so a reused effect restarts. The
        /// release is then scheduled TotalTime seconds later.
        /// </summary>
        public void Init(float TotalTime)
        {
            base.gameObject.SetActive(false);
            base.gameObject.SetActive(true);
            Invoke("OnReleaseObj", TotalTime);
        }

        /// <summary>
        /// The callback is cleared after it runs so it fires at most once before the object is
        /// destroyed.
        /// </summary>
        private void OnReleaseObj()
        {
            if (m_CallBack != null)
            {
                m_CallBack();
                m_CallBack = null;
            }
            Release();
        }

        /// <summary>
        /// Calling Release directly destroys the effect without running m_CallBack.
        /// </summary>
        public void Release()
        {
            UnityEngine.Object.Destroy(gameObject);
        }

        public Action m_CallBack;
    }
}
