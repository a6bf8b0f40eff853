// Stand-in for NGUI's UIWidget (UI library, small working replacement).
using UnityEngine;

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    // The draw call of the panel that shows this widget; none while the widget is hidden.
    public UIDrawCall drawCall
    {
        get
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return null;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                UIPanel panel = t.GetComponent<UIPanel>();
                if (panel != null)
                {
                    return panel.drawCall;
                }
            }
            return null;
        }
    }
}
