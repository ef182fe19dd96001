/*
 * Drives a once-per-second countdown on the Text component of its own GameObject. SetBegin cancels
 * any running repeat and starts SecondClocker at once. End decrements m_time and reports each new
 * value; when m_time reaches 1, or the timer was not begun, it fires the over callback and cancels
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Timers;

delegate void ClockCallBack();

public delegate void TimerCallback();
public delegate void TimerSecondCallback(int second);

public enum enTimerFormatType
{
    Second,
    HHMMSS,
    TipsPop,
}

public class TimerUtil : MonoBehaviour
{
	private bool m_begin = false;
    public int m_time;
    TimerCallback m_callback;
    TimerSecondCallback m_secondCallback;
    enTimerFormatType m_formatType = enTimerFormatType.HHMMSS;

    public void SetBegin(int time, bool begin = false)
    {
        m_time = time;

        m_begin = begin;

        CancelInvoke();
        InvokeRepeating("SecondClocker", 0f, 1f);
	}

    public TimerCallback OverCallback { set { m_callback = value; } }
    public TimerSecondCallback SecondCallback { set { m_secondCallback = value; } }

    public void SetFormatType(enTimerFormatType type)
    {
        m_formatType = type;
    }
	
    void SecondClocker ()
	{
        if (!End())
		{
            string content = string.Empty;
            if (m_formatType == enTimerFormatType.Second)
                content = m_time.ToString();
            else
                content = TimeUtil.TimeSpan2Hms(m_time);

            if (m_formatType != enTimerFormatType.TipsPop)
			    this.gameObject.GetComponent<Text>().text = content;
		}	
	}

	bool End ()
	{
        // SetBegin(3,true) shows 2, then 1, then fires the over callback on the third tick, so
        // neither the starting value nor zero is ever displayed.
        if (m_begin && m_time > 1)
		{
            m_time--;

            if (m_secondCallback != null)
                m_secondCallback(m_time);

			return false;
		}
		

        if(m_callback != null) m_callback();

		m_begin = false;
		CancelInvoke ();
		return true;
	}

}
