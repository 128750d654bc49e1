// A stand-in for the Unity engine, not the engine: the player loop that sends the scripts their
// messages frame by frame, the clock, and the scene loading that a host program builds scenes for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public const float frameTime = 0.02f;
        // Builds the objects of the scene that is loaded, by its name.
        public static Action<string> sceneBuilder;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal static List<(MonoBehaviour owner, float due, string method)> invokes = new List<(MonoBehaviour, float, string)>();
        internal static List<(MonoBehaviour owner, float due, IEnumerator routine)> routines = new List<(MonoBehaviour, float, IEnumerator)>();
        internal static double clock;
        internal static string activeScene;
        internal static string pendingScene;
        static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        // As a new start of the player: PlayerPrefs read again at first use, the first scene loaded.
        public static void Start(string firstScene)
        {
            PlayerPrefs.prefs = null;
            AndroidJavaObject.answers.Clear();
            Time.timeScale = 1;
            pendingScene = firstScene;
            LoadPendingScene();
        }

        // Runs frames for the given number of seconds of unscaled time.
        public static void Run(float seconds)
        {
            LoadPendingScene();
            for (int frame = 0; frame < Math.Round(seconds / frameTime); frame++)
            {
                Frame();
            }
        }

        static void Frame()
        {
            clock += frameTime * Time.timeScale;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.activeInHierarchy)
                {
                    behaviours.AddRange(gameObject.components.OfType<MonoBehaviour>());
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Awake(behaviour);
                if (started.Add(behaviour))
                {
                    Send(behaviour, "Start");
                }
            }
            // FixedUpdate comes once per frame at any nonzero time scale, where Unity runs it by
            // the fixed timestep, so at half speed only every other 0.02-second frame.
            if (Time.timeScale != 0)
            {
                behaviours.ForEach(behaviour => Send(behaviour, "FixedUpdate"));
            }
            behaviours.ForEach(behaviour => Send(behaviour, "Update"));

            foreach (var invoke in invokes.ToArray())
            {
                if (Due(invoke.owner, invoke.due))
                {
                    invokes.Remove(invoke);
                    Send(invoke.owner, invoke.method);
                }
            }
            foreach (var routine in routines.ToArray())
            {
                if (Due(routine.owner, routine.due))
                {
                    routines.Remove(routine);
                    Step(routine.owner, routine.routine);
                }
            }

            foreach (GameObject gameObject in destroyed)
            {
                gameObject.transform.SetParent(null);
                // Destroyed objects are only dropped from the list; OnDestroy is not sent, unlike
                // in Unity.
                Remove(gameObject);
            }
            destroyed.Clear();
            LoadPendingScene();
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (awoken.Add(behaviour))
            {
                Send(behaviour, "Awake");
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds waitForSeconds ? waitForSeconds.seconds : 0;
                routines.Add((owner, Time.time + wait, routine));
            }
        }

        // An active owner's call whose time has come; a destroyed owner's calls are dropped.
        static bool Due(MonoBehaviour owner, float due)
        {
            if (!objects.Contains(owner.gameObject))
            {
                invokes.RemoveAll(invoke => invoke.owner == owner);
                routines.RemoveAll(routine => routine.owner == owner);
                return false;
            }
            return owner.gameObject.activeInHierarchy && Time.time >= due;
        }

        // Calls the message by name, private or not, on an object still in play; as in the
        // engine, an exception is printed and the frame goes on.
        static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method == null || !objects.Contains(behaviour.gameObject) || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException exception)
            {
                Console.WriteLine("exception: " + exception.InnerException);
            }
        }

        static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        static void LoadPendingScene()
        {
            if (pendingScene == null)
            {
                return;
            }
            // The old scene's objects are simply forgotten, without OnDestroy, and any name is
            // loaded, where Unity logs an error and loads nothing for a scene not in the build.
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            activeScene = pendingScene;
            pendingScene = null;
            sceneBuilder(activeScene);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time => (float)Player.clock;
        public static float deltaTime => Player.frameTime * timeScale;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects()
        {
            // Every root in play is returned whatever the scene's name; Unity gives only that
            // scene's roots.
            return Player.objects.FindAll(gameObject => gameObject.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Player.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Player.activeScene };
        }
    }
}
