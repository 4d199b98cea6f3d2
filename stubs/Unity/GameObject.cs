// Stand-in for Unity's UnityEngine.GameObject: components, active state, tag/layer, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An object in a scene: a Transform plus components, active or not.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            // Every new object gets a RectTransform here, whereas Unity gives a GameObject created
            // in code a plain Transform.
            transform = (Transform)Attach(new RectTransform());
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// This stub accepts any string as a tag, while Unity throws when a tag is set that is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public static GameObject Find(string name)
        {
            // The name is matched as a whole, so a string such as "Parent/Child" finds only an
            // object with that exact name, while Unity treats a slash-separated string as a path
            // through the hierarchy.
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (needed != null && GetComponent(needed) == null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            Component component = Attach((Component)Activator.CreateInstance(type, true));
            component.Wake();
            return component;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            // As in Unity, the object itself is searched even when it is inactive.
            return components.OfType<T>().Concat(GetComponentsInChildren<T>(includeInactive)).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                foreach (Transform child in transform.children)
                {
                    child.gameObject.Collect(found, includeInactive);
                }
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf = value;
            HierarchyChanged(was);
        }

        internal void HierarchyChanged(bool was)
        {
            if (activeInHierarchy && !was)
            {
                Activate();
            }
            else if (was && !activeInHierarchy)
            {
                Deactivate();
            }
        }

        internal void Activate()
        {
            foreach (Component c in components.ToArray())
            {
                c.Wake();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    child.gameObject.Activate();
                }
            }
        }

        private void Deactivate()
        {
            foreach (Component c in components.ToArray())
            {
                c.Sleep(true);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Deactivate();
                }
            }
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (activeInHierarchy)
            {
                Deactivate();
            }
            transform.Attach(null);
            Teardown();
        }

        private void Teardown()
        {
            foreach (Component c in components.ToArray())
            {
                c.Teardown();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Teardown();
            }
            Engine.objects.Remove(this);
            destroyed = true;
        }
    }
}
