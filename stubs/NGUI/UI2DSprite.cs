// Stand-in for NGUI's UI2DSprite (UI library, small working replacement).
using UnityEngine;

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
    public float fillAmount = 1f;
}
