namespace com.game.module.Guide
{
    /// <summary>
    /// The kind of a guide script step (the step's type attribute).
    /// </summary>
    public enum GuideScriptActionType
    {
        BTN,        //指向按钮, ends when it is clicked
        FUNCTION,   //调用功能
        WAIT,       //等待
        SAY,        //提示文字
        ISFORCE,    //强制指引开关
        STORY,      //播放剧情
    }
}
