using AssetBundles;
using PlayFab;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    public class HtCheck
    {
        readonly ITestOutputHelper log;
        public HtCheck(ITestOutputHelper log) { this.log = log; }
        const string FixedTargets = "{\"targets\":[{\"type\":0,\"targetid\":\"Target01\",\"x\":\"0\",\"y\":\"0\",\"z\":\"20\",\"scalex\":\"2\",\"scaley\":\"2\"},"
            + "{\"type\":0,\"targetid\":\"Target01\",\"x\":\"1\",\"y\":\"0\",\"z\":\"25\",\"scalex\":\"2\",\"scaley\":\"2\"},"
            + "{\"type\":0,\"targetid\":\"Target01\",\"x\":\"-1\",\"y\":\"0\",\"z\":\"30\",\"scalex\":\"2\",\"scaley\":\"2\"}]}";
        [Fact]
        public void RealMatch()
        {
            Run b = new Run("htc-b");
            b.Do("click StartMenuManager.onLoginGuestClick", "wait 6");
            Run run = new Run("htc-a", false);
            PlayFabServer.SetTitleData("LevelIron01", FixedTargets);
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 6");
            TutorialManager.completeTutorial();
            run.Do("click MainPanelHandler.CategoryIronClick", "wait 1", "click ScenarioHandler.onBtnPlayClick", "wait 8");
            string error;
            Texture2D mask = AssetBundleManager.GetLoadedAssetBundle("targets", out error).m_AssetBundle.LoadAsset<Texture2D>("target01_mask");
            for (int x = 0; x < mask.width; x++)
                for (int y = 0; y < mask.height; y++)
                    mask.SetPixel(x, y, Color.red);
            for (int k = 0; k < 3; k++)
            {
                for (int i = 0; i < 60 && !(GameManager.gamestate == GameState.play && GameManager.Instance.playerTurn); i++) run.Do("wait 0.5");
                LookAtMouse.instance.transform.LookAt(LevelManager.Instance.currentTarget.transform.Find("hitPoint").TransformPoint(new Vector3(0, 0, -0.5f)));
                run.Do("wait 0.3", "click GameUiManager.onShootClick", "wait 1"); log.WriteLine("state " + GameManager.gamestate + " turn " + GameManager.Instance.playerTurn);
            }
            run.Do("wait 3");
            log.WriteLine(run.Do("show", "click EndScreenManager.onNoAdsClick", "wait 4", "scene"));
            log.WriteLine(string.Join(",", PlayFabServer.LoggedIn.Statistics));
            log.WriteLine(run.Do("click MainPanelHandler.OnTournamentClick", "wait 3", "show", "tap btn_Leaderboard", "wait 2", "show"));
            foreach (var e in Engine.Exceptions) log.WriteLine("EXC " + e);
        }
    }
}
