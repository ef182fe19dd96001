/*
 * Unity component for the loading screen that also starts the loading flow. Awake finds the child
 * widgets and registers both loading commands. Start sends "loading_view" with the view itself so
 * LoadingCommand can register the proxies and the mediator. OnDestroy sends "ui_loading_close" so
 * the mediator is removed along with the view. LoadingValue is the body that progress
 * notifications carry.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingValue
{
    public int value;
    public string desc;
    public LoadingValue(int v, string d)
    {
        value = v;
        desc = d;
    }
}

public class LoadingView : MonoBehaviour
{
    private Image m_progressBar;
    private Text m_progressValue;
    private Text m_description;
    private Transform m_loading;
    private Transform m_logo;

    /// <summary>
    /// Scene names that LoadingMediator passes to SceneUtil.ReplaceScene.
    /// </summary>
    public static string LevelToHall = "Hall";
    public static string LevelToB2Game = "B2Game";

    private void Awake()
    {
        m_progressBar = GoHelper.Get<Image>(transform, "img_fill_log");
        m_progressValue = GoHelper.Get<Text>(transform, "txt_log");
        m_description = GoHelper.Get<Text>(transform, "txt_read");
        m_logo = GoHelper.Get<Transform>(transform, "UILogo");
        m_loading = GoHelper.Get<Transform>(transform, "UILoading");

        // The bar starts at 1% rather than empty.
        m_progressBar.fillAmount = 0.01f;
        m_progressValue.text = string.Format("{0}%", 1);

        AppFacade.Instance.RegisterCommand("loading_view", typeof(LoadingCommand));
        AppFacade.Instance.RegisterCommand("ui_loading_close", typeof(LoadingCloseCommand));
    }

    // Use this for initialization
    void Start()
    {
        AppFacade.Instance.SendNotification("loading_view", this);
    }

    void OnDestroy()
    {
        AppFacade.Instance.RemoveCommand("loading_view");
        AppFacade.Instance.SendNotification("ui_loading_close", null);
    }

    public void setProgressValue(int value, string desc)
    {
        // Converts the percent to a fill fraction; 45 gives 0.45 and 100 fills the bar.
        m_progressBar.fillAmount = value/100f;
        m_progressValue.text = value + "%";
        m_description.text = desc;
        Debug.LogFormat("<color=#EE3B3B>loading info, desc : {0}, value : {1}%, time : {2}</color>", desc, value, TimeUtil.GetUtcTime());
    }

    public void LoadScene(string sceneName)
    {
        SceneUtil.ReplaceScene(sceneName);
    }

    /// <summary>
    /// Called from LoadingMediator when the logo ends: hides the logo and shows the progress panel.
    /// </summary>
    public void LogoEnd()
    {
        m_loading.gameObject.SetActive(true);
        m_logo.gameObject.SetActive(false);
    }
}
