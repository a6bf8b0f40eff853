/*
 * Animates the level-up panel. Start reads the player's level and xp, reports the new level to the
 * achievement checker and fills the xp bar up to the level threshold at two points per frame. The
 * first endAnimation plays the level-up sound and badge, switches to the next level's requirement
 * and refills the bar from zero to the leftover xp; the second call only stops the loop sound.
 * Continuing stops everything and loads the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vector2 = UnityEngine.Vector2;

// Inizializza il pnl ed il suo contenuto sulla base dei parametri assegnati

public class LevelUpPnl : MonoBehaviour
{
    public TweenScale Badge;
    public UILabel lblLvlVal;
    public UILabel lblCoinRewardVal;
    public UILabel lblBucksRewardVal;
    public GameObject Bucks;
    public GameObject Coins;
    public UILabel lblxp;
    public UI2DSprite xpBar;
    /// <summary>
    /// Set by the first endAnimation, so the end of the second fill does not start a third.
    /// </summary>
    bool secondoGiro = false;
    private Vector2 levelReward;
    private int livelloPrecedente;
    private int livelloCorrente;
    private int xpPerIlprossimoLivello;
    private int quantinerimangono;

    // Start is called before the first frame update
    void Start()
    {
        livelloPrecedente = PlayerData.Instance.level;
        livelloCorrente = PlayerData.Instance.level+1;
        xpPerIlprossimoLivello = PlayerData.XpForLEvelUp();
        lblLvlVal.text = livelloPrecedente.ToString();
        AchivementChecker.instance.SetValue(AchievementTipe.Raggiungi_Il_Livello_X, livelloCorrente);

        // Xp left over after reaching the threshold: needing 100 with 80 held and 50 gained gives
        // 50 - 20 = 30.
        quantinerimangono = EndScreenManager.CurrentXpGained - (xpPerIlprossimoLivello - PlayerData.Instance.xpPoint);

        // The threshold is both the target and the divisor, so this first pass ends with the bar
        // full.
        StartCoroutine(riempimentoBarra(xpPerIlprossimoLivello, xpPerIlprossimoLivello, PlayerData.Instance.xpPoint));
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator riempimentoBarra(int TO, int XpForLEvelUp, int CurrentXp)
    {
        AudioManager.playEffectLoop("xp");
        int TotCurrent = TO;

        // A zero target skips the loop and just shows the current ratio, with 0.01 as the smallest
        // visible fill.
        if (TotCurrent == 0)
        {
            float tempFloat;
            tempFloat = (float)CurrentXp / (float)XpForLEvelUp;
            if (tempFloat == 0)
            {
                tempFloat = 0.01f;
            }

            xpBar.fillAmount = tempFloat;

            lblxp.text = string.Empty + CurrentXp + "/" + xpPerIlprossimoLivello;
        }
        while (CurrentXp < TotCurrent)
        {
          
            // Counting by 2 per frame, going from 80 to 100 takes ten frames; the loop exits on
            // the first value at or past the target.
            CurrentXp += 2;
            float tempFloat;
            tempFloat = (float)CurrentXp / (float)XpForLEvelUp;
            if (tempFloat == 0)
            {
                tempFloat = 0.01f;
            }

            xpBar.fillAmount = tempFloat;
            lblxp.text = string.Empty + CurrentXp + "/" + xpPerIlprossimoLivello;
            yield return null;
        }

      

        endAnimation();
    }

    void endAnimation()
    {
        AudioManager.stopEffectLoop("xp");
        if (!secondoGiro)
        {
            AudioManager.playEffect("level_up");
            Badge.PlayForward();
            secondoGiro = true;
            // Updated before the second fill, so the label shows the next level's requirement.
            xpPerIlprossimoLivello = PlayerData.XpForLEvelUp(livelloCorrente + 1);
            lblLvlVal.text = livelloCorrente.ToString();
            StartCoroutine(riempimentoBarra(quantinerimangono, xpPerIlprossimoLivello, 0));
        }
        
    }
    public void onContinueClick()
    {
        StopAllCoroutines();
        AudioManager.stopEffectLoop("Added_money_Loop_Anim");
        AudioManager.stopEffectLoop("Added_banknote_Anim");

         AudioManager.stopEffectLoop("Added_money_Loop");
        AudioManager.stopEffectLoop("Added_banknote");

        AudioManager.stopEffectLoop("xp");
        AudioManager.playEffectLoop("Menu_Loop");
        SceneManager.LoadScene("MainMenu");
    }

    private void OnDisable()
    {
        AudioManager.stopEffectLoop("Added_money_Loop_Anim");
        AudioManager.stopEffectLoop("Added_banknote_Anim");
        AudioManager.stopEffectLoop("Added_money_Loop");
        AudioManager.stopEffectLoop("Added_banknote");
        AudioManager.stopEffectLoop("xp");
    }

}
