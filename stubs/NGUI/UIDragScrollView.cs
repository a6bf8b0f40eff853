// Stand-in for NGUI's UIDragScrollView (UI library, small working replacement).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
