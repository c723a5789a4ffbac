using System;
using UnityEngine;

/// <summary>
/// The launcher's update screen (before the game's views exist): a loading line, the download
/// bar ("silder") and a two-button tip ("tip/tanchuang1"). ApkUpdateManager writes to it; the
/// start opens it with the prefab it loaded.
/// </summary>
public class UpdateView
{
    private static UpdateView instance;

    public static UpdateView Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UpdateView();
            }
            return instance;
        }
    }

    public string url
    {
        get { return "UI/Update/UpdateView.assetbundle"; }
    }

    public GameObject obj;

    /// <summary>
    /// The loading line; null while the view is not open.
    /// </summary>
    public UILabel labelLoading;

    public void openView(GameObject view)
    {
        obj = GameObject.Instantiate(view);
        labelLoading = obj.transform.Find("lab_loading").gameObject.GetComponent<UILabel>();
        obj.transform.Find("tip").gameObject.SetActive(false);
    }

    public void SetInfo(string info)
    {
        labelLoading.text = info;
    }

    /// <summary>
    /// Shows the tip with its two buttons; each runs its callback.
    /// </summary>
    public void ShowTip(string tip, string okText, string cancelText, Action ok, Action cancel)
    {
        Transform tipRoot = obj.transform.Find("tip");
        tipRoot.Find("tanchuang1/tip").gameObject.GetComponent<UILabel>().text = tip;
        Button btnOne = tipRoot.Find("tanchuang1/btn_one").gameObject.GetComponent<Button>();
        Button btnTwo = tipRoot.Find("tanchuang1/btn_two").gameObject.GetComponent<Button>();
        btnOne.label.text = okText;
        btnTwo.label.text = cancelText;
        btnOne.onClick = delegate(GameObject go) { if (ok != null) ok(); };
        btnTwo.onClick = delegate(GameObject go) { if (cancel != null) cancel(); };
        tipRoot.gameObject.SetActive(true);
    }

    public void CloseTip()
    {
        obj.transform.Find("tip").gameObject.SetActive(false);
    }

    public void closeView()
    {
        if (obj != null)
        {
            GameObject.Destroy(obj);
            obj = null;
            labelLoading = null;
        }
    }
}
