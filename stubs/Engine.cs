// Stand-in for what the Unity engine does around the scripts: the frame loop (Start, FixedUpdate,
// the physics step, Update, coroutines, deferred destroys, scene loads), Instantiate's copy and the
// serializer's defaults. The host calls Step once a frame; Unity itself does not run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private sealed class Routine
        {
            public GameObject holder;
            public MonoBehaviour owner;
            public IEnumerator body;
            public int wakeFrame;
            public double wakeTime;
            public bool done;
        }

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building, inFrame;
        internal static int? pendingScene;
        internal static double time;
        private static int frame;

        /// <summary>Every object of the scene, children included, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Runs one frame of deltaTime seconds of game time.</summary>
        public static void Step(float deltaTime)
        {
            inFrame = true;
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                SendMessage(behaviour, "Start");
            }
            foreach (var behaviour in Behaviours())
                SendMessage(behaviour, "FixedUpdate");
            Physics2D.Simulate(deltaTime);
            foreach (var behaviour in Behaviours())
                SendMessage(behaviour, "Update");
            foreach (var routine in routines.ToList())
            {
                if (routine.holder.destroyed)
                    routine.done = true;
                else if (!routine.done && frame >= routine.wakeFrame && time >= routine.wakeTime - 1e-6)
                    Advance(routine);
            }
            routines.RemoveAll(r => r.done);
            foreach (var obj in destroyQueue.ToList())
                Remove(obj);
            destroyQueue.Clear();
            inFrame = false;
            if (pendingScene is int index)
                LoadScene(index);
        }

        /// <summary>Enabled scripts on active objects, checked as each one's turn comes.</summary>
        private static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList().Where(b => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy);

        /// <summary>Calls the named method of the script's class or its base classes, private ones included.</summary>
        internal static void SendMessage(MonoBehaviour behaviour, string name, params object[] args)
        {
            var key = (behaviour.GetType(), name);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                messages[key] = method;
            }
            if (!behaviour.destroyed)
                method?.Invoke(behaviour, args);
        }

        /// <summary>Sends a message to every script on the object.</summary>
        internal static void SendMessage(GameObject obj, string name, object arg)
        {
            foreach (var behaviour in obj.components.OfType<MonoBehaviour>().ToList())
                SendMessage(behaviour, name, arg);
        }

        internal static void Awake(GameObject root)
        {
            foreach (var behaviour in root.GetComponentsInChildren<MonoBehaviour>(false).Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                SendMessage(behaviour, "Awake");
            }
        }

        internal static void StartCoroutine(GameObject holder, MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { holder = holder, owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var routine in routines.Where(r => ReferenceEquals(r.owner, owner)))
                routine.done = true;
        }

        /// <summary>Runs the coroutine to its next yield: null waits a frame, WaitForSeconds game time.</summary>
        private static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routine.done = true;
                return;
            }
            routine.wakeFrame = frame + 1;
            routine.wakeTime = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal static void Destroy(Object obj)
        {
            if (obj is object)
                destroyQueue.Add(obj);
        }

        private static void Remove(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.transform.parent = null;
                foreach (var part in gameObject.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject))
                {
                    part.components.ForEach(c => c.destroyed = true);
                    part.destroyed = true;
                    objects.Remove(part);
                }
            }
            else if (obj is Component component)
                component.gameObject.components.Remove(component);
            obj.destroyed = true;
        }

        private static List<GameObject> Roots() => objects.Where(o => o.transform.parent is null).ToList();

        internal static void LoadScene(int index)
        {
            if (inFrame)
            {
                pendingScene = index;
                return;
            }
            pendingScene = null;
            foreach (var root in Roots())
                Remove(root);
            routines.Clear();
            destroyQueue.Clear();
            Physics2D.Clear();
            SceneManager.activeScene = new Scene { buildIndex = index };
            building = true;
            SceneManager.builders[index]();
            building = false;
            foreach (var root in Roots())
                Awake(root);
            SceneManager.OnLoaded();
        }

        /// <summary>Copies the object, its children and the serialized fields of their components;
        /// references inside the copied tree point at the copies. The copy is active.</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var wasBuilding = building;
            building = true;
            var copy = CloneTree(original, parent, map);
            building = wasBuilding;
            foreach (var (from, to) in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var field in SerializedFields(from.GetType()))
                {
                    var value = field.GetValue(from);
                    field.SetValue(to, value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value);
                }
            copy.SetActive(true);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, original.transform.GetType()) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
                map[component] = copy.AddComponent(component.GetType());
            foreach (Transform child in original.transform)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != typeof(Component) && type != typeof(Object); type = type.BaseType)
                foreach (var field in type.GetFields(Members))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute)) && !field.IsInitOnly)
                        yield return field;
        }

        /// <summary>Fills serialized fields left null the way Unity's serializer does.</summary>
        internal static void FillDefaults(Object obj)
        {
            foreach (var field in SerializedFields(obj.GetType()).Where(f => f.GetValue(obj) == null))
            {
                var type = field.FieldType;
                if (type == typeof(string))
                    field.SetValue(obj, "");
                else if (type.IsArray)
                    field.SetValue(obj, Array.CreateInstance(type.GetElementType(), 0));
                else if (typeof(UnityEvent).IsAssignableFrom(type) || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    field.SetValue(obj, Activator.CreateInstance(type));
            }
        }
    }
}
