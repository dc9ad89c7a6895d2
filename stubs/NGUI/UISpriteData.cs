// Stand-in for NGUI's UISpriteData: one sprite of an atlas, with its name and size.
public class UISpriteData
{
    public string name = "Sprite";
    public int width = 0;
    public int height = 0;
}
