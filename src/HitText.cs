using UnityEngine;

public class HitText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Empty body; it may be an animation event target.
    /// </summary>
    private void endAniamtion() {
    }
}
