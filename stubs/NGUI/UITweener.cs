// Stand-in for NGUI's UITweener (UI library, small working replacement).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // Progress from `from` (0) to `to` (1), and the way it runs.
    private float mFactor = 0f;
    private int mDirection = 1;

    void Update()
    {
        mFactor += duration > 0f ? mDirection * Time.deltaTime / duration : mDirection;
        bool finished = mDirection > 0 ? mFactor >= 1f : mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor);
        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    private void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
        enabled = true;
    }

    // Back to where the current direction of play starts: `from` going forward, `to` in reverse.
    public void ResetToBeginning()
    {
        mFactor = mDirection > 0 ? 0f : 1f;
        Sample(mFactor);
    }

    protected abstract void Sample(float factor);
}
