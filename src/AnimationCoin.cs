/*
 * Plays a one-shot coin or banknote flight. A static factory loads a prefab from Resources,
 * parents it, and stores the source and target objects plus a particle position. It then starts a
 * position tween between the two objects' local positions. EndAniamtion either shows a particle
 * burst and destroys the object two seconds later, or destroys it at once.
 */
using UnityEngine;

public class AnimationCoin : MonoBehaviour {

	public GameObject from;
	public GameObject to;
	public Vector3 fromPosition;
	public Vector3 toPosition;
	public UI2DSprite coin;
	public TweenPosition coinTween;
	public GameObject particleCoin;
	public bool ShowParticle;
	/// <summary>
	/// This default stays in place when no animposition is passed and no btn_Coins or btn_Bucks
	/// object is found in the scene.
	/// </summary>
	public Vector3 positionParticle = new Vector3 (1000, 1000, 0);

	/// <summary>
	/// Start runs after the factory has already called setAnimation, so the tween is reset and
	/// started once more from the from position.
	/// </summary>
	void Start () {
	
		setAnimation ();
	}

	public static void creaAnimationCoin(GameObject _from,GameObject _to, GameObject parent, bool showParticle = true, GameObject animposition = null){
		if (showParticle) {
			// The loop sound only stops in elimina, which runs on the particle path. The
			// no-particle path ends through elimina2, which stops no sound, so the sound is
			// started only when particles will show.
			AudioManager.playEffectLoop ("Added_money_Loop_Anim");
		}
		GameObject coinMov = Instantiate(Resources.Load<GameObject>("Prefab/moneyanim")) ;
		// The parent is set first, so the zero localPosition and unit scale are applied in the
		// parent's space.
		coinMov.transform.parent = parent.transform;
		coinMov.transform.localPosition = Vector3.zero;
		coinMov.transform.localScale = new Vector3(1,1,1);
		AnimationCoin coinAnim = coinMov.GetComponent<AnimationCoin> ();
		coinAnim.ShowParticle = showParticle;
		coinAnim.from = _from;
		coinAnim.to = _to;
		// animposition takes priority. Otherwise the coins button, found by name, sets where the
		// particle bursts.
		if (animposition) {
			coinAnim.positionParticle = animposition.transform.position;
		} else if (GameObject.Find ("btn_Coins")) {
			coinAnim.positionParticle = GameObject.Find ("btn_Coins").transform.position;
		}
	
		coinMov.SetActive (true);
		coinAnim.setAnimation ();
	}

	public static void creaAnimationBucks(GameObject _from,GameObject _to, GameObject parent,bool showParticle = true, GameObject animposition = null){
		if (showParticle) {
			AudioManager.playEffectLoop ("Added_banknote_Anim");
		}
		GameObject bucksMov = Instantiate(Resources.Load<GameObject>("Prefab/bucksanim")) ;
		bucksMov.transform.parent = parent.transform;
		bucksMov.transform.localPosition = Vector3.zero;
		bucksMov.transform.localScale = new Vector3(1,1,1);
		AnimationCoin bucksAnim = bucksMov.GetComponent<AnimationCoin> ();
		bucksAnim.ShowParticle = showParticle;
		bucksAnim.from = _from;
		bucksAnim.to = _to;

		if (animposition) {
			bucksAnim.positionParticle = animposition.transform.position;
		} else if (GameObject.Find ("btn_Bucks")) {
			bucksAnim.positionParticle = GameObject.Find ("btn_Bucks").transform.position;
		}
	
		bucksMov.SetActive (true);
		bucksAnim.setAnimation ();
	}

	public static void createPartcleCoin(GameObject parent, Vector3 position){
		GameObject coinParticle = Instantiate(Resources.Load<GameObject>("Prefab/coinParticle"));
		coinParticle.SetActive (true);
		coinParticle.transform.position = position;
		coinParticle.name = "coinParticle";
		coinParticle.transform.parent = parent.transform;
		coinParticle.transform.localScale = new Vector3(1,1,1);
		// The sorting script gets the parent's UIWidget, which is null if the parent has none.
		coinParticle.GetComponent<ParticleSortLayerScript>().widgetRender = parent.GetComponent<UIWidget>();
	}

	public static void createPartclebuks(GameObject parent, Vector3 position){
		GameObject bucksParticle = Instantiate(Resources.Load<GameObject>("Prefab/bucksParticle"));
		bucksParticle.SetActive (true);
		bucksParticle.transform.position = position;
		bucksParticle.name = "bucksParticle";
		bucksParticle.transform.parent = parent.transform;
		bucksParticle.transform.localScale = new Vector3(1,1,1);
		bucksParticle.GetComponent<ParticleSortLayerScript>().widgetRender = parent.GetComponent<UIWidget>();
	}

	public void setAnimation(){
		// The endpoints are read once, here. Moving from or to afterwards does not change the
		// path.
		coinTween.from = from.transform.localPosition;
		coinTween.to = to.transform.localPosition;

		// ResetToBeginning rewinds the tween, so PlayForward runs the full path even if the tween
		// has already played.
		coinTween.ResetToBeginning ();
		Playanimation ();
	}

	public void Playanimation(){
		coinTween.PlayForward ();

	}

	public void EndAniamtion(){
		if (ShowParticle) {
			// Near-zero alpha hides the coin sprite while the object stays alive for the particle
			// display.
			coin.alpha = 0.01f;
			particleCoin.transform.position = positionParticle;
			particleCoin.SetActive (true);
			// Invoke calls elimina by name after 2 seconds, so renaming that method breaks this
			// call.
			Invoke ("elimina", 2);
		} else {
			elimina2 ();
		}
	}

	public void elimina (){
		// Both loop sounds are stopped because this one method ends both coin and banknote
		// animations.
		AudioManager.stopEffectLoop ("Added_banknote_Anim");
		AudioManager.stopEffectLoop ("Added_money_Loop_Anim");
		Destroy (gameObject);
	}

	public void elimina2 (){
		Destroy (gameObject);
	}
}
