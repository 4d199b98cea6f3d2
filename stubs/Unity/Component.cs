// Stand-in for Unity's UnityEngine.Component, Behaviour, Transform and RectTransform, and the lifecycle messages Unity sends to them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject. Receives Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy.
    /// </summary>
    public class Component : Object
    {
        internal bool awoken;
        internal bool enabledNow;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal virtual bool Enabled
        {
            get { return true; }
        }

        internal Messages messages
        {
            get { return Messages.For(GetType()); }
        }

        internal void Send(MethodInfo method)
        {
            if (method == null)
            {
                return;
            }
            try
            {
                // A message declared as IEnumerator, such as a coroutine Start, only has its
                // iterator created and dropped here, so its body never runs; Unity runs such a
                // Start as a coroutine.
                method.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal void Wake()
        {
            if (destroyed || SceneManager.building || !gameObject.activeInHierarchy)
            {
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Send(messages.Awake);
            }
            if (Enabled && !enabledNow && !destroyed && gameObject.activeInHierarchy)
            {
                enabledNow = true;
                Send(messages.OnEnable);
            }
        }

        internal void Sleep(bool deactivated)
        {
            if (enabledNow)
            {
                enabledNow = false;
                Send(messages.OnDisable);
            }
            Engine.StopRoutines(this, deactivated);
        }

        internal void Teardown()
        {
            Sleep(true);
            if (awoken)
            {
                Send(messages.OnDestroy);
            }
            destroyed = true;
        }

        internal override void DestroyNow()
        {
            // Destroying a Transform is skipped without any message; Unity also refuses it, but
            // logs an error.
            if (!destroyed && !(this is Transform))
            {
                Teardown();
                gameObject.components.Remove(this);
            }
        }
    }

    /// <summary>
    /// The lifecycle methods a component type declares (private ones too), found once per type.
    /// </summary>
    internal sealed class Messages
    {
        private static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

        public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy;

        public static Messages For(Type type)
        {
            if (!cache.TryGetValue(type, out Messages m))
            {
                cache[type] = m = new Messages
                {
                    Awake = Find(type, "Awake"),
                    OnEnable = Find(type, "OnEnable"),
                    Start = Find(type, "Start"),
                    Update = Find(type, "Update"),
                    LateUpdate = Find(type, "LateUpdate"),
                    OnDisable = Find(type, "OnDisable"),
                    OnDestroy = Find(type, "OnDestroy"),
                };
            }
            return m;
        }

        public static MethodInfo Find(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A component that can be enabled and disabled.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                if (value)
                {
                    Wake();
                }
                else
                {
                    Sleep(false);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && gameObject.activeInHierarchy; }
        }

        internal override bool Enabled
        {
            get { return enabledFlag; }
        }
    }

    /// <summary>
    /// Position and place in the hierarchy. Positions are plain stored values (no layout).
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] private Vector3 localPositionValue;
        [SerializeField] private Quaternion localRotationValue = Quaternion.identity;
        [SerializeField] private Vector3 localScaleValue = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public bool IsChildOf(Transform parent)
        {
            return this == parent || (parentTransform != null && parentTransform.IsChildOf(parent));
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        /// <summary>
        /// World position here is the parent's world position plus the local position, and the
        /// setter subtracts it again, so parents' rotation and scale are ignored; Unity applies
        /// both.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPositionValue : parentTransform.position + localPositionValue; }
            set { localPositionValue = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            Attach(parent);
            if (worldPositionStays)
            {
                position = world;
            }
            gameObject.HierarchyChanged(was);
        }

        internal void Attach(Transform parent)
        {
            if (ReferenceEquals(parent, parentTransform))
            {
                return;
            }
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform != null)
            {
                List<Transform> siblings = parentTransform.children;
                siblings.Remove(this);
                siblings.Insert(Math.Clamp(index, 0, siblings.Count), this);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    /// <summary>
    /// A UI Transform: anchors and size as stored values. Every GameObject here has one.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
    }
}
