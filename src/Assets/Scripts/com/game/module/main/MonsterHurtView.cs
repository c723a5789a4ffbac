/*
 * Shows a live damage meter. Other code feeds in hit damage, attack values, attack counts and a
 * formula text through static methods, and Update turns these shared totals into elapsed time,
 * total damage, damage per minute, average attack and attacks per minute. The static stop flag
 * gates most of the feeders and Update. OnRegiest clears the damage total and starts the clock,
 * and OnRemove stops it. Because the totals are static, every instance reads the same numbers.
 */
using UnityEngine;

using Proto;

using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.data;

namespace Assets.Scripts.com.game.module.main
{
    public class MonsterHurtView : SimpleView
    {
        /// <summary>
        /// Starts true, so nothing is counted until the view registers.
        /// </summary>
        public static bool stop = true;
        private float startTime;

        private static ulong totalHurt;

        private static string formular = string.Empty;
        private UILabel time;
        private UILabel hurt;
        private UILabel hurtTime;
        private UILabel recordTxt;
        private UILabel attTxt;
        private UILabel attTimeLabel;

        private Button close;
        private Button clear;
        private Button record;

        private BaseRoleVo vo;

        private static ulong lastDamage;

        private static ulong totalAtt;

        private static int attTime = 0;

        private static int attackTime = 0;

        public MonsterHurtView()
            : base()
        { }

        protected override void Init()
        {
            close = FindInChild<Button>("btn_close");
            clear = FindInChild<Button>("btn_clear");
            record = FindInChild<Button>("btn_record");
            close.onClick = OnClose;
            clear.onClick = OnClear;
            record.onClick = OnRecord;
            time = FindInChild<UILabel>("time");
            hurt = FindInChild<UILabel>("hurt");
            hurtTime = FindInChild<UILabel>("hurtTime");
            recordTxt = FindInChild<UILabel>("text");
            attTxt = FindInChild<UILabel>("attTxt");
            attTimeLabel = FindInChild<UILabel>("attTime");
        }

        /// <summary>
        /// Shows the most recent formula text with the damage of the last single hit, not the
        /// total.
        /// </summary>
        private void OnRecord(GameObject go)
        {
            recordTxt.text = formular + "\n最终伤害：" + lastDamage;
        }

        private void OnClear(GameObject go)
        {
            // Clears the counters and restarts the clock. lastDamage and formular are kept, so
            // Record still shows the previous hit.
            startTime = Time.realtimeSinceStartup;
            totalHurt = 0;
            recordTxt.text = string.Empty;
            attTime = 0;
            totalAtt = 0;
            attackTime = 0;
        }

        private void OnClose(GameObject go)
        {
            Hide();
        }

        protected override void OnRegiest()
        {
            startTime = Time.realtimeSinceStartup;
            totalHurt = 0;
            stop = false;
        }

        protected override void OnRemove()
        {
            stop = true;
        }

        public static void UpdateDamage(ulong damage)
        {
            if (stop) return;
            totalHurt += damage;
            lastDamage = damage;
        }

        /// <summary>
        /// Counts every call whether or not stop is set. attTime is the divisor for the average
        /// shown in Update.
        /// </summary>
        public static void UpdateAtt(uint att)
        {
            totalAtt += att;
            attTime++;
        }

        public static void DoAttack()
        {
            if (stop) return;
            attackTime++;
        }

        public static void UpdateFormular(string formula)
        {
            if (stop) return;
            formular = formula;
        }

        public void Update()
        {
            if (stop)return;
            float delta = Time.realtimeSinceStartup - startTime;
            time.text = string.Format("时间：{0}秒", (int)delta);
            hurt.text = string.Format("总伤：{0}", totalHurt);
            // The per-minute rate scales the total by elapsed seconds: 3000 damage after 30 s
            // gives 3000 / 30 * 60 = 6000.
            hurtTime.text = string.Format("每分钟伤害：{0}", (ulong)(totalHurt / delta * 60));
            // The guard avoids dividing by zero before any attack is recorded. The integer
            // division truncates, so 1000 over 3 attacks shows 333.
            if (attTime > 0)
                attTxt.text = "平均攻击值：" + (int)(totalAtt / (uint)attTime);
            else attTxt.text = "平均攻击值：0";
            attTimeLabel.text = string.Format("每分钟攻击次数：{0:F}",attackTime/delta*60);
        }

    }
}
