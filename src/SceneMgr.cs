using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene loading for the game. Lives on its own object that survives scene changes, so the
/// loading coroutine outlives the scene that started it.
/// </summary>
public class SceneMgr : MonoBehaviour
{
    private static SceneMgr _inst;
    public static SceneMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = new GameObject("SceneMgr");
                DontDestroyOnLoad(go);
                _inst = go.AddComponent<SceneMgr>();
                _inst.CurAcitveSceneName = SceneManager.GetActiveScene().name;
                SceneManager.sceneLoaded += _inst.OnSceneLoaded;
            }
            return _inst;
        }
    }

    /// <summary>
    /// Set when a scene has loaded, before its objects' Start runs.
    /// </summary>
    public string CurAcitveSceneName { get; private set; }

    public void LoadSceneAsync(string sceneName, Action onEnd, Action<float> onProgress)
    {
        StartCoroutine(Loading(sceneName, onEnd, onProgress));
    }

    private IEnumerator Loading(string sceneName, Action onEnd, Action<float> onProgress)
    {
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
        while (!op.isDone)
        {
            onProgress?.Invoke(op.progress);
            yield return null;
        }
        onProgress?.Invoke(1f);
        onEnd?.Invoke();
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        CurAcitveSceneName = scene.name;
    }
}
