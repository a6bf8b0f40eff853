// Stand-in for NGUI's UIDrawCall (UI library, small working replacement).
public class UIDrawCall
{
    public int renderQueue;
}
