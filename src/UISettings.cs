/*
 * Shows a settings page with two on/off toggles, sound and vibration, each backed by a flag in
 * Global.gPlayerData. Each toggle has a checkmark image that sits at local x = -36 with the
 * "settings_open" sprite when on, and at x = 36 with "settings_close" when off. Awake resolves the
 * images and wires the buttons. Refresh places both checkmarks from the stored flags without
 * animation. A click flips the flag, then slides the checkmark over 0.2 seconds and swaps its
 * sprite when the slide ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//設置
public class UISettings : UIPage {

    private Image m_SoundImage;
    private Image m_ShakeImage;
    private Button m_SoundBtn;
    private Button m_ShakeBtn;

    public UISettings() : base(UIType.Fixed, UIMode.DoTween, UICollider.None) {
        uiPath = "UIPrefab/UISettings"; 
    }

    public override void Awake(GameObject go) {
        base.Awake(go);
        // Fills the image fields that InitState and the click handlers dereference; they are null
        // until this runs.
        registerCompents();
    }

    /// <summary>
    /// 註冊
    /// </summary>
    private void registerCompents() {
        // The button name passed to the callback is ignored; the page closes itself through
        // PageMgr.
        RegistBtnAndClick("Image/ClosBtn", name => {
            PageMgr.ClosePage<UISettings>();
        }, true);
        m_SoundImage = RegistCompent<Image>("Image/PlaySoundBox/CtrlBg/Checkmark");
        m_ShakeImage = RegistCompent<Image>("Image/ShakeBox/CtrlBg/Checkmark");

        // The clickable area is the CtrlBg track, not the checkmark, so a click anywhere on the
        // track toggles.
        m_SoundBtn = RegistBtnAndClick("Image/PlaySoundBox/CtrlBg", OnChangeSound, true);
        m_ShakeBtn = RegistBtnAndClick("Image/ShakeBox/CtrlBg", OnChangeShake, true);
    }

    /// <summary>
    /// 初始UI狀態
    /// </summary>
    private void InitState() {

        //聲音狀態
        float posX = 0f;
        string name = null;

        // On maps to x = -36 and off to x = 36, so with sound enabled the checkmark goes to -36
        // with the open sprite.
        if (Global.gPlayerData.isPlaySound) {
            posX = -36;
            name = "settings_open";
        }
        else {
             posX = 36;
            name = "settings_close";
        }
        // localPosition returns a Vector3 struct copy, so x is changed on the copy and the whole
        // vector is assigned back, keeping y and z.
        Vector3 temVec = m_SoundImage.transform.localPosition;
        temVec.x = posX;
        m_SoundImage.transform.localPosition = temVec;
        m_SoundImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/" + name);

        //震動狀態
        if (Global.gPlayerData.isShake) {
            posX = -36;
            name = "settings_open";
        }
        else
        {
            posX = 36;
            name = "settings_close";
        }
        temVec = m_ShakeImage.transform.localPosition;
        temVec.x = posX;
        m_ShakeImage.transform.localPosition = temVec;
        m_ShakeImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/" + name);

    }


    /// <summary>
    /// 改变声音按钮状态
    /// </summary>
    /// <param name="btnName"></param>
    private void OnChangeSound(string btnName) {
        // The flag flips before animating, so the branch below tweens toward the new state.
        Global.gPlayerData.isPlaySound = !Global.gPlayerData.isPlaySound;
        if (Global.gPlayerData.isPlaySound) {
            // The tween starts from the off position 36, not the image's current x, and DOTween
            // writes each step into the captured local pos, moving linearly to -36.
            float pos = 36;
            Vector3 temPos = m_SoundImage.transform.localPosition;
            //closed -> open
            DOTween.To(() => { return pos; },
                       x => pos = x,
                       -36,
                       0.2f)
                   .SetEase(Ease.Linear)
                   .OnUpdate(() => {
                       // Only x follows the tween; y and z come from the position read when the
                       // click happened.
                       temPos.x = pos;
                       m_SoundImage.transform.localPosition = temPos;

                   }).OnComplete(()=> {
                       // The sprite changes only on completion, so the old sprite shows during the
                       // 0.2 second slide.
                       m_SoundImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/settings_open");
                   }); ;
        }
        else {
            // Mirror of the branch above: pos starts at -36 and moves to 36, ending on the close
            // sprite.
            float pos = -36;
            Vector3 temPos = m_SoundImage.transform.localPosition;
            //open -> closed
            DOTween.To(() => { return pos; },
                       x => pos = x,
                       36,
                       0.2f)
                   .SetEase(Ease.Linear)
                   .OnUpdate(() => {
                       temPos.x = pos;
                       m_SoundImage.transform.localPosition = temPos;
                   }).OnComplete(() => {
                       m_SoundImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/settings_close");
                   });
        }

    }

    /// <summary>
    /// 改变震动按钮状态
    /// </summary>
    /// <param name="btnName"></param>
    private void OnChangeShake(string btnName) {
        // Same flow as OnChangeSound, driving isShake and the shake checkmark instead.
        Global.gPlayerData.isShake = !Global.gPlayerData.isShake;
        if (Global.gPlayerData.isShake) {
            float pos = 36;
            Vector3 temPos = m_ShakeImage.transform.localPosition;
            //closed -> open
            DOTween.To(() => { return pos; },
                       x => pos = x,
                       -36,
                       0.2f)
                   .SetEase(Ease.Linear)
                   .OnUpdate(() => {
                       temPos.x = pos;
                       m_ShakeImage.transform.localPosition = temPos;
                   }).OnComplete(() => {
                       m_ShakeImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/settings_open");
                   });
        }
        else {
            float pos = -36;
            Vector3 temPos = m_ShakeImage.transform.localPosition;
            //open -> closed
            DOTween.To(() => { return pos; },
                       x => pos = x,
                       36,
                       0.2f)
                   .SetEase(Ease.Linear)
                   .OnUpdate(() => {
                       temPos.x = pos;
                       m_ShakeImage.transform.localPosition = temPos;
                   }).OnComplete(() => {
                       m_ShakeImage.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/settings_close");
                   });
        }


    }

    public override void Refresh() {
        base.Refresh();
        // Re-syncs both toggles to the stored flags each time the page refreshes, snapping rather
        // than animating.
        InitState();
    }

    /// <summary>
    /// Active and Hide only defer to UIPage and add no toggle handling.
    /// </summary>
    public override void Active() {
        base.Active();
    }

    public override void Hide() {
        base.Hide();
    }

}
