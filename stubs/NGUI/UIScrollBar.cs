// Stand-in for NGUI's UIScrollBar (UI library, small working replacement).
public class UIScrollBar : UISlider
{
}
