/*
 * Test panel loaded from its own asset bundle into the middle layer. Init looks up a button, a
 * slider, a toggle, an input field and a second button, then binds clicks. Only btn_hc gets a
 * handler, which logs a line and closes the view through its singleton instance.
 */
using com.game.module.test;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class FastGUITestView : BaseView<FastGUITestView>
        {
            
           private Button btn_hc;
            private UISlider sld_ls;
            private UIToggle ckb_nn;
            private UIInput inp_1;
 private Button btn_zlbb;
            
            public override string url
            {
                get { return "UI/FastGUITest/FastGUITestView.assetbundle"; }
            }
            
            public override ViewLayer layerType
            {
                get { return ViewLayer.MiddleLayer; }
            }
            
            /// <summary>
            /// initView must run before initClick, because initClick reads btn_hc.
            /// </summary>
            protected override void Init()
            {
                initView();
                initClick();
                initTextLanguage();
            }
            
            private void initView()
            {
                
                        btn_hc = FindInChild<Button>("btn_hc");
                        sld_ls = FindInChild<UISlider>("sld_ls");
                        ckb_nn = FindInChild<UIToggle>("ckb_nn");
                        inp_1 = FindInChild<UIInput>("inp_1");
            			btn_zlbb = FindInChild<Button>("btn_zlbb");
            }
            
            private void initClick()
            {
                // btn_hc is bound to onzlbbClick; btn_zlbb is looked up but gets no handler here.
                btn_hc.onClick = onzlbbClick;
            }

            private void initTextLanguage()
            {
                
            }
            private void onzlbbClick(GameObject go)
            {
		Debug.Log("dssssssssssssssssssssssssssssssssssssssssssssssssssssssss");
                // Closes through the shared singleton instance of this view.
                Singleton<FastGUITestView>.Instance.CloseView();
            }

            
        }
