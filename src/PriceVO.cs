/*
 * Pairs a price table row with a price value, which is 0 when not given.
 */
using com.game.data;
using com.game.manager;
using XLua;

/// <summary>
/// 商品价格处理对象
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class PriceVO
{
	public uint price;
	public SysPriceVo vo;

	public PriceVO(SysPriceVo vo, uint price = 0)
	{
		this.vo = vo;
		this.price = price;
	}
}
