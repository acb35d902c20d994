//手柄按键，Unknow表示没有按键
public enum GamepadKeys
{
    /// <summary>
    /// As value 0, Unknow is what an unset GamepadKeys field holds.
    /// </summary>
    Unknow,
    A,
    Back,
    Left,
    Right,
    Up,
    Down,
}

//按键状态
public enum KeyState
{
    Down,
    Pressed,
    Up,
}

//界面类型
public enum PlaneType
{
    Normal,
    Teach,
}

//包类型：广告包或原生包
public enum PackageType
{
    AD,
    Native,
}
