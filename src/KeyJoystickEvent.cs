/*
 * Registers the inspector UnityEvent as a KeyController joystick listener in Start, where it fires
 * while either axis is non-zero and this object is in the current group's list, and unregisters it
 * on destroy.
 */
using UnityEngine;

public class KeyJoystickEvent : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent m_eventTrigger;

    KeyEventTriggerData m_eventTriggerData = new KeyEventTriggerData();

    void Start()
    {
        if (m_eventTrigger == null)
        {
            return;
        }

        m_eventTriggerData.AddEvent(m_eventTrigger);

        KeyController.AddJoystickListener(gameObject, m_eventTriggerData);
    }

    void OnDestroy()
    {
        KeyController.RemoveJoystickListener(gameObject);
    }

    public void AddEvent(UnityEngine.Events.UnityAction<float, float> action)
    {
        m_eventTriggerData.AddEvent(action);
    }
}
