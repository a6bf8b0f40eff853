/*
 * One static call plays the muzzle effect found in the scene, restarts the shell animation from
 * its first frame, and plays the shot sound.
 */
using UnityEngine;

public class ShootEffect : MonoBehaviour
{

    public Animator muzleAnimator;
    public Animator shellAnimator;

    public static ShootEffect instance;

    // Use this for initialization
    void Start()
    {
        instance = this;

    }



    // Update is called once per frame
    void Update()
    {

    }

    public static void playShootAnimation()
    {
        FindObjectOfType<MyMuzzleEffect>().playEffect();
        instance.shellAnimator.Play("shell", -1, 0f);

        AudioManager.playEffect("shoot_sfx");



    }
}
