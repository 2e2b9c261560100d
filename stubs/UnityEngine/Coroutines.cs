// Stand-in for Unity's coroutine yield instructions (UnityEngine), not the real engine. Driven by EngineHost each frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal double waitStart, waitStartReal;
        internal bool done;

        /// <summary>Runs the routine until its next yield (a yielded IEnumerator runs nested at once); logs an exception and ends.</summary>
        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Finish(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                wait = y;
                waitFrame = EngineHost.Frame;
                waitStart = Time.timeD;
                waitStartReal = Time.unscaledTimeD;
                return;
            }
        }

        internal void Finish() { done = true; stack.Clear(); wait = null; }

        /// <summary>Whether the awaited instruction is over: WaitForEndOfFrame in the end-of-frame pass, the rest after Update on a later frame
        /// (a finished Coroutine at once).</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (wait is Coroutine c) return c.done || c.owner.destroyed;
            if (EngineHost.Frame <= waitFrame) return false;
            switch (wait)
            {
                case WaitForSeconds w: return Time.timeD - waitStart >= w.seconds - 1e-6;
                case WaitForSecondsRealtime w: return Time.unscaledTimeD - waitStartReal >= w.waitTime - 1e-6;
                case CustomYieldInstruction y: return !y.keepWaiting;
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>No physics steps here: resumes on the next frame.</summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>Unscaled seconds, counted from the yield (from creation when polled directly).</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double created = Time.unscaledTimeD;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting => Time.unscaledTimeD < created + waitTime - 1e-6;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }
}
