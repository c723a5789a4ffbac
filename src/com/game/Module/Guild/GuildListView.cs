/*
 * Lists other guilds with paging, a search by numeric id and a filter for full guilds, and shows
 * the selected guild's notice, owner and flag. It stays alive after closing and sits on
 * ViewLayer.NoneLayer. Opening requests page 1. GuildMode's dataUpdated handlers merge consecutive
 * pages, switch to search results or run a one-key-apply counter, and all of them redraw through
 * UpdateOtherGuildList, which fills a growing pool of GuildItem rows and then calls
 * SetButtonState. The selection, the held pages and the searching flag are shared state that each
 * handler sets before redrawing.
 */
using com.game;
using com.game.cmd;
using com.game.data;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Waiting;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using PCustomDataType;
using Com.Game.Module.Chat;

namespace Com.Game.Module.Guild
{
    public class GuildListView : BaseView<GuildListView>
    {
        Button btnContactOwner;
        UIGrid guildListGrid;
        UIScrollView guildListScrollView;
        /// <summary>
        /// Row pool. The first entry wraps the grid's template row, later entries are clones, and
        /// the pool never shrinks.
        /// </summary>
        List<GuildItem> guildItemList;
        GameObject guildItemObj;
        GameObject guildListNoneObj;
        UIInput inpGuildId;
        Button btnFind;
        /// <summary>
        /// 是否是搜索中
        /// </summary>
        bool bSearching;
        UILabel labMenxun;
        GameObject addMore;
        UISprite sp_flag;
        /// <summary>
        /// Pages merged so far, null until the first list response. page and sum decide whether the
        /// load-more row shows.
        /// </summary>
        GuildOtherListMsg_31_8 guildListData;
        UIToggle tog_showMax;
        /// <summary>
        /// Guild shown in the detail panel. It is reset on open and on search results, and falls
        /// back to the first row on a non-empty redraw.
        /// </summary>
        PGuildBase selectItem;
        GameObject go_markRoot;
        GameObject go_itemMark;
        GameObject none;
        UILabel presidentname;

        /// <summary>
        /// Counter state after a one-key apply. delayNum counts whole-second ticks until it reaches
        /// OneKeyApplyCD.
        /// </summary>
        bool delayBegin = false;
        float delayTimer;
        int delayNum;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy { get { return false; } }

