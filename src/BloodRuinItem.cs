/*
 * Drives one level button in a stage list. UpdateData takes this level's config, the player's
 * current progress level and its star count, then sets the label, unlock text, colors, stars and
 * whether a click opens BloodRuinEnterView. Init runs lazily inside UpdateData, so the click
 * handler is attached only after the first UpdateData call. A click on a level that cannot be
 * challenged shows one of two messages, chosen by the enable flag.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;
using Assets.Scripts.com.game.module.BloodRuin;
using com.game.Public.Message;
using com.game.consts;

internal class BloodRuinItem : MonoBehaviour
{
    /// <summary>
    /// Ensures the widgets are looked up and the click handler attached only once.
    /// </summary>
    private bool Inited = false;
    private Button btn;
    private UILabel lab;
    private UILabel unlock;
    private SysAdventure data;
    private GameObject star1, star2, star3;
    private UISprite btnBg;
    private bool canChallenge = false;
    private bool enable;

    private void Init()
    {
        if (Inited)
        {
            return;
        }
        Inited = true;

        btn = NGUITools.FindInChild<Button>(gameObject, "btn");
        btn.onClick = OnClickBtn;
        lab = btn.label;
        unlock = NGUITools.FindInChild<UILabel>(gameObject, "unlock");
        star1 = NGUITools.FindChild(gameObject, "star1");
        star2 = NGUITools.FindChild(gameObject, "star2");
        star3 = NGUITools.FindChild(gameObject, "star3");
        btnBg = btn.background;
    }

    private void OnClickBtn(GameObject go)
    {
        if (canChallenge)
        {
            Singleton<BloodRuinEnterView>.Instance.OpenView(data);
        }
        else
        {
            // enable with no challenge means the level is passed or is current with three stars.
            if (enable)
            {
                MessageManager.Show("已拿到三星！快去挑战新的关卡吧！", MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show("请先挑战前面的关卡吧！", MessageManager.ShowType.NORMAL);
            }

        }
    }

    private void UpdateState(bool enable, bool unlock)
    {
        this.enable = enable;
        // The unlock text is shown only when the caller asks for it and the config has a nonzero
        // unlock value.
        bool needUnlock = unlock && data.unlock != 0;
        NGUITools.SetActive(this.unlock, needUnlock);
        if (needUnlock)
        {
            this.unlock.text = string.Format("解锁{0}", GoodsConst.GetEquipNameByPos((int)data.unlock));
        }
        if (enable)
        {
            btnBg.spriteName = "icon_xmmj_1";
            // Color takes 0–1 channels, so byte values are divided by 255.
            lab.color = new Color(255 / 255f, 245 / 255f, 179 / 255f);
        }
        else
        {
            lab.color = new Color(156 / 255f, 155 / 255f, 155 / 255f);
            btnBg.spriteName = "icon_xmmj_2";
        }
    }

    private void UpdateStar(int star)
    {
        // Values outside 0–3 leave the stars as they were.
        switch (star)
        {
            case 0:
                star1.SetActive(false);
                star2.SetActive(false);
                star3.SetActive(false);
                break;
            case 1:
                star1.SetActive(true);
                star1.transform.localPosition = new Vector3(7.33f, -37.29f, 0);
                star2.SetActive(false);
                star3.SetActive(false);
                break;
            case 2:
                star1.SetActive(true);
                star1.transform.localPosition = new Vector3(-6.94f, -35.6f, 0);
                star2.SetActive(true);
                star2.transform.localPosition = new Vector3(17.9f, -35.6f, 0);
                star3.SetActive(false);
                break;
            case 3:
                star1.SetActive(true);
                star1.transform.localPosition = new Vector3(-12.8f, -32.92f, 0);
                star2.SetActive(true);
                star2.transform.localPosition = new Vector3(7.33f, -37.29f, 0);
                star3.SetActive(true);
                star3.transform.localPosition = new Vector3(28.3f, -34, 0);
                break;
        }
    }

    public bool UpdateData(SysAdventure data, SysAdventure curData, byte curStar)
    {

        // With no progress the current order counts as 0.
        uint curOrder = curData == null ? 0 : curData.order;
        canChallenge = false;
        Init();
        this.data = data;
        uint myOrder = data.order;
        // Gives the number shown within a chapter. With LevelNum 10, order 23 shows 3, and order
        // 20 gives 0, which becomes 10. LevelNum must be nonzero.
        uint taguetOrder = myOrder % Singleton<BloodRuinMode>.Instance.LevelNum;
        if (taguetOrder == 0)
        {
            taguetOrder = Singleton<BloodRuinMode>.Instance.LevelNum;
        }
        lab.text = taguetOrder.ToString();
        if (curOrder == 0 && myOrder == 1)
        {
            UpdateState(true, true);
            UpdateStar(0);
            canChallenge = true;//第一关开放
        }
        else if (curOrder > myOrder)
        {
            UpdateState(true, false);
            UpdateStar(3);
        }
        else if (curOrder == myOrder)
        {
            // The current level can be replayed until it has three stars; the unlock text shows
            // only at zero stars.
            UpdateState(true, curStar == 0);
            UpdateStar(curStar);
            if (curStar != 3)
            {
                canChallenge = true;
            }
        }
        else
        {
            // The level after the current one opens only once the current level has three stars.
            if (curOrder + 1 == myOrder && curStar == 3)
            {
                UpdateState(true, true);
                canChallenge = true;
            }
            else
            {
                UpdateState(false, true);
            }
            UpdateStar(0);

        }
        // Lets the caller know whether this level is open for a challenge.
        return canChallenge;
    }
}
