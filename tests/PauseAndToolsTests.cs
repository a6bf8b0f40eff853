using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PauseAndToolsTests
    {
        [Fact]
        public void ResumingMovesEveryTimerOnByTheTimeAway()
        {
            Run run = new Run();
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5");
            float before = TimerManager.instance.getDuration("tournamentTimer");
            run.Do("pause 2");
            Assert.InRange(before - TimerManager.instance.getDuration("tournamentTimer"), 2f, 2.1f);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ThreeFailedProbesStopTimeAndTheRetryRestartsTheGame()
        {
            Run run = new Run();
            run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "set network off");
            Assert.DoesNotContain("Connection error", run.Do("wait 9", "show"));
            Assert.Contains("title: Connection error", run.Do("wait 2", "show"));
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("Design ERROR:ConnectionError:NoConnection:TimerManager", GameAnalytics.Events);
            Assert.Equal("StartMenu\n", run.Do("set network on", "tap btnAction", "wait 1", "scene"));
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
