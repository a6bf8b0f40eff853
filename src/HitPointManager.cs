/*
 * Shows the outcome of each shot on the two target views and then hands control back to the game.
 * Callers store the impact point and texture size with setHitPosition. showHitAnimation then plays
 * a sound and the time-out, miss or hit animation, adds the hole to both views and schedules
 * endAnimation, which hides every result panel and calls GameManager.Instance.nextTurn.
 * TextForPoint turns a value into a coloured, localized label taken from the current target's
 * range data, and it also starts the matching audio effect.
 */
using System;
using UnityEngine;

public class HitPointManager : MonoBehaviour
{
    public Transform mainCamera;
    public static HitPointManager Instance;

    public GameObject PlayeTargetUi;
    public GameObject OpponentTargetUi;
    public GameObject pnlTimeOver;
    public GameObject pnlMiss;

    public UI2DSprite spr_PlayeTarget;
    public UI2DSprite spr_OpponentTarget;
    public float texturesize;

    public Vector3 hitPosition = new Vector3(0, 0, 0);        //centro del 10

    /// <summary>
    /// Text key of the last entry picked by TextForPoint; the fallback sound name is built from it
    /// after the branch that chose the key.
    /// </summary>
    string audiotext = string.Empty;

    void Start()
    {
        Instance = this;

        PlayeTargetUi.SetActive(false);

        OpponentTargetUi.SetActive(false);

        pnlTimeOver.SetActive(false);

        pnlMiss.SetActive(false);

    }


    void Update()
    {

    }

    /// <summary>
    /// Both target views get the same sprite at a fixed size of 512 by 512.
    /// </summary>
    public void setTargetSprite(Sprite sprite)
    {
        spr_PlayeTarget.sprite2D = sprite;
        spr_PlayeTarget.height = 512;
        spr_PlayeTarget.width = 512;

        spr_OpponentTarget.sprite2D = sprite;
        spr_OpponentTarget.height = 512;
        spr_OpponentTarget.width = 512;
    }
    public void setHitPosition(Vector3 pos, float size)
    {
        hitPosition = pos;
        texturesize = size;
    }

    public void resetHole()
    {
        // Holes are cleared only from the second target on. They are kept when the current and
        // previous targets share both position and targetId. A target that has moved, or one at
        // the same place with a different id, starts clean.
        int currentNumTarget = GameManager.Instance.turnNumber;     
        if (currentNumTarget > 0)
        {
            if (LevelManager.Instance.targetsList[currentNumTarget].transform.position == LevelManager.Instance.targetsList[currentNumTarget - 1].transform.position)
            {
                if (LevelManager.Instance.targetsList[currentNumTarget].GetComponent<TargetObj>().targetId != LevelManager.Instance.targetsList[currentNumTarget - 1].GetComponent<TargetObj>().targetId)
                {
                    PlayeTargetUi.GetComponent<HitPointUi>().resetHole();
                    OpponentTargetUi.GetComponent<HitPointUi>().resetHole();
                }
            }
            else
            {
                PlayeTargetUi.GetComponent<HitPointUi>().resetHole();
                OpponentTargetUi.GetComponent<HitPointUi>().resetHole(); 
            }
        
        }

    }

    public void addHole(Vector3 spritePos,bool playerTurn)
    {
        // The opponent view receives the inverted turn flag, so each view gets the flag from its
        // own side's point of view.
        PlayeTargetUi.GetComponent<HitPointUi>().addHole(spritePos, texturesize, playerTurn);
        OpponentTargetUi.GetComponent<HitPointUi>().addHole(spritePos, texturesize, !playerTurn);
    }

