/*
 * Slot machine page with three reels. A spin is paid either for free through the ad button or with
 * slotMoney through the coin button, and updateShareAndAdButtons shows one of them depending on
 * whether slotMoney covers SlotCost. doGetLotteryOnce picks the result first, fills each reel with
 * random filler sprites plus the final sprite, and tweens the reels upward. When the last reel
 * completes, it pays the prize, shows a prompt and re-enables the buttons.
 * SlotUtils.continueSlotEmptyNum and the player's slotNum carry the guaranteed-win state across
 * spins.
 */
using DG.Tweening;
using System;

using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

using Game;

public class UISlotLayer : UIPage
{
    private Button _btnAdSlot;
    private Button _btnCoinSlot;
    private Text _textCoinNum;
    private Image _imgDialog;
    private Transform _tipsLayout;

    /// <summary>
    /// Content node inside each of the three reel masks; all reels share the starting position
    /// captured from the first one.
    /// </summary>
    private Transform[] _slotItemBgs;
    private Vector3 _originPos;

    public UISlotLayer() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UISlotLayer";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();

        // Tips are built once here, not on each Refresh.
        initBonusDesc();
    }

    private void registerCompents()
    {
        _slotItemBgs = new Transform[3];
        RegistBtnAndClick("btn_close", onBtnClose);
        _btnAdSlot = RegistBtnAndClick("buttons/btn_ad_slot", onBtnGetFreeSlot);
        _btnCoinSlot = RegistBtnAndClick("buttons/btn_coin_slot", onBtnGetCoinSlot);
        _textCoinNum = RegistCompent<Text>("buttons/btn_coin_slot/text_coin_num");
        _imgDialog = RegistCompent<Image>("img_dialog");
        _tipsLayout = _imgDialog.transform.Find("node_layout");

        for (int i = 0; i < 3; i++)
        {
            var imgParent = RegistCompent<Image>(string.Format("img_slot_bg/img_mask{0}", i));
            _slotItemBgs[i] = imgParent.transform.Find("node_content");
        }
        // Every reel is reset to this position before drawing, so each scroll starts from the same
        // place.
        _originPos = _slotItemBgs[0].localPosition;
    }

    public override void Refresh()
    {
        base.Refresh();
        updateReadyBonusIcon();
        updateShareAndAdButtons();
        updateSlotCoinNum();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void updateSlotCoinNum()
    {
        _textCoinNum.text = Global.gPlayerData.slotMoney.ToString();
    }

    /// <summary>
    /// 更新视频或者钻头按钮
    /// </summary>
    public void updateShareAndAdButtons()
    {
        // Shows the ad button when the player cannot afford a spin and the coin button otherwise:
        // with SlotCost 10, slotMoney 9 shows the ad button and 10 shows the coin button.
        bool isShowAdBtn = Global.gPlayerData.slotMoney >= GameDefine.SlotCost ? false : true;
        _btnAdSlot.gameObject.SetActive(isShowAdBtn);
        _btnCoinSlot.gameObject.SetActive(!isShowAdBtn);
    }

    public void initBonusDesc()
    {
        Config.slotConfig config = Config.slotConfig.getInstace();
        // Config keys are decimal strings starting at 100, so RowNum 5 reads "100" to "104";
        // missing rows and Empty-type rows add no tip.
        for (int i = 100; i < (100 + config.RowNum); i++)
        {
            string key = string.Format("{0:D}", i);
            Config.slotCell cell = config.getCell(key);
            if (cell != null && cell.type != (int)SlotRewardType.Empty)
            {
                var rewardItem = ResourceMgr.CreateSlotBonusTipsItem();
                rewardItem.transform.SetParent(_tipsLayout);
                rewardItem.transform.localScale = Vector3.one;
                rewardItem.Init(cell);
            }
        }
    }

    /// <summary>
    /// 随机出现图案
    /// </summary>
    private void updateReadyBonusIcon()
    {
        // One random sprite is shown on all three reels as the idle face.
        Sprite sprite = SlotUtils.getRandomSlotSpriteFrame();
        foreach (var itemBg in _slotItemBgs)
        {
            CSUtils.ClearAllChild(itemBg);
            itemBg.localPosition = _originPos;
            var go = new GameObject();
            go.transform.SetParent(itemBg);
            Image img = go.AddComponent<Image>();
            img.preserveAspect = true;
            img.sprite = sprite;
            img.SetNativeSize();
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 得到拉霸结果
    /// </summary>
    /// <returns></returns>
    private Config.slotCell getRandomSlotResultItem()
    {
        Config.slotCell slotItem = null;
        // The very first spin always lands a valid reward.
        if (Global.gPlayerData.slotNum == 0)
        {
            slotItem = SlotUtils.getRandomValidSlotItem();
        }
        else
        {
            // After two empty results in a row the next spin is forced valid, and the counter
            // resets: empty, empty, then a guaranteed prize.
            if (SlotUtils.continueSlotEmptyNum >= 2)
            {
                slotItem = SlotUtils.getRandomValidSlotItem();
                SlotUtils.continueSlotEmptyNum = 0;
            }
            else
            {
                slotItem = SlotUtils.getRandomItem();
                if (slotItem.type == (int)SlotRewardType.Empty)
                {
                    SlotUtils.continueSlotEmptyNum++;
                }
                else
                {
                    SlotUtils.continueSlotEmptyNum = 0;
                }
            }
        }
        // Counted on every spin, so only the first spin takes the guaranteed branch.
        Global.gPlayerData.slotNum = Global.gPlayerData.slotNum + 1;
        return slotItem;
    }

    private void showLotteryAction(Config.slotCell slotItem, Action callback)
    {
        int actNum = GameDefine.SlotActItemNum;
        //派发前面几个随机icon
        foreach (var _itemBg in _slotItemBgs)
        {
            CSUtils.ClearAllChild(_itemBg);
            _itemBg.localPosition = _originPos;
            // Each reel gets SlotActItemNum - 1 filler icons stacked before its final icon, so the
            // last child is what stops in view after scrolling.
            for (int j = 0; j < actNum - 1; j++)
            {
                var _go = new GameObject();
                _go.transform.SetParent(_itemBg);
                Image img = _go.AddComponent<Image>();
                img.preserveAspect = true;
                img.sprite = SlotUtils.getRandValidSlotSpriteFrames(1)[0];
                img.SetNativeSize();
                _go.transform.localPosition = Vector3.zero;
                _go.transform.localScale = Vector3.one;
            }
        }

        //设置最后一个icon
        List<Sprite> sprites = null;
        // An empty result shows three separately drawn valid sprites; a win shows the prize sprite
        // on all three reels.
        if (slotItem.type == (int)SlotRewardType.Empty)
        {
            sprites = SlotUtils.getRandValidSlotSpriteFrames(3);
        }
        else
        {
            sprites = new List<Sprite>();
            Sprite sprite = SlotUtils.getSlotSpriteFrame(slotItem);
            for (int j = 0; j < 3; j++)
            {
                sprites.Add(sprite);
            }
        }
        for (int index = 0; index < _slotItemBgs.Length; index++)
        {
            var _itemBg = _slotItemBgs[index];
            var _go = new GameObject();
            _go.transform.SetParent(_itemBg);
            Image img = _go.AddComponent<Image>();
            img.preserveAspect = true;
            img.sprite = sprites[index];
            img.SetNativeSize();
            _go.transform.localPosition = Vector3.zero;
            _go.transform.localScale = Vector3.one;
        }
        //设置滚动动画
        for (int index = 0; index < _slotItemBgs.Length; index++)
        {
            // All reels share one duration and start together, so only the last reel carries the
            // callback and the payout runs once.
            var reelCallback = (index == _slotItemBgs.Length - 1) ? callback : null;
            doSlotScroll(_slotItemBgs[index], reelCallback);
        }
    }

    /// <summary>
    /// 执行滚动动作
    /// </summary>
    private void doSlotScroll(Transform reel, Action callback)
    {
        // Scroll distance is 157 per filler icon, so SlotActItemNum 5 gives 628 upward.
        int up = 157 * (GameDefine.SlotActItemNum - 1);
        if (reel != null)
        {
            var start = _originPos;
            var start_y = _originPos.y + up;
            // Tweens a local copy of the position and writes it to the reel on each update; the
            // target sets x to 0 and z to 1.
            var _tweener = DOTween.To(() => { return start; }, x => start = x, new Vector3(0, start_y, 1), GameDefine.SlotActionTime);
            _tweener.SetEase(Ease.InOutSine);
            _tweener.OnUpdate(() =>
            {
                reel.localPosition = start;
            });
            _tweener.OnComplete(() =>
            {
                if (callback != null)
                {
                    callback();
                }
            });
        }
    }

    private void doGetLotteryOnce()
    {
        Config.slotCell slotItem = getRandomSlotResultItem();
        showLotteryAction(slotItem, () =>
        {
            if (slotItem != null && slotItem.type != (int)SlotRewardType.Empty)
            {
                getSlotRewardResult(slotItem);
                UIRoot.CreatePromptText("UIPrefab/TitleText", "恭喜中奖啦！");
            }
            else
            {
                UIRoot.CreatePromptText("UIPrefab/TitleText", "喔唷，这次没中奖, 再试试吧！");
            }
            _btnAdSlot.interactable = true;
            _btnCoinSlot.interactable = true;
            updateShareAndAdButtons();
        });
        // Buttons are disabled after the tween starts. The callback runs only when the last reel
        // finishes, restoring them and re-picking which button is visible.
        _btnAdSlot.interactable = false;
        _btnCoinSlot.interactable = false;
    }

    /// <summary>
    /// 刷新获取到的拉霸
    /// </summary>
    private void getSlotRewardResult(Config.slotCell slotItem)
    {
        if (slotItem.type == (int)SlotRewardType.Physical)
        {
            Global.gPlayerData.addPhysical(slotItem.num, false);
            GameEvents.uiEvent.RefreshPhysicalText();
        }
        else if (slotItem.type == (int)SlotRewardType.Diamond)
        {
            // Diamond prizes add to slotMoney, which can switch the visible button from ad to
            // coin.
            Global.gPlayerData.slotMoney = Global.gPlayerData.slotMoney + slotItem.num;
            updateSlotCoinNum();
            updateShareAndAdButtons();
        }
    }

    #region 点击相关
    private void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UISlotLayer>();
    }

    private void onBtnGetFreeSlot(string btnName)
    {
        Debug.Log("onBtnGetFreeSlot");
        doGetLotteryOnce();
    }

    private void onBtnGetCoinSlot(string btnName)
    {
        Debug.Log("onBtnGetCoinSlot");
        // The guard repeats the visibility rule, returning without a spin when slotMoney is short;
        // the cost is deducted before the spin starts.
        if (Global.gPlayerData.slotMoney < GameDefine.SlotCost)
        {
            return;
        }
        Global.gPlayerData.slotMoney = Global.gPlayerData.slotMoney - GameDefine.SlotCost;
        updateSlotCoinNum();
        updateShareAndAdButtons();
        doGetLotteryOnce();
    }
    #endregion
}
