/*
 * Runs the per-frame loop for the shooting scene and owns its idiom manager. Awake claims the
 * static instance, hooks StartGame into the UI start event and creates the IdiomCreateMgr.
 * StartGame then starts that manager, shows UIGameLayer and enables the component. Update passes
 * each frame's delta time to whatever is subscribed to BulletUpdate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Config;

public class shootManger : MonoBehaviour
{
    static shootManger _inst;
    //子弹刷新回调
    public Action<float> BulletUpdate;

    IdiomCreateMgr _idiomMgr = null;

    [SerializeField]
    private Animator shakeCameraAni;

    [SerializeField] public bool isVictory;

    public static shootManger Inst
    {
        get
        {
            if (_inst == null)
            {
                // AddComponent runs Awake, which has already set _inst before this assignment.
                _inst = GameRoot.Inst.RootObject.AddComponent<shootManger>();
            }
            return _inst;
        }
    }

    void Awake()
    {
        if (_inst == null)
        {
            _inst = this;
        }
        // Plain assignment, so this replaces any handler set earlier.
        GameEvents.uiEvent.StartGame = StartGame;
        _idiomMgr = new IdiomCreateMgr();
    }

    void OnDestroy()
    {
        // Only the kept instance clears it, so a second manager's destroy leaves the first in place.
        if (_inst == this)
        {
            _inst = null;
        }
    }

    void StartGame(int stage)
    {
        _idiomMgr.StartGame();
        PageMgr.ShowPage<UIGameLayer>();
        enabled = true;
        isVictory = false;
    }

    void Update()
    {
        //子弹
        if(BulletUpdate != null)
        {
            BulletUpdate(Time.deltaTime);
        }  
    }
   
    public void ClearCurGunScene()
    {
       
    }

    public IdiomCreateMgr idiomCreateMgr
    {
        get { return _idiomMgr; }
    }

    public void PlayShakeAni()
    {
        shakeCameraAni.Play("cameraShake");
        // Update(0) applies the animation's first frame at once instead of waiting for the next
        // frame.
        shakeCameraAni.Update(0);
    }

   
}
