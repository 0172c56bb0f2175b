// Stand-in for the Unity engine's Object, GameObject, Component, Behaviour and MonoBehaviour: Unity's null rules,
// Instantiate copying serialized values with references inside the copy pointed at the copy, Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool m_destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object _object)
        {
            if (_object)
                Engine.s_destroyPending.Add(_object);
        }

        public static void DontDestroyOnLoad(Object _object)
        {
            GameObject go = _object as GameObject ?? ((Component)_object).gameObject;
            // A child object marks its root for keeping here, while Unity warns that
            // DontDestroyOnLoad only works on root objects and leaves the child alone.
            go.transform.root.gameObject.m_keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.s_objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    T t = go.GetComponent<T>();
                    if (t)
                        return t;
                }
            }
            return null;
        }

        public static T Instantiate<T>(T _original) where T : Object
        {
            GameObject source = _original as GameObject ?? ((Component)(Object)_original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            }
            Engine.Awaken();
            return (T)map[_original];
        }

        static GameObject Copy(GameObject _source, Dictionary<Object, Object> _map)
        {
            GameObject go = new GameObject(_source.name);
            go.m_active = _source.m_active;
            go.transform.localPosition = _source.transform.localPosition;
            go.transform.localEulerAngles = _source.transform.localEulerAngles;
            go.transform.localScale = _source.transform.localScale;
            _map[_source] = go;
            _map[_source.transform] = go.transform;
            foreach (Component c in _source.m_components)
            {
                if (!(c is Transform))
                    _map[c] = go.AddComponent(c.GetType());
            }
            foreach (Transform child in _source.transform.m_children)
                Copy(child.gameObject, _map).transform.parent = go.transform;
            return go;
        }

        // Unity copies public and [SerializeField] fields of serializable types; the others keep what the constructor gave.
        static void CopyFields(object _from, object _to, Dictionary<Object, Object> _map)
        {
            for (Type t = _from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Any struct, and any class marked serializable (Dictionary included), is
                    // copied here, while Unity skips structs without [Serializable] and does not
                    // serialize dictionaries.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && IsSerializable(f.FieldType))
                        f.SetValue(_to, CopyValue(f.GetValue(_from), _map));
                }
            }
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray)
                return IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsSerializable;
        }

        static object CopyValue(object _value, Dictionary<Object, Object> _map)
        {
            Object o = _value as Object;
            if (!ReferenceEquals(o, null))
                return _map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (_value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), _map), i);
                return copy;
            }
            if (_value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(list.GetType());
                foreach (object item in list)
                    copy.Add(CopyValue(item, _map));
                return copy;
            }
            // A null field of a serializable class stays null in the copy, where Unity fills it
            // with a new default instance.
            if (_value == null || _value is string || _value.GetType().IsValueType)
                return _value;
            object obj = Activator.CreateInstance(_value.GetType(), true);
            CopyFields(_value, obj, _map);
            return obj;
        }
    }

    public sealed class GameObject : Object
    {
        public Transform transform { get; private set; }
        internal List<Component> m_components = new List<Component>();
        internal bool m_active = true;
        internal bool m_keepOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string _name)
        {
            name = _name;
            transform = AddComponent<Transform>();
            if (!Engine.s_buildingAsset)
                Engine.s_objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy { get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool _value)
        {
            // No OnEnable or OnDisable runs here, unlike Unity, which calls them on the behaviours
            // when the object changes state.
            m_active = _value;
            if (!_value)
                Engine.StopInactiveCoroutines();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type _type)
        {
            // No Awake runs here, while Unity calls it inside AddComponent when the object is
            // active.
            Component c = (Component)Activator.CreateInstance(_type, true);
            c.gameObject = this;
            m_components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Object
        {
            foreach (Component c in m_components)
            {
                if (c is T t)
                    return t;
            }
            return null;
        }

        public T[] GetComponents<T>() where T : Object
        {
            return m_components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>() where T : Object
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Object
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> _found) where T : Object
        {
            if (!m_active)
                return;
            foreach (Component c in m_components)
            {
                if (c is T t)
                    _found.Add(t);
            }
            foreach (Transform child in transform.m_children)
                child.gameObject.Collect(_found);
        }

        // Calls the method on every component that has it, as Unity's SendMessage does.
        public void SendMessage(string _method, object _value = null)
        {
            // A method no component has is silently skipped here, while Unity's SendMessage logs
            // an error that it has no receiver.
            foreach (Component c in m_components.ToArray())
            {
                MethodInfo m = Engine.FindMethod(c.GetType(), _method);
                if (m != null)
                    m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { _value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal bool m_awoken;
        internal bool m_started;

        public T GetComponent<T>() where T : Object { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Object { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Object { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Object { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_enabled = true;

        /// <summary>
        /// Setting this calls neither OnEnable nor OnDisable, as Unity does when the value changes.
        /// </summary>
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator _routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return;
            }
            Engine.Routine r = new Engine.Routine { m_owner = this, m_routine = _routine };
            Engine.s_routines.Add(r);
            Engine.Step(r);
        }

        public void StopCoroutine(IEnumerator _routine)
        {
            Engine.s_routines.RemoveAll(r => r.m_owner == this && r.m_routine == _routine);
        }

        public void StopAllCoroutines()
        {
            Engine.s_routines.RemoveAll(r => r.m_owner == this);
        }

        /// <summary>
        /// An empty body, while Unity cancels every pending Invoke call of this behaviour.
        /// </summary>
        public void CancelInvoke()
        {
        }

        public static void print(object _message)
        {
            Debug.Log(_message);
        }
    }

    public class WaitForSeconds
    {
        internal float m_seconds;

        public WaitForSeconds(float _seconds)
        {
            m_seconds = _seconds;
        }
    }
}
