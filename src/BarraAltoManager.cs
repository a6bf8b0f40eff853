/*
 * Shows the player's coins (curr1) and bucks (curr2) in a top bar and animates each label when its
 * value changes. OnEnable stores both values and writes them without animation. Update compares
 * the live values with the stored ones every frame, starts counter or counterBack and a looping
 * sound, then stores the new value. Each coroutine steps its label toward the target, stops that
 * label's loop sound and, if an AnimationCoin exists, calls elimina on it. OnDisable and the two
 * store buttons stop all four loop sounds.
 */
using UnityEngine;
using System.Collections;

public class BarraAltoManager : MonoBehaviour
{
    [Header("UI")]
    public GameObject btnFreeCoin;
    public UILabel lblBucks;
    public UILabel lblCoin;

    /// <summary>
    /// These hold the last values seen, and the running coroutines also compare against them to
    /// know whether they are still current.
    /// </summary>
    int CoinsPrecedenti;
    int BuksPrecedenti;

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        // With no DataManager instance, the labels and stored values keep whatever they held
        // before.
        if (DataManager.Instance)
        {
            CoinsPrecedenti = DataManager.Instance.playerData.curr1;
            BuksPrecedenti = DataManager.Instance.playerData.curr2;

            lblCoin.text = string.Empty + DataManager.Instance.playerData.curr1;
            lblBucks.text = string.Empty + DataManager.Instance.playerData.curr2;
        }

    }

    void OnDisable()
    {
        AudioManager.stopEffectLoop("Added_money_Loop_Anim");
        AudioManager.stopEffectLoop("Added_banknote_Anim");
        AudioManager.stopEffectLoop("Added_money_Loop");
        AudioManager.stopEffectLoop("Added_banknote");
    }


    // Update is called once per frame
    void Update()
    {
        if (DataManager.Instance)
        {
            // The stored value is updated right after a coroutine starts, so each change starts
            // exactly one animation. A new change during a running animation starts a second
            // coroutine on the same label, and the earlier one stops at its next step.
            if (CoinsPrecedenti != DataManager.Instance.playerData.curr1)
            {
                if (DataManager.Instance.playerData.curr1 < CoinsPrecedenti)
                {
                    StartCoroutine(counterBack(lblCoin, CoinsPrecedenti, DataManager.Instance.playerData.curr1));

                    AudioManager.playEffectLoop("Added_money_Loop");
                }
                else if (DataManager.Instance.playerData.curr1 > CoinsPrecedenti)
                {
                    StartCoroutine(counter(lblCoin, CoinsPrecedenti, DataManager.Instance.playerData.curr1));

                    AudioManager.playEffectLoop("Added_money_Loop");
                }

                CoinsPrecedenti = DataManager.Instance.playerData.curr1;
            }

            if (BuksPrecedenti != DataManager.Instance.playerData.curr2)
            {
                if (DataManager.Instance.playerData.curr2 < BuksPrecedenti)
                {
                    StartCoroutine(counterBack(lblBucks, BuksPrecedenti, DataManager.Instance.playerData.curr2));

                    AudioManager.playEffectLoop("Added_banknote");
                }
                else if (DataManager.Instance.playerData.curr2 > BuksPrecedenti)
                {
                    StartCoroutine(counter(lblBucks, BuksPrecedenti, DataManager.Instance.playerData.curr2));

                    AudioManager.playEffectLoop("Added_banknote");
                }

                BuksPrecedenti = DataManager.Instance.playerData.curr2;
            }

        }
    }

    /// <summary>
    /// The loop sounds are stopped before navigating, so a running count does not keep playing them
    /// in the store.
    /// </summary>
    public void OnCoinsStoreClick()
    {
        AudioManager.stopEffectLoop("Added_money_Loop_Anim");
        AudioManager.stopEffectLoop("Added_banknote_Anim");
        AudioManager.stopEffectLoop("Added_money_Loop");
        AudioManager.stopEffectLoop("Added_banknote");
        AudioManager.playEffect("Click_generic");
        MainMenuManager.instance.gotoCoinStore();
    }
    public void OnBuckStoreClick()
    {
        AudioManager.stopEffectLoop("Added_money_Loop_Anim");
        AudioManager.stopEffectLoop("Added_banknote_Anim");
        AudioManager.stopEffectLoop("Added_money_Loop");
        AudioManager.stopEffectLoop("Added_banknote");
        AudioManager.playEffect("Click_generic");
        MainMenuManager.instance.gotoBucksStore();
    }

    /// <summary>
    /// Counts a label up from da to a. Gaps above 100 use float steps of gap/150 every 0.01 s; for
    /// example, 0→3000 adds 20 per tick, about 150 ticks. Smaller gaps add integers once per frame.
    /// For example, 0→25 adds 2 while more than 10 remain, reaching 16, then adds 1 nine times.
    /// </summary>
    IEnumerator counter(UILabel _label, int da, int a)
    {
        float partenza, arrivo, quanto, quantoAumenta;

        partenza = da;
        arrivo = a;
        quanto = arrivo - partenza;

        if (quanto > 100)
        {
            quantoAumenta = quanto / 150;

            while (partenza < arrivo)
            {
                partenza = partenza + quantoAumenta;
                // The cast truncates, so intermediate values show the whole part of the float.
                _label.text = string.Empty + ((int)partenza);

                yield return new WaitForSeconds(0.01f);
                // The stored value checked is picked by label identity: any label other than
                // lblCoin is compared against BuksPrecedenti.
                if (a != (_label == lblCoin ? CoinsPrecedenti : BuksPrecedenti)) yield break;
            }
            // This snaps to the exact target, since the float steps can overshoot it or leave a
            // fraction.
            partenza = arrivo;
            _label.text = string.Empty + ((int)partenza);
        }
        else
        {
            while (da < a)
            {
                if (a - da > 2000)
                {
                    da += 200;
                }
                else if (a - da > 1000)
                {
                    da += 100;
                }
                else if (a - da > 100)
                {
                    da += 10;
                }
                else if (a - da > 10)
                {
                    da += 2;
                }
                else
                {
                    da++;
                }
                _label.text = string.Empty + da;
                yield return null;
                if (a != (_label == lblCoin ? CoinsPrecedenti : BuksPrecedenti)) yield break;
            }
        }
        if (_label == lblBucks)
        {
            AudioManager.stopEffectLoop("Added_banknote");
        }

        if (_label == lblCoin)
        {
            AudioManager.stopEffectLoop("Added_money_Loop");
        }

        // Only the first AnimationCoin found gets elimina, and nothing happens if there is none.
        if (FindObjectOfType<AnimationCoin>())
        {
            FindObjectOfType<AnimationCoin>().elimina();
        }
    }

    /// <summary>
    /// This mirrors counter for decreases. Gaps above 100 step by gap/100; for example, 500→100
    /// subtracts 4 per 0.01 s tick. Smaller gaps subtract 2 while more than 10 remain, then 1; for
    /// example, 50→37 goes 48, 46, 44, 42, 40, 38, 37.
    /// </summary>
    IEnumerator counterBack(UILabel _label, int da, int a)
    {
        float partenza, arrivo, quanto, quantoDiminuisce;

        partenza = da;
        arrivo = a;
        quanto = partenza - arrivo;

        if (quanto > 100)
        {
            quantoDiminuisce = quanto / 100;

            while (partenza > arrivo)
            {
                partenza = partenza - quantoDiminuisce;
                _label.text = string.Empty + ((int)partenza);

                yield return new WaitForSeconds(0.01f);
                if (a != (_label == lblCoin ? CoinsPrecedenti : BuksPrecedenti)) yield break;
            }
            partenza = arrivo;
            _label.text = string.Empty + ((int)partenza);
        }
        else
        {
            while (da > a)
            {
                if (da - a > 1000)
                {
                    da -= 100;
                }
                else if (da - a > 100)
                {
                    da -= 10;
                }
                else if (da - a > 10)
                {
                    da -= 2;
                }
                else
                {
                    da--;
                }
                _label.text = string.Empty + da;
                yield return null;
                if (a != (_label == lblCoin ? CoinsPrecedenti : BuksPrecedenti)) yield break;
            }
        }

        // On completion it stops the same loop sound that Update started for this label.
        if (_label == lblBucks)
        {
            AudioManager.stopEffectLoop("Added_banknote");
        }

        if (_label == lblCoin)
        {
            AudioManager.stopEffectLoop("Added_money_Loop");
        }


        if (FindObjectOfType<AnimationCoin>())
        {
            FindObjectOfType<AnimationCoin>().elimina();
        }
    }
}
