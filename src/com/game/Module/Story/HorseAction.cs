/**上下坐骑GD  **/
using com.game;
using com.game.module.test;
using Com.Game.Module.Story;

namespace Com.Game.Module.Story
{
    using com.game.vo;

    public class HorseAction : BaseAction
    {
        private string state;

        public HorseAction()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            // base.ParseNode is not called, so block stays false.
            state = GetString(node.GetNode("state>0"));
        }

        public override void Run()
        {
            // "down" dismounts only when the player has a mount. "up" rides in any case and passes
            // the current mount level and 1 to ChangeMount. Any other state does nothing.
            if (state == "down" && MeVo.instance.MountId > 0)
            {
                Singleton<MountMode>.Instance.MountDown();
                AppMap.Instance.me.ChangeMount(0, 0);
            }
            else if (state == "up")
            {
                // The level is read before MountRide and then applied to the player's display.
                uint mountLvl = Singleton<MountMode>.Instance.m_CurMountInfo.level;
                Singleton<MountMode>.Instance.MountRide(false);
                AppMap.Instance.me.ChangeMount(mountLvl, 1);
            }
        }
    }
}
