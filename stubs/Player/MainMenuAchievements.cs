// The main menu's achievements (stand-in for the Unity project's scene objects): the achievements page and its row template, the unlock notice, the profile's recent strip.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void MainMenuAchievements(MainMenuManager m, Transform ui)
        {
            AchivementHandler page = m.pnl_Achivement.GetComponent<AchivementHandler>();
            page._Grid = Obj<UIGrid>("_Grid", page.transform);
            page._Grid.sorting = UIGrid.Sorting.Alphabetic;
            page._Grid.maxPerLine = 1;

            // One row of the list, copied per achievement.
            AchivementTableHandler row = Obj<AchivementTableHandler>("AchivementHolder", page.transform, false);
            row.AchivementHolder = page.gameObject;
            row.RewardCoins = Obj("RewardCoins", row.transform);
            row.lblPrizeCoins = Obj<UILabel>("lblPrizeCoins", row.RewardCoins.transform);
            row.RewardBucks = Obj("RewardBucks", row.transform);
            row.lblPrizeBucks = Obj<UILabel>("lblPrizeBucks", row.RewardBucks.transform);
            row.btnRedeem = Button("btnRedeem", row.transform, row, "CollectBtn").gameObject;
            row.btnRedeem.AddComponent<UILabel>().text = "Collect";
            page.AchivementHolder = row.gameObject;

            // The unlock notice: scaled in and out by its tween.
            AchivementEffectHandler notice = Obj<AchivementEffectHandler>("AchivementEffect", ui);
            notice.ScaleHandler = notice.gameObject.AddComponent<TweenScale>();
            notice.ScaleHandler.from = Vector3.zero;
            notice.ScaleHandler.enabled = false;
            notice.transform.localScale = Vector3.zero;

            // The recent achievements on the profile page.
            ProfileManager profile = m.pnl_Profile.GetComponent<ProfileManager>();
            if (profile.listaAchivement == null)
            {
                profile.listaAchivement = new GameObject[4];
                for (int i = 0; i < profile.listaAchivement.Length; i++)
                {
                    profile.listaAchivement[i] = Obj<UI2DSprite>("Achivement" + i, profile.transform).gameObject;
                }
            }
        }
    }
}
