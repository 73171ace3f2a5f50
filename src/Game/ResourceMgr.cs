/*
 * Hands out pooled instances of game prefabs through static methods that all share one lazily
 * created manager and its prefab pool. Each Create method asks the pool for a prefab by name from
 * the word-cell folder, then returns that instance's component of the expected type, adding the
 * component when the prefab lacks it. Effects are fetched by enum name or by string from the
 * effects folder. RecycleGameObj hands an instance back to the pool under the same name it was
 * fetched with.
 */
using UnityEngine;

namespace Game
{
    public class ResourceMgr
    {
        public ResourceMgr() { }
        private static ResourceMgr g_Instance = null;
        /// <summary>
        /// Created on the first call and then kept, so every static method below works on the same
        /// pool and its cache.
        /// </summary>
        public static ResourceMgr GetInstance() {
            if (g_Instance==null)
            {
                g_Instance = new ResourceMgr();
            }
            return g_Instance;
        }
        /// <summary>
        /// Caches one template per prefab name, so every later request for a name reuses whatever
        /// the first request loaded.
        /// </summary>
        Tools.GamePrefabPool m_Pool = new Tools.GamePrefabPool();

        static string cfg_MonsterBasePath = "Prefab/Monster";
        static string cfg_EffectsBasePath = "Prefab/Effects";
        static string cfg_WordCellBasePath = "Prefab/WordCell";

        /// <summary>
        /// 创建字母块
        /// </summary>
        public static CellUnit CreateWordCell()
        {
            // The name is both the prefab file under Prefab/WordCell and the pool's cache key; the
            // result is null when that prefab can't be loaded.
            var temp = GetInstance().m_Pool.GetObject("CellUnit", cfg_WordCellBasePath);
            CellUnit wordCell = null;
            if (temp!=null)
            {
                wordCell = temp.GetComponent<CellUnit>();
                if (wordCell==null)
                {
                    // When the prefab exists but lacks the component, one is added, so a loaded
                    // prefab never yields null here.
                    wordCell = temp.gameObject.AddComponent<CellUnit>();
                }
            }

            return wordCell;
        }
        /// <summary>
        /// 创建答案块
        /// </summary>
        public static AnswerCellUnit CreateAnswerWordCell()
        {
            // Same steps as CreateWordCell, under the key "AnswerCellUnit" in the same folder.
            var temp = GetInstance().m_Pool.GetObject("AnswerCellUnit", cfg_WordCellBasePath);
            AnswerCellUnit wordCell = null;
            if (temp != null)
            {
                wordCell = temp.GetComponent<AnswerCellUnit>();
                if (wordCell == null)
                {
                    wordCell = temp.gameObject.AddComponent<AnswerCellUnit>();
                }
            }

            return wordCell;
        }
        /// <summary>
        /// 创建提示块
        /// </summary>
        public static SlotBonusTipsItem CreateSlotBonusTipsItem()
        {
            // The tips item is also loaded from the word-cell folder, not the effects folder.
            var temp = GetInstance().m_Pool.GetObject("SlotBonusTipsItem", cfg_WordCellBasePath);
            SlotBonusTipsItem tipsItem = null;
            if (temp != null)
            {
                tipsItem = temp.GetComponent<SlotBonusTipsItem>();
                if (tipsItem == null)
                {
                    tipsItem = temp.gameObject.AddComponent<SlotBonusTipsItem>();
                }
            }

            return tipsItem;
        }
        /// <summary>
        /// 创建预览模型
        /// </summary>
        public static WifePreview CreateWifePreview()
        {
            // Preview prefabs share the word-cell folder and are pooled like the letter cells.
            var temp = GetInstance().m_Pool.GetObject("WifePreview", cfg_WordCellBasePath);
            WifePreview wifePreview = null;
            if (temp != null)
            {
                wifePreview = temp.GetComponent<WifePreview>();
                if (wifePreview == null)
                {
                    wifePreview = temp.gameObject.AddComponent<WifePreview>();
                }
            }

            return wifePreview;
        }
        /// <summary>
        /// 创建预览模型
        /// </summary>
        public static ChildPreview CreateChildPreview()
        {
            var temp = GetInstance().m_Pool.GetObject("ChildPreview", cfg_WordCellBasePath);
            ChildPreview childPreview = null;
            if (temp != null)
            {
                childPreview = temp.GetComponent<ChildPreview>();
                if (childPreview == null)
                {
                    childPreview = temp.gameObject.AddComponent<ChildPreview>();
                }
            }

            return childPreview;
        }

        public static Transform GetEffect(ObjType eType)
        {
            // The enum member's name is used as the prefab file name under Prefab/Effects and as
            // the cache key.
            return GetInstance().m_Pool.GetObject(eType.ToString(), cfg_EffectsBasePath);
        }
        public static Transform GetEffect(string eType)
        {
            return GetInstance().m_Pool.GetObject(eType, cfg_EffectsBasePath);
        }
        public static Sprite LoadSprite(string path)
        {
            // The asset is loaded as a SpriteRenderer and its sprite taken; if nothing at the path
            // loads as one, the cast gives null and reading sprite throws NullReferenceException.
            return (Resources.Load(path, typeof(SpriteRenderer)) as SpriteRenderer).sprite;
        }
        public static void RecycleGameObj(string eType,Transform t, float delayTime = 0)
        {
            // eType must be the same name used when fetching; a name never fetched makes the pool
            // destroy the object after delayTime seconds instead of keeping it.
            GetInstance().m_Pool.RecycleGameObj(eType,t, delayTime);
        }
    }
}
