/*
 * Plays a looping sound chosen by the object's name while a particle effect runs, then stops that
 * sound and destroys the object half a second after the system's duration, so a 2 s duration ends
 * at 2.5 s.
 */
using UnityEngine;

public class DestroyParticles : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

		if(gameObject.name == "coinParticle")
			AudioManager.playEffectLoop("Added_money_Loop_Anim");

		if(gameObject.name == "bucksParticle")
			AudioManager.playEffectLoop("Added_banknote_Anim");
		
		this.Invoke ("elimina", this.GetComponent<ParticleSystem>().duration + 0.5f);
	}
	
	public void elimina()
	{
		if(gameObject.name == "coinParticle")
			AudioManager.stopEffectLoop("Added_money_Loop_Anim");
		
		if(gameObject.name == "bucksParticle")
			AudioManager.stopEffectLoop("Added_banknote_Anim");
			
		Destroy(this.gameObject);
	}
	
}
