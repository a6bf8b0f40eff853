/*
 * Tilts this object's local X angle back by an amount scaled from the given speed and then brings
 * it back, as a two-leg lerp run in FixedUpdate. StartLerping sets the angles and the duration;
 * FixedUpdate moves from start to end, swaps the ends once for the return, and stops after the
 * second leg.
 */
using UnityEngine;

public class RinculoAnimation : MonoBehaviour {

    public static RinculoAnimation instance;

    AnimationCurve anim;

    Keyframe[] ks;

    //============
    bool _isLerping;
    /// <summary>
    /// False during the outward leg, true during the return.
    /// </summary>
    bool _coplete1;
    float _timeStartedLerping;

    /// <summary>
    /// Length of one leg in seconds; StartLerping copies speed into it, so a full kick takes twice
    /// speed.
    /// </summary>
    float timeTakenDuringLerp = 1f;
    Vector3 _startPosition;

    Vector3 _endPosition;

    public float amplitude = 30f;
    public float speed = 1.0f;


    // Use this for initialization
    void Start()
    {

        instance = this;

    }

    void OnEnable()
    {
        

    }

    void FixedUpdate()
    {

        if (_isLerping)
        {

            // With 1-second legs, 0.25 s in gives 0.25; LerpAngle clamps values above 1, so the
            // last frame lands on the end angle.
            float timeSinceStarted = Time.time - _timeStartedLerping;
            float percentageComplete = timeSinceStarted / timeTakenDuringLerp;

            var resultX = Mathf.LerpAngle(_startPosition.x, _endPosition.x, percentageComplete);
            var resultY = Mathf.LerpAngle(_startPosition.y, _endPosition.y, percentageComplete);
            var resultZ = Mathf.LerpAngle(_startPosition.z, _endPosition.z, percentageComplete);



            transform.localEulerAngles = new Vector3(resultX, resultY, resultZ);


            if (percentageComplete >= 1.0f)
            {

                if (!_coplete1)
                {
                    _timeStartedLerping = Time.time;
                    Vector3 tempPos = _endPosition;
                    _endPosition = _startPosition;
                    _startPosition = tempPos;
                    percentageComplete = 0f;
                    _coplete1 = true;

                }
                else
                {
                    percentageComplete = 0f;
                    _isLerping = false;
                }

                

            }


        }





    }

    public void StartLerping(float initialSpeed = 0)
    {
        // Maps initialSpeed from the speedRecoil range to 0..1; for a range of 0 to 10, speed 5
        // gives 0.5, so amplitude lands halfway between recoilMin and recoilMax. Mathf.Lerp
        // clamps, so speeds outside the range give the end values.
        float t = (initialSpeed - MaxWeaponValue.speedRecoilMin) / (MaxWeaponValue.speedRecoilMax - MaxWeaponValue.speedRecoilMin);

        this.amplitude = Mathf.Lerp(MaxWeaponValue.recoilMin, MaxWeaponValue.recoilMax, t);
        // The start angle is read now. A kick started mid-animation keeps the rest angle of the
        // running kick, so the tilt does not add up.
        _startPosition = _isLerping ? (_coplete1 ? _endPosition : _startPosition) : transform.localEulerAngles;
        _endPosition = _startPosition + (new Vector3(-amplitude,0,0));
        timeTakenDuringLerp = speed;
        _timeStartedLerping = Time.time;

        _isLerping = true;
        _coplete1 = false;


    }
}
