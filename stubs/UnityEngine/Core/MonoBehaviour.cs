// Stand-in for the game engine (UnityEngine): MonoBehaviour with coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal Action updateFn, lateFn, fixedFn;

        public Coroutine StartCoroutine(IEnumerator routine) { return Sched.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var r = Messages.Call(this, methodName, value, false) as IEnumerator;
            if (r == null) { Debug.LogError("StartCoroutine: " + GetType().Name + " has no coroutine " + methodName); return null; }
            return Sched.Start(this, r, methodName);
        }
        public void StopCoroutine(string methodName) { Sched.Stop(c => c.owner == this && c.method == methodName); }
        public void StopAllCoroutines() { Sched.Stop(c => c.owner == this); }

        public void Invoke(string methodName, float time) { Sched.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Sched.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Sched.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
    }
}