        protected override void Init()
        {
            guildListData = null;
            selectItem = null;
            fdi = FindInChild<Button>("btn_close");
            // The "create" child becomes GuildCrateView's game object.
            Singleton<GuildCrateView>.Instance.gameObject = FindChild("create");
            btnContactOwner = FindInChild<Button>("btn_contact_owner");
            guildListGrid = FindInChild<UIGrid>("guildlist/ScrolView/grid");
            guildListScrollView = FindInChild<UIScrollView>("guildlist/ScrolView");
            guildItemList = new List<GuildItem>();
            // The grid's "item" child is both the first row and the template for clones, so it is
            // pooled before any data arrives.
            guildItemObj = guildListGrid.transform.Find("item").gameObject;
            GuildItem firstItem = new GuildItem();
            firstItem.Init(guildItemObj);
            guildItemList.Add(firstItem);
            guildListNoneObj = FindChild("guildlist/none");
            guildListNoneObj.SetActive(false);
            guildItemObj.SetActive(true);
            inpGuildId = FindInChild<UIInput>("search/inp_zongpaimingcheng");
            inpGuildId.onChange.Add(new EventDelegate(OnInputValueChanaged));
            btnFind = FindInChild<Button>("search/btn_ss");
            sp_flag = FindInChild<UISprite>("flag");
            labMenxun = FindInChild<UILabel>("menxun/content");
            none = FindChild("menxun/none");
            addMore = FindChild("guildlist/ScrolView/grid/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;
            tog_showMax = FindInChild<UIToggle>("tog");
            // The toggle redraws from held data; while it is off, guilds with memberNum not below
            // maxMemberNum are filtered out.
            tog_showMax.onStateChange = (o) => UpdateOtherGuildList();


            btnContactOwner.onClick = ContactOwnerOnClick;
            btnFind.onClick = FindOnClick;


            go_markRoot = FindChild("go_markRoot");
            go_itemMark = NGUITools.FindChild(go_markRoot, "go_itemMark");

            presidentname = FindInChild<UILabel>("name_bg/presidentname");
        }

        /// <summary>
        /// An emptied search box leaves search mode and redraws the held pages.
        /// </summary>
        void OnInputValueChanaged()
        {
            if (string.IsNullOrEmpty(inpGuildId.value) && bSearching)
            {
                bSearching = false;
                UpdateOtherGuildList();
            }
        }

       

        void AddMoreOnClick(GameObject go)
        {
            RequestMore();
        }

        /// <summary>
        /// Requests page 1 when nothing is held, else the page after the last merged one; for
        /// example, held page 2 leads to a request for page 3.
        /// </summary>
        public void RequestMore()
        {
            Singleton<GuildMode>.Instance.GetOtherGuildInfo((ushort)(guildListData == null ? 1 : (guildListData.page + 1)), false);
            Singleton<WaitingView>.Instance.OpenView(true);
        }

        public override void OpenView()
        {
            base.OpenView();

            // The first open ever, per the stored local flag, sets NeedReCheckTips.
            if (LocalVarManager.GetBool("Guild_View_Has_Open") == false)
            {
                LocalVarManager.SetBool("Guild_View_Has_Open", true);
                Singleton<GuildMode>.Instance.NeedReCheckTips = true;
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // Selection is cleared first so the response's first row becomes selected, and the
            // one-key counter is reset.
            selectItem = null;
            RequestMore();
            ResetOneKeyApplyBtn();
        }

        protected override void HandleBeforeCloseView()
        {
            UtilsHelper.AddChild(go_markRoot.transform, go_itemMark.transform, false);
        }

        public override void RegisterUpdateHandler()
        {
            // Each handler filters dataUpdated by its own code. CancelUpdateHandler removes the
            // same four.
            GuildMode mode = Singleton<GuildMode>.Instance;
            mode.dataUpdated += UpdateOtherGuildListHandle;
            mode.dataUpdated += UpdateFindGuildHandle;
            mode.dataUpdated += UpdateOnekeyApplyHandle;
            mode.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            GuildMode mode = Singleton<GuildMode>.Instance;
            mode.dataUpdated -= UpdateOtherGuildListHandle;
            mode.dataUpdated -= UpdateFindGuildHandle;
            mode.dataUpdated -= UpdateOnekeyApplyHandle;
            mode.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<GuildMode>.Instance)
            {
                // Both codes trigger a plain redraw from held data.
                if (code == 255)
                {
                    UpdateOtherGuildList();
                }
                else if (code == 254)
                {
                    UpdateOtherGuildList();
                }
            }
        }

        void UpdateOnekeyApplyHandle(object sender, int type)
        {
            // A one-key apply result redraws and starts counting from zero.
            if (Singleton<GuildMode>.Instance.UPDATE_ONEKEY_APPLY == type)
            {
                UpdateOtherGuildList();
                delayBegin = true;
                delayTimer = Time.realtimeSinceStartup;
                delayNum = 0;
            }
        }
        public override void Update()
        {
            base.Update();
            // Counts one tick per full second of real time, measured from the frame of the
            // previous tick. For example, with OneKeyApplyCD 3 the counter stops on the third tick
            // and is reset.
            if (delayBegin && Time.realtimeSinceStartup - delayTimer >= 1.0f)
            {
                delayTimer = Time.realtimeSinceStartup;
                delayNum++;
               
                if (Singleton<GuildMode>.Instance.OneKeyApplyCD == delayNum)
                {
                    delayBegin = false;
                    ResetOneKeyApplyBtn();
                }
            }
        }
        void ResetOneKeyApplyBtn()
        {
            delayBegin = false;
            delayNum = 0;
        }

        void UpdateFindGuildHandle(object sender, int type)
        {
            GuildMode mode = Singleton<GuildMode>.Instance;
            if (mode.UPDATE_FIND_GUILD == type)
            {
                // Found guilds replace the list: selection is cleared and the object is set active
                // before redrawing.
                bSearching = true;
                selectItem = null;
                gameObject.SetActive(true);
                UpdateOtherGuildList();
            }
        }

        void UpdateOtherGuildListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_OTHERGUILD_LIST == type)
            {

                // The first response is held as is. After that, only the next consecutive page is
                // appended; for example, held page 1 accepts page 2, and a repeated page 1 is
                // ignored without a redraw. Merging also leaves search mode.
                GuildOtherListMsg_31_8 OtherGuildList = Singleton<GuildMode>.Instance.GuildOtherList;
                if (guildListData == null)
                {
                    guildListData = OtherGuildList;
                }
                else
                {
                    if (guildListData.page + 1 != OtherGuildList.page)
                    {
                        return;
                    }
                    guildListData.page = OtherGuildList.page;
                    guildListData.sum = OtherGuildList.sum;
                    guildListData.list.AddRange(OtherGuildList.list);
                }

                bSearching = false;
                UpdateOtherGuildList();
            }
        }

