/*
 * Turns the type keys written in story script data into fresh objects: GetEntry builds the trigger
 * entry for a key, and GetAction builds the step that runs once a story plays. Both lookups are
 * static switches over exact string keys, so they share no state and can be called in any order.
 * Each call creates a new instance, so two calls with the same key never hand back the same
 * object. Any key that neither switch lists comes back as null, and the caller has to handle that.
 */
namespace Com.Game.Module.Story
{
    public class StoryFactory
    {
        static System.Collections.Generic.Dictionary<string,int> ees;
        static System.Collections.Generic.Dictionary<string,int> eet;
 
        /// <summary>
        /// The constructor does nothing, and both lookups are static, so callers never need an
        /// instance to use them.
        /// </summary>
        public StoryFactory()
        {
        
        }

        /// <summary>
        /// Returns a new ScriptBaseEntry subclass for a trigger key, such as a
        /// ScriptEnterSceneEntry for "enter_scene", or null when the key is not listed.
        /// </summary>
        public static ScriptBaseEntry GetEntry(string type)
        {
            // The match is exact and case-sensitive, so "Enter_Scene" or "enter_scene " with a
            // trailing space misses every case and falls through to the default null.
            switch(type)
            {
                // 进入场景
                case "enter_scene":
                    return new ScriptEnterSceneEntry();
                    // 退出场景
                case "exit_scene":
                    return new ScriptExitSceneEntry();
                    // 开始波数
                case "start_stage":
                    return new ScriptStartStageEntry();
                    // 战斗波数
                case "fight_stage":
                    return new ScriptFightStageEntry();
                    // 结束波数
                case "end_stage":
                    return new ScriptEndStageEntry();
                    // 接取任务
                case "quest_add":
                    // The "quest_add" key builds ScriptReveiveTaskEntry, so the key and the class
                    // name differ, and a search for one will not find the other.
                    return new ScriptReveiveTaskEntry();
                    // 完成任务
                case "quest_finished":
                    return new ScriptFinishTaskEntry();
                    // 升级
                case "level_up":
                    return new ScriptLevelUpEntry();
                    // 血量变化
                case "hp_change":
                    return new ScriptHpChangeEntry();
                    // 出生
                case "born":
                    return new ScriptBorn();
                    // 死亡
                case "dead":
                    return new ScriptDead();
                    // 抵达区域
                case "hero_arrive_area":
                    return new ScriptHeroArriveAreaEntry();
                // Each of the three numbered marriage keys builds its own class, and only the
                // digit at the end of the key decides which one is made.
                case "marriage_start1":
                    return new ScriptMarry1();
                case "marriage_start2":
                    return new ScriptMarry2();
                case "marriage_start3":
                    return new ScriptMarry3();
                // The space before the colon does not change the match, which is still the exact
                // string "first_pet".
                case "first_pet" :
                    return new ScriptFirstPet();
                //查询
                case "query":
                    return new ScriptQueryEntry();
                // A null type also lands here, because a switch on a null string matches no case
                // label, so the result is null rather than an exception.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns a new BaseAction subclass for an action key, such as a TalkAction for "talk", or
        /// null when the key is unknown.
        /// </summary>
        public static BaseAction GetAction(string type)
        {
            // This table mixes snake_case keys like "find_npc" with camelCase keys like
            // "mapChange", so the data has to spell each key exactly as written here.
            switch(type)
            {
                // 说话
                case "talk":
                    return new TalkAction();
                    // 慢动作
                case "slow":
                    return new SlowAction();
                    // 显示ui
                case "showui":
                    return new ShowUIAction();
                    // 隐藏ui
                case "hideui":
                    return new HideUIAction();
                    //归一化头
                case "talk_head":
                    return new TalkHeadAction();
                    //人物出现特效/UI特效
                case "effectOn":
                    return new EffectOnAction();
                    //电影黑边
                case "blackside":
                    return new BlackSideAction();
                    //剧情播放完毕发送
                case "cgend":
                    return new CGEndAction();
                    //播放特效
                case "effect":
                    return new EffectAction();

                    //冻结
                case "freeze":
                    return new FreezeAction();

                    //全屏特效
                case "full_effect":
                    return new FullEffectAction();

                    //创建
                case "create":
                    return new CreateAction();

                    //寻找怪物
                case "find_monster":
                    return new FindMonsterAction();

                    //寻找npc
                case "find_npc":
                    return new FindNpcAction();

                    //移动
                case "move":
                    return new MoveAction();

                    //跳
                case "jump":
                    return new JumpAction();

                    //显隐
                case "visible":
                    return new VisibleAction();

                    //移除
                case "remove":
                    return new RemoveAction();

                    //引导
                case "guide":
                    return new GuideAction();

                    //方向
                case "direction":
                    return new DirectionAction();

                    //看向
                case "lookat":
                    return new LookAtAction();

                    //待机/战斗姿势
                case "pose":
                    return new PoseAction();

                    //释放技能
                case "spell":
                    return new SpellAction();

                    //睡
                case "sleep":
                    return new SleepAction();

                    //马
                case "horse":
                    return new HorseAction();

                    //视频
                case "movie":
                    return new MovieAction();

                    //旁白
                case "aside":
                    return new AsideAction();

                    //字幕
                case "subtitle":
                    return new SubtitleAction();

                    //move相机移动到指定位置
                case "cam_move":
                    // The four "cam_" keys each build a separate camera action class, and they
                    // share only the prefix of their key.
                    return new CameraMoveAction();
                    //cam_reset 重置相机坐标
                case "cam_reset":
                    return new CameraResetAction();
                    //cam_shock 相机震动
                case "cam_shock":
                    return new CameraShockAction();
                    //cam_zoom 相机放大缩小
                case "cam_zoom":
                    return new CameraZoomAction();

                //表情
                case "emotion":
                    return new EmotionAction();

                //图片
                case "showpic":
                    return new ShowPicAction();

                //地图
                case "mapChange":
                    return new MapChangeAction();

                    //离开副本
                case "leaveDungeon":
                    return new LeaveDungeonAction();

                    //播放音频
                case "sound":
                    // "sound" builds PlayAudioAction while "soundbtn" builds SceneAudioAction, so
                    // these look-alike keys lead to different classes.
                    return new PlayAudioAction();

                case "soundbtn":
                    return new SceneAudioAction();
                //组选择
                case "group":
                    return new GroupAction();


                // "born_monster" is an action key, unlike "born" in GetEntry, because the two
                // switches are separate tables and a key is only looked up in the one that is
                // called.
                case "born_monster":
                    return new BornMonsterAction();

                    //动作缩放
                case "model_zoom":
                    return new ModelZoomAction();

                
                    //剧情加锁与解锁
                case "synStory":
                    return new SynStoryAction();

                //更改父级节点
                case "changeParent":
                    return new ChangeParentAction();

                case "changeTile":
                    return new ChangeTileAction();

                case "changeBlock":
                    return new ChangeBlockAction();

                case "learnSkill":
                    return new LearnSkillAction();
                case "funAction":
                    return new FunAction();
                case "task":
                    return new TaskAction();
                    //寻路拾取物品 1.2
                case "drop":
                    return new DropAction();
                    //线路移动 1.2
                case "lineMove":
                    return  new LineMoveAction();

                case "hideMonster":
                    return new HideMonsterAction();
                    //普通移动 1.2
                case "normalMove":
                    return  new NormalMoveAction();
                    //全局参数 1.2
                case "globalParam":
                    // The "globalParam" key builds a GlobalParamAction, and like every case here
                    // it returns a fresh object each time.
                    return new GlobalParamAction();
                    //跳转跳转点 1.2
                case "jumpMove":
                    return  new JumpMoveAction();
                // An unknown or null action key returns null, so whatever builds a story from
                // these keys must check for null before running the action.
                default:
                    return null;
            }
        }
    }
}
