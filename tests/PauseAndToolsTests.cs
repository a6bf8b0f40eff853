/*
 * Covers game-wide behaviour outside the menus. It checks that timers move on by the time spent
 * paused, that losing the network stops time until the retry restarts the game, and that a level
 * saved by the in-game editor loads back into identical targets. Targets describes every placed
 * target as a string and also returns their transforms, so a test can compare both the values and
 * the object identities.
 */
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using PlayFab;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PauseAndToolsTests
    {
        // The first tutorial's level with a fixed, a moving and a turning target.
        const string Level = "{\"targets\":[{\"type\":0,\"targetid\":\"Target01\",\"x\":\"0\",\"y\":\"0\",\"z\":\"15\",\"scalex\":\"1.5\",\"scaley\":\"1.5\"},"
            + "{\"type\":1,\"targetid\":\"Target01\",\"speed\":\"3\",\"waitTime\":\"1\",\"tox\":\"2\",\"toy\":\"0\",\"toz\":\"25\",\"x\":\"-2\",\"y\":\"0.5\",\"z\":\"25\",\"scalex\":\"1\",\"scaley\":\"2\"},"
            + "{\"type\":2,\"targetid\":\"Target01\",\"timeup\":\"2\",\"timedown\":\"1.5\",\"x\":\"1\",\"y\":\"0\",\"z\":\"30\",\"scalex\":\"1\",\"scaley\":\"1\"}]}";

        static List<string> Targets(out List<Transform> objects)
        {
            // The targets are read as the children of LevelManager's targets object, in child
            // order.
            Transform parent = LevelManager.Instance.targets.transform;
            objects = Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToList();
            // Each string holds the id, type, position, scale, movement and timing fields, so two
            // lists are equal only if every target matches on all of them.
            return objects.Select(t => t.GetComponent<TargetObj>()).Select(o => o.targetId + " " + o.type + " " + o.transform.position + " " + o.transform.localScale
                + " " + o.speed + " " + o.waitTime + " " + o.moveToObj.transform.position + " " + o.timeUp + " " + o.timeDown).ToList();
        }

        [Fact]
        public void ResumingMovesEveryTimerOnByTheTimeAway()
        {
            Run run = new Run();
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            // A 60-second timer is started just before the game is paused for 2 seconds.
            TimerManager.instance.AddTimer("freeCoinTimer", 60);
            run.Do("pause 2");
            // 60 - 2 leaves 58, and the frames around the pause take a little more, hence the
            // range of 56.5 to 58. Resuming must also restore a time scale of 1.
            Assert.InRange(TimerManager.instance.getDuration("freeCoinTimer"), 56.5f, 58f);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ThreeFailedProbesStopTimeAndTheRetryRestartsTheGame()
        {
            Run run = new Run();
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "set network off");
            // Nine seconds without the network is not yet enough for the error to show.
            Assert.DoesNotContain("Connection error", run.Do("wait 9", "show"));
            // Three seconds later the error is shown and time is stopped, with a time scale of 0.
            Assert.Contains("title: Connection error", run.Do("wait 3", "show"));
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("Design ERROR:ConnectionError:NoConnection:TimerManager", GameAnalytics.Events);
            // The retry must land on exactly the StartMenu scene, with the time scale back at 1.
            Assert.Equal("StartMenu\n", run.Do("set network on", "tap btnAction", "wait 1", "scene"));
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ALevelSavedByTheEditorLoadsBackIntoTheSameTargets()
        {
            Run run = new Run();
            PlayFabServer.SetTitleData("LevelTutorial", Level);
            // btn_Iron and btnStart open the tutorial level whose title data was set above.
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "tap btn_Iron", "wait 3", "tap btnStart", "wait 2");
            List<Transform> placed, loaded;
            List<string> saved = Targets(out placed);
            // The level is saved through the editor and then loaded back as targetset1.
            run.Do("click GameManager.onSaveLevelClick", "wait 1", "click DataManager.getLevelData targetset1", "wait 1");
            // The loaded targets must match the saved descriptions in the same order.
            Assert.Equal(saved, Targets(out loaded));
            // None of the loaded transforms is one of the placed ones, so the load built new
            // objects.
            Assert.Empty(loaded.Intersect(placed));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
