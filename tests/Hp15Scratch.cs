using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Hp15Scratch
    {
        [Fact]
        public void Scratch()
        {
            Run run = new Run("hp15-scratch");
            string s = run.Do("click StartMenuManager.onLoginGuestClick", "wait 5", "scene");
            GameObject coins = GameObject.Find("btn_Coins");
            GameObject main = GameObject.Find("pnl_MainMenu");
            AnimationCoin.creaAnimationCoin(main, coins, main);
            AnimationCoin.creaAnimationBucks(main, GameObject.Find("btn_Bucks"), main, false);
            AnimationCoin.createPartcleCoin(coins, Vector3.zero);
            s += "\nafter start: " + Object.FindObjectsOfType<AnimationCoin>().Length + " " + Object.FindObjectsOfType<DestroyParticles>().Length + " " + AudioManager.instance.SFX.transform.Find("Added_money_Loop_Anim").GetComponent<AudioSource>().isPlaying;
            run.Do("wait 1.2");
            s += "\nafter 1.2: " + Object.FindObjectsOfType<AnimationCoin>().Length + " " + Object.FindObjectsOfType<DestroyParticles>().Length;
            run.Do("wait 2.5");
            s += "\nafter 3.7: " + Object.FindObjectsOfType<AnimationCoin>().Length + " " + Object.FindObjectsOfType<DestroyParticles>().Length + " " + AudioManager.instance.SFX.transform.Find("Added_money_Loop_Anim").GetComponent<AudioSource>().isPlaying;
            System.IO.File.WriteAllText("/tmp/hp15.scratch", s + "\n" + string.Join("\n", Engine.Exceptions));
        }
    }
}
