// Stand-in for the game's modified NGUI UISprite, UITexture, UIAtlas and UISpriteData: sprite and
// texture widgets that keep their picture (atlas + sprite name, or texture), fill and grey state.
using System.Collections.Generic;
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    public enum FillDirection
    {
        Horizontal,
        Vertical,
        Radial90,
        Radial180,
        Radial360,
    }

    UIAtlas mAtlas;
    string mSpriteName;

    public Type type = Type.Simple;
    public FillDirection fillDirection = FillDirection.Radial360;
    public float fillAmount = 1f;

    // Drawn in grey (the game's grey shader) when set.
    public bool IsGray;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public UISpriteData GetAtlasSprite()
    {
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }

    // Takes the size of the sprite in the atlas, when the atlas has it.
    public override void MakePixelPerfect()
    {
        UISpriteData sp = GetAtlasSprite();
        if (sp != null) SetDimensions(sp.width, sp.height);
    }
}

public class UITexture : UIWidget
{
    Texture mTexture;

    public Shader shader;

    public bool IsGray;

    public override Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    // Takes the size of the texture.
    public override void MakePixelPerfect()
    {
        if (mTexture != null) SetDimensions(mTexture.width, mTexture.height);
    }
}

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    // The sprite of that name; a placeholder atlas (missing art) has every sprite asked for, blank.
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData sd in spriteList)
            if (sd.name == name) return sd;
        if (!gameObject.isPlaceholder) return null;
        UISpriteData blank = new UISpriteData();
        blank.name = name;
        spriteList.Add(blank);
        return blank;
    }

    public List<string> GetListOfSprites()
    {
        List<string> names = new List<string>();
        foreach (UISpriteData sd in spriteList) names.Add(sd.name);
        return names;
    }
}

public class UISpriteData
{
    public string name;
    public int x;
    public int y;
    public int width;
    public int height;
    public int paddingLeft;
    public int paddingRight;
    public int paddingTop;
    public int paddingBottom;

    public void SetPadding(int left, int bottom, int right, int top)
    {
        paddingLeft = left;
        paddingBottom = bottom;
        paddingRight = right;
        paddingTop = top;
    }
}
