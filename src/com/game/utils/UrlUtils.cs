namespace com.game.utils
{
    /// <summary>
    /// Asset paths of effects, models and the login logo: "Effect/UI/30003.assetbundle",
    /// "Model/Monster/2001/Model/2001.assetbundle", "Model/Monster/2001/FBX/Materials/200101.assetbundle".
    /// </summary>
    public class UrlUtils
    {
        private const string LOGO_BG = "login_bg";

        public static string GetUIEffectUrl(string id)
        {
            return "Effect/UI/" + id + ".assetbundle";
        }

        public static string GetMainEffectUrl(string id)
        {
            return "Effect/Main/" + id + ".assetbundle";
        }

        public static string GetSkillEffectUrl(string id)
        {
            return "Effect/Skill/" + id + ".assetbundle";
        }

        public static string GetStorySceneEffectUrl(string id)
        {
            return "Effect/Story/" + id + ".assetbundle";
        }

        /// <summary>
        /// The login logo texture.
        /// </summary>
        public static string GetLogoUrl()
        {
            return "Texture/Login/logo.assetbundle";
        }

        /// <summary>
        /// Id of the UI effect behind the login logo.
        /// </summary>
        public static string GetLogoBg()
        {
            return LOGO_BG;
        }

        /// <summary>
        /// Model of a monster; a model_url of 2 takes it from the role models instead.
        /// </summary>
        public static string monsterModeUrl(string modelId, int modelUrl)
        {
            return string.Format("Model/{0}/{1}/Model/{1}.assetbundle", Folder(modelUrl), modelId);
        }

        public static string monsterMappingUrl(string modelId, int print, int modelUrl)
        {
            return string.Format("Model/{0}/{1}/FBX/Materials/{1}{2:D2}.assetbundle", Folder(modelUrl), modelId, print);
        }

        public static string npcModeUrl(string modelId, int modelUrl)
        {
            return monsterModeUrl(modelId, modelUrl);
        }

        public static string npcMappingUrl(string modelId, int print, int modelUrl)
        {
            return monsterMappingUrl(modelId, print, modelUrl);
        }

        private static string Folder(int modelUrl)
        {
            return modelUrl == 2 ? "Role" : "Monster";
        }
    }
}
