/*
 * Holds up to four callbacks: a UnityEvent, a string action with its argument, a GameObject action
 * with its argument, and a two-float action. Trigger invokes every one that is set, in that order.
 */
using UnityEngine;
using UnityEngine.Events;

public class KeyEventTriggerData  {

    UnityEvent m_unityEvent;
    string m_param1;
    UnityAction<string> m_action1;
    GameObject m_param2;
    UnityAction<GameObject> m_action2;
    UnityAction<float, float> m_action3;

    public KeyEventTriggerData() { }

    public KeyEventTriggerData(UnityEvent unityEvent)
    {
        m_unityEvent = unityEvent;
    }

    /// <summary>
    /// Each AddEvent overload replaces the single callback of its kind rather than adding to it.
    /// </summary>
    public void AddEvent(UnityEvent unityEvent)
    {
        m_unityEvent = unityEvent;
    }

    public void AddEvent(UnityAction<string> action , string param)
    {
        m_action1 = action;
        m_param1 = param;
    }

    public void AddEvent(UnityAction<GameObject> action , GameObject param)
    {
        m_action2 = action;
        m_param2 = param;
    }

    public void AddEvent(UnityAction<float, float> action)
    {
        m_action3 = action;
    }

    public void Trigger()
    {
        if(m_unityEvent != null)
        {
            m_unityEvent.Invoke();
        }
        if(m_action1 != null)
        {
            m_action1.Invoke(m_param1);
        }
        if(m_action2 != null)
        {
            m_action2.Invoke(m_param2);
        }
        if(m_action3 != null)
        {
            // The two-float action receives KeyController's horizontal and vertical values as read
            // at trigger time.
            m_action3.Invoke(KeyController.GetHorizontal(), KeyController.GetVertical());
        }
    }

}
