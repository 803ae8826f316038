// Stand-in for UnityEngine.GameObject: tag, layer, activity, components and the tag and name lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = Engine.Attach<Transform>(this);
        }

        public SceneManagement.Scene scene
        {
            get { return SceneManagement.SceneManager.GetActiveScene(); }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (value)
                Engine.Awaken(this);
            else
                Engine.StopCoroutines(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = Engine.Attach<T>(this);
            if (activeInHierarchy && !Engine.building)
                Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            if (destroyed)
                throw new NullReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
        }
    }
}
