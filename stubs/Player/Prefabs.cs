// Plain stand-in for the Unity player: what the prefabs hold beyond the placeholders that the code
// fills in, as a Unity build holds it in its prefab files. Tab toggles are one ToggleGroup, and each
// shows its panel while it is on (the call to GameObject.SetActive that a prefab sets on the toggle's
// onValueChanged): the social screen's tabs, the mail and rank tabs, the bag's two tabs (all on at
// first) and open-box counts, the store's three tabs, the task screen's two tabs (daily on at first)
// and its locked-task row in the task list.
using UnityEngine;
using UnityEngine.UI;

namespace StubPlayer
{
    public static class Prefabs
    {
        public static void Register()
        {
            // The social screen's guild and friend tabs (guild on at first; the guild panels and the
            // joined guild's tabs, one group of their own, under the guild tab's panel), the guild
            // search field that shows its text in the label txt_input, the mail tabs, and the rank tabs
            // (rich on at first), each showing the player's own row.
            GameObject social = Resources.Load<GameObject>("UIPrefab/Hall/UISocial");
            Find(social.transform, "img_bg/pan_social/pan_guild/guild_un_join");
            Tabs(Find(social.transform, "img_bg/pan_social/pan_guild/guild_joined"), "tab_event", null, "tab_member", null, "tab_examine", null);
            Tabs(social.transform, "tab_union", "img_bg/pan_social/pan_guild", "tab_friend", "img_bg/pan_social/pan_friend");
            Toggle(social.transform, "tab_union").isOn = true;
            GameObject guildSearch = Resources.Load<GameObject>("UIPrefab/Hall/UIGuildSearch");
            Find(guildSearch.transform, "if_search").GetComponent<InputLabel>().label = Find(guildSearch.transform, "if_search/txt_input").GetComponent<Text>();
            GameObject mail = Resources.Load<GameObject>("UIPrefab/Hall/UIMail");
            Tabs(mail.transform, "top_unread", null, "top_read", null);
            foreach (string name in new[] { "unread", "read" })
            {
                TabPanel tab = Find(mail.transform, "top_" + name).GetComponent<TabPanel>();
                tab.panel = Find(mail.transform, "node_content/email_content/" + name + "_item").gameObject;
                tab.late = true;
            }
            GameObject rank = Resources.Load<GameObject>("UIPrefab/Hall/UIRank");
            Tabs(rank.transform, "top_rich", "content/my_rich_item", "top_win", "content/my_win_item", "top_gift_point", "content/my_gift_item", "top_guild", "content/my_guild_item");
            Toggle(rank.transform, "top_rich").isOn = true;

            GameObject bag = Resources.Load<GameObject>("UIPrefab/Hall/UIBag");
            Tabs(bag.transform, "but_all", "panel_all", "but_box", "panel_box");
            Toggle(bag.transform, "but_all").isOn = true;
            Transform openBox = bag.transform.Find("openbox");
            Tabs(openBox, "tog_1", null, "tog_2", null, "tog_3", null, "tog_4", null);

            GameObject store = Resources.Load<GameObject>("UIPrefab/Hall/UIStore");
            Tabs(store.transform, "tog_purchase", "sv_purchase", "tog_common", "ui_shop/panel_common", "tog_vip", "ui_shop/panel_vip");

            GameObject task = Resources.Load<GameObject>("UIPrefab/Hall/UITask");
            Tabs(task.transform, "tab_daily", "img_bg/Panel/pan_task", "tab_achievement", "img_bg/Panel/pan_achievement");
            Toggle(task.transform, "tab_daily").isOn = true;
            Find(task.transform, "img_bg/Panel/pan_task/sv_task/task_bg_more");
        }

        // Pairs of toggle and panel paths (panel null: none) below root; the toggles join one group there.
        private static void Tabs(Transform root, params string[] pairs)
        {
            ToggleGroup group = root.GetComponent<ToggleGroup>();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                Toggle toggle = Toggle(root, pairs[i]);
                toggle.group = group;
                if (pairs[i + 1] != null)
                {
                    toggle.GetComponent<TabPanel>().panel = Find(root, pairs[i + 1]).gameObject;
                }
            }
        }

        private static Toggle Toggle(Transform root, string path)
        {
            return Find(root, path).GetComponent<Toggle>();
        }

        // A placeholder makes each missing name as it is looked up.
        private static Transform Find(Transform root, string path)
        {
            Transform t = root;
            foreach (string name in path.Split('/'))
            {
                t = t.Find(name);
            }
            return t;
        }
    }

    // An input field's label: the Text that shows what is typed.
    public class InputLabel : MonoBehaviour
    {
        public Text label;

        void Awake()
        {
            GetComponent<InputField>().onValueChanged.AddListener(text => label.text = text);
        }
    }

    // A tab toggle's panel, shown while the toggle is on: it follows the toggle from Awake on, or
    // from Start on when late (where the view clears the toggle's listeners in its Awake; Unity keeps
    // the calls a prefab sets).
    public class TabPanel : MonoBehaviour
    {
        public GameObject panel;
        public bool late;

        void Awake()
        {
            if (!late) Follow();
        }

        void Start()
        {
            if (late) Follow();
        }

        private void Follow()
        {
            Toggle toggle = GetComponent<Toggle>();
            panel.SetActive(toggle.isOn);
            toggle.onValueChanged.AddListener(on => panel.SetActive(on));
        }
    }
}
