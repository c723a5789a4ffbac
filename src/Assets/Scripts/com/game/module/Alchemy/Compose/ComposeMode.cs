/*
 * Keeps the ID of a newly composed equipment. OnCompse stores the ID, then raises ON_COMPOSE
 * through DataUpdateWithParam for listeners.
 */
using PCustomDataType;
using com.game.module.test;
using com.net;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Alchemy.Compose
{
    class ComposeMode : BaseMode<ComposeMode>
    {
        public const int ON_COMPOSE = 1;

        public uint m_NewEquipID;

        public void OnCompse(uint id)
        {
            m_NewEquipID = id;

            DataUpdateWithParam(ComposeMode.ON_COMPOSE);
        }
    }
}
