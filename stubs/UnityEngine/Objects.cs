// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Objects live in the stand-in's world (Engine.cs); a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;
        internal string ownName = "";

        public virtual string name { get => ownName; set => ownName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Engine.Clone(original, (position, rotation));
        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // The root of the hierarchy is kept even when obj is a child; Unity warns for a child
            // and keeps only root objects this way.
            if (go) go.transform.root.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, asset;
        /// <summary>
        /// Any string is accepted; Unity throws when a tag that is not defined is set.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            ownName = name;
            // Every object gets a RectTransform, which Clone's casts rely on; in Unity a plain
            // object has a Transform.
            transform = new RectTransform();
            transform.go = this;
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsAsset => transform.root.gameObject.asset;

        public void SetActive(bool value)
        {
            if (active == value) return;
            var before = Engine.LiveBehaviours(this);
            active = value;
            Engine.ActivationChanged(this, before);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (c is Behaviour b) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        internal Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponentInChildren<T>()
        {
            foreach (var go in Engine.Tree(this))
                if (go.activeInHierarchy || go == this) { var c = go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
        /// <summary>The first active object of the scene with this name; "a/b" walks a path.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (var root in Engine.roots.ToArray())
                foreach (var go in Engine.Tree(root))
                    if (go.name == path[0] && go.activeInHierarchy)
                    {
                        Transform t = go.transform;
                        for (int i = 1; i < path.Length && t != null; i++) t = t.Find(path[i]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool on = true, awoken, started, enabledSent;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                Engine.EnabledChanged(this);
            }
        }
        internal bool isActiveAndEnabled => on && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
            => Engine.timers.Add(new Engine.Timer { owner = this, due = Time.time + time, method = methodName });
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.Resume(co);
            if (!co.done) Engine.coroutines.Add(co);
            return co;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
