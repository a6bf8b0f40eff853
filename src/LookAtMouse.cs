/*
 * Turns the main camera, with inertia, when the player drags in the left half of the screen.
 * Update acts only while the game is in play, not paused or playing, and not over a UI button. It
 * turns drag deltas into a smoothed speed, rotates by it, clamps pitch and yaw, and stops momentum
 * at a limit. setSpeedPeso loads speed and inertia from weapon precision data, and resetPosition
 * re-aims at the current target or at a replay's first tick.
 */
using UnityEngine;

//XAxis => orizzontale 360
//YAxis => Verticale 60

// Gestisce lo spostamento su tutto l'asse della camera principale

public class LookAtMouse : MonoBehaviour
{
    public static LookAtMouse instance;
    public bool DEBUGLockatcenter;
    public float debugscostamento = -0.5f;
    public float centeroffset = 1;
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }

    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;

    float rotationX = 0F;
    float rotationY = 0F;

    Quaternion originalRotation;
    Rigidbody rigidbody;

    public float rotationSpeed = 1;
    public float speedClamp = 1;

    Vector3 firstpoint;
    Vector3 secondpoint;

    public float inerziaTouch = 1;
    public float inerziaRelease = 1;



    float xAngle = 0.0f;

    float yAngle = 0.0f;

    float xAngTemp = 0.0f;

    float yAngTemp = 0.0f;

    Vector3 LastPosition = new Vector3(0, 0, 0);

    /// <summary>
    /// speedV is the clamped drag delta of the current frame; avgSpeed is its smoothed value and is
    /// what actually turns the camera.
    /// </summary>
    Vector3 speedV;
    Vector3 avgSpeed;

    bool dragging = false;
    Vector3 targetSpeedX;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {

        if (GameManager.gamestate != GameState.play)
            return;
        if (GameManager.isPlayng == true)
            return;
        if (GameManager.isPause == true)
        {
            return;
        }

        if (GameUiManager.instance.IsOverButton)
            return;


        // A new press starts a drag with both points on the cursor, so the first delta is zero.
        if ((Input.GetMouseButtonDown(0)) && dragging == false)
        {
            firstpoint = Input.mousePosition;
            secondpoint = Input.mousePosition;
            dragging = true;
        }

        if (Input.GetMouseButton(0) && dragging == true)
        {
            // Only the left half of the screen steers; moving the held pointer into the right half
            // ends the drag and lets the speed decay.
            if (Input.mousePosition.x < Screen.width / 2)
            {
                secondpoint = Input.mousePosition;
                // Per-frame pixel deltas are limited to ±speedClamp: with speedClamp 1, a 5-pixel
                // move counts as 1.
                float tempX = Mathf.Clamp(secondpoint.x - firstpoint.x, (speedClamp * -1), speedClamp);
                float tempY = Mathf.Clamp(secondpoint.y - firstpoint.y, (speedClamp * -1), speedClamp);
                speedV = new Vector3(tempX, tempY, 0);

                // avgSpeed moves toward the new delta by deltaTime × inerziaTouch each frame, so a
                // larger value responds faster.
                float amount = (Time.deltaTime) * inerziaTouch;
                avgSpeed = Vector3.Lerp(avgSpeed, speedV, amount);

                firstpoint = Input.mousePosition;
            }
            else
            {
                if (dragging)
                {
                    speedV = avgSpeed;
                    speedV = Vector3.zero;
                    dragging = false;
                }
                float amount = (Time.deltaTime) * inerziaRelease;

                avgSpeed = Vector3.Lerp(avgSpeed, Vector3.zero, amount);
            }
        }
        else
        {
            if (dragging)
            {
                speedV = avgSpeed;
                speedV = Vector3.zero;

                dragging = false;
            }
            // With no drag, the speed decays toward zero by deltaTime × inerziaRelease per frame;
            // at 60 fps with a value of 1, about 98% is kept each frame.
            float amount = (Time.deltaTime) * inerziaRelease;

            avgSpeed = Vector3.Lerp(avgSpeed, Vector3.zero, amount);

        }


        transform.Rotate(Vector3.up * avgSpeed.x * rotationSpeed, Space.World);
        transform.Rotate(-Vector3.right * avgSpeed.y * rotationSpeed, Space.World);

        // Pitch is limited to minimumX..maximumX and yaw to minimumY..maximumY, using
        // ClampAngle2's signed angles.
        xAngle = ClampAngle2(transform.localEulerAngles.x, minimumX, maximumX);

        yAngle = ClampAngle2(transform.localEulerAngles.y, minimumY, maximumY);

        // At the pitch limit the vertical speed, which drives pitch, is zeroed so momentum stops
        // pushing against the clamp; the next check does the same for yaw with the horizontal
        // speed.
        if (xAngle >= maximumX || xAngle <= minimumX)
        {
           
            avgSpeed = new Vector3(avgSpeed.x, 0, avgSpeed.z);
        }

        if (yAngle >= maximumY || yAngle <= minimumY)
        {
          
            avgSpeed = new Vector3(0, avgSpeed.y, avgSpeed.z);
        }

        transform.localEulerAngles = new Vector3(xAngle, yAngle, 0);
    }
 
    public void onReleaseJoystick()
    {
        UnityEngine.Debug.Log("ONRELEASE");
    }



    // Use this for initialization
    void Start()
    {
        // Make the rigid body not change rotation
        rigidbody = GetComponent<Rigidbody>();
        // Freezing rotation stops physics from turning the camera against the scripted rotation.
        if (rigidbody)
            rigidbody.freezeRotation = true;

        originalRotation = transform.localRotation;
        xAngle = 0.0f;
        yAngle = 0.0f;

        transform.localRotation = Quaternion.Euler(yAngle, xAngle, 0);

    }



    // modifica la velocità di rotazione della camera sul basa dell'equazione del peso
    public void setSpeedPeso(WeaponPrecisionData precisionData)
    {

        // Precision values are stored as hundredths, so a rotationspeed of 150 becomes 1.5;
        // speedClamp is taken as it is.
        rotationSpeed = (precisionData.rotationspeed) / 100.0f;
        inerziaTouch = precisionData.inerziaTouch / 100.0f;
        inerziaRelease = precisionData.inerziaRelease / 100.0f;
        speedClamp = precisionData.speedClamp;

        // Salvataggio dati parametri per i movimenti parkinsoniani

        if (FindObjectOfType<Parkinson>() != null)
        {
            // Noise amplitude, timing and wait ranges go to the scene's Parkinson component, which
            // FindObjectOfType looks up again on each line.
            FindObjectOfType<Parkinson>().ampMax = precisionData.ampnoisemax;

            FindObjectOfType<Parkinson>().ampMin = precisionData.ampnoisemin;

            FindObjectOfType<Parkinson>().movementTime = precisionData.timenoise;

            FindObjectOfType<Parkinson>().movementSpeed = precisionData.speednoise;


            FindObjectOfType<Parkinson>().whaitTimeMin = precisionData.waitnoisemin;

            FindObjectOfType<Parkinson>().whaitTimeMax = precisionData.waitnoisema;
        }
    }

    // Metodo per il reset della camera
    public void resetPosition()
    {
        Vector3 tempvector;

        if (DEBUGLockatcenter)
        {
            // se la modalità debug DEBUGLockatcenter è attiva, punta la camera al target

            tempvector = new Vector3(0, debugscostamento, 0);
            // Aims at the target shifted up by -debugscostamento, which is 0.5 with the default
            // value.
            transform.LookAt(LevelManager.Instance.currentTarget.transform.position - tempvector);
        }
        else
        {
            Debug.Log("POSIZIONE1: " + transform.localEulerAngles);
            if (GameManager.Instance.playerTurn)
            {

                avgSpeed = Vector3.zero;

                // calcolo del micro spostamento

                float scale = LevelManager.Instance.currentTarget.transform.localScale.x;
                // Aims at a point scale units below the target and up to scale units to either
                // side, then clamps the result the same way Update does.
                Vector3 randomVector = new Vector3(Random.Range(-scale, scale), scale, 0);

                tempvector = LevelManager.Instance.currentTarget.transform.position - randomVector - transform.position;

                transform.rotation = Quaternion.LookRotation(tempvector);

                xAngle = ClampAngle2(transform.localEulerAngles.x, minimumX, maximumX);

                yAngle = ClampAngle2(transform.localEulerAngles.y, minimumY, maximumY);

                transform.localEulerAngles = new Vector3(xAngle, yAngle, 0);

                Debug.Log("POSIZIONE2: " + transform.localEulerAngles);

            }
            else
            {
              

                avgSpeed = Vector3.zero;

                // Otherwise the camera takes the first recorded tick of this turn's replay, but
                // only when replays are loaded; the current turn number must then be valid for the
                // loaded replays.
                if (ReplayManager.LoadedReplayDictionary.Count > 0 && ReplayManager.LoadedReplayDictionary[GameManager.Instance.turnNumber].Count > 0)
                {
                    tickObject temptick = ReplayManager.LoadedReplayDictionary[GameManager.Instance.turnNumber][0];
                    transform.localEulerAngles = new Vector3(temptick.x, temptick.y, temptick.z);
                }
            }

        }
    }

    // Mantiene lo spostamento all'interno di un angolo di visuale (della camera)
    public static float ClampAngle(float angle, float min, float max)
    {
        // Wraps the angle once toward the ±360 range before clamping.
        if (angle < -360f)
            angle += 360f;
        if (angle > 360f)
            angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }

    private float ClampAngle2(float angle, float from, float to)
    {
        // Euler angles arrive in 0..360; values under 180 are clamped to 0..to, and values over
        // 180 become negative and are clamped to from..0. With -60..60, 350 gives -10 and 100
        // gives 60, while exactly 180 is returned unchanged.
        if (angle < 180)
        {
            angle = Mathf.Clamp(angle, 0, to);
        }


        if (angle > 180)
        {
            angle = Mathf.Clamp(angle - 360, from, 0);
        }

        return angle;


    }
}
