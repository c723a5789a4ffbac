/*
 * Drives one tab in the new-server celebration menu: it holds a festival config, colours its name
 * by selection state, and toggles a reminder marker from the activity model's ShowTip result for
 * the config's guide_id.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;

internal class NewServerCelebrationFuncItem : MonoBehaviour
{
    GameObject go_hhhd;
    UILabel lab_name;

    SysFestival cfg;
    bool state;


    public uint ID
    {
        get
        {
            // This returns 0 until SetData has supplied a config, so the id is only meaningful
            // after SetData.
            return cfg != null ? cfg.guide_id : 0;
        }
    }

    void Awake()
    {
        go_hhhd = transform.Find("go_hhhd").gameObject;
        lab_name = transform.Find("lab_name").GetComponent<UILabel>();
    }

    public void SetData(SysFestival cfg, bool state = false)
    {
        this.cfg = cfg;
        // The stored state is set to the opposite of the requested one, so the next SetSelectState
        // call always sees a change and rewrites the label.
        this.state = !state;
        SetSelectState(state);
        CalcuteHHHD();
    }


    public void SetSelectState(bool state)
    {
        if (state != this.state)
        {
            // NGUI colour tags are added in front of the name: one colour when selected and the
            // other when not.
            lab_name.text = (state ? "[804111]" : "[62432b]") + cfg.name;
        }
        this.state = state;
    }

    public void CalcuteHHHD()
    {
        go_hhhd.SetActive_EX(Singleton<NewServerActivityMode>.Instance.ShowTip(cfg.guide_id));
    }
}
