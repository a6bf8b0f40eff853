// The scene table (stand-in for the Unity project's scenes and prefabs): each scene's objects, with the game's components and the fields the code needs wired.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        public static void Register()
        {
            Engine.Scenes.Clear();
            Engine.BuildScenes.Clear();
            Add("StartMenu", StartMenu);
            Add("MainMenu", MainMenu);
            Add("Game", Game);
            Add("End", End);
            foreach (string scene in ScenarioScenes())
            {
                Add(scene, Scenario);
            }
            Engine.Build(Prefabs);
        }

        static void Add(string name, Action builder)
        {
            Engine.BuildScenes.Add(name);
            Engine.Scenes[name] = () =>
            {
                builder();
                Wire();
            };
        }

        public static GameObject Obj(string name, Transform parent, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            go.SetActive(active);
            return go;
        }

        public static T Obj<T>(string name, Transform parent, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        // A button whose inspector onClick calls a method of the given script.
        public static UIButton Button(string name, Transform parent, MonoBehaviour target, string method)
        {
            UIButton button = Obj<UIButton>(name, parent);
            button.onClick.Add(new EventDelegate(target, method));
            return button;
        }

        // A prefab as Resources.Load finds it: outside the scenes, with its components.
        public static GameObject Prefab(string path, params Type[] components)
        {
            GameObject go = Engine.Asset(path.Substring(path.LastIndexOf('/') + 1));
            foreach (Type t in components)
            {
                go.AddComponent(t);
            }
            Engine.RegisterPrefab(path, go);
            return go;
        }

        // Scripts whose fields of the game's own types a scene leaves unset.
        static readonly HashSet<MonoBehaviour> Unwired = new HashSet<MonoBehaviour>();

        // The scene's script fields of the game's own types, wired to the one object of that type, as a scene does.
        static void Wire()
        {
            Assembly game = typeof(DataManager).Assembly;
            List<MonoBehaviour> all = Engine.AllObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in all.Where(m => m.GetType().Assembly == game && !Unwired.Contains(m)))
            {
                for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.FieldType.Assembly == game
                            && typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && f.GetValue(mb) == null)
                        {
                            List<MonoBehaviour> found = all.Where(f.FieldType.IsInstanceOfType).ToList();
                            if (found.Count == 1)
                            {
                                f.SetValue(mb, found[0]);
                            }
                        }
                    }
                }
            }
            Unwired.Clear();
        }

        // What Resources.Load asks for.
        static void Prefabs()
        {
            GameObject error = Prefab("Prefab/pnl_Error_Allert", typeof(UIPanel), typeof(PopUpErrorHandler));
            error.SetActive(false);
            Button("btnAction", error.transform, error.GetComponent<PopUpErrorHandler>(), "btnActionClick");
            CoinPrefabs();
            TargetPrefab();
        }
    }
}
