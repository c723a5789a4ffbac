/*
 * Runs the right-hand pane of the monster book screen. Init binds four singleton views to child
 * objects of this view and wires three tab toggles. Each toggle's array index is cast to
 * IllustratedBookRightType, and the handler uses it to pick which of the detail, resonance and
 * promote views is shown. m_curType keeps the last chosen tab, so UpdateViewInfo can refresh that
 * tab when the selected book changes. IllustratedBooksView and IllustratedItem call
 * UpdateViewInfo, and Init must have run before those views use their gameObject.
 */
using UnityEngine;
using com.game.module.test;
using System;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class IllustratedBookRightView : BaseView<IllustratedBookRightView>
{
    public UIToggle[] m_toggles;
    public IllustratedBookRightType m_curType;
    public UILabel m_collect;

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
    }

    protected override void Init()
    {
        base.Init();
        // The child views get their roots from this view's hierarchy, so they can only open after
        // this Init has run.
        Singleton<IllustratedBooksView>.Instance.gameObject = FindChild("content");
        Singleton<IllustratedDetailView>.Instance.gameObject = FindChild("windows/detail");
        Singleton<IllustratedResonanceView>.Instance.gameObject = FindChild("windows/resonance");
        Singleton<IllustratedPromoteView>.Instance.gameObject = FindChild("windows/lvlUp");

        // The length is StarUp's value plus one because the handler casts each slot index back to
        // IllustratedBookRightType. The slot order below must therefore follow the enum order.
        m_toggles = new UIToggle[Convert.ToInt32(IllustratedBookRightType.StarUp) + 1];
        m_toggles[0] = this.FindInChild<UIToggle>("btns/detail");
        m_toggles[1] = this.FindInChild<UIToggle>("btns/resonance");
        m_toggles[2] = this.FindInChild<UIToggle>("btns/lvlUp");
        m_collect = this.FindInChild<UILabel>("collect");
        for(uint i = 0;i < m_toggles.Length;i++)
        {
            // A toggle that FindInChild did not return is left in its slot as null and gets no
            // handler.
            if (m_toggles[i] != null)
            {
                m_toggles[i].onStateChange = OnToggleChangedHandler;
            }
        }
        m_curType = IllustratedBookRightType.Detail;
        
    }

    void OnToggleChangedHandler(bool state)
    {
        // Toggles in a group report both the one turning off and the one turning on, and only the
        // one turning on switches views.
        if (!state)
            return;
        for (int index = 0; index < m_toggles.Length; index++)
        {
            // UIToggle.current is the toggle whose change raised this callback, so its position in
            // the array gives the tab.
            if (m_toggles[index] == UIToggle.current)
            {
                switch ((IllustratedBookRightType)index)
                {
                    case IllustratedBookRightType.Detail:
                        Singleton<IllustratedPromoteView>.Instance.CloseView();
                        Singleton<IllustratedDetailView>.Instance.InitViewInfo();
                        Singleton<IllustratedResonanceView>.Instance.CloseView();
                        break;
                    case IllustratedBookRightType.Resonance:
                        Singleton<IllustratedPromoteView>.Instance.CloseView();
                        Singleton<IllustratedDetailView>.Instance.CloseView();
                        Singleton<IllustratedResonanceView>.Instance.InitViewInfo();
                        break;
                    case IllustratedBookRightType.StarUp:
                        // The star-up tab opens its view through OpenChildView, while the other
                        // two tabs use InitViewInfo.
                        Singleton<IllustratedPromoteView>.Instance.OpenChildView();
                        Singleton<IllustratedDetailView>.Instance.CloseView();
                        Singleton<IllustratedResonanceView>.Instance.CloseView();
                        break;
                }
                // Remembering the tab lets UpdateViewInfo refresh the same pane after another book
                // is selected.
                m_curType = (IllustratedBookRightType)index;
                break;
            }
        }
    }

    public void UpdateViewInfo()
    {
        switch (m_curType)
        {
            case IllustratedBookRightType.Detail:
                // If the detail view is closed, setting its toggle routes through
                // OnToggleChangedHandler to open it. If it is already open, its content is rebuilt
                // directly.
                if (Singleton<IllustratedDetailView>.Instance.IsOpened == false)
                {
                    m_toggles[0].value = true;
                }
                else
                {
                    Singleton<IllustratedResonanceView>.Instance.CloseView();
                    Singleton<IllustratedDetailView>.Instance.InitViewInfo();
                    Singleton<IllustratedPromoteView>.Instance.CloseView();
                }
                break;
            case IllustratedBookRightType.Resonance:
                // Resonance and star-up only refresh their own view and do not close the others.
                Singleton<IllustratedResonanceView>.Instance.InitViewInfo();
                break;
            case IllustratedBookRightType.StarUp:
                Singleton<IllustratedPromoteView>.Instance.OpenChildView();
                break;
        }
    }

    public void OpenRightView(IllustratedToggleType index)
    {
        // The pane opens first, and then the book grid is rebuilt for the given category.
        OpenView();
        Singleton<IllustratedBooksView>.Instance.InitBooks(index);
    }
}
