using System;
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using System.Linq;

public class DailyHandler : MonoBehaviour
{
    public GameObject Ruota;
    public GameObject btnShoot;
    public TweenAlpha sfondo;
    public List<GameObject> Sparo;
    public UI2DSprite Reward;
    public GameObject ProceddBtn;
    public GameObject Arma;
    public GameObject Muzle;
    public GameObject RuotaAnimazione;
    public UILabel lblReward;
    public UILabel lblRewardQuantity;
    public UILabel lblFire;
    public GameObject lblHolder01;
    public GameObject lbl_tap_to_spin;
    public GameObject RespinBtn;
    public GameObject BtnTop;
    public UI2DSprite Rew01;
    public UI2DSprite Rew02;
    public UI2DSprite Rew03;
    public UI2DSprite Rew04;
    public UI2DSprite Rew05;
    public UI2DSprite Rew06;
    public UI2DSprite Rew07;
    public UI2DSprite Rew08;
    public UILabel Rew01Text;
    public UILabel Rew02Text;
    public UILabel Rew03Text;
    public UILabel Rew04Text;
    public UILabel Rew05Text;
    public UILabel Rew06Text;
    public UILabel Rew07Text;
    public UILabel Rew08Text;
    public UILabel lblDebug;
    public GameObject coinsHolder, bucksHolder;


    private bool hotirato;
    private bool vintoCrate;
    private bool rewardReady;
    private List<string> RewardList = new List<string>();
    private int numberofspin;
    private Dictionary<string, string> DailyReward;
    private bool RuotaHaGirato;

