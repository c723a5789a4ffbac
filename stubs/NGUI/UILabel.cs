// Stand-in for the game's modified NGUI UILabel: a text widget that keeps its text and style.
using UnityEngine;

public class UILabel : UIWidget
{
    public Font trueTypeFont = new Font();

    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    string mText = "";

    public int fontSize = 16;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public bool supportEncoding = true;
    public int spacingY;
    public int maxLineCount;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    // The text as printed: nothing wraps here, so the text itself.
    public string processedText { get { return mText; } }

    // The label's size (width, height).
    public Vector2 GetWH()
    {
        return new Vector2(width, height);
    }

    // No glyphs are laid out, so the link is the first [url=...] of the text wherever it is hit.
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        int start = mText.IndexOf("[url=");
        if (start < 0) return null;
        start += 5;
        int end = mText.IndexOf(']', start);
        if (end < 0) return null;
        return mText.Substring(start, end - start);
    }
}
