/*
 * Wraps one attribute row of the strengthen panel, holding its name, current, next-level and
 * added-value labels, which the constructor looks up once. The SetData overloads and the refine
 * setters fill different labels, so callers pick the one that matches what they show.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrengthenAttrItem{

    UILabel m_attrName;
    UILabel m_nextLvlAttr;
    UILabel m_addAttr;
    public UILabel m_curAttr;
    public GameObject m_thisObj;
    private Button m_button;

    public StrengthenAttrItem(GameObject obj){

        m_thisObj = obj;
        m_attrName = NGUITools.FindInChild<UILabel>(m_thisObj, "shengming");
        m_nextLvlAttr = NGUITools.FindInChild<UILabel>(m_thisObj, "value1");
        m_addAttr = NGUITools.FindInChild<UILabel>(m_thisObj, "add");
        m_curAttr = NGUITools.FindInChild<UILabel>(m_thisObj, "value");
       
     }

    public void SetData(string name, string addinfo){
        // The "+" is added here, so callers pass the bare value, and "50" shows as "+50".
        m_addAttr.text = "+"+addinfo;
        m_attrName.text = name;
    }
    public void SetData(List<string> strAttr)
    {
        // The list needs at least two entries: index 0 goes to the next-level label and index 1 to
        // the current one.
        m_nextLvlAttr.text = strAttr[0];
        m_curAttr.text = strAttr[1];
    }

    public void SetRefineBaseData(string name, string baseinfo)
    {
        m_addAttr.text = "+" + baseinfo;
        m_attrName.text = name;
    }
    public void SetRefineAddAttrData(string str)
    {
        m_curAttr.text = str;
    }

    public string GetName(){
        return m_attrName.text;
    }
}