    void OnEnable()
    {

        if (DEBUGmanager.isDevelopmentBuild)
        {
            lblDebug.gameObject.SetActive(true);
        }
        else
        {
            lblDebug.gameObject.SetActive(false);
        }


        AudioManager.stopEffectLoop("Added_money_Loop_Anim");
        AudioManager.stopEffectLoop("Added_banknote_Anim");
        AudioManager.stopEffectLoop("Added_money_Loop");
        AudioManager.stopEffectLoop("Added_banknote");
        AudioManager.stopEffectLoop("xp");
        

        loadWeaponSprite();
        
        if (DEBUGmanager.isDevelopmentBuild)
        {
            Respin();
        }
        lblRewardQuantity.text = LocalizedString.GetText("lbl_tap_start");

        if (PlayerData.Instance.NumberOfSpin >= DailyExtraData.objectList.Count)
        {
            PlayerData.Instance.NumberOfSpin = 0;
        }
        PlayerData.Instance.NumberOfSpin++;
        numberofspin = PlayerData.Instance.NumberOfSpin;
        PlayfabManager.Instance.savePlayerStat("NumberOfspin", numberofspin);
        btnShoot.SetActive(false);
        ProceddBtn.SetActive(false);
        
        chooseReward();
        populateReward();
        lbl_tap_to_spin.GetComponent<TweenScale>().PlayForward();

        lblDebug.text = " Numero Sprin " + numberofspin;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void populateReward()
    {
        numberofspin = PlayerData.Instance.NumberOfSpin;
        DailyExtraData myData = DailyExtraData.objectList[numberofspin.ToString()];

        foreach (DailyBonusData data in DailyBonusData.objectList.Values)
        {
            if (data.id == myData.Bonus01_ID)
            {
                StartCoroutine(LoadAssetBundles.insance.setSprite("icone",data.menuicon,Rew01));
                Rew01Text.text = data.quantity.ToString();

            }
            if (data.id == myData.Bonus02_ID)
            {
                StartCoroutine(LoadAssetBundles.insance.setSprite("icone", data.menuicon, Rew02));
                Rew02Text.text = data.quantity.ToString();
            }
            if (data.id == myData.Bonus03_ID)
            {
                StartCoroutine(LoadAssetBundles.insance.setSprite("icone", data.menuicon, Rew03));
                Rew03Text.text = data.quantity.ToString();
            }
            if (data.id == myData.Bonus04_ID)
            {
                StartCoroutine(LoadAssetBundles.insance.setSprite("icone", data.menuicon, Rew04));
                Rew04Text.text = data.quantity.ToString();
            }
            if (data.id == myData.Bonus05_ID)
            {
                StartCoroutine(LoadAssetBundles.insance.setSprite("icone", data.menuicon, Rew05));
                Rew05Text.text = data.quantity.ToString();
            }
            if (data.id == myData.Bonus06_ID)
            {
                StartCoroutine(LoadAssetBundles.insance.setSprite("icone", data.menuicon, Rew06));
                Rew06Text.text = data.quantity.ToString();
            }
            if (data.id == myData.Bonus07_ID)
            {
                StartCoroutine(LoadAssetBundles.insance.setSprite("icone", data.menuicon, Rew07));
                Rew07Text.text = data.quantity.ToString();
            }
            if (data.id == myData.Bonus08_ID)
            {
                StartCoroutine(LoadAssetBundles.insance.setSprite("icone", data.menuicon, Rew08));
                Rew08Text.text = data.quantity.ToString();
            }

        }



    }

    void chooseReward()
    {
        numberofspin = PlayerData.Instance.NumberOfSpin;
        PlayfabManager.Instance.runCloudCode("DailyCloud", new { numberofspin, PlayerData.Instance.playerId }, RewardReady);
    }

    public void RewardReady(string result)
    {

        var r = PlayFab.SimpleJson.DeserializeObject<PlayFab.Json.JsonObject>(result);



        if (r["code"] as string == "200")
        {
            rewardReady = true;
            DailyReward = new Dictionary<string, string>();
            DailyReward.Add("idBuonus", r["bonus_id"] as string);
        }

    }

    public void ShootClick()
    {

        if (RuotaHaGirato)
        {
            lblFire.gameObject.SetActive(false);
            Arma.GetComponent<TweenScale>().PlayForward();
            Muzle.SetActive(true);
            Muzle.GetComponent<TweenAlpha>().PlayForward();

            if (!hotirato)
            {
                if (rewardReady)
                {
                    hotirato = true;
                    AudioManager.playEffect("shoot_sfx");
                    Invoke("giraAncoraUnPo", 1f);
                    btnShoot.SetActive(false);
                    AnaliticsManager.SendDesignEvent("SPINBONUS:" + DailyReward["idBuonus"]);

                    switch (DailyReward["idBuonus"])
                    {
                        case "Bonus01":
                            Sparo[0].SetActive(true);
                            break;
                        case "Bonus02":
                            Sparo[1].SetActive(true);
                            break;
                        case "Bonus03":
                            Sparo[2].SetActive(true);
                            break;
                        case "Bonus04":
                            Sparo[3].SetActive(true);
                            break;
                        case "Bonus05":
                            Sparo[4].SetActive(true);
                            break;
                        case "Bonus06":
                            Sparo[5].SetActive(true);
                            break;
                        case "Bonus07":
                            Sparo[6].SetActive(true);
                            break;
                        case "Bonus08":
                            Sparo[7].SetActive(true);
                            break;
                    }
                }
                else
                {
                    Invoke("ShootClick", 1f);
                }

            }
        }
        else
        {
            startWeelClick();
        }






    }

    public void giraAncoraUnPo()
    {
        AudioManager.stopEffectLoop("wheel_loop");
        AudioManager.playEffect("wheel_end");
        Ruota.GetComponent<TweenRotation>().enabled = false;
        RuotaAnimazione.GetComponent<TweenRotation>().enabled = true;
    }

    public void startWeelClick()
    {
        if (!RuotaHaGirato)
        {
            RuotaHaGirato = true;
            Arma.GetComponent<TweenPosition>().PlayForward();
            lbl_tap_to_spin.GetComponent<TweenScale>().PlayReverse();
            lblFire.gameObject.SetActive(true);
            AudioManager.playEffectLoop("wheel_loop");
            Ruota.GetComponent<TweenRotation>().PlayForward();
            btnShoot.SetActive(true);
        }
    }

    public void SetReward()
    {
        AudioManager.playEffect("star_reward");
        ProceddBtn.SetActive(true);
        sfondo.PlayForward();
        lblReward.gameObject.SetActive(true);
        lblReward.text = "+" + DailyBonusData.objectList[DailyReward["idBuonus"]].quantity;
        lblHolder01.GetComponent<TweenScale>().enabled = true;
        StartCoroutine(LoadAssetBundles.insance.setSprite("icone", DailyBonusData.objectList[DailyReward["idBuonus"]].menuicon, Reward));

        if (DailyBonusData.objectList[DailyReward["idBuonus"]].type == "Crate")
        {
            vintoCrate = true;
            lblReward.text += " " + LocalizedString.GetText("lbl_free_crate");
        }
        if (DailyBonusData.objectList[DailyReward["idBuonus"]].type == "Respin")
        {
            RespinBtn.SetActive(true);
            ProceddBtn.SetActive(false);
            lblReward.text = LocalizedString.GetText("lbl_respin");

        }

        Reward.gameObject.SetActive(true);
    }


    public void ProceddClick()
    {
        ProceddBtn.SetActive(false);
        if (DailyBonusData.objectList[DailyReward["idBuonus"]].type == "Bucks")
        {
            AnimationCoin.creaAnimationBucks(Reward.gameObject, bucksHolder, gameObject, true, bucksHolder);
            Invoke("DaiBugs", 1f);
        }

        if (DailyBonusData.objectList[DailyReward["idBuonus"]].type == "Coins")
        {
            AnimationCoin.creaAnimationCoin(Reward.gameObject, coinsHolder, gameObject, true, coinsHolder);
            Invoke("Daicoin", 1f);
        }

        if (vintoCrate)
        {
            MainMenuManager.instance.openCratesMenu(true);
        }

        Invoke("ChiudiPanello", 3);
    }

    public void ChiudiPanello()
    {
        gameObject.SetActive(false);
    }

    void DaiBugs()
    {
        PlayerData.addMoney(DailyBonusData.objectList[DailyReward["idBuonus"]].quantity, CurrencyType.Curr2, "none", string.Empty);
        AnaliticsManager.SendResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "bucks", DailyBonusData.objectList[DailyReward["idBuonus"]].quantity, "BonusDaily", DailyBonusData.objectList[DailyReward["idBuonus"]].id);
    }

