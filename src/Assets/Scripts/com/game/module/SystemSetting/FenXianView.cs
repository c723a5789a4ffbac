/*
 * Shows a pop-up list of the instance lines for the current map and lets the player switch to one.
 * Opening it while it is already open hides it instead, so repeated opens work as a toggle. After
 * each open, the list is built from the setting model's map list, but only the first time; after
 * that the grid is only laid out again. Each item's click handler reads its index back from the
 * item's name to find which line to request. UpdateMyInstance separately writes the current line's
 * number into a label.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.game.Public.Message; 
using Com.Game.Module.SystemSetting;
 

namespace Assets.Scripts.com.game.module.SystemSetting
{
    public class FenXianView : BaseView<FenXianView>
    {
        public override string url
        {
            get
            {
                return "UI/SystemSetting/FenXianView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        } 

        private GameObject fenXianItem;

        private GameObject fenXianParent; 

        private UILabel lblFenXian; 

         private UIGrid  fenxiangrid;
         private bool IsinitItem=false;
          
        protected override void Init()
        {
             // Clicking the background mask closes the view.
             this.FindInChild<UIWidgetContainer>("mask").onClick = (GameObject go) =>
                                                                  {
                                                                      CloseView();
                                                                  };
            // The first grid child is the template item. It is cloned once for each line and
            // hidden after the clones are made.
            fenXianItem = FindChild("fenxian/scrollview/grid/item");
            fenXianParent = FindChild("fenxian/scrollview/grid");

            fenxiangrid = fenXianParent.GetComponent<UIGrid>();
        }

        public override void OpenView()
        { 
            // A second open while the view is showing only deactivates the game object and skips
            // base.OpenView, so the view toggles.
            if (IsOpened)
            {
                gameObject.SetActive(false); 
                return;
            }
            base.OpenView();
         }

        protected override void HandleAfterOpenView()
        {
            updateFenXianView();         
        	gameObject.transform.localPosition=new Vector3(-352f, 70,gameObject.transform.position.z);
        }

        private void updateFenXianView()
        {
            List<uint> mapList = Singleton<SystemSettingMode>.Instance.MyMap_instance;

            // Items are created once per view instance. Later opens only reposition the grid, so
            // lines added to the model after the first build do not appear.
            if (!IsinitItem)
            {
                for (int i = 0; i < mapList.Count; i++)
                {
                    //生成分线

                    GameObject item = NGUITools.AddChild(fenXianParent, fenXianItem);
                    // The zero-padded index (2 becomes "002") names the item, so the click handler
                    // can turn it back into a list index with int.Parse.
                    item.name = string.Format("{0:D3}", i); ;

                    NGUITools.FindInChild<UILabel>(item, "label").text = (i + 1).ToString()+LanguageManager.GetWord("FenXianView_100");

                    // The handler looks up the list captured at build time. Picking the instance
                    // the player is already in shows a notice and sends no request.
                    item.GetComponent<Button>().onClick = (GameObject go) =>
                    {
                        //设置分线

                        if (mapList[int.Parse(item.name)] == Singleton<SystemSettingMode>.Instance.My_instance)
                        {
                            MessageManager.Show(LanguageManager.GetWord("FenXianView_200"), MessageManager.ShowType.NORMAL);
                            return;
                        }                                     
                            
                        Singleton<SystemSettingMode>.Instance.RequestMyMap_instance(mapList[int.Parse(item.name)]); 
                       
                    };
                }
                // Hiding the template after cloning keeps it out of the visible list, while it
                // stays available as the source for clones.
                fenXianItem.SetActive(false);   
               
                IsinitItem = true;  
            }
            //更新显示
            fenxiangrid.Reposition();
         }

        public void UpdateMyInstance()
        {
            uint myMapName = Singleton<SystemSettingMode>.Instance.My_instance;

            // getListNum turns the current instance id into the line number shown to the player.
            int num = Singleton<SystemSettingMode>.Instance.getListNum(myMapName);

            lblFenXian.text = (num).ToString()+LanguageManager.GetWord("FenXianView_300");
        }
    }
}
