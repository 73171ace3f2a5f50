using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UFrame.Util;
using Object = UnityEngine.Object;

/// <summary>
/// Base of every page. PageMgr builds the page on its first show (loads uiPath, instantiates it
/// under the UIRoot layer of its type, then Awake) and on every show runs Active, Refresh and
/// onOpened; closing runs Hide and onClosed.
/// </summary>
public abstract class UIPage
{
    public UIType type = UIType.Fixed;
    public UIMode mode = UIMode.DoNothing;
    public UICollider collider = UICollider.None;
    public UITopMode topmode = UITopMode.None;
    public OpenMode openMode = OpenMode.None;
    public string uiPath = string.Empty;

    public GameObject gameObject;
    public Transform transform;

    /// <summary>
    /// The data handed to PageMgr.ShowPage, set before Refresh; null when none was given.
    /// </summary>
    protected object m_data;

    /// <summary>
    /// The top money bar of an AddTop page, created under the page.
    /// </summary>
    protected UIMoneyGroup uiMoneyGroup;

    public UIPage(UIType type, UIMode mode, UICollider col)
    {
        this.type = type;
        this.mode = mode;
        this.collider = col;
    }

    public virtual void Awake(GameObject go)
    {
    }

    public virtual void Active()
    {
        gameObject.SetActive(true);
        if (uiMoneyGroup != null)
        {
            uiMoneyGroup.Active();
            uiMoneyGroup.Refresh();
        }
    }

    public virtual void Refresh()
    {
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
        if (uiMoneyGroup != null)
        {
            uiMoneyGroup.Hide();
        }
    }

    protected virtual void onOpened()
    {
    }

    protected virtual void onClosed()
    {
    }

    internal bool isActive()
    {
        return gameObject != null && gameObject.activeSelf;
    }

    internal void Show(object pageData)
    {
        m_data = pageData;
        // A page whose object was destroyed (UILoading destroys its own) is built again.
        if (gameObject == null)
        {
            GameObject prefab = PageMgr.LoadUI(uiPath) as GameObject;
            gameObject = Object.Instantiate(prefab, UIRoot.GetLayer(type));
            transform = gameObject.transform;
            if (topmode == UITopMode.AddTop)
            {
                GameObject groupPrefab = PageMgr.LoadUI("UIPrefab/UIMoneyGroup") as GameObject;
                uiMoneyGroup = Object.Instantiate(groupPrefab, transform).GetComponent<UIMoneyGroup>();
            }
            Awake(gameObject);
        }
        else
        {
            transform.SetAsLastSibling();
        }

        if (openMode == OpenMode.CloseGameMain)
        {
            PageMgr.ClosePage<UIMainMenu>();
        }
        Active();
        if (mode == UIMode.DoTween)
        {
            transform.localScale = new Vector3(0.8f, 0.8f, 1);
            transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
        }
        Refresh();
        onOpened();
    }

    internal void Close()
    {
        Hide();
        onClosed();
    }

    protected T RegistCompent<T>(string path) where T : Component
    {
        Transform child = FindChild(path);
        return child == null ? null : child.GetComponent<T>();
    }

    /// <summary>
    /// Wires the child's button: a click plays the button sound, plays the press animation when
    /// isScaleAni is set, then passes the child's name to onClick.
    /// </summary>
    protected Button RegistBtnAndClick(string path, Action<string> onClick, bool isScaleAni = false)
    {
        Transform child = FindChild(path);
        Button button = child == null ? null : child.GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(() => {
                SoundMgr.Inst.PlaySound("button");
                if (isScaleAni)
                {
                    UGUIUtil.BtnScaleAnim(child.gameObject, 1.1f, 0.95f);
                }
                onClick(child.name);
            });
        }
        return button;
    }

    /// <summary>
    /// The component T on the node at path, added there if it has none; its Awake has run.
    /// </summary>
    protected T AddCompentInChildren<T>(string path) where T : Component
    {
        Transform child = FindChild(path);
        return child == null ? null : child.gameObject.AddMissingComponent<T>();
    }

    Transform FindChild(string path)
    {
        Transform child = transform.Find(path);
        if (child == null)
        {
            Debug.LogWarning(path);
        }
        return child;
    }

    protected bool isInIponeX()
    {
        return CSUtils.IsIphoneXFamily();
    }
}
