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
        static readonly string[] Effects =
        {
            "Added_banknote", "Added_banknote_Anim", "Added_money_Loop", "Added_money_Loop_Anim", "Click_generic", "Crate_Loop",
            "Item_Select_ALT", "Jingle_neg", "Jingle_pos", "Menu_Loop", "OpenCrate", "level_up", "repair_weapon", "scenario_playerLoop",
            "shoot_sfx", "star_reward", "target_hit_sfx", "target_time_out", "upgrade_weapon", "wheel_end", "wheel_loop", "xp",
            "target_text_effect_MISS", "target_text_effect_txt_perfect", "target_text_effect_txt_great", "target_text_effect_txt_good",
            "target_text_effect_txt_poor", "target_text_effect_txt_bad", "target_text_effect_txt_miss"
        };

        public static void Register()
        {
            Engine.Scenes.Clear();
            Engine.BuildScenes.Clear();
            Add("StartMenu", StartMenu);
            Add("MainMenu", MainMenu);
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

        // The scene's script fields of the game's own types, wired to the one object of that type, as a scene does.
        static void Wire()
        {
            Assembly game = typeof(DataManager).Assembly;
            List<MonoBehaviour> all = Engine.AllObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in all.Where(m => m.GetType().Assembly == game))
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
        }

        // What Resources.Load asks for.
        static void Prefabs()
        {
            GameObject error = Prefab("Prefab/pnl_Error_Allert", typeof(UIPanel), typeof(PopUpErrorHandler));
            error.SetActive(false);
            Button("btnAction", error.transform, error.GetComponent<PopUpErrorHandler>(), "btnActionClick");
        }

        // The first scene: the managers the game keeps across scenes, and the start screen.
        static void StartMenu()
        {
            GameObject managers = Obj("Managers", null);
            managers.AddComponent<DontDestroyonload>();
            foreach (Type t in new[]
            {
                typeof(DEBUGmanager), typeof(DataManager), typeof(PlayfabManager), typeof(TimerManager), typeof(TournamentManager),
                typeof(TutorialManager), typeof(LoadAssetBundles), typeof(FacebookManager), typeof(AchivementChecker),
                typeof(AnaliticsManager), typeof(GlobalGooglePlayManager), typeof(OneSignalPushManager)
            })
            {
                Obj(t.Name, managers.transform).AddComponent(t);
            }
            AudioManager audio = Obj<AudioManager>("AudioManager", managers.transform);
            audio.SFX = Obj("SFX", audio.transform);
            audio.MUSIC = Obj("MUSIC", audio.transform);
            foreach (string effect in Effects)
            {
                Obj<AudioSource>(effect, audio.SFX.transform);
            }
            Obj<AudioSource>("Menu_Loop", audio.MUSIC.transform);

            Transform ui = Obj<UIRoot>("UI Root", null).transform;
            StartMenuManager start = Obj<StartMenuManager>("StartMenu", ui);
            start.AnaliticsHolder = managers.GetComponentInChildren<AnaliticsManager>().gameObject;
            start.loginContainer = Obj("loginContainer", ui);
            Button("btn_Guest", start.loginContainer.transform, start, "onLoginGuestClick");
            Button("btn_Facebook", start.loginContainer.transform, start, "OnFacebookLoginClick");
            start.devPanel = Obj("devPanel", ui);
            Button("btn_DebugAnalitics", start.devPanel.transform, start, "DebugAnalitics");
            Button("btn_NewUser", start.devPanel.transform, start, "onNewUserClick");
            Button("btn_AdsNetwork", start.devPanel.transform, start, "ShowAdsNetworkClick");
            start.loadingPanel = Obj("pnl_Loading", ui, false);
            start.loadingPanel.AddComponent<PnlLoadingIntro>();
            start.pnl_GenericPopUp = Obj("pnl_GenericPopUp", ui, false);
            start.pnl_GenericPopUp.AddComponent<PopUpHandler>();
            start.pnl_Popup_fbLogin = Obj("pnl_Popup_fbLogin", ui, false);
            start.pnl_Popup_fbLogin.AddComponent<PopUpFacebookHandler>();
            Obj("pnl_Loading2", ui);
        }
    }
}
