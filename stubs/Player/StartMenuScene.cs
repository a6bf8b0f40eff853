// The start scene (stand-in for the Unity project's StartMenu scene): the managers the game keeps across scenes, and the start screen.
using System;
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
            PopUpFacebookHandler fbLogin = start.pnl_Popup_fbLogin.AddComponent<PopUpFacebookHandler>();
            fbLogin.Title = Obj<UILabel>("Title", fbLogin.transform);
            fbLogin.Title.text = "Facebook";
            fbLogin.Text = Obj<UILabel>("Text", fbLogin.transform);
            fbLogin.Text.text = "This device last played with another Facebook account. Continue with this one?";
            fbLogin.btn1 = Obj<UIButton>("btn1", fbLogin.transform);
            fbLogin.btnText = Obj<UILabel>("btnText", fbLogin.btn1.transform);
            fbLogin.btnText.text = "OK";
            fbLogin.close = Button("close", fbLogin.transform, managers.GetComponentInChildren<PlayfabManager>(), "continueGuest");
            // The scene leaves the profile picture empty until Facebook's is loaded.
            FacebookManager facebook = managers.GetComponentInChildren<FacebookManager>();
            Engine.Later(() => facebook.profileImage = null);
            StartMenuDevTools(start, managers.transform);
        }
    }
}
