/*
 * Category buttons set GameManager.categoryMode, and then gotoScenario opens the 1-vs-1,
 * tournament or training page according to GameManager.gameMode. The remaining buttons forward to
 * MainMenuManager.
 */
using UnityEngine;

public class CategoryHandler : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void Category01Click()
	{
		GameManager.categoryMode = CategoryMode.iron;
		gotoScenario ();
	}
	public void Category02Click()
	{
		GameManager.categoryMode = CategoryMode.acog;
		gotoScenario ();
	}
	public void Category03Click()
	{
		GameManager.categoryMode = CategoryMode.tele;
		gotoScenario ();
	}

	void gotoScenario()
	{
		// For any other game mode the category is still stored, but no page is opened.
		switch (GameManager.gameMode)
		{
		case GameMode.normal:
			MainMenuManager.instance.gotoOneVsOne();
			break;
		case GameMode.tournament:
			MainMenuManager.instance.gotoTournament();
			break;
		case GameMode.training:
			MainMenuManager.instance.gotoTraining ();
			break;
		}
	}

	public void backClick()
	{
		MainMenuManager.instance.Back();
	}
	public void bucksClick()
	{
		MainMenuManager.instance.gotoBucksStore();
	}
	public void coinsClick()
	{
		MainMenuManager.instance.gotoCoinStore();
	}
}
