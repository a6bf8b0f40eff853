// Stand-in for NGUI's UIScrollView (UI library, small working replacement).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public bool isDragging;
    public UIProgressBar verticalScrollBar;

    // How far the content has been moved from its resting place.
    private Vector3 mScroll = Vector3.zero;

    internal Vector3 scroll
    {
        get { return mScroll; }
    }

    public void ResetPosition()
    {
        MoveRelative(-mScroll);
    }

    internal void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        mScroll += relative;
    }
}
