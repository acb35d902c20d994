/*
 * Focus callbacks that KeyController sends when a KeyGroup moves its focus between GameObjects.
 * KeyFocuBase supplies empty handlers and drops focus when disabled. KeyFocus keeps its object in
 * the group's list while focused and moves focus to m_nextFocus on a key press; KeyFocusEvent runs
 * UnityEvents; KeyFocusHighlight shows and positions a highlight object. Each subclass keeps an
 * m_isFocus flag, so repeated gain or loss calls run their effects once.
 */
using UnityEngine;

public class KeyFocuBase : MonoBehaviour
{
    public virtual void OnKeyFocus(KeyGroup group) { }
    public virtual void LostKeyFocus() { }

    // 当GameObject设为非激活的时候
    public virtual void OnDisable()
    {
        // Disabling the component or its GameObject sends LostKeyFocus, so a hidden object gives
        // up focus without the group asking.
        LostKeyFocus();
    }
}

public class KeyFocus : KeyFocuBase
{
    public GamepadKeys m_key;
    public GameObject m_nextFocus;						    // 要切换的焦点

    KeyGroup m_ownerGroup;
    bool m_isFocus;
    
   
    public override void OnKeyFocus(KeyGroup group)
    {
        if (m_isFocus)
        {
            return;
        }

        m_isFocus = true;
        m_ownerGroup = group;

        
        // With m_key left at Unknow, no key listener is registered, but the object still joins the
        // group's list, so its other listeners fire while it is focused.
        if (m_key != GamepadKeys.Unknow)
        {
            KeyController.AddKeyDownListener(gameObject, m_key, OnKeyDown);
        }

        KeyController.AddObjectToGroup(m_ownerGroup, gameObject);
    }

    public override void LostKeyFocus()
    {
        if (!m_isFocus)
        {
            return;
        }

        m_isFocus = false;

        KeyController.RemoveKeyDownListener(gameObject, m_key);
        KeyController.RemoveObjectFromGroup(m_ownerGroup, gameObject);
    }

    /// <summary>
    /// Runs inside KeyController's dispatch over a copied list, so the new focus object is not
    /// visited for this same press.
    /// </summary>
    void OnKeyDown()
    {
        m_ownerGroup.ChangeFocus(m_nextFocus);
    }
}


public class KeyFocusEvent : KeyFocuBase
{
    public UnityEngine.Events.UnityEvent m_onFocusEvent;
    public UnityEngine.Events.UnityEvent m_lostFocusEvent;

    bool m_isFocus;

    public override void OnKeyFocus(KeyGroup group)
    {
        if (m_isFocus)
        {
            return;
        }

        m_isFocus = true;

        if (m_onFocusEvent != null)
        {
            m_onFocusEvent.Invoke();
        }
    }

    public override void LostKeyFocus()
    {
        if (!m_isFocus)
        {
            return;
        }

        m_isFocus = false;

        if (m_lostFocusEvent != null)
        {
            m_lostFocusEvent.Invoke();
        }
    }
}

// 窗体焦点高亮
public class KeyFocusHighlight : KeyFocuBase
{
    public GameObject m_highlight;		                     // 窗体上的亮框
    public Vector3 m_offset;                                 // 移动位置
    public bool m_moveSmooth;                                // 是否平稳移动
    public float m_moveSpeed;

    public bool m_invisibleWhenLostFocus;		             // 丢失焦点设置为不可见

    bool m_isFocus;
    bool m_isMoving;
    void Start()
    {
    }

    void Update()
    {
        if (m_isFocus && m_isMoving)
        {
            Vector3 from = m_highlight.transform.localPosition;
            // Moves at m_moveSpeed local units per second of unscaled time, so it still animates
            // when Time.timeScale is 0. Example: 10 units at speed 100 and 60 fps takes about 6
            // frames, and the next frame finds no change and stops.
            Vector3 temp = Vector3.MoveTowards(from, m_offset, m_moveSpeed * Time.unscaledDeltaTime);
            m_highlight.transform.localPosition = temp;

            if (temp == from)
            {
                m_isMoving = false;
            }
        }
    }
    public override void OnKeyFocus(KeyGroup group)
    {
        if (m_isFocus)
        {
            return;
        }

        m_isFocus = true;
        if (m_highlight != null)
        {
            m_highlight.SetActive(true);

            if (m_moveSmooth)
            {
                m_isMoving = true;
            }
            else
            {
                m_isMoving = false;
                m_highlight.transform.localPosition = m_offset;
            }
        }
    }

    public override void LostKeyFocus()
    {
        if (!m_isFocus)
        {
            return;
        }

        m_isFocus = false;

        if (m_invisibleWhenLostFocus && m_highlight != null)
        {
            m_highlight.SetActive(false);
        }
    }
}
