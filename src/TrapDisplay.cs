using com.game;
using com.game.data;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.vo;

/// <summary>
/// A trap on the map (collect points, story triggers, damage zones). Its TrapControlerMgr runs
/// the trap's behaviour; data holds the numbers of the trap table's data column. Its vo is of the
/// trap kind (501), which AppMap files it by, whichever code created it.
/// </summary>
public class TrapDisplay : ActionDisplay
{
    /// <summary>
    /// The trap table's data column as numbers (empty when it has none).
    /// </summary>
    public uint[] data = new uint[0];

    public override TrapVo TrapVo
    {
        get
        {
            return vo as TrapVo;
        }
    }

    public override void SetVo(DisplayVo vo)
    {
        vo.Type = (int)EnumDisplayType.TRAP;
        base.SetVo(vo);
        TrapVo trapVo = vo as TrapVo;
        SysTrapVo sys = trapVo != null ? trapVo.SysTrapVo : null;
        if (sys != null && !string.IsNullOrEmpty(sys.data))
        {
            int[] values = StringUtils.GetArrayStringToInt(sys.data);
            data = new uint[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                data[i] = (uint)values[i];
            }
        }
        else
        {
            data = new uint[0];
        }
    }

    protected override void AddControlerMgr()
    {
        base.AddControlerMgr();
        if (controlerMgr == null)
        {
            controlerMgr = new TrapControlerMgr();
        }
        controlerMgr.AddContorlers(this);
    }
}
