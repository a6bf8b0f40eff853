// Stand-in for NGUI's UILabel (UI library, small working replacement).
public class UILabel : UIWidget
{
    public string text = "";
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
}
