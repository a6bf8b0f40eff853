/*
 * Tracks whether the gun's weapon-change animation is running. The start methods set the shared
 * game state to animation and replay gunExit or gunEnter from their first frame.
 * endChangeWeaponAnimation clears the flag and notifies WeaponManager.
 */
using UnityEngine;
using static WeaponData;

public class Gun : MonoBehaviour {
    public bool isAnimating;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void endChangeWeaponAnimation()
    {
        isAnimating = false;
        WeaponManager.Instance.endChangeWeaponAnimation();
    }

    public void MiddleChangeWeaponAnimation(){
        isAnimating = true;
    }

    public void startChangeWeaponAnimation() {
        isAnimating = true;
        GameManager.gamestate = GameState.animation;
        GetComponent<Animator>().Play("gunExit", -1, 0f);
    }

    public void startEnterAnimation(){
        isAnimating = true;
        GameManager.gamestate = GameState.animation;
        GetComponent<Animator>().Play("gunEnter", -1, 0f);
    }

}
