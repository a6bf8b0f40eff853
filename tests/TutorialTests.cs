using System.Linq;
using AssetBundles;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        static void P(string s) { System.IO.File.AppendAllText("/tmp/htr.probe", s + "\n"); }

        static void Paint()
        {
            string error;
            Texture2D mask = AssetBundleManager.GetLoadedAssetBundle("targets", out error).m_AssetBundle.LoadAsset<Texture2D>("target01_mask");
            for (int x = 0; x < mask.width; x++)
                for (int y = 0; y < mask.height; y++)
                    mask.SetPixel(x, y, Color.red);
        }

        static void Shoot(Run run)
        {
            for (int i = 0; i < 60 && !(GameManager.gamestate == GameState.play && GameManager.Instance.playerTurn && GameManager.Instance.canShoot); i++) run.Do("wait 0.5");
            LookAtMouse.instance.transform.LookAt(LevelManager.Instance.currentTarget.transform.Find("hitPoint").TransformPoint(new Vector3(0, 0, -0.5f)));
            run.Do("wait 0.3", "click GameUiManager.onShootClick", "wait 1");
        }

        [Fact]
        public void Probe()
        {
            Run run = new Run("tut-device-1");
            P(run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "show") + TutorialManager.state);
            P(run.Do("tap btn_Iron", "wait 3", "tap btnStart", "wait 1", "scene") + TutorialManager.state + GameManager.gameMode);
            Paint();
            Shoot(run);
            P(run.Do("wait 5", "show", "tap btnNext", "wait 1", "scene", "show") + TutorialManager.state);
            P(run.Do("wait 8", "scene", "show") + TutorialManager.state + GameManager.useReplay);
            Paint();
            for (int i = 0; i < 10 && GameManager.gamestate != GameState.ended; i++) Shoot(run);
            P(run.Do("wait 4", "scene", "show") + TutorialManager.state);
            P(run.Do("tap btnNoAds", "wait 8", "scene", "show") + TutorialManager.state);
            P(run.Do("tap btn_EndTutorial", "wait 2", "show") + TutorialManager.state + " " + AchievementData.objectList["Ach029"].state);
            foreach (var e in Engine.Exceptions) P(e.ToString());
        }
    }
}
