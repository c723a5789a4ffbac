/*
 * Computes the largest rectangle with the defResolution aspect ratio that fits the screen, and
 * caches it until the screen size changes. Also gives the scale that maps defResolution onto that
 * rectangle.
 */
using com.game.basescript;
using com.game.consts;
using UnityEngine;
//普通的适配器

public class NormalAdap : Singleton<NormalAdap>
{
    int n_W, n_H;
    Vector2 HW;
    public Vector2 GetAdapWH()
    {
        if(n_H == Screen.height && n_W == Screen.width)
        {
            return HW;
        }
        float ratio = GameConst.defResolution.x / GameConst.defResolution.y;

        int w = (int)(ratio * Screen.height);
        int h = 0;
        //如果屏幕比设定比例更窄，则替换高度
        if (w > Screen.width)
        {
            h = (int)(Screen.width / ratio);
            w = (int)(h * ratio);
        }
        else
        {
            h = Screen.height;
        }
        // Shrinks h by the overflow until the truncated width fits the screen.
        while (w > Screen.width)
        {
            h -= w - Screen.width;
            w = (int)(h * ratio);
        }
        n_H = Screen.height;
        n_W = Screen.width;
        HW = new Vector2(w, h);
        return HW;
    }
    public float ScaleRatio()
    {
        var hw = GetAdapWH();
        float ratio_W = hw.x / GameConst.defResolution.x;
        float ratio_H = hw.y / GameConst.defResolution.y;
        // The smaller ratio is taken so defResolution content fits in both directions.
        return ratio_W < ratio_H ? ratio_W : ratio_H;
    }
}
