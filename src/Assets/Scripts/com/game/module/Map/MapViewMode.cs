/*
 * Maps a numeric id to a sprite name through a fixed table of ten cases. Any other id, such as
 * 100001, falls through to the end and returns string.Empty, which marks that no sprite is known.
 * The constructor holds no state or setup.
 */
using com.game.module.test;

using Debug = UnityEngine.Debug;

namespace Assets.Scripts.com.game.module.Map
{
    class MapViewMode : BaseMode<MapViewMode>
    {
        public MapViewMode()
        {
           
        }

        public string IconUrl(int id)
        {
            switch (id)
            {
                case 100002:
                    return "btn_jiehun_1";
                case 100006:
                    return "btn_qianghua_1";
                case 100009:
                    return "btn_zudui_1";
                case 100102:
                    return "btn_tcfb_1";
                case 100143:
                    return "btn_paihangbang_1";
                case 100144:
                    return "btn_beibao_1";
                case 100145:
                    return "btn_gonghui_1";
                case 100115:
                    return "icon_shch_1";
                case 100151:
                    return "btn_chengjiu_1";
                case 100152:
                    return "btn_chengjiu_2";
                default:
                    break;
            }
            return string.Empty;
        }
    }
}
