/*
 * Creates or adopts one persistent root object for the editor and shows the mode-selection page on
 * start. The Inst getter builds a new GameObject carrying this component when none exists, and
 * Awake claims the static slot if it is still empty and keeps the object across scene loads.
 * Notification registration runs at quit.
 */
using UnityEngine;
public class EditorGameRoot : MonoBehaviour
{
    private static EditorGameRoot _Inst = null;
    private GameObject _rootObject = null;
    bool isRegisted = false;

    public static EditorGameRoot Inst
    {
        get
        {
            if (_Inst == null)
            {
                _Inst = new GameObject("EditorGameRoot").AddComponent<EditorGameRoot>();
            }
            return _Inst;
        }
    }

    public GameObject RootObject
    {
        get
        {
            return _rootObject;
        }
    }

    // Use this for initialization
    void Awake()
    {
        if (_Inst == null)
        {
            _Inst = this;
        }
        _rootObject = gameObject;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        PageMgr.ShowPage<EditorSelectMode>();
    }

    void OnEnable()
    {
        
    }

    void Update()
    {        

    }

    void LateUpdate()
    { 
    }

    void OnDestroy()
    {
    }

    void OnApplicationFocus(bool isFocus)
    {
    }

    void OnApplicationPause(bool isPause)
    {
    }

    void OnApplicationQuit()
    {
        RegistNotification();
    }

    void RegistNotification()
    {
        // The flag makes every call after the first return at once; it is set here and never
        // cleared.
        if (isRegisted)
        {
            return;
        }
        isRegisted = true;
    }

    void InitThridPart()
    {
    }
}
