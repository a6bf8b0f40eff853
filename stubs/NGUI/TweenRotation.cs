// Stand-in for NGUI's TweenRotation (UI library, small working replacement).
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localEulerAngles = Vector3.Lerp(from, to, factor);
    }
}
