// Stands in for the Unity engine, which can't run here and is not rebuilt: the objects of a scene
// and the frame that runs their scripts. Only what the game's scripts and play/ use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // the first script of type T on an active object of the scene
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        // takes an object out of the scene at once; null does nothing
        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.objects.Remove(gameObject);
            }
        }

        // a copy of a prefab in the scene, with a new copy of each of its scripts
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject prefab = (GameObject)original;
            GameObject clone = new GameObject(prefab.name + "(Clone)");
            clone.transform.position = position;
            foreach (Component component in prefab.components)
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            return clone;
        }
    }

    public class GameObject : Object
    {
        public Transform transform = new Transform();
        public List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        // a new object is in the scene at once
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // an active object of the scene by its name
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        // a script's name is its object's
        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }
    }

    public class Behaviour : Component
    {
        public bool isActiveAndEnabled
        {
            get { return gameObject.activeSelf; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform
    {
        public Vector3 position;

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    // the player's side: the scene's objects, the scenes in build order, and one frame
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Action[] scenes;
        // the scene shown, and the one to load at the end of the frame (-1 none)
        public static int scene;
        public static int next = -1;

        // 1/60 s times the time scale: Start on each script not yet started, then Update on all
        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            MonoBehaviour[] scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started && Live(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && Live(script))
                {
                    Call(script, "Update");
                }
            }
            if (next >= 0)
            {
                Load(next);
            }
        }

        // takes the scene's objects away and builds scene i
        public static void Load(int i)
        {
            objects.Clear();
            scene = i;
            next = -1;
            scenes[i]();
        }

        // what a call throws is printed and the frame goes on, as in the engine
        public static void Call(object target, MethodInfo method, params object[] args)
        {
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        static void Call(MonoBehaviour script, string method)
        {
            Call(script, script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
        }

        static bool Live(MonoBehaviour script)
        {
            return script.gameObject.activeSelf && objects.Contains(script.gameObject);
        }
    }
}
