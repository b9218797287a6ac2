// Stand-in for the 2D Toolkit (tk2d), not the real library: nothing is drawn. It holds only the
// members that src/ calls; what a text mesh or a sprite shows is kept where a host can print it.
using UnityEngine;

/// <summary>
/// A text label. A new text or colour shows only once Commit rebuilds the mesh.
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = new Color(1f, 1f, 1f, 1f);
    public Color color2 = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// The text and colour that the mesh shows, as of the last Commit.
    /// </summary>
    public string shownText = "";
    public Color shownColor = new Color(1f, 1f, 1f, 1f);

    public void Commit()
    {
        shownText = text;
        shownColor = color;
    }
}

/// <summary>
/// A picture from a sprite collection; its art is not drawn here.
/// </summary>
public class tk2dSprite : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// The name of the sprite shown; empty for a blank placeholder.
    /// </summary>
    public string spriteName = "";

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dButton : MonoBehaviour
{
    /// <summary>
    /// The scale the button grows to when pressed.
    /// </summary>
    public float targetScale = 1.1f;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
