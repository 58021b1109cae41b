// Stand-in for the Unity engine runtime (UnityEngine): objects, components and transforms, as far
// as the game scripts and the example use them. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original);

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true, live, kept;

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            foreach (Type type in componentTypes)
            {
                AddComponent(type);
            }
            Engine.Register(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
            {
                Engine.Enabled(this);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            if (component is Transform newTransform && transform != null)
            {
                // A RectTransform takes the place of the plain Transform, as on a UI object.
                newTransform.position = transform.position;
                components.Remove(transform);
                transform = newTransform;
            }
            components.Add(component);
            if (live && activeInHierarchy)
            {
                Engine.Send(component, "OnEnable", null);
            }
            return component;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(o => o.tag == tag).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.InvokeRepeating(this, methodName, time, repeatRate);
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal double resumeAt;
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        private float angleZ;

        public Vector3 position { get; set; }

        public Transform parent { get; internal set; }

        public Vector3 eulerAngles => new Vector3(0, 0, ((angleZ % 360) + 360) % 360);

        public void Rotate(Vector3 eulers) => angleZ += eulers.z;

        public void Rotate(float xAngle, float yAngle, float zAngle) => angleZ += zAngle;

        public Transform Find(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>Bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            float halfWidth = sizeDelta.x / 2, halfHeight = sizeDelta.y / 2;
            fourCornersArray[0] = new Vector3(position.x - halfWidth, position.y - halfHeight, position.z);
            fourCornersArray[1] = new Vector3(position.x - halfWidth, position.y + halfHeight, position.z);
            fourCornersArray[2] = new Vector3(position.x + halfWidth, position.y + halfHeight, position.z);
            fourCornersArray[3] = new Vector3(position.x + halfWidth, position.y - halfHeight, position.z);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
