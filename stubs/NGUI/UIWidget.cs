// Stand-in for NGUI's UIRect and UIWidget: a rectangle on the UI that keeps its size, depth,
// colour and pivot. Nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    public Transform cachedTransform { get { return transform; } }

    public GameObject cachedGameObject { get { return gameObject; } }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
        BasedOnHeight,
    }

    protected Color mColor = Color.white;
    protected Pivot mPivot = Pivot.Center;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth = 0;

    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
    public float aspectRatio = 1f;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    // With a kept aspect ratio, setting one side sets the other from aspectRatio (width / height).
    public int width
    {
        get { return mWidth; }
        set
        {
            mWidth = value;
            if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
                mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            mHeight = value;
            if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
                mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
        }
    }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    // Nothing is drawn, so no widget belongs to a draw call.
    public UIDrawCall drawCall { get { return null; } }

    public virtual Texture mainTexture
    {
        get { return null; }
        set { }
    }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }

    public virtual void MakePixelPerfect() { }

    // The pivot as a fraction of the size from the bottom-left corner.
    internal Vector2 pivotOffset
    {
        get
        {
            float x = 0.5f, y = 0.5f;
            switch (mPivot)
            {
                case Pivot.TopLeft: case Pivot.Left: case Pivot.BottomLeft: x = 0f; break;
                case Pivot.TopRight: case Pivot.Right: case Pivot.BottomRight: x = 1f; break;
            }
            switch (mPivot)
            {
                case Pivot.TopLeft: case Pivot.Top: case Pivot.TopRight: y = 1f; break;
                case Pivot.BottomLeft: case Pivot.Bottom: case Pivot.BottomRight: y = 0f; break;
            }
            return new Vector2(x, y);
        }
    }
}

// Stand-in for NGUI's UIDrawCall: only its clipping modes and render queue are read.
public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None,
        TextureMask,
        SoftClip,
        ConstrainButDontClip,
    }

    public int renderQueue;
}
