/*
 * Fills an activity panel from ActivityMode.AttentionWXmsg. It downloads an image from the first
 * entry's qrCode address into a texture, fills one reward slot for each child of award/Grid, and
 * formats the description with a localized string. When the message is null, Init returns before
 * doing any of this, so the panel stays unfilled and listawards stays empty.
 */
using System.Collections;
using System.Collections.Generic;
using com.game;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.test;
using com.game.Public.Confirm;

namespace Com.Game.Module.Activity
{
    class ActivityAttentionWXView : SimpleView
    {
        private GameObject awards;
        private UILabel specialdesc;
        private List<ItemContainer> listawards;
        private UITexture texture;
        protected override void Init()
        {
            texture = FindInChild<UITexture>("Label/Texture");
            specialdesc = FindInChild<UILabel>("desc/specialdesc");
            
            //通过网络加载图片
            listawards = new List<ItemContainer> ();
            awards = base.FindChild("award/Grid");
            if (Singleton<ActivityMode>.Instance.AttentionWXmsg == null)
            {
                return;
            }
            CoroutineManager.StartCoroutine(p2Dbarcode(Singleton<ActivityMode>.Instance.AttentionWXmsg.list[0].qrCode)); //二维码连接
            // Slot i takes goods[i] of the first entry, so goods needs at least as many entries as
            // the grid has children.
            for (int i = 0; i < awards.transform.childCount; i++)
            {
                ItemContainer container =  NGUITools.AddMissingComponent<ItemContainer>(awards.transform.GetChild(i).gameObject).initContainer();
                listawards.Add(container);
                // Each entry's key selects the item, and its val is passed to setItemCount as the
                // count.
                container.setGoods(Singleton<ActivityMode>.Instance.AttentionWXmsg.list[0].goods[i].key, 0, true);
                container.setItemCount(Singleton<ActivityMode>.Instance.AttentionWXmsg.list[0].goods[i].val, true , false , false , 1);
                container.updateGoodsSprite();
            }
            specialdesc.text = string.Format(LanguageManager.GetWord("ActivityAttentionWXView_100"), Singleton<ActivityMode>.Instance.AttentionWXmsg.list[0].desc);
        }

        protected override void OnRegiest()
        {
            // Subscribing and removing come in pairs; delegates for the same instance method
            // compare equal, so OnRemove detaches this one.
            Singleton<ActivityMode>.Instance.dataUpdated += new DataUpateHandler(dataUpdated);
        }

        protected override void OnRemove()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= new DataUpateHandler(dataUpdated);
        }
        private void dataUpdated(object sender, int code)
        {
            if (code == 22)
            {
                
            }
        }
        public override void Clear()
        {
            // Empties the container list built in Init before the base class clears the view.
            listawards.Clear();
            base.Clear();
        }
        /// <summary>
        /// Runs as a coroutine: yielding the WWW request resumes once the download ends, and then
        /// either logs the error or sets the texture.
        /// </summary>
        IEnumerator p2Dbarcode(string url) {
            WWW myWWW = new WWW (url);  
            yield return myWWW;  
            if(myWWW.error != null) {   
                Debug.LogError("二维码有误");//返回的图片有误
            } else{  
                texture.mainTexture = myWWW.texture;  //设置返回的图片
            }         
        }
    }
}
