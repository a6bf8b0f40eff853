// Stand-in for NGUI's UICenterOnChild (UI library, small working replacement).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    private GameObject mCenteredObject;

    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    public void Recenter()
    {
        UIScrollView view = FindScrollView();
        Transform nearest = null;
        float best = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            float distance = OffsetFromCentre(child, view).sqrMagnitude;
            if (distance < best)
            {
                best = distance;
                nearest = child;
            }
        }
        if (nearest != null)
        {
            CenterOn(nearest);
        }
    }

    public void CenterOn(Transform target)
    {
        UIScrollView view = FindScrollView();
        if (view != null)
        {
            // Jumps at once in this stub, while NGUI's UICenterOnChild springs the panel there
            // over several frames with SpringPanel.
            view.MoveRelative(-OffsetFromCentre(target, view));
        }
        mCenteredObject = target.gameObject;
    }

    private UIScrollView FindScrollView()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            UIScrollView view = t.GetComponent<UIScrollView>();
            if (view != null)
            {
                return view;
            }
        }
        return null;
    }

    // The target's place in the scroll view, seen from the centre of the view (the content's resting origin).
    private static Vector3 OffsetFromCentre(Transform target, UIScrollView view)
    {
        if (view == null)
        {
            return target.localPosition;
        }
        Vector3 p = target.localPosition;
        for (Transform t = target.parent; t != null && t != view.transform; t = t.parent)
        {
            p = Vector3.Scale(t.localScale, p) + t.localPosition;
        }
        return p + view.scroll;
    }
}
