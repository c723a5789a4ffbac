/*
 * Renders one card in PetCardView's devour grid and ties its toggle to that view's shared
 * selection state. A null item blanks the card and disables the toggle. A PetVo fills in its icon,
 * quality frame, stars and embattle marker. Embattled pets hide their toggle. Free pets get a
 * handler that adds or removes the pet from PetCardView.sellectList, adjusts PetCardView.exp by
 * the pet's recycle value, flips the one-key state at its edges and refreshes the exp display.
 * Init must run before UpdateData because it caches the child widgets.
 */
using com.game.data;
using com.game.manager;
using com.game.Public.UICommon;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Pet
{
    public class CardItem : ItemRender
    {
        UISprite sp_pos;
        UISprite icon;
        UISprite bg;
        UISprite diban;
        UILabel label;
        UIGrid grid;
        UIToggle tog;
        public override void Init()
        {
            sp_pos = FindInChild<UISprite>("pos");
            icon = FindInChild<UISprite>("icon");
            bg = FindInChild<UISprite>("bg");
            diban = FindInChild<UISprite>("diban");
            grid = FindInChild<UIGrid>("stars");
            tog = FindInChild<UIToggle>("tog");
        }
        public override void UpdateData(object obj)
        {
            var vo = obj as PetVo;

            if (vo == null)
            {
                sp_pos.spriteName = string.Empty;
                icon.spriteName = string.Empty;
                bg.spriteName = "frame_item";
                diban.spriteName = string.Empty;
                VoUtils.GetGameObjList(grid, 0);
                // The handler is swapped for an empty delegate before the value is reset, so
                // clearing the toggle cannot run the selection logic of the pet this card showed
                // earlier.
                tog.onStateChange = delegate (bool o) { };
                tog.value = false;

                tog.enabled = false;
                return;
            }

            // Position 0 means not embattled and shows no label; 1 selects lab_dueiyuan and any
            // other nonzero value selects lab_dueizhang.
            int pos = PetLogic.GetEmbattlePos(vo.pPet.id);
            sp_pos.spriteName = pos == 0 ? string.Empty : (pos == 1 ? "lab_dueiyuan" : "lab_dueizhang");
            icon.SetItemIcon(vo.SysPet.head_icon);
            bg.spriteName = UIUtils.getItemFrameBorder((int)vo.SysPet.quality);
            diban.spriteName = UIUtils.getItemFrameBg((int)vo.SysPet.quality);
            VoUtils.GetGameObjList(grid, (int)vo.pPet.star);
            grid.Reposition();

            // Registers this toggle under the PetVo so PetCardView.OneKey can set every card;
            // rendering the same PetVo again overwrites the entry.
            PetCardView.Instance.dic[vo] = tog;
            tog.value = false;
            tog.enabled = true;
            if (pos != 0)
            {
                tog.SetActive(false);
            }
            else
            {
                tog.SetActive(true);
                tog.onStateChange = delegate (bool o)
                {
                    // Changes are ignored while the devour animation plays, so the selection and
                    // exp cannot shift mid-effect.
                    if (PetCardView.Instance.IsShowEffect)
                    {
                        return;
                    }
                    if (o)
                    {
                        // The Id check keeps a repeated true state from adding the pet or its exp
                        // twice.
                        var eVo = PetCardView.Instance.sellectList.Find(
                            p => p.Id == vo.Id);
                        if (eVo == null)
                        {
                            PetCardView.Instance.sellectList.Add(vo);
                            PetCardView.Instance.exp += (uint)BaseDataMgr.instance.GetDataById<SysPetStarCard>(vo.PetId, vo.pPet.star).recycle;
                            // Once every selectable pet is chosen by hand, the one-key button
                            // switches to its cancel state.
                            if (!PetCardView.Instance.isOneKey && PetCardView.Instance.sellectList.Count == PetCardView.Instance.petListCanSellect.Count)
                            {
                                PetCardView.Instance.SetOneKey(true);
                            }
                        }
                    }
                    else
                    {
                        var eVo = PetCardView.Instance.sellectList.Find(
                            p => p.Id == vo.Id);
                        if (eVo != null)
                        {
                            PetCardView.Instance.sellectList.Remove(vo);
                            // exp is unsigned, so this subtraction relies on the matching addition
                            // made when the pet was selected; the Id check above ensures that
                            // pairing.
                            PetCardView.Instance.exp -= (uint)BaseDataMgr.instance.GetDataById<SysPetStarCard>(vo.PetId, vo.pPet.star).recycle;
                            if (PetCardView.Instance.sellectList.Count == 0 && PetCardView.Instance.isOneKey)
                            {
                                PetCardView.Instance.SetOneKey(false);
                            }
                        }
                    }
                    // Passing true leaves the main slider in place and moves only the background
                    // bar and label.
                    PetCardView.Instance.UdpateExpValue(true);
                };
            }
        }
    }
}
