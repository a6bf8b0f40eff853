// Stand-in for NGUI's NGUIText (UI library, small working replacement).
public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
    }
}