    void Daicoin()
    {
        PlayerData.addMoney(DailyBonusData.objectList[DailyReward["idBuonus"]].quantity, CurrencyType.Curr1, "none", string.Empty);
        AnaliticsManager.SendResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "coins", DailyBonusData.objectList[DailyReward["idBuonus"]].quantity, "BonusDaily", DailyBonusData.objectList[DailyReward["idBuonus"]].id);
    }

    public void Respin()
    {
        vintoCrate = false;
        BtnTop.SetActive(true);
        hotirato = false;
        rewardReady = false;
        RuotaHaGirato = false;
        int dd = UnityEngine.Random.Range(0, RewardList.Count);
        chooseReward();
        Ruota.GetComponent<TweenRotation>().enabled = false;
        RuotaAnimazione.GetComponent<TweenRotation>().enabled = false;
        ProceddBtn.SetActive(false);
        Arma.SetActive(true);
        Muzle.SetActive(false);
        RespinBtn.SetActive(false);
        Reward.gameObject.SetActive(false);
        Muzle.GetComponent<TweenAlpha>().ResetToBeginning();
        lblHolder01.GetComponent<TweenScale>().ResetToBeginning();
        Arma.GetComponent<TweenPosition>().ResetToBeginning();
        lbl_tap_to_spin.GetComponent<TweenScale>().ResetToBeginning();
        lblRewardQuantity.text = LocalizedString.GetText("lbl_tap_start");
        RuotaAnimazione.GetComponent<TweenRotation>().ResetToBeginning();
        sfondo.PlayReverse();
        for (int ii = 0; ii < Sparo.Count; ii++)
        {
            Sparo[ii].SetActive(false);
        }
        nascondiArma();
    }

    public void nascondiArma()
    {
        Arma.GetComponent<TweenPosition>().PlayReverse();
    }



    public void loadWeaponSprite()
    {
        SightData swd = SightData.objectList[WeaponData.wapons[PlayerWeaponData.BaseWeaponId].sighticon];

        MyMuzzleEffect mme = FindObjectOfType<MyMuzzleEffect>();
        switch (WeaponData.wapons[PlayerWeaponData.BaseWeaponId].category)
        {
            case CategoryMode.iron:
                StartCoroutine(LoadAssetBundles.insance.setSprite("ironweapons", swd.icon,Arma.GetComponent<UI2DSprite>()));

                if (swd.muzleicon != string.Empty) StartCoroutine(LoadAssetBundles.insance.setSprite("ironweapons", swd.muzleicon, Muzle.GetComponent<UI2DSprite>()));
                if (WeaponData.wapons[PlayerWeaponData.BaseWeaponId].sfx != string.Empty) StartCoroutine(LoadAssetBundles.insance.setAudioEffect("ironweapons",WeaponData.wapons[PlayerWeaponData.BaseWeaponId].sfx,AudioManager.instance.shoot_sfx));
                break;
            case CategoryMode.tele:
                StartCoroutine(LoadAssetBundles.insance.setSprite("teleweapons", swd.icon, Arma.GetComponent<UI2DSprite>()));
                
                if (swd.muzleicon != string.Empty) StartCoroutine(LoadAssetBundles.insance.setSprite("teleweapons", swd.muzleicon, mme.sprite));
                if (WeaponData.wapons[PlayerWeaponData.BaseWeaponId].sfx != string.Empty) StartCoroutine(LoadAssetBundles.insance.setAudioEffect("teleweapons", WeaponData.wapons[PlayerWeaponData.BaseWeaponId].sfx, AudioManager.instance.shoot_sfx));
                break;
            case CategoryMode.acog:
                StartCoroutine(LoadAssetBundles.insance.setSprite("acogweapons", swd.icon, Arma.GetComponent<UI2DSprite>()));
                
                if (swd.muzleicon != string.Empty) StartCoroutine(LoadAssetBundles.insance.setSprite("acogweapons", swd.muzleicon, mme.sprite));
                if (WeaponData.wapons[PlayerWeaponData.BaseWeaponId].sfx != string.Empty) StartCoroutine(LoadAssetBundles.insance.setAudioEffect("acogweapons", WeaponData.wapons[PlayerWeaponData.BaseWeaponId].sfx, AudioManager.instance.shoot_sfx));
                break;
            default:
                break;
        }
    }
}
