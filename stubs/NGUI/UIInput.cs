// Stand-in for NGUI's UIInput (UI library, small working replacement).
using UnityEngine;

public class UIInput : MonoBehaviour
{
}
