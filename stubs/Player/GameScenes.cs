// The match scenes (stand-in for the Unity project's scenario scenes, its Game and End scenes and the target prefab): the objects the match code finds and the fields it needs wired.
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using PlayFab.Json;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        // The scenes the title data's scenarios name; each is built by Scenario.
        static IEnumerable<string> ScenarioScenes()
        {
            return SimpleJson.DeserializeObject<JsonArray>(PlayFabServer.TitleData["Scenario"]).Select(s => (s as JsonObject)["scena"] as string).Distinct();
        }

        // A scenario scene: its scenery and camera, its ambient music, and the manager that adds the Game scene.
        static void Scenario()
        {
            Obj<Camera>("ScenarioCamera", null).gameObject.AddComponent<AudioListener>();
            Obj<MeshRenderer>("Left", null);
            Obj<MeshRenderer>("Right", null);
            Obj<AudioSource>("scenario_ambient_music", null);
            Transform ui = Obj<UIRoot>("UI Root", null).transform;
            GameSceneManager manager = Obj<GameSceneManager>("GameSceneManager", ui);
            manager.fakeLoading = Obj("fakeLoading", ui);
            Obj<UI2DSprite>("background", manager.fakeLoading.transform);
        }

        // The Game scene: the aiming camera with the gun, the match managers and the match's user interface.
        static void Game()
        {
            Camera main = Obj<Camera>("Main Camera", null);
            main.gameObject.tag = "MainCamera";
            main.gameObject.AddComponent<LookAtMouse>();
            Camera sight = Obj<Camera>("SightCamera", main.transform);
            sight.gameObject.AddComponent<Parkinson>();

            // The gun: its animations call back when it has come in (gunEnter) and half way out (gunExit).
            Gun gun = Obj<Gun>("Gun", sight.transform);
            gun.gameObject.AddComponent<RinculoAnimation>();
            Animator animator = gun.gameObject.AddComponent<Animator>();
            animator.AddEvent("gunEnter", 0.5f, "endChangeWeaponAnimation");
            animator.AddEvent("gunExit", 0.3f, "MiddleChangeWeaponAnimation");
            Obj<MeshRenderer>("scope", gun.transform);
            Obj<Camera>("zoomedCameraback", Obj<Camera>("zoomedCamera", gun.transform).transform);
            Obj<SpriteRenderer>("scopeSprite", gun.transform);
            MyMuzzleEffect muzzle = Obj<MyMuzzleEffect>("MuzzleEffect", gun.transform);
            muzzle.sprite = Obj<SpriteRenderer>("muzzle", muzzle.transform);
            muzzle.spriteGO = muzzle.sprite.gameObject;
            Obj<ShootEffect>("ShootEffect", gun.transform);

            GameObject managers = Obj("GameManagers", null);
            GameManager game = Obj<GameManager>("GameManager", managers.transform);
            game.cameraPalyer = main.transform;
            Obj<LevelManager>("LevelManager", managers.transform);
            WeaponManager weapon = Obj<WeaponManager>("WeaponManager", managers.transform);
            weapon.mainCamera = sight.gameObject;
            weapon.Gun = gun.gameObject;
            weapon.scopeMaterial = new[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
            Shooting shooting = Obj<Shooting>("Shooting", managers.transform);
            shooting.camera = sight;
            shooting.BucoPrefab = Obj("buco", shooting.transform, false);
            Obj<ReplayManager>("ReplayManager", managers.transform).cameraPalyer = sight.transform;

            Transform ui = Obj<UIRoot>("UI Root", null).transform;
            GameDataManager data = Obj<GameDataManager>("GameDataManager", ui);
            data.pnlLoading = game.loadingPanel = Obj("pnlLoading", ui, false);
            data.barraLoading = Obj<UI2DSprite>("barraLoading", data.pnlLoading.transform);
            data.lblLoadingLog = Obj<UILabel>("lblLoadingLog", data.pnlLoading.transform);
            game.PnlLoadingReplay = Obj("PnlLoadingReplay", ui, false);
            GameUi(ui);
            HitPoints(ui);
            GameDevTools(game, main.transform, ui);
        }

        static void GameUi(Transform ui)
        {
            GameUiManager gui = Obj<GameUiManager>("GameUi", ui);
            gui.PlayerUi = Obj("PlayerUi", ui);
            gui.btnShoot = Button("btnShoot", gui.PlayerUi.transform, gui, "onShootClick").gameObject;
            Button("btnScope", gui.PlayerUi.transform, gui, "onScopeClick");
            gui.btnPause = Button("btnPause", ui, gui, "onPauseClick").gameObject;
            PnlPause pause = Obj<PnlPause>("pnlPause", ui, false);
            Button("btnContinue", pause.transform, pause, "onContinueClick");
            Button("btnQuit", pause.transform, pause, "onQuitClick");
            gui.pnlPause = pause.gameObject;
            PnlErrorGame error = Obj<PnlErrorGame>("pnlError", ui, false);
            error.btnRetry = Button("btnRetry", error.transform, error, "onRestartClick").gameObject;
            error.btnContinue = Button("btnContinue", error.transform, error, "onContinueClick").gameObject;
            Button("btnQuit", error.transform, error, "onQuitClick");
            gui.pnlError = error.gameObject;
            PnlEndTutorial1Game endTutorial = Obj<PnlEndTutorial1Game>("pnlEndTut1", ui, false);
            Button("btnNext", endTutorial.transform, endTutorial, "onclick");
            gui.pnlEndTut1 = endTutorial.gameObject;
            gui.pnldebug = Obj("pnldebug", ui, false);
            gui.pnlSettings = Obj("pnlSettings", ui, false);
            gui.timerBar = Obj("timerBar", ui);
            gui.timerBarFill = Obj<UI2DSprite>("timerBarFill", gui.timerBar.transform);
            gui.lblTime = Obj<UILabel>("lblTime", gui.timerBar.transform);
            GameObject wind = Obj("wind", ui);
            gui.lblWind = Obj<UILabel>("lblWind", wind.transform);
            gui.windIcon = Obj("windIcon", wind.transform);
            gui.zeroRange = Obj("zeroRange", ui, false);
            gui.lblZzeroRange = Obj<UILabel>("lblZzeroRange", gui.zeroRange.transform);

            // One score strip a side: its holder slides in on its side's turn, its grid holds an entry per target.
            gui.PlayerHolder = Obj<TweenAlpha>("PlayerHolder", ui);
            gui._GridHolder01 = Obj<UIGrid>("Grid", gui.PlayerHolder.transform);
            gui.pointPrefab01 = ScoreEntry();
            gui.OpponentHolder = Obj<TweenAlpha>("OpponentHolder", ui);
            gui._GridHolder02 = Obj<UIGrid>("Grid", gui.OpponentHolder.transform);
            gui.pointPrefab02 = ScoreEntry();

            PnlAnimation banners = Obj<PnlAnimation>("pnlAnimation", ui);
            gui.pnlAnimation = banners.gameObject;
            banners.beginPlayerTurnAnim = Banner("beginPlayerTurnAnim", banners.transform);
            banners.beginOpponentTurnAnim = Banner("beginOpponentTurnAnim", banners.transform);
            banners.endMatcAnim = Banner("endMatcAnim", banners.transform);
            banners.endMatcAnim.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(banners, "endEndMAtchAnimation"));
            banners.missAnimation = Banner("missAnimation", banners.transform);
            banners.timeOverAnimation = Banner("timeOverAnimation", banners.transform);
            PnlTutorial1Game tutorial = Obj<PnlTutorial1Game>("pnlTutorial1", banners.transform, false);
            Button("btnStart", tutorial.transform, tutorial, "onclick");
            banners.pnlTutorial1 = tutorial.gameObject;
            banners.zeroRange = Obj("zeroRange", banners.transform, false);
            banners.lblZzeroRange = Obj<UILabel>("lblZzeroRange", banners.zeroRange.transform);
        }

        static GameObject ScoreEntry()
        {
            GameObject entry = Engine.Asset("Tar");
            entry.AddComponent<UI2DSprite>();
            entry.AddComponent<TarghetPointHandler>();
            return entry;
        }

        // A banner: hidden until shown, its text, and the tween that slides it in.
        static GameObject Banner(string name, Transform parent)
        {
            GameObject banner = Obj(name, parent, false);
            banner.AddComponent<TweenPosition>().enabled = false;
            Obj<UILabel>("lbl", banner.transform);
            return banner;
        }

        // The zoomed views of the target where the shots' holes and scores show, the player's and the opponent's.
        static void HitPoints(Transform ui)
        {
            HitPointManager hits = Obj<HitPointManager>("HitPointManager", ui);
            hits.PlayeTargetUi = TargetView("PlayerTargetUi", ui);
            hits.OpponentTargetUi = TargetView("OpponentTargetUi", ui);
            hits.spr_PlayeTarget = hits.PlayeTargetUi.GetComponent<HitPointUi>().spr_targetObj;
            hits.spr_OpponentTarget = hits.OpponentTargetUi.GetComponent<HitPointUi>().spr_targetObj;
        }

        static GameObject TargetView(string name, Transform ui)
        {
            HitPointUi view = Obj<HitPointUi>(name, ui);
            view.spr_targetObj = Obj<UI2DSprite>("spr_target", view.transform);
            foreach (string label in new[] { "lbl_score", "lbl_miss" })
            {
                GameObject go = Obj(label, view.transform);
                go.AddComponent<UILabel>();
                go.AddComponent<TweenAlpha>().enabled = false;
                go.AddComponent<TweenPosition>().enabled = false;
            }
            view.lbl_scoreObj = view.transform.Find("lbl_score").gameObject;
            view.lbl_miss = view.transform.Find("lbl_miss").gameObject;
            view.holeObj = Obj("hole", view.transform, false);
            Obj("hit", view.holeObj.transform);
            return view.gameObject;
        }

        // The End scene: the result, prize and XP of a match (or the end of training), the level-up panel.
        static void End()
        {
            Transform ui = Obj<UIRoot>("UI Root", null).transform;
            EndScreenManager end = Obj<EndScreenManager>("EndScreenManager", ui);
            end.mainPanel = Obj("mainPanel", ui, false);
            end.endTraining = Obj("endTraining", ui, false);
            end.tr_PlayerName = Obj<UILabel>("tr_PlayerName", end.endTraining.transform);
            end.tr_Score = Obj<UILabel>("tr_Score", end.endTraining.transform);
            end.pnlLoading = Obj("pnlLoading", ui, false);
            end.pnl_blockAds = Obj("pnl_blockAds", ui, false);
            end.btnContinue = Button("btnContinue", end.transform, end, "onContinueClick").gameObject;
            end.btnYesAds = Button("btnYesAds", end.transform, end, "onYesAdsClick").gameObject;
            end.btnNoAds = Button("btnNoAds", end.transform, end, "onNoAdsClick").gameObject;
            LevelUpPnl levelUp = Obj<LevelUpPnl>("levelUpPanel", ui, false);
            Button("btnContinue", levelUp.transform, levelUp, "onContinueClick");
            end.levelUpPanel = levelUp.gameObject;

            // The achievements the match unlocks are announced here: the notice, and the player's badge that it marks.
            AchivementEffectHandler notice = Obj<AchivementEffectHandler>("AchivementEffect", ui);
            notice.ScaleHandler = notice.gameObject.AddComponent<TweenScale>();
            notice.ScaleHandler.enabled = false;
            Obj<UI2DSprite>("img", Obj("Icon", Obj<ProfileHandler>("btn_Profile", ui).transform).transform);
        }

        // The target that LevelManager places for each of the level's targets: the face that is hit (its textures and collider) and the point it moves to.
        static void TargetPrefab()
        {
            GameObject target = Prefab("Prefab/Targets/target", typeof(TargetObj));
            TargetObj obj = target.GetComponent<TargetObj>();
            GameObject face = Obj("hitPoint", target.transform);
            face.tag = "target";
            // The prefab's own art until the targets bundle's arrives (the first tutorial starts its turn before).
            face.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { mainTexture = new Texture2D(2, 2) };
            face.AddComponent<MeshCollider>();
            obj.targetObj = face;
            obj.center = Obj("center", face.transform, false);
            obj.moveToObj = Obj("moveToObj", target.transform, false);
        }
    }
}
