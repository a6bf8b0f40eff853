// Stand-in for NGUI's UISlider (UI library, small working replacement).
public class UISlider : UIProgressBar
{
}
