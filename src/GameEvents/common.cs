using System;

namespace GameEvents
{
    /// <summary>
    /// Frame hooks raised by GameRoot. NextFrameExecute and LateUpdateExecute run once and are
    /// cleared by GameRoot before they run.
    /// </summary>
    public static class common
    {
        public static Action NextFrameExecute;
        public static Action LateUpdateExecute;
        public static Action<float> UpdateEvent;
        public static Action NextStage;
    }
}
