/*
 * Acts as a singleton input hub that turns platform key messages, keyboard keys and two input axes
 * into per-frame Down, Pressed and Up key sets and into listener triggers on GameObjects.
 * Listeners live in static tables keyed by GameObject and key (down, held, up), plus a joystick
 * table keyed by GameObject alone. A listener fires only if its GameObject is in the object list
 * of the current active KeyGroup. Groups behave like a stack: SetActiveGroup pushes the previous
 * group and RemoveGroup falls back to the most recent backup whose GameObject is active.
 * LateUpdate clears the key sets each frame, then rebuilds the direction state, so static queries
 * such as GetKeyDown see the result of the latest LateUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All registries, groups and key sets are static, so the static Add/Remove/Set methods can be
/// called before any instance exists, but axis sampling and direction dispatch happen only in the
/// LateUpdate of the one live instance.
/// </summary>
public class KeyController : MonoBehaviour
{
    /// <summary>
    /// 当前方向键左右值
    /// </summary>
    private static float m_fHorizontal = 0;

    /// <summary>
    /// 当前方向键上下值
    /// </summary>
    private static float m_fVertical = 0;

    /// <summary>
    /// Remember whether each direction currently counts as held, so a key or a stick crossing the
    /// dead zone raises one Down, then Pressed every frame, then one Up, instead of a Down on every
    /// frame.
    /// </summary>
    bool m_isLeftDown;
    bool m_isRightDown;
    bool m_isUpDown;
    bool m_isBottomDown;

    /// <summary>
    /// 当前活动的按键组集
    /// </summary>
    static KeyGroup m_currentActiveGroup;

    /// <summary>
    /// 按键组备份集（组栈）
    /// </summary>
    static List<KeyGroup> m_listGroupBackup = new List<KeyGroup>();

    /// <summary>
    /// 每个按键组里注册的Object集（这里的集合使用List类型，目的是为了以后查找方便，速度快）
    /// </summary>
    static Dictionary<KeyGroup, List<GameObject>> m_dicActiveGroup = new Dictionary<KeyGroup, List<GameObject>>();

    /// <summary>
    /// 按键注册表， 别人调用添加功能的时候就会进入到这个表了
    /// 格式为：go<键:值>
    /// <GameObject, Dictionary<GamepadKeys, KeyEventTrigger>>
    /// 如：某个物体(go:gameObject)注册了 按键（key:gamepadKeys.A）对应的 事件触发器（listener:KeyEventTriggerData）
    /// </summary>
    static Dictionary<GameObject, Dictionary<GamepadKeys, KeyEventTriggerData>> m_dicOnKey = new Dictionary<GameObject, Dictionary<GamepadKeys, KeyEventTriggerData>>();

    /// <summary>
    /// 按键Down注册表， 别人调用添加功能的时候就会进入到这个表了
    /// 格式为：go<键:值>
    /// <GameObject, Dictionary<GamepadKeys, KeyEventTrigger>>
    /// 如：某个物体(go:gameObject)注册了 按键（key:gamepadKeys.A）对应的 事件触发器（listener:KeyEventTriggerData）
    /// </summary>
    static Dictionary<GameObject, Dictionary<GamepadKeys, KeyEventTriggerData>> m_dicOnKeyDown = new Dictionary<GameObject, Dictionary<GamepadKeys, KeyEventTriggerData>>();

    /// <summary>
    /// 按键Up注册表， 别人调用添加功能的时候就会进入到这个表了
    /// 格式为：go<键:值>
    /// <GameObject, Dictionary<GamepadKeys, KeyEventTrigger>>
    /// 如：某个物体(go:gameObject)注册了 按键（key:gamepadKeys.A）对应的 事件触发器（listener:KeyEventTriggerData）
    /// </summary>
    static Dictionary<GameObject, Dictionary<GamepadKeys, KeyEventTriggerData>> m_dicOnKeyUp = new Dictionary<GameObject, Dictionary<GamepadKeys, KeyEventTriggerData>>();

    /// <summary>
    /// 摇杆注册表， 别人调用添加功能的时候就会进入到这个表了
    /// 格式为：go<值>
    /// <GameObject, KeyEventTrigger>
    /// 如：某个物体(go:gameObject)注册了事件触发器（listener:KeyEventTriggerData）
    /// </summary>
    static Dictionary<GameObject, KeyEventTriggerData> m_dicOnJoystick = new Dictionary<GameObject, KeyEventTriggerData>();

    /// <summary>
    /// 单例
    /// </summary>
    static KeyController _instance;

    /// <summary>
    /// Keeps the first instance as the singleton and destroys the whole GameObject of any later
    /// duplicate, so only one LateUpdate ever touches the static state.
    /// </summary>
    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        // These screen settings are applied once, by the first instance only, because duplicates
        // return before reaching this point.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.fullScreen = false;

        _instance = this;

        // Keeps the controller alive across scene loads, so registered listeners and groups keep
        // being served after a scene change.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 按键集A。记录按键状态（GetKeyDown）
    /// </summary>
    static List<GamepadKeys> m_listKeyStatesDown = new List<GamepadKeys>();

    /// <summary>
    /// 按键集B。记录按键状态（GetKeyPressed）
    /// </summary>
    static List<GamepadKeys> m_listKeyStatesPressed = new List<GamepadKeys>();

    /// <summary>
    /// 按键集C。记录按键状态（GetKeyUp）
    /// </summary>
    static List<GamepadKeys> m_listKeyStatesUp = new List<GamepadKeys>();

    void LateUpdate()
    {
        // 先清除上一次的残留
        m_listKeyStatesDown.Clear();
        // Clearing here means the three sets describe only the latest LateUpdate; anything the
        // platform message handlers added since the previous LateUpdate is dropped here as well,
        // so it is visible to queries only in between.
        m_listKeyStatesPressed.Clear();
        m_listKeyStatesUp.Clear();

        // 如果没有添加活动组，就退出
        List<GameObject> listObj = null;
        // With no active group, or a group that never had an object added, the method returns
        // after clearing: nothing is dispatched, and the axis values and held flags keep what they
        // were last set to.
        if (m_currentActiveGroup != null && m_dicActiveGroup.ContainsKey(m_currentActiveGroup))
        {
            // 获得当前活动组中里的活动对象集
            listObj = m_dicActiveGroup[m_currentActiveGroup];
        }
        else
        {
            return;
        }

        // 按键
        OnKeyHandle();

        // 方向
        OnDirectionHandle(listObj);
    }

    /// <summary>
    /// Returns the live object list of the active group, or null; KeyEventTrigger treats null as
    /// nothing to notify.
    /// </summary>
    List<GameObject> GetActiveObj()
    {
        List<GameObject> listObj = null;
        if (m_currentActiveGroup != null && m_dicActiveGroup.ContainsKey(m_currentActiveGroup))
        {
            // 获得当前活动组中里的活动对象集
            listObj = m_dicActiveGroup[m_currentActiveGroup];
        }
        return listObj;
    }

    #region 平台按键消息，标志Handle
    /// <summary>
    /// The msg argument is not read; each handler only records the key in one state set and fires
    /// the matching table for the active group's objects.
    /// </summary>
    public void OnKeyDownA(string msg)
    {
        m_listKeyStatesDown.Add(GamepadKeys.A);

        // 事件
        KeyEventTrigger(m_dicOnKeyDown, GamepadKeys.A, GetActiveObj());
    }

    public void OnKeyUpA(string msg)
    {
        m_listKeyStatesUp.Add(GamepadKeys.A);

        // 事件
        KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.A, GetActiveObj());
    }

    public void OnKeyPressA(string msg)
    {
        m_listKeyStatesPressed.Add(GamepadKeys.A);

        // 事件
        KeyEventTrigger(m_dicOnKey, GamepadKeys.A, GetActiveObj());
    }

    /// <summary>
    /// Back has Down and Up handlers only, so GetKey(GamepadKeys.Back) and held listeners for Back
    /// are never reached through these messages.
    /// </summary>
    public void OnKeyDownBack(string msg)
    {
        m_listKeyStatesDown.Add(GamepadKeys.Back);

        // 事件
        KeyEventTrigger(m_dicOnKeyDown, GamepadKeys.Back, GetActiveObj());
    }

    public void OnKeyUpBack(string msg)
    {
        m_listKeyStatesUp.Add(GamepadKeys.Back);

        // 事件
        KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Back, GetActiveObj());
    }
    #endregion

    private void OnKeyHandle()
    {
        
    }

    /// <summary>
    /// Reads the axes, lets keyboard keys override them, then turns the resulting values into
    /// Left/Right/Up/Down events through the dead-zone test below.
    /// </summary>
    private void OnDirectionHandle(List<GameObject> listObj)
    {
        // These axis names must exist in the project's input settings, because Input.GetAxis
        // throws for an unknown axis name.
        m_fHorizontal = Input.GetAxis("Horizontal_Android");
        m_fVertical = Input.GetAxis("Vertical_Android");

        // *********** Input.GetKeyDown *********
        // 按下(单帧)
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Setting the held flag here keeps the dead-zone block from raising a second Down for
            // Left in the same frame; it still adds Left to the Pressed set, so a keyboard press
            // gives Down and Pressed together.
            m_isLeftDown = true;
            m_listKeyStatesDown.Add(GamepadKeys.Left);

            // 事件
            KeyEventTrigger(m_dicOnKeyDown, GamepadKeys.Left, listObj);
            // A held keyboard key overrides the stick: for example an axis reading of 0.4 becomes
            // -1 while A or the left arrow is down.
            m_fHorizontal = -1;
        }
        else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            m_fHorizontal = -1;
        }
        // 松开(单帧)
        if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.LeftArrow))
        {
            // Release forces the axis to 0 for this frame, but the right-key block runs
            // afterwards, so if D is still held the value ends up 1 and Right keeps being
            // reported.
            m_fHorizontal = 0;
            m_isLeftDown = false;
            m_listKeyStatesUp.Add(GamepadKeys.Left);
            // 事件
            KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Left, listObj);
        }

        // 按下(单帧)
        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            m_isRightDown = true;
            m_listKeyStatesDown.Add(GamepadKeys.Right);

            // 事件
            KeyEventTrigger(m_dicOnKeyDown, GamepadKeys.Right, listObj);
            // Because right is tested after left, holding both gives 1; in the same way down is
            // tested after up, so holding W and S gives -1.
            m_fHorizontal = 1;
        }
        else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            m_fHorizontal = 1;
        }
        // 松开(单帧)
        if (Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            m_fHorizontal = 0;
            m_isRightDown = false;
            m_listKeyStatesUp.Add(GamepadKeys.Right);
            // 事件
            KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Right, listObj);
        }

        // 按下(单帧)
        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            m_isUpDown = true;
            m_listKeyStatesDown.Add(GamepadKeys.Up);
            // 事件
            KeyEventTrigger(m_dicOnKeyDown, GamepadKeys.Up, listObj);
            m_fVertical = 1;
        }
        else if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            m_fVertical = 1;
        }
        // 松开(单帧)
        if (Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow))
        {
            m_fVertical = 0;
            m_isUpDown = false;
            m_listKeyStatesUp.Add(GamepadKeys.Up);
            // 事件
            KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Up, listObj);
        }

        // 按下(单帧)
        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            m_isBottomDown = true;
            m_listKeyStatesDown.Add(GamepadKeys.Down);
            // 事件
            KeyEventTrigger(m_dicOnKeyDown, GamepadKeys.Down, listObj);
            m_fVertical = -1;
        }
        else if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            m_fVertical = -1;
        }
        // 松开(单帧)
        if (Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow))
        {
            m_fVertical = 0;
            m_isBottomDown = false;
            m_listKeyStatesUp.Add(GamepadKeys.Down);
            // 事件
            KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Down, listObj);
        }

        // 死区
        float deadzone = 0.3f;

        // Any value beyond 0.3 in either direction counts as held. Example: a stick at -0.5 with
        // Left not yet held raises Left Down and Left Pressed; the next frames at -0.5 raise only
        // Pressed; returning to 0.2 raises Left Up.
        if (m_fHorizontal < -deadzone)
        {
            // 马上取消右方向按下的状态
            if (m_isRightDown)
            {
                // Jumping straight from right to left (say 0.6 to -0.5) raises Right Up, Left Down
                // and Left Pressed all in the same frame.
                m_isRightDown = false;
                m_listKeyStatesUp.Add(GamepadKeys.Right);
                // 事件
                KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Right, listObj);
            }

            // 判断本帧是否是按下， 还是已经按下过了， 还是已经松开过了
            // 本帧按下
            if (m_isLeftDown == false)
            {
                m_isLeftDown = true;
                m_listKeyStatesDown.Add(GamepadKeys.Left);
                // 事件
                KeyEventTrigger(m_dicOnKeyDown, GamepadKeys.Left, listObj);
            }

            // Pressed and the held listeners fire on every frame the value stays past the dead
            // zone, not only on change.
            m_listKeyStatesPressed.Add(GamepadKeys.Left);
            // 事件
            KeyEventTrigger(m_dicOnKey, GamepadKeys.Left, listObj);
        }
        else if (m_fHorizontal > deadzone)
        {
            // 马上取消左方向按下的状态
            if (m_isLeftDown)
            {
                m_isLeftDown = false;
                m_listKeyStatesUp.Add(GamepadKeys.Left);
                // 事件
                KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Left, listObj);
            }

            // 判断本帧是否是按下， 还是已经按下过了， 还是已经松开过了
            if (m_isRightDown == false)
            {
                m_isRightDown = true;
                m_listKeyStatesDown.Add(GamepadKeys.Right);
                // 事件
                KeyEventTrigger(m_dicOnKeyDown, GamepadKeys.Right, listObj);
            }

            m_listKeyStatesPressed.Add(GamepadKeys.Right);
            // 事件
            KeyEventTrigger(m_dicOnKey, GamepadKeys.Right, listObj);
        }
        else
        {
            // 左
            if (m_isLeftDown)
            {
                // Inside the dead zone any direction still marked as held is released, so a
                // keyboard release handled above is not reported twice because its flag is already
                // false.
                m_isLeftDown = false;
                m_listKeyStatesUp.Add(GamepadKeys.Left);
                // 事件
                KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Left, listObj);
            }

            // 右
            if (m_isRightDown)
            {
                m_isRightDown = false;
                m_listKeyStatesUp.Add(GamepadKeys.Right);
                // 事件
                KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Right, listObj);
            }

        }

        // Vertical uses the same scheme as horizontal, with positive values meaning Up and
        // negative values meaning Down.
        if (m_fVertical > deadzone)
        {
            // 马上取消下方向按下的状态
            if (m_isBottomDown)
            {
                m_isBottomDown = false;
                m_listKeyStatesUp.Add(GamepadKeys.Down);
                // 事件
                KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Down, listObj);
            }

            // 判断本帧是否是按下， 还是已经按下过了， 还是已经松开过了
            if (m_isUpDown == false)
            {
                m_isUpDown = true;
                m_listKeyStatesDown.Add(GamepadKeys.Up);
                // 事件
                KeyEventTrigger(m_dicOnKeyDown, GamepadKeys.Up, listObj);
            }

            m_listKeyStatesPressed.Add(GamepadKeys.Up);
            // 事件
            KeyEventTrigger(m_dicOnKey, GamepadKeys.Up, listObj);
        }
        else if (m_fVertical < -deadzone)
        {
            // 马上取消上方向按下的状态
            if (m_isUpDown)
            {
                m_isUpDown = false;
                m_listKeyStatesUp.Add(GamepadKeys.Up);
                // 事件
                KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Up, listObj);
            }

            // 判断本帧是否是按下， 还是已经按下过了， 还是已经松开过了
            if (m_isBottomDown == false)
            {
                m_isBottomDown = true;
                m_listKeyStatesDown.Add(GamepadKeys.Down);
                // 事件
                KeyEventTrigger(m_dicOnKeyDown, GamepadKeys.Down, listObj);
            }

            m_listKeyStatesPressed.Add(GamepadKeys.Down);
            // 事件
            KeyEventTrigger(m_dicOnKey, GamepadKeys.Down, listObj);
        }
        else
        {
            // 上
            if (m_isUpDown)
            {
                m_isUpDown = false;
                m_listKeyStatesUp.Add(GamepadKeys.Up);
                // 事件
                KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Up, listObj);
            }

            // 下
            if (m_isBottomDown)
            {
                m_isBottomDown = false;
                m_listKeyStatesUp.Add(GamepadKeys.Down);
                // 事件
                KeyEventTrigger(m_dicOnKeyUp, GamepadKeys.Down, listObj);
            }
        }

        // Joystick listeners use an exact non-zero test rather than the dead zone, so a reading of
        // 0.1 still triggers them, once per frame for each active-group object that has one.
        if (m_fHorizontal != 0 || m_fVertical != 0)
        {
            // Iterates over a copy so a listener that adds or removes objects from the group does
            // not modify the list being enumerated, which would make foreach throw.
            foreach (var go in new List<GameObject>(listObj))
            {
                if (m_dicOnJoystick.ContainsKey(go))
                {
                    m_dicOnJoystick[go].Trigger();
                }
            }
        }
    }

    /// <summary>
    /// 触发按键事件
    /// </summary>
    /// <param name="key">按键类型</param>
    /// <param name="listObj">对象队列</param>
    void KeyEventTrigger(Dictionary<GameObject, Dictionary<GamepadKeys, KeyEventTriggerData>> dic, GamepadKeys key, List<GameObject> listObj)
    {
        // Null or empty object lists fire nothing, which covers the platform message handlers
        // being called while no group is active.
        if (listObj == null || listObj.Count == 0)
        {
            return;
        }

        // 创建一个副本，试图避免：EventSystems.ExecuteEvents.Execute中如果调用 KeyController 中注册对象的方法出错问题
        List<GameObject> listObjTemp = new List<GameObject>(listObj);

        // Only objects that are both in the given list and registered for this exact key in this
        // table are triggered; registration alone is not enough without group membership.
        foreach (var obj in listObjTemp)
        {
            if (dic.ContainsKey(obj) && dic[obj].ContainsKey(key))
            {
                dic[obj][key].Trigger();
            }
        }
    }

    /// <summary>
    /// 获取键盘按下状态
    /// </summary>
    /// <param name="key">键</param>
    public static bool GetKeyDown(GamepadKeys key)
    {
        // Reflects the latest LateUpdate plus any platform messages received since then, so code
        // in Update of the next frame sees the state computed at the end of the previous frame.
        return m_listKeyStatesDown.Contains(key);
    }

    /// <summary>
    /// 获取键盘持续状态
    /// </summary>
    /// <param name="key">键</param>
    public static bool GetKey(GamepadKeys key)
    {
        return m_listKeyStatesPressed.Contains(key);
    }

    /// <summary>
    /// 获取键盘抬起状态
    /// </summary>
    /// <param name="key">键</param>
    public static bool GetKeyUp(GamepadKeys key)
    {
        return m_listKeyStatesUp.Contains(key);
    }

    /// <summary>
    /// 所有按键（持续按下任何都包含）
    /// </summary>
    public static bool AnyKey()
    {
        // 盘按下状态
        if (AnyKeyDown())
        {
            return true;
        }

        // 盘持续状态
        if (m_listKeyStatesPressed.Count > 0)
        {
            // An Up-only frame does not count as any key, because only the Down and Pressed sets
            // are checked.
            return true;
        }

        return false;
    }

    /// <summary>
    /// 所有按键起作用，只要按下任何键盘键，就返回true
    /// </summary>
    public static bool AnyKeyDown()
    {
        // 盘按下状态
        if (m_listKeyStatesDown.Count > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获取方向键左右值
    /// </summary>
    public static float GetHorizontal()
    {
        return m_fHorizontal;
    }

    /// <summary>
    /// 获取方向键上下值
    /// </summary>
    public static float GetVertical()
    {
        return m_fVertical;
    }

    /// <summary>
    /// Null objects or listeners are ignored; a second listener for the same object and key is
    /// logged as an error and then replaces the first one.
    /// </summary>
    static void AddListener(Dictionary<GameObject, Dictionary<GamepadKeys, KeyEventTriggerData>> dic, GameObject go, GamepadKeys key, KeyEventTriggerData listener)
    {
        if (go == null || listener == null)
        {
            return;
        }

        if (!dic.ContainsKey(go))
        {
            dic.Add(go, new Dictionary<GamepadKeys, KeyEventTriggerData>());
        }

        // Each object can hold one listener per key in each table, so the later registration wins.
        if (dic[go].ContainsKey(key))
        {
            Debug.LogError("KeyController AddListener 重复, go: " + go.name + ", key: " + key);
        }

        dic[go][key] = listener;
    }

    /// <summary>
    /// Removing the last key leaves an empty inner dictionary for the object; later lookups simply
    /// find no key.
    /// </summary>
    static void RemoveListener(Dictionary<GameObject, Dictionary<GamepadKeys, KeyEventTriggerData>> dic, GameObject go, GamepadKeys key)
    {
        if (dic.ContainsKey(go) && dic[go].ContainsKey(key))
        {
            dic[go].Remove(key);
        }
    }

    public static void AddKeyListener(GameObject go, GamepadKeys key, KeyEventTriggerData listener)
    {
        AddListener(m_dicOnKey, go, key, listener);
    }

    /// <summary>
    /// Each call wraps the action in a new UnityEvent and trigger data, so calling it twice for the
    /// same key replaces the first action instead of adding a second one.
    /// </summary>
    public static void AddKeyListener(GameObject go, GamepadKeys key, UnityEngine.Events.UnityAction listener)
    {
        KeyEventTriggerData eventTriggerData = new KeyEventTriggerData();
        UnityEngine.Events.UnityEvent eventTrigger = new UnityEngine.Events.UnityEvent();

        eventTrigger.AddListener(listener);
        eventTriggerData.AddEvent(eventTrigger);

        AddListener(m_dicOnKey, go, key, eventTriggerData);
    }

    /// <summary>
    /// Removes the whole entry for that key, including every action added to its trigger data.
    /// </summary>
    public static void RemoveKeyListener(GameObject go, GamepadKeys key)
    {
        RemoveListener(m_dicOnKey, go, key);
    }

    public static void AddKeyDownListener(GameObject go, GamepadKeys key, KeyEventTriggerData listener)
    {
        AddListener(m_dicOnKeyDown, go, key, listener);
    }

    public static void AddKeyDownListener(GameObject go, GamepadKeys key, UnityEngine.Events.UnityAction listener)
    {
        KeyEventTriggerData eventTriggerData = new KeyEventTriggerData();
        UnityEngine.Events.UnityEvent eventTrigger = new UnityEngine.Events.UnityEvent();

        eventTrigger.AddListener(listener);
        eventTriggerData.AddEvent(eventTrigger);

        AddListener(m_dicOnKeyDown, go, key, eventTriggerData);
    }

    public static void RemoveKeyDownListener(GameObject go, GamepadKeys key)
    {
        RemoveListener(m_dicOnKeyDown, go, key);
    }

    public static void AddKeyUpListener(GameObject go, GamepadKeys key, KeyEventTriggerData listener)
    {
        AddListener(m_dicOnKeyUp, go, key, listener);
    }

    public static void AddKeyUpListener(GameObject go, GamepadKeys key, UnityEngine.Events.UnityAction listener)
    {
        KeyEventTriggerData eventTriggerData = new KeyEventTriggerData();
        UnityEngine.Events.UnityEvent eventTrigger = new UnityEngine.Events.UnityEvent();

        eventTrigger.AddListener(listener);
        eventTriggerData.AddEvent(eventTrigger);

        AddListener(m_dicOnKeyUp, go, key, eventTriggerData);
    }

    public static void RemoveKeyUpListener(GameObject go, GamepadKeys key)
    {
        RemoveListener(m_dicOnKeyUp, go, key);
    }

    // DirectionListener:摇杆
    public static void AddJoystickListener(GameObject go, KeyEventTriggerData listener)
    {
        // A repeated registration is only logged; the assignment below still replaces the old
        // listener.
        if (m_dicOnJoystick.ContainsKey(go))
        {
            Debug.LogError("KeyController AddDirectionListener, go: " + go.name);
        }

        // 以后添加的会覆盖之前的
        m_dicOnJoystick[go] = listener;
    }
    public static void AddJoystickListener(GameObject go, UnityEngine.Events.UnityAction listener)
    {
        KeyEventTriggerData eventTriggerData = new KeyEventTriggerData();
        UnityEngine.Events.UnityEvent eventTrigger = new UnityEngine.Events.UnityEvent();

        eventTrigger.AddListener(listener);
        eventTriggerData.AddEvent(eventTrigger);

        AddJoystickListener(go, eventTriggerData);
    }

    /// <summary>
    /// Unknown objects are ignored.
    /// </summary>
    public static void RemoveJoystickListener(GameObject go)
    {
        if (m_dicOnJoystick.ContainsKey(go))
        {
            m_dicOnJoystick.Remove(go);
        }
    }

    /// <summary>
    /// Pushes the previous group onto the backup stack, even when it is the same group passed in,
    /// and takes focus away from its current object; it does not itself give focus to the new
    /// group's object.
    /// </summary>
    public static void SetActiveGroup(KeyGroup group)
    {
        // 条件：1、自身不能为null，不进行备份；2、当前切换的groupA内容索引的对象不能为null；
        if (m_currentActiveGroup != null)
        {
            m_listGroupBackup.Add(m_currentActiveGroup);

            if (m_currentActiveGroup.GetCurrentActiveObject() != null)
            {
                LostKeyFocusEvent(m_currentActiveGroup.GetCurrentActiveObject());
            }
        }

        // A null argument leaves no active group, which makes LateUpdate return early until
        // another group is set.
        m_currentActiveGroup = group;
    }

    public static KeyGroup GetActiveGroup()
    {
        return m_currentActiveGroup;
    }

    public static List<GameObject> GetActiveObject()
    {
        List<GameObject> ret = null;
        if (m_currentActiveGroup != null && m_dicActiveGroup.ContainsKey(m_currentActiveGroup))
        {
            // Returns the dictionary's own list, so a caller that changes it changes the group's
            // membership directly.
            ret = m_dicActiveGroup[m_currentActiveGroup];
        }

        return ret;
    }

    /// <summary>
    /// Resets only the group state; listener tables stay registered and no focus events are raised.
    /// </summary>
    public static void ClearGroups()
    {
        m_currentActiveGroup = null;
        m_listGroupBackup.Clear();
        m_dicActiveGroup.Clear();
    }

    /// <summary>
    /// Removes the group from the stack (first occurrence only) and from membership; if it was the
    /// active one, control falls back through the stack as traced below.
    /// </summary>
    public static void RemoveGroup(KeyGroup group)
    {
        // 可能已经清除过了
        if (m_listGroupBackup.Contains(group))
        {
            m_listGroupBackup.Remove(group);
        }

        if (m_dicActiveGroup.ContainsKey(group))
        {
            m_dicActiveGroup.Remove(group);
        }

        if(m_currentActiveGroup == group)
        {
            if (m_listGroupBackup.Count > 0)
            {
                // 从g栈中寻找激活的group
                int index = m_listGroupBackup.Count - 1;
                // Walks down from the top of the stack, skipping groups whose GameObject exists
                // but is inactive in the hierarchy, and stops at the first entry that is active or
                // that compares equal to null.
                while (index >= 0 && (m_listGroupBackup[index] != null && m_listGroupBackup[index].gameObject != null && !(m_listGroupBackup[index].gameObject.activeInHierarchy)))
                {
                    index--;
                }

                // 有激活的
                if (index >= 0)
                {
                    // 中间隔的要去除
                    if (index < m_listGroupBackup.Count - 1)
                    {
                        // Example: stack [G1, G2, G3] with G3 inactive and G2 active; index stops
                        // at 1, G3 is dropped, G2 becomes active and gets focus, then every G2
                        // entry is removed, leaving [G1].
                        for (int i = m_listGroupBackup.Count - 1; i > index; i--)
                        {
                            m_listGroupBackup.RemoveAt(i);
                        }
                    }

                    // 切组
                    m_currentActiveGroup = m_listGroupBackup[index];
                    // Unlike SetActiveGroup, falling back here does raise the focus event on the
                    // restored group's current object.
                    if (m_currentActiveGroup != null && m_currentActiveGroup.GetCurrentActiveObject() != null)
                    {
                        OnKeyFocusEvent(m_currentActiveGroup.GetCurrentActiveObject(), m_currentActiveGroup);
                    }

                    // 清除m_currentActiveGroup同名的元素
                    for (int i = m_listGroupBackup.Count - 1; i >= 0; i--)
                    {
                        // The restored group becomes the current one, so all its copies are taken
                        // off the stack to keep it from being pushed back in twice.
                        if (m_currentActiveGroup == m_listGroupBackup[i])
                        {
                            m_listGroupBackup.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    m_currentActiveGroup = null;
                }
            }
            else
            {
                m_currentActiveGroup = null;
            }
        }
    }

    // 获取焦点（触发：1、在KeyGroup中的OnEnable调用 2、这在KeyGroup的ChangeFocus）
    public static void OnKeyFocusEvent(GameObject go, KeyGroup keyGroup)
    {
        // Calls OnKeyFocus on every KeyFocuBase component on this GameObject itself, passing the
        // group that gains focus; components on children are not included.
        KeyFocuBase[] focuses = go.GetComponents<KeyFocuBase>();
        if (focuses == null)
        {
            return;
        }

        for (int i = 0; i < focuses.Length; i++)
        {
            focuses[i].OnKeyFocus(keyGroup);
        }
    }

    // 失去焦点（触发：1、在KeyGroup中的OnDisable调用 2、这在KeyGroup的ChangeFocus）
    public static void LostKeyFocusEvent(GameObject go)
    {
        // Same as OnKeyFocusEvent but calls LostKeyFocus, which takes no group.
        KeyFocuBase[] focuses = go.GetComponents<KeyFocuBase>();
        if (focuses == null)
        {
            return;
        }

        for (int i = 0; i < focuses.Length; i++)
        {
            focuses[i].LostKeyFocus();
        }
    }

    // Group添加Object
    public static void AddObjectToGroup(KeyGroup group, GameObject go)
    {
        // Null objects are ignored, and a group's list is created the first time an object is
        // added to it.
        if (go == null)
        {
            return;
        }

        // Once this entry exists the group counts as registered, so LateUpdate runs direction
        // handling for it even after all its objects are removed again.
        if (!m_dicActiveGroup.ContainsKey(group))
        {
            m_dicActiveGroup.Add(group, new List<GameObject>());
        }

        // Duplicates are skipped, so an object is triggered at most once per event even if added
        // repeatedly.
        if (!m_dicActiveGroup[group].Contains(go))
        {
            m_dicActiveGroup[group].Add(go);
        }
    }

    /// <summary>
    /// Leaves the group's list in place even when it becomes empty.
    /// </summary>
    public static void RemoveObjectFromGroup(KeyGroup group, GameObject go)
    {
        if (m_dicActiveGroup.ContainsKey(group) && m_dicActiveGroup[group].Contains(go))
        {
            m_dicActiveGroup[group].Remove(go);
        }
    }

    /// <summary>
    /// Passing the same object twice is a no-op; otherwise the new object is added at the end of
    /// the list, and a null new object only removes the old one.
    /// </summary>
    public static void ReplaceObjectInGroup(KeyGroup group, GameObject oldObj, GameObject newObj)
    {
        if(oldObj == newObj)
        {
            return;
        }

        RemoveObjectFromGroup(group, oldObj);
        AddObjectToGroup(group, newObj);
    }
}
