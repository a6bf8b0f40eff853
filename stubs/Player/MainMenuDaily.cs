// The main menu's daily wheel and free coins (stand-in for the Unity project's scene objects): the wheel with its tweens and their ends, the free-coins page and its buttons.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void MainMenuDaily(MainMenuManager m, Transform ui)
        {
            DailyHandler daily = m.pnl_Dayli.GetComponent<DailyHandler>();
            // The wheel spins for a while; if the player has not shot by its end, the gun fires.
            daily.Ruota = Obj("Ruota", daily.transform);
            DailyTween<TweenRotation>(daily.Ruota, 3f, daily, "ShootClick").to = new Vector3(0, 0, -1080);
            // The last slow turn onto the drawn bonus; its end shows the reward.
            daily.RuotaAnimazione = Obj("RuotaAnimazione", daily.Ruota.transform);
            DailyTween<TweenRotation>(daily.RuotaAnimazione, 2f, daily, "SetReward").to = new Vector3(0, 0, -360);
            daily.Sparo = new List<GameObject>();
            for (int i = 1; i <= 8; i++)
            {
                daily.Sparo.Add(Obj("Sparo0" + i, daily.Ruota.transform, false));
            }
            daily.Arma = Obj<UI2DSprite>("Arma", daily.transform).gameObject;
            DailyTween<TweenPosition>(daily.Arma, 0.5f, null, null);
            DailyTween<TweenScale>(daily.Arma, 0.2f, null, null);
            daily.Muzle = Obj<UI2DSprite>("Muzle", daily.Arma.transform, false).gameObject;
            DailyTween<TweenAlpha>(daily.Muzle, 0.2f, null, null);
            daily.lbl_tap_to_spin = Obj("lbl_tap_to_spin", daily.transform);
            DailyTween<TweenScale>(daily.lbl_tap_to_spin, 0.5f, null, null);
            daily.lblHolder01 = Obj("lblHolder01", daily.transform);
            DailyTween<TweenScale>(daily.lblHolder01, 0.5f, null, null);
            daily.lblReward = Obj<UILabel>("lblReward", daily.lblHolder01.transform, false);
            daily.Reward = Obj<UI2DSprite>("Reward", daily.lblHolder01.transform, false);
            daily.lblFire = Obj<UILabel>("lblFire", daily.transform, false);
            daily.BtnTop = Button("BtnTop", daily.transform, daily, "startWeelClick").gameObject;
            daily.btnShoot = Button("btnShoot", daily.transform, daily, "ShootClick").gameObject;
            daily.ProceddBtn = Button("ProceddBtn", daily.transform, daily, "ProceddClick").gameObject;
            daily.RespinBtn = Button("RespinBtn", daily.transform, daily, "Respin").gameObject;
            daily.RespinBtn.SetActive(false);

            FreeCoinHandler free = m.pnl_Free_Coin.GetComponent<FreeCoinHandler>();
            free.PopUp = m.pnl_PopUp_Cur;
            free.btnFreeCoin = Button("btnFreeCoin", free.transform, free, "FreeCoinBtn");
            free.AdsBtn = Button("AdsBtn", free.transform, free, "VideoAdsBtn").gameObject;
            free.AdsBtn.AddComponent<UILabel>().text = "Video";
            Button("btnClose", free.transform, free, "CloseBtn");
        }

        // A tween that waits to be played, and the script method its end calls.
        static T DailyTween<T>(GameObject go, float duration, MonoBehaviour target, string onFinished) where T : UITweener
        {
            T tween = go.AddComponent<T>();
            tween.duration = duration;
            tween.enabled = false;
            if (target != null)
            {
                tween.onFinished.Add(new EventDelegate(target, onFinished));
            }
            return tween;
        }
    }
}
