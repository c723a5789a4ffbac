/*
 * Holds the meditation data received from the server: the latest info message, an on/off flag and
 * a static IsFull flag. Each update raises DataUpdateWithParam with UPDATE_INFO or UPDATE_STATE so
 * listeners can tell which part changed.
 */
namespace com.game.module.Meditation
{
    using com.game.module.test;
    using Proto;

    internal class MeditationMode : BaseMode<MeditationMode>
    {
        public const byte UPDATE_INFO = 0x6f;
        public const byte UPDATE_STATE = 0x70;

        public static bool IsFull { get; private set; }

        public bool IsOnMeditation { get; private set; }

        public MeditationInfoMsg_83_1 MeditationInfo { get; private set; }

        public override bool ShowTips
        {
            get
            {
                return IsFull;
            }
        }

        public void UpDateMeditationInfo(MeditationInfoMsg_83_1 msg)
        {
            this.MeditationInfo = msg;
            // IsFull is static and is recomputed only here; 0xa8c0 is 43200, the same time at
            // which the view's slider, time / 3600 / 12, reaches 1.
            IsFull = this.MeditationInfo.time >= 0xa8c0;
            base.DataUpdateWithParam(0x6f, msg);
        }

        public void UpDateState(bool isOn)
        {
            this.IsOnMeditation = isOn;
            base.DataUpdateWithParam(0x70, isOn);
        }
    }
}
