// Stand-in for the Unity engine: scenes, scene loading and the yield instructions of coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal double m_ResumeAt;
        internal int m_StepFrame = -1;
        internal bool m_Done;
        internal Coroutine() { }
    }

    /// <summary>A scene load: progress goes 0, then 0.9, then the scene is switched and it is done.</summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Unlike Unity's AsyncOperation, this stub has no allowSceneActivation and no completed
        /// event, so a load always runs to the end by itself.
        /// </summary>
        internal string m_Scene;
        internal int m_Frames;
        internal AsyncOperation() { }
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    internal sealed class SceneData
    {
        public readonly string name;
        public SceneData(string name) { this.name = name; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly SceneData m_Data;
        internal Scene(SceneData data) { m_Data = data; }

        public string name => m_Data?.name;

        public static bool operator ==(Scene a, Scene b) => a.m_Data == b.m_Data;
        public static bool operator !=(Scene a, Scene b) => a.m_Data != b.m_Data;
        public override bool Equals(object o) => o is Scene s && s.m_Data == m_Data;
        public override int GetHashCode() => m_Data?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        /// <summary>Fires after the new scene's roots are built and awake, before their Start.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene(StandIn.s_ActiveScene);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!StandIn.s_Scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation { m_Scene = sceneName };
            StandIn.s_SceneLoads.Add(op);
            return op;
        }

        /// <summary>
        /// Only sceneLoaded is raised here. On a single-mode load Unity also raises sceneUnloaded
        /// and activeSceneChanged, and this stub has no such events.
        /// </summary>
        internal static void RaiseSceneLoaded(Scene scene)
        {
            if (sceneLoaded == null) return;
            foreach (Delegate d in sceneLoaded.GetInvocationList())
            {
                try { ((UnityAction<Scene, LoadSceneMode>)d)(scene, LoadSceneMode.Single); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
