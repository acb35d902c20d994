/*
 * A focus group component. Enabling it makes it KeyController's current group with m_defaultFocus
 * focused, and disabling it drops focus and lets KeyController fall back to an earlier group.
 * ChangeFocus and SetActiveObject move focus and send the lose and gain callbacks.
 */
using UnityEngine;

public class KeyGroup : MonoBehaviour
{
    /// <summary>
    /// 当前默认焦点对象
    /// </summary>
    public GameObject m_defaultFocus;

    /// <summary>
    /// 当前输入值对象
    /// </summary>
    GameObject m_currentFocus;

    /// <summary>
    /// 高亮显作
    /// </summary>
    void OnEnable()
    {
        if (m_defaultFocus != null)
        {
            // Focus is raised before SetActiveGroup, so a KeyFocus target adds itself to this
            // group's list first. The previous group's focused object loses focus only afterwards.
            KeyController.OnKeyFocusEvent(m_defaultFocus, this);
        }

        m_currentFocus = m_defaultFocus;

        KeyController.SetActiveGroup(this);
        KeyController.AddObjectToGroup(this, gameObject);
    }

    void OnDisable()
    {
        if (m_currentFocus != null)
        {
            KeyController.LostKeyFocusEvent(m_currentFocus);
        }

        KeyController.RemoveGroup(this);
    }

    /// <summary>
    /// 改变按键焦点
    /// </summary>
    /// <param name="nextFocus">下一焦点</param>
    public void ChangeFocus(GameObject nextFocus)
    {
        if (m_currentFocus == nextFocus)
        {
            return;
        }

        KeyController.ReplaceObjectInGroup(this, m_currentFocus, nextFocus);

        if (m_currentFocus != null)
        {
            KeyController.LostKeyFocusEvent(m_currentFocus);
        }

        m_currentFocus = nextFocus;
        if (m_currentFocus != null)
        {
            KeyController.OnKeyFocusEvent(m_currentFocus, this);
        }
    }

    /// <summary>
    /// 获取当前按键焦点
    /// </summary>
    public GameObject GetCurrentActiveObject()
    {
        return m_currentFocus;
    }

    /// <summary>
    /// 设置为当前按键焦点
    /// </summary>
    /// <param name="go">按键焦点</param>
    public void SetActiveObject(GameObject go)
    {

        if (m_currentFocus != null)
        {
            KeyController.LostKeyFocusEvent(m_currentFocus);
        }

        // The object also becomes the default, so the next OnEnable starts here. List membership
        // is left to the focus components' callbacks.
        m_defaultFocus = go;
        m_currentFocus = go;

        KeyController.OnKeyFocusEvent(m_currentFocus, this);
    }
}
