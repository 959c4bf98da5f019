// Stand-in for the engine (not the engine itself): objects, components and the scene they live in,
// with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            return Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Gone(o); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : Gone(this) && o == null; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here, while Unity also takes a component and copies
            // its object.
            GameObject from = (GameObject)original;
            return Instantiate(original, from.transform.position, from.transform.rotation);
        }

        // Copies the prefab and its components' fields into a new live object of the scene.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject from = (GameObject)original;
            // The copy keeps the prefab's name, unlike Unity, which appends "(Clone)" to it.
            GameObject go = new GameObject(from.name);
            Engine.scene.Add(go);
            go.tag = from.tag;
            go.layer = from.layer;
            go.transform.position = position;
            go.transform.rotation = rotation;
            foreach (Component c in from.components)
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                copy.started = false;
                go.components.Add(copy);
            }
            foreach (Component c in go.components.ToArray())
                c.Call("Awake");
            return go;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object o) { Engine.toDestroy.Add(o); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.scene.ToArray())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                        return c;
            return null;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component c ? c.gameObject : (GameObject)o;
            go.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        // A new object is not in the scene: Engine.Place puts it there, else it serves as a prefab.
        public GameObject(string nameIn)
        {
            name = nameIn;
            transform.gameObject = this;
        }

        public Component GetComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            return null;
        }

        // Calls the named method on every component of the object that has it.
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
                c.Call(methodName);
        }

        public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }

        /// <summary>
        /// Only an exact name matches, while Unity also takes a path through the hierarchy
        /// separated by slashes.
        /// </summary>
        public static GameObject Find(string nameIn)
        {
            return Engine.scene.Find(go => go.name == nameIn && !go.destroyed);
        }

        public static GameObject[] FindGameObjectsWithTag(string tagIn)
        {
            return Engine.scene.FindAll(go => go.tag == tagIn && !go.destroyed).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform { get { return gameObject.transform; } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
        public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }

        // Calls a message method, public or not, with no parameter or with the given int.
        internal void Call(string methodName, int arg = 0)
        {
            if (destroyed) return;
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
        public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles); }
    }

    public class ExecuteInEditMode : Attribute { }
}
