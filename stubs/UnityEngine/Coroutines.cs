// Stand-in for the Unity engine (UnityEngine): the things a coroutine can yield. EngineLoop runs them.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // Handle of a started coroutine; yield it to wait until it ends.
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal EngineLoop.Wait wait;
        internal int readyFrame;
        internal int nullStreak;
        internal float resumeAt;
        internal Coroutine child;
        internal WWW www;
        internal bool done;

        internal Coroutine() { }
    }
}
