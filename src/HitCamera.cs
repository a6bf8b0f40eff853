using UnityEngine;

public class HitCamera : MonoBehaviour
{

    public Transform mainCamera;
    public Transform hitpoint;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    // Posiziona la camera rivolta verso il punto colpito
    void OnEnable()
    {
        transform.localPosition = mainCamera.position;
        transform.LookAt(hitpoint);
        // Moves the camera forward along its view toward the hit point, stopping 1.5 units short
        // of the target's z.
        transform.position += transform.forward * (LevelManager.Instance.currentTarget.transform.position.z - 1.5f);

    }
}
