// Stand-in for NGUI's widgets: UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel, UIAtlas (not the real NGUI).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;
}

/// <summary>A rectangle of width x height around its pivot, drawn at depth with a tint.</summary>
public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = new Color(1f, 1f, 1f, 1f);
    public Pivot pivot = Pivot.Center;
    public int depth;
    public int width = 100;
    public int height = 100;

    public override float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }

    public void SetDimensions(int w, int h) { width = w; height = h; }

    /// <summary>Snaps the widget onto whole pixels.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), p.z);
    }
}

/// <summary>Text; its size follows the printed text (NGUI's resize-freely overflow).</summary>
public class UILabel : UIWidget
{
    static readonly Regex markup = new Regex(@"\[(-|[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|/?[bisuc]|/?su[bp]|/?url(=[^\]]*)?)\]");
    string mText = "";
    public int fontSize = 20;

    public int defaultFontSize { get { return fontSize; } }

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            Vector2 s = printedSize;
            width = Math.Max(2, (int)s.x);
            height = Math.Max(2, (int)s.y);
        }
    }

    /// <summary>Size of the text without its colour/style tags: half an em for ASCII, one em otherwise.</summary>
    public Vector2 printedSize
    {
        get
        {
            if (mText.Length == 0) return new Vector2(0f, 0f);
            string[] lines = markup.Replace(mText, "").Replace("\\n", "\n").Split('\n');
            float w = 0f;
            foreach (string line in lines)
            {
                float lw = 0f;
                foreach (char c in line) lw += c < 128 ? fontSize / 2f : fontSize;
                w = Math.Max(w, lw);
            }
            return new Vector2(w, lines.Length * fontSize);
        }
    }
}

public abstract class UIBasicSprite : UIWidget
{
    float mFill = 1f;
    public float fillAmount
    {
        get { return mFill; }
        set { mFill = Math.Clamp(value, 0f, 1f); }
    }
}

public class UISprite : UIBasicSprite
{
    UIAtlas mAtlas;
    string mSprite = "";
    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSprite; } set { mSprite = value ?? ""; } }
}

public class UITexture : UIBasicSprite
{
    Texture mTex;
    public Texture mainTexture { get { return mTex; } set { mTex = value; } }
}

public class UIPanel : UIRect
{
    /// <summary>Clip rectangle: x, y = centre, z, w = size.</summary>
    public Vector4 baseClipRegion { get; set; }
}

/// <summary>A sprite sheet; spriteList names the sprites it holds (blank art has none).</summary>
public class UIAtlas : MonoBehaviour
{
    public List<string> spriteList = new List<string>();
}
