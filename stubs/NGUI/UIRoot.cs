// Stand-in for NGUI's UIRoot (UI library, small working replacement).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
