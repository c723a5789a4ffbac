/*
 * Changes the map as a story step, either to the map's birth point or to a point from the node,
 * and then force-stops the running story.
 */
using System;
using com.game.module.test;
using com.game.module.map;
using com.game.module.loading;

namespace Com.Game.Module.Story
{
    public class MapChangeAction : BaseAction
    {
        private UInt32 mapId;
        private float targetX;
        private float targetY;
        //是否是出生点
        bool isBornPlace;

        public MapChangeAction() { }
        public override void ParseNode(XMLNode node)
        {
            mapId = Convert.ToUInt32(GetString(node.GetNode("a1>0")));
            String point = GetString(node.GetNode("a2>0"));
            // A null a2 selects the birth point; any other string, even an empty one, is passed to
            // ParsePoint to fill targetX and targetY.
            if (point == null)
            {
                isBornPlace = true;
            }
            else
            {
                Assets.Scripts.com.game.utils.GameUtils.ParsePoint(out targetX, out targetY, point);
            }
        }

        public override void Run()
        {
            // Mirror-copy maps skip the loading view.
            if (!MapControl.IsMirrorCopy(mapId))
            {
                Singleton<StartLoadingView>.Instance.OpenView();
            }
            Singleton<StoryMode>.Instance.StoryCanOperate = true;
            bool isReq = Singleton<MapMode>.Instance.changeScene(mapId, isBornPlace, targetX, targetY);
            // If changeScene sends no request, the loading view closes at once; otherwise
            // automatic tasking after the map change is switched on.
            if (!isReq)
            {
                Singleton<StartLoadingView>.Instance.CloseImediately();
            }
            else
            {
                Singleton<com.game.module.Task.TaskModel>.Instance.ChangeMapAndAutoTask = true;
            }
            // The story is force-stopped whether or not the change was requested.
            Singleton<StoryMode>.Instance.DataUpdate(Singleton<StoryMode>.Instance.FORCE_STOP_STORY);
        }
    }
}
