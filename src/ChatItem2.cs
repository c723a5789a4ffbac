/*
 * Renders one chat message as a bubble row with an avatar, name, level, camp badge, title and rank
 * mark, or as a plain system line without the head and background. Init caches the child widgets
 * once, and UpdateData skips a message whose id is already shown before SetChatItem rebuilds the
 * row. SetChatItem works through visibility, position, text, title-marker stripping, bubble
 * offsets and background size, in that order. Later steps read values set by earlier ones, such as
 * the label width and text, and the offsets x, y and thirdOffsetY.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;
using com.game.module.Team;
using Com.Game.Module.TeamCopy;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.module.main;
using com.game.Public.Confirm;
using com.game.sound;
using Assets.Scripts.com.game.utils;
using com.game.module.effect;

public class ChatItem2 : MonoBehaviour
{
    private bool isInited = false;
    private UILabel txtContent;
    private GameObject head;
    private UILabel txtName;
    private UILabel zdy;
    private UILabel lvl;
    private HeadSpriteIcon photo;
    private UISprite title;
    private UISprite systemIcon;
    private UISprite sprlaba;
    private UISprite spcamp;
    private Button btn_join;
    private ChatVo vo = null;

    /// <summary>
    /// Public, but Init overwrites it with the "bg" child.
    /// </summary>
    public UISprite chatBg;
    public void Init()
    {
        if (this.isInited == true)
            return;
        this.isInited = true;
        this.txtContent = NGUITools.FindInChild<UILabel>(this.gameObject, "content");
        this.head = NGUITools.FindChild(this.gameObject, "head");
        this.zdy = NGUITools.FindInChild<UILabel>(this.gameObject, "head/zdy");
        this.lvl = NGUITools.FindInChild<UILabel>(this.gameObject, "photo/lvl");
        this.photo = NGUITools.FindChild(this.gameObject, "photo").AddMissingComponent<HeadSpriteIcon>();
        this.title = NGUITools.FindInChild<UISprite>(this.gameObject, "head/title");
        this.systemIcon = NGUITools.FindInChild<UISprite>(this.gameObject, "systemicon");
        this.sprlaba = NGUITools.FindInChild<UISprite>(this.gameObject, "head/laba");
        this.spcamp = NGUITools.FindInChild<UISprite>(this.gameObject, "head/camp");
        this.chatBg = NGUITools.FindInChild<UISprite>(this.gameObject, "bg");
        this.btn_join = NGUITools.FindInChild<Button>(this.gameObject, "btn_join");
        this.txtName = NGUITools.FindInChild<UILabel>(this.gameObject, "head/name");
    }


    /// <summary>
    /// Names the GameObject after the message id.
    /// </summary>
    public void UpdateData(ChatVo vo)
    {
        this.Init();
        if (this.vo != null && this.vo.id == vo.id)
            return;
        this.vo = vo;
        this.gameObject.name = vo.id.ToString();
        this.gameObject.gameObject.SetActive_EX(true);
        SetChatItem();
    }

    /// <summary>
    /// Shows a notice when remainTime is zero or less. AgreeInvite is called with the message's
    /// team and map ids in both cases.
    /// </summary>
    private void OnJoinClick(GameObject go)
    {
        if (Singleton<TeamCopyMode>.Instance.remainTime <= 0)
        {
            MessageManager.Show(LanguageManager.GetWord("ChatView_8400"), MessageManager.ShowType.NORMAL);
        }
        Singleton<TeamControl>.Instance.AgreeInvite(vo.teamId, vo.mapId);
    }
    private void SetChatItem()
    {
        this.head.SetActive(true);
        NGUITools.SetActive(this.sprlaba, vo.chatType == (byte)ChatType.Laba);
        if (this.vo.IsTeamMsg)
        {
            // The join click handler is assigned only for team messages.
            this.btn_join.onClick = this.OnJoinClick;
        }
        for (int i = 0; i < this.txtContent.transform.childCount; i++)
        {
            this.txtContent.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Unlike the single-line row, sender 1 counts as system in the guild channel too.
        bool isSystem = 1 == this.vo.senderId;
        bool isRoll = vo.roll > 0;
        bool isMe = this.vo.senderId == MeVo.instance.Id;

        NGUITools.SetActive(this.sprlaba, vo.chatType == (byte)ChatType.Laba);

        // Camp 2 and camp 1 each get their own badge sprite, and any other camp hides the badge.
        if (vo.camp == 2)
        {
            this.spcamp.spriteName = "LT_yanpai";
            this.spcamp.SetActive(true);
        }
        else if (vo.camp == 1)
        {
            this.spcamp.spriteName = "LT_tangpai";
            this.spcamp.SetActive(true);
        }
        else
        {
            this.spcamp.SetActive(false);
        }

        // The title packs two keys as vo.title / 10 and % 10. A zero title shrinks the sprite to
        // 0×0 rather than hiding it.
        if (vo.title > 0)
        {
            this.title.SetTitleIcon(BaseDataMgr.instance.GetDataById<SysFightPointTitleVo>(vo.title / 10, vo.title % 10).title);
            this.title.MakePixelPerfect();
        }
        else
        {
            this.title.SetDimensions(0, 0);
        }
        txtName.text = vo.senderName;
        if (!isSystem)
        {
            this.systemIcon.SetActive(false);
            this.photo.gameObject.SetActive(true);
            this.lvl.text = VoUtils.GetLevelString(vo.senderLvl)[0];
            this.photo.SetInfo(vo.senderId, vo.senderJob, vo.turnLvl, vo.senderCustomIcon, true, false, vo.senderSex, true);
            // Player rows sit at x = -450 (-300 × 1.5) and system rows at -480. The current y is
            // also multiplied by 1.5.
            this.transform.localPosition = new Vector3(-300, this.transform.localPosition.y) * 1.5f;
        }
        else
        {
            this.systemIcon.SetActive(true);
            this.transform.localPosition = new Vector3(-320, this.transform.localPosition.y) * 1.5f;
            this.photo.gameObject.SetActive(false);
        }
        if (isSystem && vo.chatType == 8)//设置红包频道
        {
            this.transform.localPosition = new Vector3(-320, this.transform.localPosition.y) * 1.5f;
        }

        if (Singleton<RoleMode>.Instance.isZdy(vo.senderId))
        {
            this.zdy.SetActive(true);
        }
        else
        {
            this.zdy.SetActive(false);
        }

        BoxCollider box = this.txtName.GetComponent<BoxCollider>();
        if (box != null)
        {
            // The name can be clicked only for other players' messages.
            box.enabled = !isSystem && !isMe;
        }

        if (!isSystem && !this.vo.IsTeamMsg)
        {
            // Player messages that are not team messages get font size 24. In the other cases the
            // label keeps its previous size.
            txtContent.fontSize = 24;
        }

        Singleton<ChatMode>.Instance.setSountItem(this.gameObject, this.vo, 0, this.vo.senderId == MeVo.instance.Id);
        // Base offset of the content label. Sound messages move it down to -70 and add 33 to the
        // background height.
        int x = 27;
        int y = -54;
        int thirdOffsetY = 0;
        if (vo.soundLen > 0)
        {
            y = -70;
            thirdOffsetY = 33;
        }
        // System rows widen the label to 502, hide the head and use the offset (-10, 0).
        if (isSystem)
        {
            this.txtContent.SetDimensions(502, 33);
            this.txtContent.transform.localPosition = new Vector3(-25, 0, 0) * 1.5f;
            head.SetActive(false);
            y = 0;
            x = -10;
        }
        else
        {
            this.txtContent.SetDimensions(397, 33);
            this.txtContent.transform.localPosition = new Vector3(-25, 0, 0) * 1.5f;
        }
        string content = string.Empty;
        content = string.Format("[96612d]{0}[-]", vo.content);
        txtContent.text = content;
        //输入表情
        if (!isRoll)
        {
            // Emotions are skipped for roll messages. The body is always vo.content in brown.
            Singleton<ChatView>.Instance.ShowEmotion(this.txtContent, this.txtContent.processedText, false, 30);
        }
        // Looked up on every update. Unlike the single-line row, there is no null check before
        // use.
        UISprite title_2 = this.gameObject.FindInChild<UISprite>("title_2");
        string newContent = txtContent.text;
        if (newContent.EndsWith("[-]"))
        {
            newContent = newContent.Remove(newContent.Length - 3, 3);
        }
        newContent = newContent.Replace("\n", string.Empty);
        bool result = Regex.IsMatch(newContent, ChatMode.TITLE_REGEX);
        title_2.gameObject.SetActive_EX(result);
        if (result)
        {
            Match _match = Regex.Match(newContent, ChatMode.TITLE_REGEX);
            string fromPointTitle = (_match.Groups != null && _match.Groups.Count > 1) ? _match.Groups[1].ToString() : "0";
            newContent = Regex.Replace(newContent, ChatMode.TITLE_REGEX, string.Empty);
            txtContent.text = newContent;
            title_2.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
            uint pointTitleId = 0;
            uint.TryParse(fromPointTitle, out pointTitleId);
            // The grade is id % 10 and the level is id / 10, so 23 gives grade 3, level 2.
            var fpt_data = BaseDataMgr.instance.GetItem<SysFightPointTitleVo>(xx => xx.grade == pointTitleId % 10 && xx.level == pointTitleId / 10);
            title_2.SetTitleIcon(fpt_data != null ? fpt_data.title : 0);
            //计算标点位置
            BetterList<Vector3> verts = new BetterList<Vector3>();
            BetterList<int> indices = new BetterList<int>();
            NGUIText.PrintCharacterPositions(txtContent.processedText, verts, indices);
            Vector3 pos = verts[indices.size - 1];
            //当称号超过label真实宽度时                
            if (txtContent.width - pos.x < 90)
            {
                newContent += "\n ";
                txtContent.text = newContent;
                NGUIText.PrintCharacterPositions(txtContent.processedText, verts, indices);
                pos = verts[indices.size - 1];
            }
            title_2.transform.localPosition = pos + Vector3.right * 30 * 1.5f;
        }


        // Bubble data moves the text. data[0] is added to x and data[1] is taken from y, so a
        // player message with sound and data {5, 4} ends at (32, -74).
        uint[] data = Singleton<ChatMode>.Instance.GetBubbleData(vo.bubble);
        if (data != null)
        {
            x += (int)data[0];
            y -= (int)data[1];
        }
        Tools.SetLocalPos(txtContent.transform, x, y);


        var bg = NGUITools.FindInChild<UISprite>(this.gameObject, "bg");
        NGUITools.SetActive(bg, !isSystem);
        if (isSystem)
        {
            // System rows hide the background and clear its sprite.
            bg.spriteName = string.Empty;
        }
        else {
            bg.SetCommon(GameUtils.GetChatBubbleBg(vo.bubble));
        }
        // The width is fixed at 465. A multiline message gets the label height + 48 + the sound
        // offset, so 66 with sound gives 147. A single line gets 75.
        int bgWidth = 465;
        var htw = this.txtContent.GetWH();
        if (Singleton<ChatMode>.Instance.isMutiline(txtContent))
        {
            bg.SetDimensions(bgWidth, (int)(htw.y + 48f) + thirdOffsetY);
        }
        else
        {
            bg.SetDimensions(bgWidth, 75);
        }
    }
}
