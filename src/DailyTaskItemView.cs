/*
 * Unity component for one daily task row; TaskMediator sets the public fields and then calls
 * InitView, which looks up each child widget by name and fills in the title, activity points,
 * first reward, progress and claim state. A rewarded task shows the completed mark instead of the
 * button, an unfinished task shows a disabled button, and any other status wires the button to
 * send "view_task_reward_daily_task" with TaskId.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyTaskItemView : MonoBehaviour {
    public int TaskId = 0;
    public int Activity = 0;
    public bool VipOnly = false;
    public string Name = string.Empty;
    public int curValue = 0;
    public int destValue = 0;
    public enTaskStatus TastStatus = enTaskStatus.enUnfinished;
    /// <summary>
    /// Must be set before InitView; only the first entry is displayed.
    /// </summary>
    public List<RewardVo> RewardList;

    void Start()
    {
    }

    public void InitView()
    {
        Image vip = GoHelper.Get<Image>(this.transform, "img_hint");
        // The hint image is optional, and Unity's object check skips it when it is absent.
        if (vip)
            vip.gameObject.SetActive(VipOnly ? true : false);

        Text text = GoHelper.Get<Text>(this.transform, "txt_title");
        text.text = this.Name;

        Text txt_Value = GoHelper.Get<Text>(this.transform, "txt_activity");
        txt_Value.text = ("+" + Activity);

        Image img_Icon = GoHelper.Get<Image>(this.transform, "img_coin2");
        Text txt_Reward = GoHelper.Get<Text>(this.transform, "txt_value");
        
        // With no reward, the icon and amount are hidden rather than left showing stale values.
        if(RewardList.Count>0)
        {
            RewardVo rewardVo = RewardList[0];

            ItemGeneralVo vo = ItemUtil.GetItemGeneralVo(ObjectUtil.RewardVo2RewardCfgVo(rewardVo));

            img_Icon.sprite = vo.GetMiniIconSprite();
            txt_Reward.text = "+" + rewardVo.quantity;
        }
        else
        {
            img_Icon.gameObject.SetActive(false);
            txt_Reward.gameObject.SetActive(false);
        }
        
        Text txt_Task = GoHelper.Get<Text>(this.transform, "txt_task");
        txt_Task.text = string.Format("{0}/{1}", curValue, destValue); 

        Slider sli_Progress = GoHelper.Get<Slider>(this.transform, "sli_bg_task");
        // A target of 0 shows an empty bar; otherwise the ratio is clamped to 0..1, so 3/10 gives
        // 0.3 and 12/10 gives 1.
        sli_Progress.value = destValue == 0 ? 0: Mathf.Max(Mathf.Min((float)curValue / (float)destValue, 1), 0);

        Transform pan_btn = GoHelper.Get<Transform>(this.transform, "pan_btn");
        Button btn_Receive = pan_btn.Find("btn_get").GetComponent<Button>();
        Image img_Complete = pan_btn.Find("img_complete").GetComponent<Image>();

        //status get
        if (TastStatus == enTaskStatus.enRewarded)
        {
            img_Complete.gameObject.SetActive(true);
            btn_Receive.gameObject.SetActive(false);
        }
        else
        {
            img_Complete.gameObject.SetActive(false);
            if (TastStatus == enTaskStatus.enUnfinished)
            { 
                btn_Receive.interactable = false;
            }
            else
            {
                // Each InitView call adds another listener; the mediator calls it once on each
                // newly created row.
                btn_Receive.onClick.AddListener(()=> {
                    AppFacade.Instance.SendNotification("view_task_reward_daily_task", TaskId);
                });
            }
        }
    }
}
