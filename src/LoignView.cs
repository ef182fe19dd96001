using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoignView : UIView
{
    private Transform m_list;
    private List<AccountsVo> m_accounts = new List<AccountsVo>();

    public LoignView() : base(UIType.Fixed, UIMode.HideOther, UICollider.None)
    {
        uiPath = PathUtil.GetHallUIPath("UILogin");
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        m_list = GoHelper.Get<Transform>(go.transform, "task_content");
    }

    public override void Active()
    {
        base.Active();
        m_accounts = (List<AccountsVo>)data;

        CreateList();
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        base.Hide();
    }

    void CreateList()
    {
        GoHelper.ClearChild(m_list);

        foreach (AccountsVo m in m_accounts)
        {
            CreateItem(m);
        }
    }

    void CreateItem(AccountsVo m)
    {
        string path = "UIPrefab/Item/item_login";
        GameObject go = GameObject.Instantiate(Resources.Load(path)) as GameObject;
        go.transform.SetParent(m_list);
        go.transform.localScale = Vector3.one;

        Text txt_desc = GoHelper.Get<Text>(go.transform, "txt_desc");
        txt_desc.text = string.Format("uid: {0},    access_token:{1}", m.uid, m.access_token);

        Button btn_login = GoHelper.Get<Button>(go.transform, "btn_login");
        btn_login.onClick.AddListener(() =>
        {
            TestUser.Account = m;
            SceneUtil.ReplaceScene("Loading");
        });
    }
}
