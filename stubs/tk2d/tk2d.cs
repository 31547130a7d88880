// Stand-in for the 2D Toolkit plug-in: text meshes and their fonts (nothing is drawn).
using UnityEngine;

public class tk2dFontData : MonoBehaviour
{
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Vector3 scale = Vector3.one;
    public tk2dFontData font;
    /// <summary>The text as last committed, as the mesh would show it.</summary>
    public string shownText { get; private set; }
    public void Commit() { shownText = text; }
}
