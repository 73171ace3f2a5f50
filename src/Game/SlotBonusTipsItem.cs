/*
 * Shows one slot bonus tip: three copies of the same slot symbol, a bonus image and a count, all
 * filled from a slotCell config entry by Init.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class SlotBonusTipsItem : LivingObj
    {
        Image[] _imgIcons = null;
        Image _imgBonus = null;
        Text _textNum = null;

        /// <summary>
        /// Same lookup as the other cells: a missing child is logged and yields null.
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

        /// <summary>
        /// Wraps a child Button so each click plays the "button" sound before onClick receives the
        /// child's name. It returns null when the child or Button is missing.
        /// </summary>
        protected Button RegistBtnAndClick(string path, Action<string> onClick)
        {
            Button button = null;
            if (transform != null)
            {
                Transform child = transform.Find(path);
                if (child == null)
                {
                    Debug.LogWarning(path);
                    return button;
                }
                button = child.GetComponent<Button>();
                if (button != null)
                {
                    button.onClick.AddListener(() => {
                        SoundMgr.Inst.PlaySound("button");
                        onClick(child.name);
                    });
                }
            }
            return button;
        }

        private void Awake()
        {
            // Expects children named img_icon0 to img_icon2, matching the three icons Init fills.
            _imgIcons = new Image[3];
            for (int i = 0; i < 3; ++i)
            {
                _imgIcons[i] = RegistCompent<Image>("img_icon" + i);
            }
            _imgBonus = RegistCompent<Image>("img_bonus");
            _textNum = RegistCompent<Text>("txt_num");
        }

        private void OnDestroy()
        {

        }

        public void Init(Config.slotCell cell)
        {
            // A single sprite is loaded once and shared by all three icons. Its number is padded
            // to two digits, so a slotImg of 7 loads "UIAtlas/slot/07".
            Sprite slotImg = ResourceMgr.LoadSprite(string.Format("{0:S}{1:D2}", "UIAtlas/slot/", cell.slotImg));
            for (int i = 0; i < 3; ++i)
            {
                _imgIcons[i].sprite = slotImg;
                _imgIcons[i].SetNativeSize();
            }
            string spritePath = string.Format("{0:S}{1:D2}", "UIAtlas/slot/", cell.bonusImg);
            _imgBonus.sprite = ResourceMgr.LoadSprite(spritePath);
            _imgBonus.SetNativeSize();
            // A num of 5 shows as "x5".
            _textNum.text = string.Format("x{0:D}",cell.num);
        }
    }
}
