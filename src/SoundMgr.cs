using UnityEngine;

/// <summary>
/// Plays the game's sound clips (Resources/Sound/name) through one AudioSource on an object that
/// survives scene changes. Silent while the player has switched sound off in UISettings.
/// </summary>
public class SoundMgr : MonoBehaviour
{
    private static SoundMgr _inst;
    public static SoundMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = new GameObject("SoundMgr");
                DontDestroyOnLoad(go);
                _inst = go.AddComponent<SoundMgr>();
                _inst._source = go.AddComponent<AudioSource>();
            }
            return _inst;
        }
    }

    private AudioSource _source;

    public void PlaySound(string name)
    {
        // The editor scene has no player data and so no sound setting.
        if (Global.gPlayerData != null && !Global.gPlayerData.isPlaySound)
            return;
        _source.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
    }
}
