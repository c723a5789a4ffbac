/*
 * Shows the community moments feed and the post composer, switching between default, hot, compose
 * and reply header bars over one shared list. Tab toggles and dragging to the bottom of the scroll
 * view ask CommunityMode for pages. When CommunityMode raises code 5 with a ZoneMomentsMsg_76_21,
 * the view lays out pooled DynamicItem rows and parting lines down the panel, keeping a running
 * height in curHeight. Posting uploads each picked image through AliyunHelper in order, then hands
 * the text and file names to CommunityControl. Data only arrives while RegisterUpdateHandler's
 * subscription is in place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.game.Public.Message;
using Proto;
using PCustomDataType;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.module.takePhoto;
using System.IO;
using com.game.utils;
using com.game.vo;
using com.game.Main;

namespace com.game.module.Community
{
    class CommunityDynamicsView : BaseView<CommunityDynamicsView>
    {
        /// <summary>
        /// Pool of row wrappers; it starts with the rows already under the panel and grows by
        /// cloning items[0], so the panel must hold at least one row.
        /// </summary>
        private List<DynamicItem> items = new List<DynamicItem>();

        /// <summary>
        /// Separator pool; line k sits between row k and row k+1, so it is shown only while row k+1
        /// is in use.
        /// </summary>
        private List<GameObject> partingLines = new List<GameObject>();

        private GameObject top_def;
        private GameObject top_reply;
        private GameObject top_send;
        private GameObject top_hot;
        private GameObject dynamicLayout;
        private GameObject none;

        private UIScrollView scView;
        private UIInput inputReply;
        private UIInput inputSendDesc;

        private UIToggle btnMy;
        private UIToggle btnHome;
        private UIToggle btnMyServer;
        private UIToggle btnAllServer;
        private UIToggle btnOfficial;

        /// <summary>
        /// Decides whether the default header bar may be shown; every path that returns to the
        /// default bar uses this flag.
        /// </summary>
        private bool isMy = true;

        private GameObject objSend;
        private GameObject objDynamics;

        private SendImgItem[] sendImgItem;

        private bool isFistShow = true;

        private GameObject hhh_tips;
        /// <summary>
        /// Running vertical offset while rows are laid out; each row's SetData moves it by ref, and
        /// the next row is placed at the new value.
        /// </summary>
        private float curHeight;
        private float noneHeight;

        private GameObject partingLinePrefab = null;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        // Use this for initialization
        protected override void Init()
        {
            // The handlers below are closures over fields assigned later in this method, which is
            // fine because they only run on clicks after Init returns.
            top_def = FindChild("top_def");
            top_def.SetActive(isMy);
            NGUITools.FindInChild<Button>(top_def, "btn_dongtai").onClick = OnDongtai;
            top_send = FindChild("top_send");
            top_send.SetActive(false);
            btnHome = NGUITools.FindInChild<UIToggle>(top_def, "btn_home");
            btnHome.onStateChange = OnHome;
            btnMy = NGUITools.FindInChild<UIToggle>(top_def, "btn_my");
            btnMy.onStateChange = (s) =>
            {
                if (s)
                {
                    // The own-moments tab passes the player's Id, while the other tabs pass fixed
                    // small numbers.
                    CommunityMode.Instance.GetNextZoneMomentsPage(MeVo.instance.Id);
                }
            };
            objDynamics = FindChild("dynamics");
            objDynamics.SetActive(true);
            objSend = FindChild("send");
            objSend.SetActive(false);
            top_hot = FindChild("top_hot");
            top_hot.SetActive(false);
            btnMyServer = NGUITools.FindInChild<UIToggle>(top_hot, "btn_myServer");
            btnMyServer.onStateChange = (s) =>
            {
                if (s)
                {
                    CommunityMode.Instance.GetNextZoneMomentsPage(3);
                }
            };
            btnAllServer = NGUITools.FindInChild<UIToggle>(top_hot, "btn_allServer");
            btnAllServer.onStateChange = (s) =>
            {
                if (s)
                {
                    CommunityMode.Instance.GetNextZoneMomentsPage(4);
                }
            };
            btnOfficial = NGUITools.FindInChild<UIToggle>(top_hot, "btn_official");
            btnOfficial.onStateChange = (s) =>
            {
                if (s)
                {
                    CommunityMode.Instance.GetNextZoneMomentsPage(2);
                }
            };
            hhh_tips = NGUITools.FindChild(top_def, "btn_tips/hhhd");
            NGUITools.FindInChild<Button>(top_def, "btn_tips").onClick = OnTips;
            // Enters compose mode: only the send bar and send panel stay visible, and focus moves
            // to the description field.
            NGUITools.FindInChild<Button>(top_def, "btn_dongtai").onClick = (o) =>
            {
                top_send.SetActive(true);
                top_def.SetActive(false);
                objDynamics.SetActive(false);
                objSend.SetActive(true);
                top_reply.SetActive(false);
                inputSendDesc.isSelected = true;
            };
            NGUITools.FindInChild<Button>(top_send, "btn_back").onClick = (o) =>
            {
                CloseSend();
            };
            NGUITools.FindInChild<Button>(top_send, "btn_send").onClick = OnSendDynamics;
            inputSendDesc = FindInChild<UIInput>("send/desc");
            NGUITools.FindInChild<Button>(top_send, "btn_biaoqing").onClick = (o) =>
            {
                CommunityView.Instance.OpenEmotions(inputSendDesc);
            };
            top_reply = FindChild("top_reply");
            top_reply.SetActive(false);
            inputReply = FindInChild<UIInput>("top_reply/desc");
            NGUITools.FindInChild<Button>(top_reply, "btn_biaoqing").onClick = (o) =>
            {
                CommunityView.Instance.OpenEmotions(inputReply);
            };
            NGUITools.FindInChild<Button>(top_reply, "btn_back").onClick = OnLiuyan;
            NGUITools.FindInChild<Button>(top_reply, "btn_reply").onClick = OnReply;

            dynamicLayout = FindChild("dynamics/panel");
            partingLinePrefab = FindChild("dynamics/parting_line").gameObject;
            none = FindChild("dynamics/none");
            // Existing children of the panel become the first pooled rows, each calling
            // LayoutReposition when it needs a relayout.
            foreach (Transform item in dynamicLayout.transform)
            {
                DynamicItem b = new DynamicItem(item.gameObject, LayoutReposition);
                items.Add(b);
            }
            scView = NGUITools.FindInChild<UIScrollView>(objDynamics, "panel");

            // One SendImgItem per child of send/items; its index is captured for that slot's add
            // button.
            GameObject add = NGUITools.FindChild(objSend, "items");
            sendImgItem = new SendImgItem[add.transform.childCount];
            for (int i = 0; i < add.transform.childCount; i++)
            {
                Transform t = add.transform.GetChild(i);
                SendImgItem a = new SendImgItem(t.gameObject, i);
                sendImgItem[i] = a;
            }

            // Includes inactive objects, so every collider in the feed, hidden ones too, can
            // trigger paging when a drag ends.
            BoxCollider[] col = objDynamics.GetComponentsInChildren<BoxCollider>(true);
            foreach (var item in col)
            {
                UIEventListener.Get(item.gameObject).onDragEnd = ChangeDirection;
            }
    }

        public override void Update()
        {
            // Runs every frame, keeping the tips badge in step with the reply-comment flag.
            hhh_tips.SetActive(CommunityMode.Instance.IsReplyCommentTips);
        }

        private void OnHome(bool state)
        {
            // The first time the home tab turns on, only _initHome is set and no page is
            // requested; every later activation asks for page mode 1.
            if (state)
            {
                if (_initHome)
                    CommunityMode.Instance.GetNextZoneMomentsPage(1);
                _initHome = true;
            }
        }
        private bool _initHome = false;

        /// <summary>
        /// Default mode: the hot tabs may all be off and are cleared, while home and own must keep
        /// one selected; home is selected only when the default bar is allowed.
        /// </summary>
        public void SetDef()
        {
            objDynamics.SetActive(true);
            objSend.SetActive(false);
            btnMyServer.optionCanBeNone = true;
            btnAllServer.optionCanBeNone = true;
            btnOfficial.optionCanBeNone = true;
            btnHome.optionCanBeNone = false;
            btnMy.optionCanBeNone = false;
            top_def.SetActive(isMy);
            top_hot.SetActive(false);
            top_send.SetActive(false);
            top_reply.SetActive(false);
            if (isMy)
                btnHome.value = true;
            btnMyServer.value = false;
            btnAllServer.value = false;
            btnOfficial.value = false;
        }

        /// <summary>
        /// Hot mode is the mirror image: the hot tabs must keep a selection and start on
        /// all-servers, while home and own are released and cleared.
        /// </summary>
        public void SetHot()
        {
            objDynamics.SetActive(true);
            objSend.SetActive(false);
            btnMyServer.optionCanBeNone = false;
            btnAllServer.optionCanBeNone = false;
            btnOfficial.optionCanBeNone = false;
            btnHome.optionCanBeNone = true;
            btnMy.optionCanBeNone = true;
            top_hot.SetActive(true);
            top_def.SetActive(false);
            top_send.SetActive(false);
            top_reply.SetActive(false);
            btnAllServer.value = true;
            btnMy.value = false;
            btnHome.value = false;
        }

        /// <summary>
        /// Fires at the end of any drag on a feed collider; once the scroll bar is at 0.98 or more,
        /// meaning close to the end, it asks for the next page with 0.
        /// </summary>
        public void ChangeDirection(GameObject go)
        {
            if (scView == null || scView.verticalScrollBar == null)
            {
                return;
            }
            if (scView.verticalScrollBar.value >= 0.98f)
            {
                CommunityMode.Instance.GetNextZoneMomentsPage(0);
            }
        }

        public void CloseSend()
        {
            // Unity's null check leaves early when the view has not been built or its object is
            // gone.
            if (!objSend)
                return;
            top_send.SetActive(false);
            top_def.SetActive(isMy);
            objDynamics.SetActive(true);
            objSend.SetActive(false);
            top_reply.SetActive(false);
            top_hot.SetActive(false);
        }

        private void OnTips(GameObject go)
        {
            CommunityTipsView.Instance.gameObject.SetActive(true);
            CommunityTipsView.Instance.UpdateTips();
            CommunityLiuYanView.Instance.gameObject.SetActive(false);
            CommunityDynamicsView.Instance.gameObject.SetActive(false);
        }

        private void LayoutReposition()
        {
            LayoutRepositionAndSetActive(false);
        }


        /// <summary>
        /// setReposition merges repeated requests into one pending coroutine; with active false the
        /// current activeSelf is kept as the target state.
        /// </summary>
        public void LayoutRepositionAndSetActive(bool active)
        {
            if (!gameObject || setReposition) return;
            setReposition = true;
            if (active)
                gameObject.SetActive(true);
            active = gameObject.activeSelf;
            CoroutineManager.StartCoroutine(_LayoutRepositionAndSetActive(active));
        }

        private bool setReposition = false;

        IEnumerator _LayoutRepositionAndSetActive(bool active)
        {
            // Waits one frame, drops the guard, then switches the object on and sets it to the
            // target state; an open reply view forces the target to inactive.
            yield return 0;
            if (CommunityReplyView.Instance.gameObject && CommunityReplyView.Instance.gameObject.activeSelf)
                active = false;
            setReposition = false;
            gameObject.SetActive(true);
            gameObject.SetActive(active);
        }

        public void SetIsMy(bool isMy)
        {
            this.isMy = isMy;
            top_def.SetActive(isMy);
        }

        private void OnSendDynamics(GameObject go)
        {
            // An empty description only shows a message; a cooldown also blocks the post, and only
            // then does the waiting screen open.
            if (string.IsNullOrEmpty(inputSendDesc.value))
            {
                MessageManager.Show("随便写点什么吧...", MessageManager.ShowType.NORMAL);
                return;
            }
            if (CheckCd())
            {
                return;
            }
            WaitingView.Instance.OpenView();
            CoroutineManager.StartCoroutine(OnSendDynamics());
        }

        /// <summary>
        /// Reports whether posting is still on cooldown; with cdTime 130 and a clock of 100.4 it
        /// shows a 30-second countdown and returns true.
        /// </summary>
        public static bool CheckCd()
        {
            if (CommunityMode.Instance.cdTime > Time.realtimeSinceStartup)
            {
                MessageManager.ShowError(string.Format("cd时间还有{0}", TimeUtil.GetCountdown((int)(CommunityMode.Instance.cdTime - Time.realtimeSinceStartup))));
                return true;
            }
            return false;
        }

        IEnumerator OnSendDynamics()
        {
            // Slots are uploaded one at a time in order; a slot contributes its file name only
            // when its upload reports success.
            List<string> imgList = new List<string>();
            for (int i = 0; i < sendImgItem.Length; i++)
            {
                if (!string.IsNullOrEmpty(sendImgItem[i].textureUrl))
                {
                    // Starts as string.Empty so the loop below keeps yielding a frame at a time
                    // until the upload callback assigns a result.
                    string etg = string.Empty;
                    AliyunHelper.Instance.AsyncPutObject(sendImgItem[i].textureUrl, st =>
                    {
                        etg = st;
                    });
                    while (etg == string.Empty)
                    {
                        yield return 0;
                    }
                    // A null result aborts the whole post: the error is shown, the waiting screen
                    // closes and nothing is sent.
                    if (etg != null)
                    {
                        imgList.Add(sendImgItem[i].fileName);
                    }
                    else
                    {
                        MessageManager.ShowError("上传图片失败");
                        WaitingView.Instance.CloseView();
                        yield break;
                    }
                    // Clears the uploaded slot's picture and path, but its fileName stays as set.
                    sendImgItem[i].OnClose(null);
                }
            }

            // Runs after every slot is handled; the waiting screen is not closed here on success.
            CommunityControl.Instance.AddZoneComment(inputSendDesc.value, imgList);
        }

        public override void RegisterUpdateHandler()
        {
            CommunityMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            CommunityMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 5 is a feed page, 9 an updated moment after a like, and 13 a moment opened for
            // its replies.
            switch (code)
            {
                case 5:
                    {
                        zoneMomentsMsg = (ZoneMomentsMsg_76_21)param;
                        // A first page (page 1 or lower) scrolls the view back to the top before
                        // the rows are refilled.
                        if (zoneMomentsMsg.page <= 1)
                        {
                            scView.ResetPosition();
                            if (isFistShow)
                            {
                                isFistShow = false;
                                UIPanel uiPanel = dynamicLayout.gameObject.GetComponent<UIPanel>();
                                int d = uiPanel.depth;
                                uiPanel.depth = d;
                            }
                        }
                        // An empty list shows the placeholder and hides the panel instead of
                        // laying out rows.
                        none.SetActive(zoneMomentsMsg.list.Count == 0);

                        dynamicLayout.gameObject.SetActive(zoneMomentsMsg.list.Count > 0);
                        curHeight = 0;
                        for (int i = 0; i < zoneMomentsMsg.list.Count || i < items.Count; i++)
                        {
                            if (i < zoneMomentsMsg.list.Count)//使用
                            {
                                DynamicItem item = null;
                                if (i < items.Count)
                                {
                                    item = items[i];
                                }
                                else
                                {
                                    // Grows the pool by cloning the first row and gives the clone
                                    // the same drag-end paging hook as the rows found in Init.
                                    item = new DynamicItem(NGUITools.AddChild(dynamicLayout.gameObject, items[0].gameObject), LayoutReposition);
                                    item.gameObject.transform.localPosition = items[0].gameObject.gameObject.transform.localPosition;
                                    items.Add(item);
                                    BoxCollider[] col = item.gameObject.GetComponentsInChildren<BoxCollider>(true);
                                    foreach (var tt in col)
                                    {
                                        UIEventListener.Get(tt.gameObject).onDragEnd = ChangeDirection;
                                    }
                                }
                                item.gameObject.SetActive(true);
                                item.gameObject.transform.localPosition = new Vector3(0, curHeight, 0);
                                // The separator is placed at the height reached before this row's
                                // SetData, so it lands at the top of row i.
                                CreatePartingLine(i, curHeight);
                                item.SetData(zoneMomentsMsg.list[i], ref curHeight);
                            }
                            else//容器多余的。隐藏
                            {
                                items[i].gameObject.SetActive(false);
                                // Hiding row i also hides line i-1, the one above it; row 0 has no
                                // line above it.
                                if (i != 0 && i - 1 < partingLines.Count)
                                    partingLines[i - 1].SetActive(false);
                            }
                        }
                        break;
                    }
                case 9://点赞之后
                    // Every moment in the cached page whose id matches is replaced, then the whole
                    // list is laid out again without moving the scroll position.
                    PZoneMoment data2 = (PZoneMoment)param;
                    for (int i = 0; i < zoneMomentsMsg.list.Count; i++)
                    {
                        if (zoneMomentsMsg.list[i].id == data2.id)
                        {
                            zoneMomentsMsg.list[i] = data2;
                        }
                    }
                    UpdateAll();
                    break;
                case 13://查返回信息
                    // Hides this view and passes the moment to the reply view together with this
                    // view as the caller.
                    PZoneMoment zone = (PZoneMoment)param;
                    CommunityDynamicsView.Instance.gameObject.SetActive(false);
                    CommunityReplyView.Instance.SetPZoneMoment(zone, this);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 创建分割个线 代码写的很蠢 但功能相对独立不用频繁调动
        /// </summary>
        private void CreatePartingLine(int index, float posY)
        {
            // Row 0 gets no separator; row i reuses or creates partingLines[i-1], offset 20 from
            // posY at a fixed x of 286.
            if (index == 0)
            {
                return;
            }
            GameObject line = null;
            if ((index - 1) < partingLines.Count)
            {
                line = partingLines[index - 1];
            }
            else
            {
                line = NGUITools.AddChild(dynamicLayout.gameObject, partingLinePrefab);
                partingLines.Add(line);
            }
            line.SetActive(true);
            line.transform.localPosition = new Vector3(286, posY + 20, 0);
            line.name = "partingLine_" + index;
        }

        /// <summary>
        /// Same layout pass as the code 5 branch, but it keeps the panel, placeholder and scroll
        /// position as they are.
        /// </summary>
        private void UpdateAll()
        {
            curHeight = 0;
            for (int i = 0; i < zoneMomentsMsg.list.Count || i < items.Count; i++)
            {
                if (i < zoneMomentsMsg.list.Count)//使用
                {
                    DynamicItem item = null;
                    if (i < items.Count)
                    {
                        item = items[i];
                    }
                    else
                    {
                        item = new DynamicItem(NGUITools.AddChild(dynamicLayout.gameObject, items[0].gameObject), LayoutReposition);
                        item.gameObject.transform.localPosition = items[0].gameObject.gameObject.transform.localPosition;
                        items.Add(item);
                        BoxCollider[] col = item.gameObject.GetComponentsInChildren<BoxCollider>(true);
                        foreach (var tt in col)
                        {
                            UIEventListener.Get(tt.gameObject).onDragEnd = (a) =>
                            {
                                ChangeDirection(a);
                            };
                        }
                    }
                    CreatePartingLine(i, curHeight);
                    item.gameObject.SetActive(true);
                    item.gameObject.transform.localPosition = new Vector3(0, curHeight, 0);
                    item.SetData(zoneMomentsMsg.list[i], ref curHeight);
                }
                else//容器多余的。隐藏
                {
                    items[i].gameObject.SetActive(false);
                    if (i != 0 && i - 1 < partingLines.Count)
                        partingLines[i - 1].SetActive(false);
                }
            }
        }

        /// <summary>
        /// The last page received by code 5; codes 9 and UpdateAll read it, so a page must have
        /// arrived first.
        /// </summary>
        ZoneMomentsMsg_76_21 zoneMomentsMsg;
        /// <summary>
        /// The moment being answered; OnReply(PZoneMoment) sets it and the reply button reads its
        /// id.
        /// </summary>
        PZoneMoment zoneMoment;

        private void OnReply(GameObject go)
        {
            // Sends the current reply text for the moment that OnReply(PZoneMoment) stored
            // earlier.
            CommunityControl.Instance.RepZoneComment(zoneMoment.id, inputReply.value);
        }

        private void OnLiuyan(GameObject go)
        {
            top_def.SetActive(isMy);
            top_reply.SetActive(false);
        }

        private void OnDongtai(GameObject go)
        {
            top_def.SetActive(false);
            top_reply.SetActive(true);
        }

        /// <summary>
        /// Shows only the reply bar and remembers which moment the reply belongs to.
        /// </summary>
        public void OnReply(PZoneMoment zone)
        {
            zoneMoment = zone;
            top_send.SetActive(false);
            top_def.SetActive(false);
            top_reply.SetActive(true);
        }

        public void OnAddImg(PhotoCallBackDelegate pcbCallback, ref string fileName)
        {
            // Picking an image needs level 40 or VIP 2; otherwise a localized message is shown
            // with 2 and 40 filled in.
            if (MeVo.instance.Level >= 40 || MeVo.instance.vip >= 2)
            {
                // The new name is written back through ref into the calling slot's fileName before
                // the picker opens with that name.
                fileName = GuidTo16String();
                AvatarSelectView.Instance.OpenView(pcbCallback, fileName);
            }
            else
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("PersonalZoneView_1000"), 2, 40), MessageManager.ShowType.NORMAL);
            }
        }


        /// <summary>
        /// Multiplies byte value plus one for all 16 GUID bytes in a long (products past its range
        /// wrap around), subtracts the current Ticks and formats the result as lowercase hex.
        /// </summary>
        public static string GuidTo16String()
        {
            long i = 1;
            foreach (byte b in System.Guid.NewGuid().ToByteArray())
                i *= (b + 1);
            return string.Format("{0:x}", i - System.DateTime.Now.Ticks);
        }
    }

    /// <summary>
    /// One image slot in the composer: the add button opens the picker, the close button clears it,
    /// and textureUrl holds the local path of the picked file.
    /// </summary>
    class SendImgItem
    {
        private GameObject gameObject;

        private UIWidgetContainer wcAdd;
        private UIWidgetContainer wcClose;
        private UITexture uiTexture;

        public string textureUrl;
        public string fileName;
        public SendImgItem(GameObject obj, int index)
        {
            gameObject = obj;
            wcAdd = NGUITools.FindInChild<UIWidgetContainer>(obj, "add");
            wcClose = NGUITools.FindInChild<UIWidgetContainer>(obj, "close");
            // The close button starts hidden and appears only after a texture has loaded.
            wcClose.onClick = OnClose;
            wcClose.SetActive(false);
            uiTexture = NGUITools.FindInChild<UITexture>(obj, "img");
            wcAdd.onClick = (o) =>
            {
                OnAdd(index);
            };
        }

        private void OnAdd(int index)
        {
            // Clears any earlier picture first, so a failed or cancelled pick leaves the slot
            // empty.
            OnClose(null);
            CommunityDynamicsView.Instance.OnAddImg(this.SelectImgCallBack, ref fileName);
        }

        public void OnClose(GameObject go)
        {
            uiTexture.mainTexture = null;
            textureUrl = null;
            wcClose.SetActive(false);
        }

        /// <summary>
        /// The picker calls back with a local file path, which is both stored for the later upload
        /// and shown as a preview.
        /// </summary>
        private void SelectImgCallBack(string url)
        {
            textureUrl = url;
            LoadTexture(url);
        }

        private void LoadTexture(string url)
        {
            // Reads the whole file into memory before building the preview.
            FileStream fileStream = new FileStream(url, FileMode.Open, FileAccess.Read);
            //设置文件流开始坐标
            fileStream.Seek(0, SeekOrigin.Begin);
            byte[] buffer = new byte[fileStream.Length];
            //从文件流里面读取的字符数
            fileStream.Read(buffer, 0, (int)fileStream.Length);
            //关闭文件流
            fileStream.Close();
            //释放文件流
            fileStream.Dispose();
            fileStream = null;

            // The 74-by-74 size is only a starting size; LoadImage replaces the contents and
            // resizes the texture to the decoded image.
            int width = 74;
            int height = 74;
            Texture2D tex = new Texture2D(width, height);
            tex.LoadImage(buffer);
            uiTexture.mainTexture = tex;
            wcClose.SetActive(true);
        }
    }
}
