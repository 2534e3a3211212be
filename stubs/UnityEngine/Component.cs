// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: component lookups, enabled,
// coroutines (StartCoroutine with WaitForSeconds, null/0 and AsyncOperation yields) and Invoke by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectRef;

        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transformRef; } }
        public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
        public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }
        public bool CompareTag(string t) { return gameObjectRef.CompareTag(t); }

        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }
        public Component GetComponent(string type) { return gameObjectRef.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObjectRef.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public bool isActiveAndEnabled { get { return isEnabled && gameObjectRef.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObjectRef.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return World.StartRoutine(this, routine);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { World.StopRoutines(this); }

        public void Invoke(string methodName, float time) { World.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { World.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { World.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { World.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return World.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine: a stack of iterators (a yielded iterator runs nested) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int lastFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
