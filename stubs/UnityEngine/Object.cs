// Plain stand-in for the Unity engine (not Unity): objects, components and the transform hierarchy,
// with only the members that the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;
        public string name;

        public int GetInstanceID() => id;

        public static T Instantiate<T>(T original) where T : Object =>
            Instantiate(original, Root(original).transform.position, Root(original).transform.rotation);

        /// <summary>Copies the object with its children and components into the active scene.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(Root(original), null, map);
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object target && map.TryGetValue(target, out var inCopy))
                            field.SetValue(component, inCopy);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.scene = Engine.ActiveScene;
            if (copy.scene != null) Engine.roots.Add(copy);
            Engine.TryAwake(copy);
            return (T)map[original];
        }

        static GameObject Root(Object o) => o as GameObject ?? ((Component)o).gameObject;

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, null) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var component in original.components.Skip(1))
            {
                var c = (Component)component.MemberwiseClone();
                c.gameObject = copy;
                c.awoken = c.started = false;
                c.OnCopy();
                copy.components.Add(c);
                map[component] = c;
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Asks for the object's removal, with its children, at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects are destroyed in this stub; passing a component does nothing,
            // unlike Unity, which removes that component.
            if (obj is GameObject go) Engine.doomed.Add(go);
        }

        /// <summary>
        /// Only components are searched, so asking for GameObject gives an empty array in this
        /// stub, unlike Unity, which returns the active game objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Components().OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => Engine.Components().OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal string scene;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        /// <summary>In the scene being built, else in the active scene; outside both it is an asset.</summary>
        public GameObject(string name = "GameObject") : this(name, Engine.SceneForNew) { }

        internal GameObject(string name, string scene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            this.scene = scene;
            if (scene != null) Engine.roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.TryAwake(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.TryAwake(this);
            return c;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void OnCopy() { }
        internal virtual void Tick() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: changing it sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Writes straight to the console in this stub, whereas Unity sends print to Debug.Log.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);
    }

    /// <summary>A child follows its parent's position and scale; rotations are not inherited here.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Vector3 localScale = new(1, 1, 1);
        public Quaternion localRotation;

        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        internal Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                var s = parentTransform.lossyScale;
                localPosition = Vector3.Scale(value - parentTransform.position, new Vector3(1 / s.x, 1 / s.y, 1 / s.z));
            }
        }

        /// <summary>Keeps the world position; a child set free becomes a root of its old root's scene.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                var oldRoot = root.gameObject;
                if (parentTransform == null) Engine.roots.Remove(gameObject);
                else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else if ((gameObject.scene = oldRoot.scene) != null) Engine.roots.Add(gameObject);
                position = world;
            }
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += relativeTo == Space.Self ? rotation * translation : translation;

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    }

    public enum Space { World, Self }
}
