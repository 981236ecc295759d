// Stand-in for the Unity engine's object model: Object, GameObject, Component, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null, null);
        }

        /// <summary>
        /// The rotation is ignored here, unlike Unity, which applies it to the clone.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, position);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, null);
        }

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                EngineHost.destroyQueue.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // A child marks its whole root as kept here, whereas Unity only accepts root objects
            // and warns for a child.
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in EngineHost.objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Clones the whole hierarchy, copies the serialized fields, points references into the
        /// original hierarchy at their clones, and wakes the clone when it is alive in the scene.
        /// </summary>
        private static T Clone<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> sourceComponents = new List<Component>();
            GameObject copy = CloneTree(source, map, sourceComponents);
            copy.name = source.name + "(Clone)";
            foreach (Component from in sourceComponents)
            {
                CopyFields(from, (Component)map[from], map);
            }

            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            else if (position.HasValue)
            {
                copy.transform.position = position.Value;
            }
            copy.transform.AddToScene(parent == null || parent.gameObject.inScene);
            if (copy.inScene && copy.activeInHierarchy && !EngineHost.building)
            {
                EngineHost.Wake(copy);
            }
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component> components)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (Component from in source.components)
            {
                if (from is Transform)
                {
                    continue;
                }
                Component to = (Component)Activator.CreateInstance(from.GetType());
                to.gameObject = copy;
                copy.components.Add(to);
                map[from] = to;
                components.Add(from);
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map, components);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = engineType || f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (serialized && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsNotSerialized)
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            // Listeners added in code with AddListener are carried over to the clone here and
            // rebound to cloned targets; Unity's Instantiate copies only persistent listeners.
            if (value is UnityEvent unityEvent)
            {
                UnityEvent copy = new UnityEvent();
                foreach (UnityAction call in unityEvent.calls)
                {
                    bool inside = call.Target is Object target && map.ContainsKey(target);
                    copy.AddListener(inside ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map[(Object)call.Target], call.Method) : call);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Any other reference value, such as a serializable class instance or a Dictionary, is
            // shared between clone and original here; Unity gives the clone its own copy of a
            // serializable class and does not copy a Dictionary.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool inScene;
        internal bool keptOnLoad;

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool addToScene)
        {
            this.name = name;
            // Every object gets a RectTransform here, and CloneTree's cast relies on it; in Unity
            // only UI objects have one.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            if (addToScene)
            {
                inScene = true;
                EngineHost.objects.Add(this);
            }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            if (wasActive == activeInHierarchy || !inScene || EngineHost.building)
            {
                return;
            }
            if (value)
            {
                EngineHost.Wake(this);
            }
            else
            {
                EngineHost.Disable(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (inScene && activeInHierarchy && !EngineHost.building)
            {
                EngineHost.WakeComponent(component);
            }
            return component;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.name == name && !go.destroyed && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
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

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// The first step runs even on an inactive object, whereas Unity logs an error and does not
        /// start the coroutine; Step later drops it once the owner is not live.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            coroutine.Step();
            if (!coroutine.done)
            {
                EngineHost.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null)
            {
                coroutine.done = true;
            }
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// A plain field that is not combined with the parent's rotation, unlike Unity's
        /// eulerAngles, which is the world rotation.
        /// </summary>
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // The world position is the plain sum of local positions up the parents; Unity also
            // applies their rotation and scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        /// <summary>
        /// Reparenting sends no OnEnable or OnDisable here, even when it changes activeInHierarchy;
        /// Unity sends them in that case.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                AddToScene(newParent.gameObject.inScene);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetAsFirstSibling()
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
                parentTransform.children.Insert(0, this);
            }
        }

        internal void AddToScene(bool inScene)
        {
            if (gameObject.inScene != inScene)
            {
                gameObject.inScene = inScene;
                if (inScene)
                {
                    EngineHost.objects.Add(gameObject);
                }
                else
                {
                    EngineHost.objects.Remove(gameObject);
                }
            }
            foreach (Transform child in children)
            {
                child.AddToScene(inScene);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds nothing extra here, whereas Unity adds a
        /// missing required component.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
