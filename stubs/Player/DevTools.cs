// The scene table's developer tools and small helper objects (stand-in for their parts of the Unity project's scenes and prefabs).
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        // The start scene's developer tools (shown in a development build), the helpers kept across scenes, the start screen's extras.
        static void StartMenuDevTools(StartMenuManager start, Transform managers)
        {
            Label(start.devPanel.transform.Find("btn_DebugAnalitics"), "Label", "Debug Analitics");
            Label(start.devPanel.transform.Find("btn_NewUser"), "Label", "New User");
            Label(start.devPanel.transform.Find("btn_AdsNetwork"), "Label", "Ads Network");
            DEBUGmanager debug = managers.GetComponentInChildren<DEBUGmanager>();
            Label(Button("btn_FakeReceive", start.devPanel.transform, debug, "setfakerecipe").transform, "LabelFakeReceive", "real receive");
            Label(Button("btn_StressTest", start.devPanel.transform, debug, "onstressTesOn").transform, "lblStressTEst", "stress off");
            Label(Button("btn_UniqueUser", start.devPanel.transform, debug, "uniqueuserclick").transform, "lblStressuniqueuser", "unique user on");
            Label(Button("btn_ForceAndroidId", start.devPanel.transform, debug, "forceAndroidIdClick").transform, "lblForceAndroidId", "Force Android ID: Off");
            managers.GetComponentInChildren<AnaliticsManager>().DebugAnlitics = false;

            Obj<Fps>("Fps", managers);
            DebugUiManager debugUi = Obj<DebugUiManager>("DebugUi", managers);
            debugUi.debugUi = Obj("debugUi", debugUi.transform);
            debugUi.OutputLabel = Obj<UILabel>("OutputLabel", debugUi.debugUi.transform);
            debugUi.replayname = Obj<UILabel>("replayname", debugUi.debugUi.transform);
            if (DEBUGmanager.isDevelopmentBuild)
            {
                GameObject example = Obj("FacebookExample", managers);
                example.AddComponent(typeof(DataManager).Assembly.GetType("Facebook.Unity.Example.AccessTokenMenu"));
                example.AddComponent(typeof(DataManager).Assembly.GetType("Facebook.Unity.Example.AppLinks"));
            }

            start.loginContainer.AddComponent<ResizeIpad>();
            start.gameObject.AddComponent<DetectDevice>();
            GameObject background = Obj("Background Camera", null);
            background.AddComponent<Camera>().targetTexture = new RenderTexture(64, 36, 0);
            background.AddComponent<BackgroundCamera>();
            UnityStandardAssets.ImageEffects.CustomBlurShader blur = background.AddComponent<UnityStandardAssets.ImageEffects.CustomBlurShader>();
            blur.blurShader = Shader.Find("Hidden/FastBlur");
            blur.blendShader = Shader.Find("Hidden/BlurBlend");

            // The first start's loading screen, kept across scenes until the Facebook sign-in hides it.
            DontDestroyonload2 loading = Obj<DontDestroyonload2>("pnl_Loading2", null);
            loading.obj = Engine.Asset("Loading");
            loading.obj.AddComponent<UIPanel>();
        }

        // The match's developer tools: the debug and settings buttons (shown in a development build's training), the level
        // editor's panel and the settings sliders; then the match's small view helpers.
        static void GameDevTools(GameManager game, Transform main, Transform ui)
        {
            GameUiManager gui = ui.GetComponentInChildren<GameUiManager>();
            PnlSettingsHandler settings = Obj<PnlSettingsHandler>("DevButtons", ui);
            settings.btnDebug = Button("btnDebug", settings.transform, gui, "toggleDebugPanel").gameObject;
            settings.btnDebug.SetActive(false);
            settings.btnsett = Button("btnsett", settings.transform, gui, "toggleSettingsPanel").gameObject;
            settings.btnsett.SetActive(false);
            Transform panel = gui.pnlSettings.transform;
            settings.lblCurrentWeapon = Obj<UILabel>("lblCurrentWeapon", panel);
            settings.windSlider = Slider("windSlider", panel, settings, "onWindSliderChange");
            settings.windLbl = Obj<UILabel>("windLbl", settings.windSlider.transform);
            settings.targetScaleSlider = Slider("targetScaleSlider", panel, settings, "onTargetScaleSliderChange");
            settings.lblTargetScale = Obj<UILabel>("lblTargetScale", settings.targetScaleSlider.transform);
            settings.sliRespiro = Slider("sliRespiro", panel, settings, "OnChangeBreathe");
            settings.lblrespiro = Obj<UILabel>("lblrespiro", settings.sliRespiro.transform);
            settings.slispeed = Slider("slispeed", panel, settings, "OnChangeSpeed");
            settings.lblspeed = Obj<UILabel>("lblspeed", settings.slispeed.transform);
            settings.sliinerzia = Slider("sliinerzia", panel, settings, "OnChangeInerzia");
            settings.lblinerzia = Obj<UILabel>("lblinerzia", settings.sliinerzia.transform);

            game.transform.parent.GetComponentInChildren<LevelManager>().labelLevelName = Label(gui.pnldebug.transform, "labelLevelName", "1");
            Label(Button("btnSaveLevel", gui.pnldebug.transform, game, "onSaveLevelClick").transform, "Label", "Save level");

            main.gameObject.AddComponent<ShakEffect>();
            HitCamera hit = Obj<HitCamera>("HitCamera", main, false);
            hit.gameObject.AddComponent<Camera>();
            hit.mainCamera = main;
            Transform gun = main.GetComponentInChildren<Gun>().transform;
            gun.Find("scope").gameObject.AddComponent<Breathe>();
            gun.Find("scopeSprite").gameObject.AddComponent<RenderOrder>();
            gun.GetComponentInChildren<MyMuzzleEffect>().sprite.gameObject.AddComponent<RenderOrder>().renderOrder = 1;
            foreach (HitPointUi view in ui.GetComponentsInChildren<HitPointUi>())
            {
                view.lbl_scoreObj.AddComponent<HitText>();
                view.spr_targetObj.gameObject.AddComponent<TargetHitValue>();
            }
        }

        static UISlider Slider(string name, Transform parent, MonoBehaviour target, string method)
        {
            UISlider slider = Obj<UISlider>(name, parent);
            slider.onChange.Add(new EventDelegate(target, method));
            return slider;
        }

        static UILabel Label(Transform parent, string name, string text)
        {
            UILabel label = Obj<UILabel>(name, parent);
            label.text = text;
            return label;
        }

        // The money flights and bursts that shops, crates, the daily wheel and the end screen load.
        static void CoinPrefabs()
        {
            foreach (string name in new[] { "moneyanim", "bucksanim" })
            {
                GameObject prefab = Prefab("Prefab/" + name, typeof(AnimationCoin));
                AnimationCoin anim = prefab.GetComponent<AnimationCoin>();
                anim.coin = Obj<UI2DSprite>("coin", prefab.transform);
                anim.coinTween = prefab.AddComponent<TweenPosition>();
                anim.coinTween.enabled = false;
                anim.coinTween.onFinished.Add(new EventDelegate(anim, "EndAniamtion"));
                anim.particleCoin = Obj<ParticleSystem>("particleCoin", prefab.transform, false).gameObject;
            }
            foreach (string name in new[] { "coinParticle", "bucksParticle" })
            {
                Prefab("Prefab/" + name, typeof(ParticleSystem), typeof(MeshRenderer), typeof(ParticleSortLayerScript), typeof(ParticleRenderOrder), typeof(DestroyParticles))
                    .GetComponent<ParticleSystem>().duration = 1.5f;
            }
        }
    }
}
