// Stand-in for NGUI's UIPanel (UI library, small working replacement).
public class UIPanel : UIRect
{
    public int depth = 0;

    private float mAlpha = 1f;
    private UIDrawCall mDrawCall = new UIDrawCall();

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = value; }
    }

    // Panels draw in depth order on the transparent queue.
    internal UIDrawCall drawCall
    {
        get
        {
            mDrawCall.renderQueue = 3000 + depth;
            return mDrawCall;
        }
    }
}