    public void showHitAnimation(bool playerTurn, bool targetHitted, float punteggio,bool timeout=false)
    {
        // In the first tutorial step the weapon-change animation is delayed by 1 second through
        // runanimtut, and endAnimation follows after 2 seconds. Otherwise the weapon change starts
        // at once, and endAnimation follows after 3 seconds.
        if (TutorialManager.state == tutorialState.tut1)
        {            
            Invoke("runanimtut",1f);
        }
        else
        {          
            FindObjectOfType<Gun>().startChangeWeaponAnimation();
        }

     
        if (timeout)        //time out
        {
            GameUiManager.instance.timerBar.SetActive(false);
            PnlAnimation.instance.runTimeOverAnimation();
            AudioManager.playEffect("target_time_out");
        }
        else
        {
            //eseguire animazione hit o miss            
           
            if (targetHitted)     //hitted
            {
                // A hit worth 0 plays the miss sound, but it still adds a hole and plays the hit
                // animation with its label.
                if (punteggio > 0)
                {
                    AudioManager.playEffect("target_hit_sfx");
                }
                else
                {
                    AudioManager.playEffect("target_text_effect_MISS");
                }


                if (playerTurn)     //target su schermo
                {                    
                    addHole(hitPosition, playerTurn);
                    PlayeTargetUi.GetComponent<HitPointUi>().playAnimation(TextForPoint(punteggio), punteggio, hitPosition, texturesize);
                }
                else
                {
                    //targt su opponent ui
                    addHole(hitPosition, playerTurn);
                    OpponentTargetUi.GetComponent<HitPointUi>().playAnimation(TextForPoint(punteggio), punteggio, hitPosition, texturesize);
                }
            }
            else   //missed
            {
                GameUiManager.instance.timerBar.SetActive(false);
                PnlAnimation.instance.runMissAnimation();

                AudioManager.playEffect("target_text_effect_MISS");
            }
        }

       

        if (TutorialManager.state == tutorialState.tut1)
        {
            Invoke("endAnimation", 2f);
        }
        else
        {           
            Invoke("endAnimation", 3f);
        }

    }
    public void runanimtut()
    {
        FindObjectOfType<Gun>().startChangeWeaponAnimation();
    }

    public void endAnimation()
    {
        // Every shot ends here, so every result panel is cleared before the turn advances.
        PlayeTargetUi.SetActive(false);
        OpponentTargetUi.SetActive(false);
        pnlTimeOver.SetActive(false);
        pnlMiss.SetActive(false);

        GameManager.Instance.nextTurn();
       
    }
    

	public string TextForPoint(float punteggio)
	{
		string text=LocalizedString.GetText(ShootText.objectList["Range02"].text);		
		string colors="["+ShootText.objectList["Range02"].color+"]"+text+"[-]";   //defalut

		TargetBaseData 	_targetbasedata=LevelManager.Instance.currentTarget.GetComponent<TargetObj>().targetbasedata;

		int i=0;
					
         // The loop stops at the first band whose min..max contains punteggio, but it never tests
         // the last band. An unmatched value leaves i at Length - 1, so with 4 bands rangeText[3]
         // is used.
         for (i = 0; i < _targetbasedata.rangepoint.Length - 1; i++)
         {
			Range _range=_targetbasedata.rangepoint[i];

		    if (punteggio >= _range.min && punteggio <= _range.max)
		    {
					break;
		    }
		        
		 }

				string key=_targetbasedata.rangeText[i];  

				// If the chosen key is not in ShootText.objectList, the text at index Length - 2
				// is used instead.
				if(ShootText.objectList.ContainsKey(key))
				{
					text=LocalizedString.GetText(ShootText.objectList[key].text);
                    audiotext = ShootText.objectList[key].text;
					colors="["+ShootText.objectList[key].color+"]"+text+"[-]";
				}
				else
				{
					//recupero quella del punteggio + basso
					key=_targetbasedata.rangeText[_targetbasedata.rangepoint.Length-2];																	
					text=LocalizedString.GetText(ShootText.objectList[key].text);
                    audiotext = ShootText.objectList[key].text;
                    colors = "[" + ShootText.objectList[key].color + "]" + text + "[-]";   
				}	
     
        

         // When the entry has an audiofx, that clip is loaded from the targets asset bundle and
         // played. Otherwise a built-in effect named target_text_effect_ plus the entry's text is
         // played, provided that text is not empty.
         if (ShootText.objectList[key].audiofx != string.Empty)
         {
             StartCoroutine(LoadAssetBundles.insance.setAudioEffectAndPlay("targets", ShootText.objectList[key].audiofx, AudioManager.instance.target_text_effect_BUNDLE));
         }
         else 
         {
             if (audiotext != string.Empty)
             {
                 string effet = "target_text_effect_" + audiotext;
                 AudioManager.playEffect(effet);
             }
         }
      
		 return colors;
    }
    
}
