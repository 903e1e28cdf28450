// Stand-in for the 2D Toolkit library (tk2d), a sprite and text renderer: keeps the state only.
using UnityEngine;

public class tk2dFontData : MonoBehaviour { }

public class tk2dSprite : MonoBehaviour { }

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public tk2dFontData font;
    public int SortingOrder;
    /// <summary>No mesh to rebuild here: the text is shown as it is.</summary>
    public void Commit() { }
}
