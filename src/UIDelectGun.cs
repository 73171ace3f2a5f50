/*
 * Confirmation dialog for deleting a gun dropped on the dustbin. GunItemDrag opens it and calls
 * InitUI with the dragged gun, which fills in the image, name and level. Yes closes the dialog,
 * destroys the gun and fires DestoryGun. Close and no only close the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Config;
using System;


public class UIDelectGun : UIPage
{
    public UIDelectGun() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UIDelectGun";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

public void InitUI(GunItem _gunItem)
    {
        this.gunItem = _gunItem;
        this.cell = gunConfig.getInstace().getCell(gunItem.GunId);
        string key = CSUtils.getFirstIdWithValue<string, Config.gunCell>(Config.gunConfig.getInstace().AllData, cell);
        // Uses the same path rule as GunItemDrag.loadGunSprite. For example, key "7" gives
        // "UIAtlas/man/07".
        string path = String.Format("{0:S}{1:D2}", "UIAtlas/man/",int.Parse(key));
        this.m_GunImage.sprite = Game.ResourceMgr.LoadSprite(path);
        m_GunImage.SetNativeSize();
        Global.SetText(m_GunName, cell.name, null, true);
        // The level label shows GunId directly. For example, GunId 5 shows "LV 5".
        m_GunLv.text = "LV " + gunItem.GunId;
    }

    // 注册ui的组建（在此方法之后执行ui的其他初始化）
    void registerCompents()
    {
        m_CloseBtn = RegistBtnAndClick("Image/closebutton", onBtnClose);
        m_GunImage = RegistCompent<Image>("Image/gun");
        m_GunName = RegistCompent<Text>("Image/gunname");
        m_GunLv = RegistCompent<Text>("Image/gunlv");
        m_YesBtn = RegistBtnAndClick("Image/buttons/yesbutton", onYesBtn);
        m_NoBtn = RegistBtnAndClick("Image/buttons/nobutton", onBtnClose);
    }

    private void onYesBtn(string btnName)
    {
        // The dialog closes first. The gunItem field still holds the gun for the destroy call and
        // the event.
        onBtnClose(btnName);

        gunItem.DestroyGun();
        GameEvents.uiEvent.DestoryGun(gunItem);
    }

    void onBtnClose(string btnName)
    {
        PageMgr.ClosePage<UIDelectGun>();
    }

    private Button m_CloseBtn;
    private Image m_GunImage;
    private Text m_GunName;
    private Text m_GunLv;
    private Button m_YesBtn;
    private Button m_NoBtn;

    private gunCell cell;

    private GunItem gunItem;
}
