using UnityEngine;

// simple script that makes an object sway by rotating it with the weapon's breathing
public class Breathe : MonoBehaviour
{

    Vector3 startPos;
    Vector3 startRot;
    /// <summary>
    /// Amplitude of the sway, recomputed each frame from the weapon's breathing value
    /// </summary>
    public float amplitude = 10f;

   
    /// <summary>
    /// Time scale of the sway
    /// </summary>
    public float period = 1f;

    protected void Start()
    {
        startPos = transform.position;
        startRot = transform.localEulerAngles;
    }

    // Update is called once per frame
    protected void Update()
    {
        float cycles;
        float moveRate; //used to make the object sway

        cycles = Time.timeSinceLevelLoad / period;

        // The amplitude is overwritten every frame from the weapon's breathing value, so the
        // inspector value only holds until the first Update.
        amplitude = WeaponManager.Instance.respiro / 1000f;


        moveRate = amplitude * Mathf.Sin(cycles);

        // The sine value is set as the offset from the start angle, so the object swings around it.
        transform.localEulerAngles = startRot + Vector3.left * moveRate;
    }
}
