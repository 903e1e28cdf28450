// Stand-in for the 2D Toolkit library (tk2d), a sprite and text renderer: keeps the state only.
using UnityEngine;

public class tk2dFontData : MonoBehaviour { }

public class tk2dSprite : MonoBehaviour { }

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public tk2dFontData font;
    public int SortingOrder;
    internal string committed = "";

    /// <summary>Shows the text set since the last commit.</summary>
    public void Commit() { committed = text; }
}
