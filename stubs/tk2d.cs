// Stand-in for 2D Toolkit (tk2d): buttons the host presses, text meshes that print what they show
// (the stand-in renderer), placeholder sprites of a fixed 1x1 size, a progress bar and a scroll area.
using System;
using System.Linq;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action<tk2dUIItem> OnClickUIItem;

    /// <summary>The host's tap: a button that is not active in the hierarchy does nothing.</summary>
    public void Click()
    {
        if (gameObject.activeInHierarchy && OnClickUIItem != null) OnClickUIItem(this);
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";

    public void Commit() { Debug.Log(name + ": " + text); }
}

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public string sprite_name = "";

    public Bounds GetBounds() { return new Bounds(new Vector3(0, 0), new Vector3(1, 1)); }

    public void SetSprite(string sprite)
    {
        sprite_name = sprite;
        Debug.Log(name + ": [" + sprite + "]");
    }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dUIProgressBar : MonoBehaviour
{
    public float Value;
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;

    /// <summary>The height that the sprites inside the area span.</summary>
    public float MeasureContentLength()
    {
        tk2dBaseSprite[] sprites = GetComponentsInChildren<tk2dBaseSprite>();
        if (sprites.Length == 0) return 0;
        float top = sprites.Max(s => s.transform.position.y + s.GetBounds().size.y * s.transform.localScale.y / 2);
        float bottom = sprites.Min(s => s.transform.position.y - s.GetBounds().size.y * s.transform.localScale.y / 2);
        return top - bottom;
    }
}
