using System.IO;
using com.game;
using com.game.module.test;
using Proto;

namespace Assets.Scripts.com.game.module.BloodTask
{
    /// <summary>
    /// The blood task battle. Once the player has caught the blood monster on the blood task map,
    /// the skill controller sends 8_68 (the request Module_8 describes as claiming the offline
    /// currency) and auto fight goes on.
    /// </summary>
    public class BloodTaskBattleControl : BaseControl<BloodTaskBattleControl>
    {
        public void Send_8_68()
        {
            MemoryStream ms = Module_8.write_8_68();
            AppNet.gameNet.send(ms);
        }
    }
}
