// A stand-in for the Unity engine, not the engine: the objects, components and transforms that the
// game's scripts use, with the messages that the Player stand-in sends them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here: any other original gives null from the cast
            // and a NullReferenceException, where Unity also clones a component's whole object and
            // returns the copied component.
            GameObject gameObject = original as GameObject;
            return gameObject.Copy(gameObject.name + "(Clone)") as T;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            // A component passed here fails the cast, where Unity would remove just that
            // component.
            Player.destroyed.Add((GameObject)obj);
        }

        // The first component of the type on an active object of the scene.
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject gameObject in Player.objects)
            {
                Component component = gameObject.components.Find(type.IsInstanceOfType);
                if (component != null && gameObject.activeInHierarchy)
                {
                    return component;
                }
            }
            return null;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        /// <summary>
        /// Any string is taken as a tag, where Unity throws for a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new RectTransform());
            Player.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Attach(new T());
        }

        public T GetComponent<T>() where T : class
        {
            return components.Find(component => component is T) as T;
        }

        // Skips inactive objects; null where none has the name.
        public static GameObject Find(string name)
        {
            return Player.objects.Find(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Player.Awake(behaviour);
            }
            return component;
        }

        // The copy has this object's tag, its components with their fields, and copies of its children.
        internal GameObject Copy(string name)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                if (component != transform)
                {
                    copy.Attach((Component)component.Clone());
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(child.name).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Only relinks: localPosition is kept as is, where Unity's SetParent(parent) keeps the
        /// world position and changes the local one.
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
            {
                child.SetParent(null);
            }
        }
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add((this, Time.time + time, methodName));
        }

        // Runs the routine to its first yield now, and on from there as its waits run out.
        public void StartCoroutine(IEnumerator routine)
        {
            Player.Step(this, routine);
        }
    }
}
