/*
 * Start panel for the first in-game tutorial. It blocks clicks for half a second, then starts the
 * tutorial turn animation and hides itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PnlTutorial1Game : MonoBehaviour
{
		/// <summary>
		/// Stays false until oncanclick runs 0.5 s after Start, so an early click only plays the
		/// sound.
		/// </summary>
		bool canclick;

		void Start ()
		{
				GameUiManager.instance.IsOverButton = true;
				//Para evitar doble click del player
				Invoke ("oncanclick", 0.5f);
		}

		void Update ()
		{
				// Forces the animation state every frame while the panel is active.
				GameManager.gamestate = GameState.animation;
		}

		public void oncanclick ()
		{
				canclick = true;
		}

		public void onclick ()
		{
				AudioManager.playEffect("Click_generic");
				if (canclick) {
						canclick = true;
						startGame ();
						GameUiManager.instance.IsOverButton = false;
						gameObject.SetActive (false);
				}
		}


		public void startGame ()
		{
				print ("START Game ");
				GameManager.gamestate = GameState.animation;
				GameManager.Instance.StartCoroutine (GameManager.Instance.startTurnAnimationTutorial ());
		}
}
