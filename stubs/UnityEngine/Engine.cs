// A stand-in for the Unity engine, not Unity's code: the frame loop, the contacts and the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, float until)> routines = new();
        static readonly List<(GameObject a, GameObject b)> contacts = new();
        static readonly HashSet<MonoBehaviour> awoken = new(), started = new();
        static readonly HashSet<string> errors = new();
        static int frame;
        static float time, fixedTime;

        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => awoken.Add(b)))
                Call(b, "Awake");
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && started.Add(b)))
                Call(b, "Start");
            // a margin for float steps
            for (fixedTime += Time.deltaTime; fixedTime > Time.fixedDeltaTime - 0.001f; fixedTime -= Time.fixedDeltaTime)
            {
                foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled))
                    Call(b, "FixedUpdate");
                foreach ((GameObject a, GameObject b) in contacts.ToArray())
                    Contact(a, b, "Stay");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled))
                Call(b, "Update");
            foreach (var r in routines.ToArray().Where(r => r.frame < frame && time > r.until - 0.001f))
            {
                routines.Remove(r);
                // Only removal from the scene stops a coroutine here; in Unity deactivating the
                // owner's GameObject also stops it, while this stub keeps resuming it.
                if (objects.Contains(r.owner.gameObject))
                    Run(r.owner, r.routine);
            }
            Input.clicked = false;
            if (SceneManager.pending >= 0)
            {
                objects.Clear();
                routines.Clear();
                contacts.Clear();
                SceneManager.active = SceneManager.pending;
                SceneManager.pending = -1;
                SceneManager.scenes[SceneManager.active].create();
            }
        }

        public static void Touch(GameObject a, GameObject b)
        {
            if (Solid(a) && Solid(b))
            {
                contacts.Add((a, b));
                Contact(a, b, "Enter");
            }
        }

        public static void Part(GameObject a, GameObject b)
        {
            if (contacts.Remove((a, b)) || contacts.Remove((b, a)))
                Contact(a, b, "Exit");
        }

        // found by name, private ones too; what it throws goes to standard error, once
        public static void Call(object target, string method, params object[] args)
        {
            try
            {
                target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException, target.GetType().Name + "." + method);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    routines.Add((owner, routine, frame, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
            catch (Exception e)
            {
                Log(e, owner.GetType().Name);
            }
        }

        /// <summary>
        /// Objects leave the scene at once here; Unity delays the actual destruction until after
        /// the current Update loop.
        /// </summary>
        internal static void Remove(GameObject go)
        {
            objects.RemoveAll(o => o.transform.IsUnder(go.transform));
            contacts.RemoveAll(c => !objects.Contains(c.a) || !objects.Contains(c.b));
        }

        static MonoBehaviour[] Behaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();

        static bool Solid(GameObject o) => o.activeInHierarchy && o.GetComponent<Collider2D>() is Collider2D c && c.enabled;

        static void Contact(GameObject a, GameObject b, string phase)
        {
            bool trigger = a.GetComponent<Collider2D>().isTrigger || b.GetComponent<Collider2D>().isTrigger;
            foreach ((GameObject to, GameObject other) in new[] { (a, b), (b, a) })
            {
                foreach (MonoBehaviour s in to.GetComponents<MonoBehaviour>())
                    Call(s, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", trigger ? other.GetComponent<Collider2D>() : new Collision2D { gameObject = other });
            }
        }

        static void Log(Exception e, string where)
        {
            string line = e.GetType().Name + ": " + e.Message + " (" + where + ")";
            if (errors.Add(line))
                Console.Error.WriteLine(line);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    // a scene asked for replaces the current one at the end of the frame
    public static class SceneManager
    {
        // the build list, filled by the start
        public static readonly List<(string name, Action create)> scenes = new();
        internal static int active, pending = -1;

        public static Scene GetActiveScene() => new Scene { name = scenes[active].name, buildIndex = active };

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex < scenes.Count ? sceneBuildIndex : pending;

        public static void LoadScene(string sceneName) => pending = scenes.FindIndex(s => s.name == sceneName);
    }
}
