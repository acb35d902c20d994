/*
 * Tests for the key-focus system. KeyController turns axis values and sent key messages into Down,
 * Pressed and Up states. The active KeyGroup passes them to the focused object's KeyEventTrigger
 * and KeyJoystickEvent listeners. Groups stack, so a newly woken group takes the keys and the
 * earlier one gets them back when it closes. Further tests cover the focus highlight and
 * ChangeDefaultFocus, which remembers a focus in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class KeyTests : GameTest
{
    /// <summary>
    /// Each trigger appends its state and key as text, so the tests compare the full order in which
    /// events fired.
    /// </summary>
    readonly List<string> m_events = new List<string>();

    // A focusable object under a parent.
    static GameObject Item(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.AddComponent<KeyFocus>();
        return go;
    }

    // A key group, made inactive so that its fields are set before it wakes.
    static KeyGroup Group(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<KeyGroup>();
    }

    void Trigger(GameObject go, KeyState state, GamepadKeys key)
    {
        KeyEventTrigger trigger = go.AddComponent<KeyEventTrigger>();
        trigger.m_keyState = state;
        trigger.m_key = key;
        // The list's Add method is passed as the callback together with a label such as "Down
        // Right", so each firing appends that label.
        trigger.AddEvent(m_events.Add, state + " " + key);
    }

    [Fact]
    public void RemoteKeysMoveTheMenuFocusAndPressTheFocusedButton()
    {
        Start();
        // After half a second the first focused button, ToSelectMenu, has scaled up into the 1.05
        // to 1.1 range. Moving right returns it to scale 1 and focuses SoundController.
        Run("wait 0.5");
        Assert.InRange(GameObject.Find("ToSelectMenu").transform.localScale.x, 1.05f, 1.1f);
        Run("key RightArrow", "wait 0.5");
        Assert.Equal(1f, GameObject.Find("ToSelectMenu").transform.localScale.x);
        Assert.Equal("SoundController", KeyController.GetActiveGroup().GetCurrentActiveObject().name);
        // A on the focused sound button mutes the game, which the volume of 0 shows.
        Run("send KeyController OnKeyDownA");
        Assert.Equal(0, AudioListener.volume);
        Run("key D", "key RightArrow");
        Assert.Equal("QuitGame", KeyController.GetActiveGroup().GetCurrentActiveObject().name);
        Run("key LeftArrow", "key A");
        Assert.Equal("ToSelectMenu", KeyController.GetActiveGroup().GetCurrentActiveObject().name);
        // A on ToSelectMenu loads the selection scene after one frame.
        Run("send KeyController OnKeyDownA", "frames 1");
        Assert.Equal(GameData.SelectionMenuSceneName, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DirectionsBecomeDownPressedAndUpPastTheDeadZone()
    {
        new GameObject("KeyController").AddComponent<KeyController>();
        KeyGroup group = Group("Group");
        GameObject item = Item("Item", group.transform);
        foreach (KeyState state in new[] { KeyState.Down, KeyState.Pressed, KeyState.Up })
        {
            Trigger(item, state, GamepadKeys.Right);
            Trigger(item, state, GamepadKeys.A);
        }
        Trigger(item, KeyState.Down, GamepadKeys.Back);
        Trigger(item, KeyState.Up, GamepadKeys.Back);
        KeyJoystickEvent joystick = item.AddComponent<KeyJoystickEvent>();
        joystick.m_eventTrigger = new UnityEngine.Events.UnityEvent();
        joystick.AddEvent((h, v) => m_events.Add("joystick " + h + " " + v));
        group.m_defaultFocus = item;
        group.gameObject.SetActive(true);

        // 0.2 lies inside the dead zone. Only the joystick listener fires, once per frame with the
        // raw 0.2 horizontal and 0 vertical values, and no Right key state appears.
        Host.SetAxis("Horizontal_Android", 0.2f);
        Host.Frames(2);
        Assert.Equal(new[] { "joystick 0.2 0", "joystick 0.2 0" }, m_events);
        m_events.Clear();
        // 0.5 is past the dead zone. The first frame gives Down then Pressed for Right before the
        // joystick call, and the second frame gives only Pressed and the joystick call, so Down
        // fires once and Pressed fires every frame.
        Host.SetAxis("Horizontal_Android", 0.5f);
        Host.Frames(2);
        Assert.Equal(new[] { "Down Right", "Pressed Right", "joystick 0.5 0", "Pressed Right", "joystick 0.5 0" }, m_events);
        Assert.True(KeyController.GetKey(GamepadKeys.Right));
        m_events.Clear();
        // Dropping back to 0 gives a single Up Right with no joystick call, and GetKeyUp reports
        // it within that frame.
        Host.SetAxis("Horizontal_Android", 0);
        Host.Step();
        Assert.Equal(new[] { "Up Right" }, m_events);
        Assert.True(KeyController.GetKeyUp(GamepadKeys.Right));

        m_events.Clear();
        // Key messages sent by name drive A and Back directly. Back has no Pressed trigger
        // registered, so it shows only Down and Up.
        foreach (string message in new[] { "OnKeyDownA", "OnKeyPressA", "OnKeyUpA", "OnKeyDownBack", "OnKeyUpBack" })
        {
            GameObject.Find("KeyController").SendMessage(message, "");
        }
        Assert.Equal(new[] { "Down A", "Pressed A", "Up A", "Down Back", "Up Back" }, m_events);
        Assert.True(KeyController.AnyKeyDown());
    }

    [Fact]
    public void AJoystickListenerMayMoveTheFocusWhileTheStickIsHeld()
    {
        new GameObject("KeyController").AddComponent<KeyController>();
        KeyGroup group = Group("Group");
        GameObject item = Item("Item", group.transform);
        GameObject other = Item("Other", group.transform);
        KeyJoystickEvent joystick = item.AddComponent<KeyJoystickEvent>();
        joystick.m_eventTrigger = new UnityEngine.Events.UnityEvent();
        // The listener moves the focus from inside the joystick callback while the stick is held.
        // The test expects the move to stick and no exception to be logged.
        joystick.m_eventTrigger.AddListener(() => group.ChangeFocus(other));
        group.m_defaultFocus = item;
        group.gameObject.SetActive(true);
        Host.SetAxis("Vertical_Android", 1);
        Host.Step();
        Assert.Same(other, group.GetCurrentActiveObject());
        Assert.DoesNotContain("Exception", Console.ToString());
    }

    [Fact]
    public void ASecondGroupTakesTheKeysAndThePreviousComesBack()
    {
        Start();
        // The menu focus moves to SoundController first, so an A that reaches the menu would mute
        // the game. The volume then shows which group received the key.
        Run("key RightArrow");
        KeyGroup menu = KeyController.GetActiveGroup();
        KeyGroup dialog = Group("Dialog");
        GameObject ok = Item("OK", dialog.transform);
        Trigger(ok, KeyState.Down, GamepadKeys.A);
        dialog.m_defaultFocus = ok;
        dialog.gameObject.SetActive(true);
        // After one frame the dialog is the active group. Its OK trigger receives A, and the
        // volume stays 1, so the menu did not receive the key.
        Run("frames 1", "send KeyController OnKeyDownA");
        Assert.Same(dialog, KeyController.GetActiveGroup());
        Assert.Equal(new[] { "Down A" }, m_events);
        Assert.Equal(1, AudioListener.volume);

        // Switching the dialog off gives the keys back to the menu at once, with no frame in
        // between, and A there mutes the game.
        dialog.gameObject.SetActive(false);
        Assert.Same(menu, KeyController.GetActiveGroup());
        Run("send KeyController OnKeyDownA");
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void HighlightMovesToItsPlaceAndHidesWhenFocusLeaves()
    {
        KeyGroup group = Group("Group");
        GameObject item = Item("Item", group.transform);
        GameObject other = Item("Other", group.transform);
        KeyFocusHighlight highlight = item.AddComponent<KeyFocusHighlight>();
        highlight.m_highlight = new GameObject("Frame");
        highlight.m_offset = new Vector3(10, 0, 0);
        highlight.m_moveSmooth = true;
        highlight.m_moveSpeed = 20;
        highlight.m_invisibleWhenLostFocus = true;
        group.m_defaultFocus = item;
        group.gameObject.SetActive(true);
        // The time scale of 0 shows the highlight moves on unscaled time. At speed 20 and 1/60 s
        // per frame, it moves 1/3 unit each frame, so 15 frames cover 5 of the 10-unit offset.
        // After 45 frames it rests exactly on (10,0,0).
        Time.timeScale = 0;
        Host.Frames(15);
        Assert.Equal(5, highlight.m_highlight.transform.localPosition.x, 3);
        Host.Frames(30);
        Assert.Equal(new Vector3(10, 0, 0), highlight.m_highlight.transform.localPosition);
        // Moving the focus away hides the frame immediately, because m_invisibleWhenLostFocus is
        // set.
        group.ChangeFocus(other);
        Assert.False(highlight.m_highlight.activeSelf);
    }

    [Fact]
    public void TeachModeRemembersItsFocus()
    {
        // In Teach mode the group starts on the saved name B rather than its default 1 after one
        // frame. SaveObject then stores the name C under the same key.
        PlayerPrefs.SetString("PlaneType.Teach", "B");
        KeyGroup group = Group("Group");
        group.m_defaultFocus = Item("1", group.transform);
        GameObject b = Item("B", group.transform);
        GameObject c = Item("C", group.transform);
        ChangeDefaultFocus teach = group.gameObject.AddComponent<ChangeDefaultFocus>();
        teach.planeType = PlaneType.Teach;
        group.gameObject.SetActive(true);
        Host.Step();
        Assert.Same(b, group.GetCurrentActiveObject());
        teach.SaveObject(c);
        Assert.Equal("C", PlayerPrefs.GetString("PlaneType.Teach"));

        KeyGroup normal = Group("Normal");
        // A Normal-mode group is expected to delete the saved Teach focus. After one frame the key
        // reads as missing, even though C was just stored.
        normal.gameObject.AddComponent<ChangeDefaultFocus>().planeType = PlaneType.Normal;
        normal.gameObject.SetActive(true);
        Host.Step();
        Assert.Equal("none", PlayerPrefs.GetString("PlaneType.Teach", "none"));
    }
}
