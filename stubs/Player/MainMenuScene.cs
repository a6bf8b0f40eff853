// The main menu scene (stand-in for the Unity project's MainMenu scene): the menu manager, its pages and pop-ups.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static void MainMenu()
        {
            Transform ui = Obj<UIRoot>("UI Root", null).transform;
            Obj<MainMenuManager>("MainMenu", ui);
        }
    }
}
