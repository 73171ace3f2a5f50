/*
 * Static delegate fields through which the main board, the currency displays, the idiom stage, the
 * editor and the marriage, birth and case pages reach each other without direct references: one
 * side attaches a handler, the other invokes the field. The Action fields only notify; the Func
 * fields return a value from the attached handler. Invoking a field while it is null throws a
 * NullReferenceException, so callers must check for null or use ?.Invoke, and the handler must be
 * attached before the first call.
 */
using System;
using UnityEngine;
using Game;

namespace GameEvents
{
    /// <summary>
    /// Page and board events. Fields the callers add to with += are multicast; the others are
    /// set by the one page or component that answers them.
    /// </summary>
    public static class uiEvent
    {
        //主界面与合成区
        public static Action<int, CreateGunType, Action<GunItem>> CreateGun;
        public static Action<int> DragCreateGun;
        /// <summary>
        /// DestoryGun is spelled so, and subscribers must use that exact name.
        /// </summary>
        public static Action<GunItem> DestoryGun;
        public static Action CombinationGun;
        public static Action BeginDragGun;
        public static Action EndDragGun;
        public static Action<bool> DragOnDustbin;
        public static Action RefreshGunList;
        public static Action RefreshCurGun;
        public static Action<int> unLockGuns;
        public static Action<int> RefreshBuyGunBtn;
        public static Action<int> RefreshFreeGetGun;
        public static Action<string, Vector3> PlayEarningsTextUp;
        public static Action<MoneyData> GetAllGunEarnings;
        public static Action<GameObject, GameObject, Vector2, Vector2> BeignMainGuide;
        public static Action EndMainGuide;
        public static Action<bool> GlodRinEffect;
        public static Action PlayVideoComplete;
        public static Action RefreshSpeedTime;
        public static Action UFOBonusTime;
        public static Action ShowUFOBonusTime;
        public static Action RefreshLvExp;

        //货币与红点
        public static Action<MoneyData, MoneyData, bool> RefreshOwnMoneyText;
        /// <summary>
        /// These text events carry a finished string, so formatting happens in the sender, not in
        /// the label that shows it.
        /// </summary>
        public static Action<string> RefreshEarningsText;
        public static Action<string> RefreshDiamondText;
        public static Action<string> RefreshOwnCoinText;
        public static Action RefreshPhysicalText;
        public static Action RefreshCoinShop;
        public static Action RefreshMissionRedDot;
        public static Action RefreshSpinDot;
        public static Action RefreshLoginDot;

        //成语关卡
        public static Action<int> StartGame;
        public static Action initGameCells;
        public static Action<int> initWordCells;
        public static Action resetWordCells;
        public static Action<int> initAnswerCells;
        public static Action resetAnswerCells;
        /// <summary>
        /// With several handlers attached, invoking a Func returns only the last handler's value.
        /// </summary>
        public static Func<StageData> copyCurStageData;
        public static Func<int> getMatrixCurFocusIndex;
        public static Action<CellUnit> setWordCellFocus;
        public static Action<int> setWordCellFocusIndex;
        public static Action<string> restoreAnswerCell;
        /// <summary>
        /// Besides the cell, the handler receives a callback that takes a bool to report back, and
        /// a bool flag.
        /// </summary>
        public static Action<CellUnit, Action<bool>, bool> restoreAnswerCellWithCell;
        public static Action<string> doFakeClickItem;
        public static Action autoMakeIdiomAnswer;
        public static Action<GameObject, GameObject, string, Action> PlayCellMoveAni;
        public static Action<float, Vector3> PlayHurtAni;

        //编辑器
        public static Action<EditorPreviewItem> clickTplPreviewLayout;
        public static Action<EditorPreviewItem> clickStagePreviewLayout;

        //结婚、生子、判案
        public static Action reselectWife;
        public static Action updateBirthQuestion;
        public static Action updateJudgeQuestion;
        public static Action updateChildList;
        public static Action updateMarryWifeList;
        public static Action updateMainMenuBtnStates;
    }
}
