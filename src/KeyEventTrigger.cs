/*
 * A component configured in the inspector that registers one listener for m_key with
 * KeyController, in the Down, Pressed or Up table chosen by m_keyState, and removes it on destroy.
 * The listener fires only while this object is in the current group's object list.
 */
using UnityEngine;

public class KeyEventTrigger : MonoBehaviour
{
    public KeyState m_keyState;
    public GamepadKeys m_key;
    public UnityEngine.Events.UnityEvent m_eventTrigger;

    public KeyEventTriggerData m_eventTriggerData = new KeyEventTriggerData();

    void Start()
    {
        // The inspector event joins the data object before registration. The AddEvent methods
        // below work on that same registered data object.
        if (m_eventTrigger != null)
        {
            m_eventTriggerData.AddEvent(m_eventTrigger);
        }

        switch (m_keyState)
        {
            case KeyState.Down:
                {
                    KeyController.AddKeyDownListener(gameObject, m_key, m_eventTriggerData);
                }
                break;
            case KeyState.Pressed:
                {
                    KeyController.AddKeyListener(gameObject, m_key, m_eventTriggerData);
                }
                break;
            case KeyState.Up:
                {
                    KeyController.AddKeyUpListener(gameObject, m_key, m_eventTriggerData);
                }
                break;
        }
    }

    void OnDestroy()
    {
        // Removal uses the same m_keyState switch as Start, so it targets the table the listener
        // was added to.
        switch (m_keyState)
        {
            case KeyState.Down:
                {
                    KeyController.RemoveKeyDownListener(gameObject, m_key);
                }
                break;
            case KeyState.Pressed:
                {
                    KeyController.RemoveKeyListener(gameObject, m_key);
                }
                break;
            case KeyState.Up:
                {
                    KeyController.RemoveKeyUpListener(gameObject, m_key);
                }
                break;
        }
    }

    public void AddEvent(UnityEngine.Events.UnityAction<string> action, string param)
    {
        m_eventTriggerData.AddEvent(action, param);
    }

    public void AddEvent(UnityEngine.Events.UnityAction<GameObject> action, GameObject param)
    {
        m_eventTriggerData.AddEvent(action, param);
    }
}
