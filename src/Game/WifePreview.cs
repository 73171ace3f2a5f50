/*
 * Shows one wife portrait by loading a numbered sprite from the woman atlas folder, chosen by a
 * wifeCell config entry in Init.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class WifePreview : LivingObj
    {
        Image _imgWife = null;

        /// <summary>
        /// A missing child is logged by path and leaves the result null.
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
            _imgWife = RegistCompent<Image>("img_wife");
        }

        private void OnDestroy()
        {

        }

        public void Init(Config.wifeCell cell)
        {
            // An img of 12 loads "UIAtlas/woman/12", and single digits gain a leading zero.
            string spritePath = string.Format("{0:S}{1:D2}", "UIAtlas/woman/", cell.img);
            _imgWife.sprite = ResourceMgr.LoadSprite(spritePath);
            _imgWife.SetNativeSize();
        }
    }
}