        void UpdateOtherGuildList()
        {
            List<PGuildBase> guildList;
            if (bSearching)
            {
                guildList = Singleton<GuildMode>.Instance.FindGuildList;
            }
            else
            {
                if (guildListData == null)
                {
                    return;
                }
                guildList = guildListData.list;
            }
            // With the toggle off, only guilds below their member limit are drawn.
            if (!tog_showMax.value)
            {
                guildList = guildList.FindAll(o => o.memberNum < o.maxMemberNum);
            }
            if (guildList == null)
            {
                return;
            }
            int itemLen = guildItemList.Count;
            int dataLen = guildList.Count;
            // Clones the template until there are as many rows as guilds; for example, 1 row and 4
            // guilds gives 3 clones. Clones share the template's parent, a reset local transform
            // and the NGUI layer.
            for (int i = 0; i < dataLen - itemLen; i++)
            {
                GameObject obj = GameObject.Instantiate(guildItemObj);
                obj.gameObject.name = guildItemObj.gameObject.name;
                obj.transform.parent = guildItemObj.transform.parent;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("NGUI"));
                GuildItem guildItem = new GuildItem();
                guildItem.Init(obj);
                guildItemList.Add(guildItem);
            }

            for (int i = 0; i < guildItemList.Count; i++)
            {
                if (i < dataLen)
                {
                    // Per-iteration copies make each click callback select its own guild and pass
                    // its own row to UtilsHelper.AddChild with the mark.
                    PGuildBase fdi = guildList[i];
                    GameObject go = guildItemList[i].guildGameObejct;
                    guildItemList[i].SetGuildInfo(guildList[i], i, () =>
                    {
                        SelectGuildItem(fdi);
                        UtilsHelper.AddChild(go.transform, go_itemMark.transform, true);
                    });
                }
                else
                {
                    guildItemList[i].guildGameObejct.SetActive(false);
                }
            }

            // No guilds shows the placeholder and clears the selection. Otherwise a missing
            // selection takes the first row's guild.
            if (dataLen == 0)
            {
                guildListNoneObj.SetActive(true);
                selectItem = null;
            }
            else
            {
                guildListNoneObj.SetActive(false);
                if (selectItem == null)
                {
                    selectItem = guildItemList[0].guildInfo;
                }
            }
            SetButtonState();
            guildListGrid.Reposition();
        }

        void SetButtonState()
        {
            // The contact button is shown only when the selected guild's owner is not the player.
            btnContactOwner.SetActive(selectItem != null && selectItem.ownerId != MeVo.instance.Id);
            NGUITools.SetActive(sp_flag, selectItem != null);
            none.SetActive(false);
            if (selectItem != null)
            {
                // Guild id 10000 shows a language-table text instead of its notice and has no
                // contact button.
                if (selectItem.id == 10000)
                {
                    btnContactOwner.SetActive(false);
                    labMenxun.text = LanguageManager.GetWord("GuildInfoView_700");
                }
                else
                {
                    labMenxun.text = selectItem.notice;
                }


                // The placeholder, hidden above, shows again only for an empty notice.
                if (selectItem.notice.Length == 0)
                {
                    none.SetActive(true);
                }

                for (int i = 0; i < guildItemList.Count; i++)
                {
                    guildItemList[i].SetSelectItem(selectItem.id);
                }

                presidentname.text = "【族长】" + selectItem.ownerName;
                Singleton<GuildMode>.Instance.SetFlag(sp_flag, selectItem.icon);

                SysGuildLevelVo guildLevelVo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(selectItem.lvl);
                bool isMax = selectItem.memberNum == guildLevelVo.max_member;
            }
            else
            {
                labMenxun.text = string.Empty;
                none.SetActive(true);
                presidentname.text = "暂无";
            }

            // Load-more is hidden in search mode; otherwise it shows while page is below sum, for
            // example page 1 of 3.
            if (bSearching)
            {
                addMore.SetActive(false);
            }
            else
            {
                addMore.SetActive(guildListData.page < guildListData.sum);
            }


        }

        /// <summary>
        /// Only with a selection does it close this view and GuildView, then request the owner's
        /// chat info.
        /// </summary>
        void ContactOwnerOnClick(GameObject go)
        {
            if (selectItem != null)
            {
                CloseView();
                Singleton<GuildView>.Instance.CloseView();
                Singleton<ChatMode>.Instance.requestChatRoleInfo(selectItem.ownerId, 1);
            }
        }

        public void SelectGuildItem(PGuildBase guildItem)
        {
            selectItem = guildItem;
            SetButtonState();
        }

        void FindOnClick(GameObject go)
        {
            int id;
            // Non-numeric input shows a language-table message and sends nothing.
            if (!int.TryParse(inpGuildId.value, out id))
            {
                MessageManager.Show(LanguageManager.GetWord("GuildView_1300"));
                return;
            }
            Singleton<GuildMode>.Instance.FindGuildByGuildId((uint)id);
        }

        /////////////////附加接口/////////////////
        public void OpenViewById(uint id)
        {
            // Opens, then searches for the id; the result switches the list to search mode.
            OpenView();
            Singleton<GuildMode>.Instance.FindGuildByGuildId(id);
        }
    }
}
