/*
 * Shows one child portrait by loading its head sprite from a numbered path in the baby atlas
 * folder, which Init picks from a childCell config entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class ChildPreview : LivingObj
    {
        Image _imgBabyHead = null;

        /// <summary>
        /// Returns null and logs the path when the child is missing.
        /// </summary>
        protected T RegistCompent<T>(string path) where T : Component
        {
            T res = null;
            if (transform != null) 
            {
                Transform child = transform.Find(path);
                if (child == null)
                {
                    Debug.LogWarning(path);
                    return res;
                }
                res = child.GetComponent<T>();
            }
            return res;
        }

        private void Awake()
        {
            _imgBabyHead = RegistCompent<Image>("img_child_head");
        }

        private void OnDestroy()
        {

        }

        public void Init(Config.childCell cell)
        {
            // The number is zero-padded to two digits, so an img of 3 gives
            // "UIAtlas/judge/baby/baby_03".
            string spritePath = string.Format("{0:S}{1:D2}", "UIAtlas/judge/baby/baby_", cell.img);
            _imgBabyHead.sprite = ResourceMgr.LoadSprite(spritePath);
            _imgBabyHead.SetNativeSize();
        }
    }
}
