/*
 * Renders one chat message into a single label row: a channel prefix and badge, an optional rank
 * text, a fight-point title icon, the sender name, then either a roll result or the message body
 * with emotions. Init caches the child widgets once, and UpdateData calls it before anything else.
 * UpdateData then skips a message whose id is already shown, and otherwise calls SetChatItem to
 * rebuild the row. After the text is set, a title marker matched by ChatMode.TITLE_REGEX is cut
 * out of the label and shown as a separate sprite placed after the last printed character.
 */
using System;
using com.game.data;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Manager;
using Com.Game.Module.TeamCopy;
using System.Text.RegularExpressions;
using com.game.manager;
using UnityEngine;
using com.game.module.Team;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.sound;
using Assets.Scripts.com.game.utils;
using com.game.module.effect;
using com.game.module.main;
public class ChatItem1 : MonoBehaviour
{
    /// <summary>
    /// Makes Init run its child lookups only once, even though UpdateData calls Init on every
    /// update.
    /// </summary>
    private bool isInited = false;
    private UILabel txtContent;
    public UISprite ChannelBg;
    private UISprite title;
    private UISprite title_2;
    private ChatVo vo = null;

    public void Init()
    {
        if (this.isInited == true)
            return;
        this.isInited = true;
        this.txtContent = NGUITools.FindInChild<UILabel>(this.gameObject, "content");
        this.ChannelBg = NGUITools.FindInChild<UISprite>(this.gameObject, "bg");
        this.title = NGUITools.FindInChild<UISprite>(this.gameObject, "title/icon");
        this.title_2 = NGUITools.FindInChild<UISprite>(this.gameObject, "title_2");
    }


    /// <summary>
    /// vo must not be null because its id is read. A different object with the same id as the
    /// current message is ignored.
    /// </summary>
    public void UpdateData(ChatVo vo)
    {
        this.Init();
        if (this.vo != null && this.vo.id == vo.id)
            return;
        this.vo = vo;
        this.gameObject.SetActive_EX(true);
        SetChatItem();
    }

    private void SetChatItem()
    {

        // Hides every child of the content label so nothing from the previous message stays
        // visible. Later calls may turn some of them back on.
        for (int i = 0; i < this.txtContent.transform.childCount; i++)
        {
            this.txtContent.transform.GetChild(i).gameObject.SetActive_EX(false);
        }

        string content = string.Empty;
        // Sender id 1 counts as system in every channel except guild.
        bool isSystem = this.vo.senderId == 1 && !(this.vo.chatType == (byte)ChatType.Guild);
        bool isRoll = vo.roll > 0;
        bool isMe = this.vo.senderId == MeVo.instance.Id;
        // contents[0] is the prefix text and contents[1] is the badge sprite name. An empty name
        // hides the badge.
        string[] contents = Singleton<ChatMode>.Instance.GetChannalLangue(isSystem, (ChatType)this.vo.chatType);
        content += contents[0];
        if (contents[1] != string.Empty)
        {
            this.ChannelBg.spriteName = contents[1];
            this.ChannelBg.SetDimensions(39, 24);
            NGUITools.SetActive(this.ChannelBg, true);
        }
        else
        {
            NGUITools.SetActive(this.ChannelBg, false);
        }
        //增加军衔描述
        if (Singleton<RoleMode>.Instance.isZdy(vo.senderId))
        {
            content += ColorUtils.GetColorText("[d248fa]", LanguageManager.GetWord("ChatMode_1000"));
        }
        if (this.title != null)
        {
            if (this.vo.title > 0)
            {
                // vo.title packs two keys, so a title of 23 looks up GetDataById(2, 3).
                this.title.SetTitleIcon(BaseDataMgr.instance.GetDataById<SysFightPointTitleVo>(vo.title / 10, vo.title % 10).title);
                this.title.SetActive(true);
                this.title.MakePixelPerfect();
                // The run of spaces reserves room in the text where the title icon sits over the
                // label.
                content += "                 ";
            }
            else
            {
                content += " ";
                this.title.SetActive(false);
            }
        }
        string sendName = string.Empty;
        if (!string.IsNullOrEmpty(this.vo.senderName))
        {
            sendName = string.Format("[1da5f3][[/b]{0}][-]", this.vo.senderName);
            // Roll messages get no colon, because the roll text follows the name directly.
            sendName += isRoll ? string.Empty : "：";
        }
        content += sendName;
        this.txtContent.text = content;
        // The printed width is measured before the message body is appended, so it covers only the
        // prefix and the name.
        Singleton<ChatMode>.Instance.setSountItem(this.gameObject, this.vo, NGUIText.CalculatePrintedSize(this.txtContent.text).x, this.vo.senderId == MeVo.instance.Id);
        if (isRoll)
        {
            txtContent.text += string.Format(LanguageManager.GetWord("ChatMode_800"), string.Format("[00cc2d]{0}[-]", vo.roll));
        }
        else
        {
            //富文本表情
            txtContent.text += string.Format(vo.chatType == (byte)ChatType.Laba ? "[FED600]{0}[-]" : "[FFFFFF]{0}[-]", (vo.soundLen <= 0 ? vo.content : "   " + vo.content));
            Singleton<ChatView>.Instance.ShowEmotion(this.txtContent, this.txtContent.processedText, false, 20);

        }
        string newContent = txtContent.text;
        // Drops a trailing "[-]" and all newlines before matching. If the pattern matches, the
        // label is rewritten with this stripped text.
        if (newContent.EndsWith("[-]"))
        {
            newContent = newContent.Remove(newContent.Length - 3, 3);
        }
        newContent = newContent.Replace("\n", string.Empty);
        if (title_2 != null)
        {
            bool result = Regex.IsMatch(newContent, ChatMode.TITLE_REGEX);
            title_2.gameObject.SetActive_EX(result);
            if (result)
            {
                Match _match = Regex.Match(newContent, ChatMode.TITLE_REGEX);
                // Group 1 holds the title id, and "0" is used when there is no group.
                string fromPointTitle = (_match.Groups != null && _match.Groups.Count > 1) ? _match.Groups[1].ToString() : "0";
                newContent = Regex.Replace(newContent, ChatMode.TITLE_REGEX, string.Empty);
                txtContent.text = newContent;
                title_2.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                uint pointTitleId = 0;
                uint.TryParse(fromPointTitle, out pointTitleId);
                // Here id % 10 is the grade and id / 10 is the level, so 23 gives grade 3, level
                // 2. A failed parse leaves 0, and a missing row sets icon 0.
                var fpt_data = BaseDataMgr.instance.GetItem<SysFightPointTitleVo>(x => x.grade == pointTitleId % 10 && x.level == pointTitleId / 10);
                title_2.SetTitleIcon(fpt_data != null ? fpt_data.title : 0);
                //计算标点位置
                BetterList<Vector3> verts = new BetterList<Vector3>();
                BetterList<int> indices = new BetterList<int>();
                NGUIText.PrintCharacterPositions(txtContent.processedText, verts, indices);
                // pos is the position of the last printed character, taken from the final index.
                Vector3 pos = verts[indices.size - 1];
                //当称号超过label真实宽度时                
                if (txtContent.width - pos.x < 90)
                {
                    newContent += "\n ";
                    txtContent.text = newContent;
                    NGUIText.PrintCharacterPositions(txtContent.processedText, verts, indices);
                    pos = verts[indices.size - 1];
                }
                // Places the icon 45 units to the right of that character, at 0.7 scale.
                title_2.transform.localPosition = pos + Vector3.right * 30 * 1.5f;
                title_2.transform.localScale = Vector3.one * 0.7f;
            }
        }
    }
}
