/*
 * Renders one list cell for a goods item. Init must run first, because it finds the item container
 * and the name label. UpdateData then takes a uint[] of goods id and count, shows the sprite and
 * count, and sets the label's text and colour from the item.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.u3d.bases.debug;

[XLua.Hotfix]
public class GoodsItemRender : ItemRender
{
    private ItemContainer item;
    private UILabel label;

    public override void Init()
    {
        base.Init();
        item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
        label = FindInChild<UILabel>("name");
    }

    public override void UpdateData(object obj)
    {
        base.UpdateData(obj);

        // Any other payload is ignored after the base update. The array needs at least two
        // elements, id then count.
        if (obj is uint[])
        {
            uint[] array = obj as uint[];          
            item.setGoods(array[0]);
            item.updateGoodsSprite();
            item.setItemCount(array[1]);

            com.game.utils.ColorUtils.SetEqNameColor(label, item.MyColor);
            label.text = item.MyName;
        }
    }
}
