// Stand-in for NGUI's NGUIText, BetterList and RealTime. There are no font metrics: text is laid
// out with every character fontSize wide and lines fontSize + spacingY apart.
using System.Collections.Generic;
using UnityEngine;

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }

    const int fontSize = 16;
    const float spacingY = 0f;

    // Width of the longest line and height of all lines.
    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        string[] lines = text.Split('\n');
        int longest = 0;
        foreach (string line in lines)
            if (line.Length > longest) longest = line.Length;
        return new Vector2(longest * fontSize, lines.Length * fontSize + (lines.Length - 1) * spacingY);
    }

    // For every printed character, its left and right edge on the baseline (top line at y = 0,
    // lines going down), each with the character's index.
    public static void PrintCharacterPositions(string text, BetterList<Vector3> verts, BetterList<int> indices)
    {
        verts.Clear();
        indices.Clear();
        if (string.IsNullOrEmpty(text)) return;
        float x = 0f, y = 0f;
        for (int i = 0; i < text.Length; ++i)
        {
            char c = text[i];
            if (c == '\n')
            {
                x = 0f;
                y -= fontSize + spacingY;
                continue;
            }
            verts.Add(new Vector3(x, y - fontSize, 0f));
            indices.Add(i);
            x += fontSize;
            verts.Add(new Vector3(x, y - fontSize, 0f));
            indices.Add(i);
        }
    }
}

public class BetterList<T>
{
    List<T> mList = new List<T>();

    public int size { get { return mList.Count; } }

    public T this[int i]
    {
        get { return mList[i]; }
        set { mList[i] = value; }
    }

    public void Add(T item) { mList.Add(item); }

    public void Clear() { mList.Clear(); }
}

public static class RealTime
{
    // Frame time that ignores the time scale.
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
