/*
 * Bridges Unity code to Java on Android through AndroidJavaClass and AndroidJavaObject. The static
 * Call helpers look up the Unity player's current activity on every call and invoke a named Java
 * method on it, with or without arguments and a return value, while SystemUtil gets a Java
 * singleton built from that activity and calls methods on it. The instance methods share the
 * javaClass and javaObject fields, and a lazily created singleton component keeps one bridge
 * object alive across scene loads. AndroidListener lets Java call back into C# through a proxied
 * interface.
 */
using System;
using UnityEngine;

public class AndroidPlatformUtil : MonoBehaviour
{
    /// <summary>
    /// Raised by GetBattle with the float returned by the Java "getBattery" method.
    /// </summary>
    public event Action<float> BatteryDelegate;

    //初始化
    public void Init(string config)
    {
        Debug.LogError("手机初始化...");
        // Passes config as the single argument of the Java "Init" method on the current activity.
        AndroidPlatformUtil.Call("Init", config);
    }

    public static AndroidJavaObject CurrentAct()
    {
        AndroidJavaClass jc = new AndroidJavaClass(S_MainPlayer);
        return jc.GetStatic<AndroidJavaObject>(S_MainAct);

    }
    private void GetBattle()
    {
        float f = SystemUtil<float>("getBattery");
        // Invoking an event with no subscribers would throw, so the value is only delivered when
        // someone listens.
        if (BatteryDelegate != null)
        {
            BatteryDelegate(f);
        }
    }

    //---------------参数定义---------------- 
    private static AndroidPlatformUtil _instance;
    public static AndroidPlatformUtil instance
    {
        get
        {
            // Unity's overloaded equality treats a destroyed component as null, so a new
            // GameObject and component are created if the old one was destroyed.
            if (_instance == null)
            {
                GameObject go = new GameObject();
                Debug.Log("产生一个AndroidPlatformUtil");
                go.name = "AndroidPlatformUtil";
                _instance = go.AddComponent<AndroidPlatformUtil>();
                // Keeps the bridge object alive when scenes change, so later calls reuse it.
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public const string S_MainPlayer = "com.unity3d.player.UnityPlayer";
    public const string S_MainAct = "currentActivity";
    /// <summary>
    /// Java interface name implemented by AndroidListener.
    /// </summary>
    public const string S_Listener = "com.NorlaRio.Util.AndroidListener";

    //---------------android调用---------------- 
    public static void Call(string methodName, params object[] param)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(S_MainPlayer))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(S_MainAct))
            {
                // With no extra arguments the params array is empty, so the no-argument overload
                // is used.
                if (param != null && param.Length > 0)
                {
                    jo.Call(methodName, param);
                }
                else
                {
                    jo.Call(methodName);
                }
            }
        }
    }

    public static T Call<T>(string methodName, params object[] param)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(S_MainPlayer))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(S_MainAct))
            {
                if (param != null && param.Length > 0)
                {
                    return jo.Call<T>(methodName, param);
                }
                else
                {
                    return jo.Call<T>(methodName);
                }
            }
        }
    }
    public static T SystemUtil<T>(string methodName, params object[] param)
    {
        // The Java singleton is obtained by passing the current activity to "getInstance"; the
        // using block releases the Java reference after the one call.
        using (AndroidJavaObject systemUtil = new AndroidJavaClass("com.NorlaRio.Util.SystemUtil").CallStatic<AndroidJavaObject>("getInstance", CurrentAct()))
        {
            return systemUtil.Call<T>(methodName, param);
        }
    }
    /// <summary>
    /// Shared by GVoiceActivity, AliPay and CallAD, so each can see what the others stored.
    /// </summary>
    AndroidJavaClass javaClass;
    AndroidJavaObject javaObject;
    public void GVoiceActivity()
    {
        if (javaClass == null)
        {
            // The class reference is loaded once and then reused from the field.
            javaClass = new AndroidJavaClass("com.cysania.qp.GVoiceActivity");
        }
        if (javaClass == null)
        {
            return;
        }
    }
    public void AliPay(string orderInfo)
    {
        
        if (javaClass == null || javaObject == null)
        {
            // Gets the Java singleton from the class's static "instance" method; both fields are
            // reloaded whenever either is missing.
            javaClass = new AndroidJavaClass("com.cysania.lewan.PayDemoActivity");
            javaObject = javaClass.CallStatic<AndroidJavaObject>("instance");
        }
        // A null orderInfo returns without calling Java.
        if (javaClass == null || javaObject == null || orderInfo == null)
        {
            return;
        }
        javaObject.Call("payV2", orderInfo);
    }
    /// <summary>
    /// 调用SDK
    /// </summary>
    public void CallAD(string methodName)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(S_MainPlayer))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(S_MainAct))
            {
                // Creates a new Java object on every call and stores it in javaObject, replacing
                // what was there; the current activity is passed as the only argument of the named
                // method.
                javaObject = new AndroidJavaObject("com.normevel.util.MainActivity");
                javaObject.Call(methodName, jo);
            }
        }
    }
    /// <summary>
    /// Each of these wrappers forwards a fixed method name to CallAD.
    /// </summary>
    public void CallPackageType()
    {
        CallAD("CallPackageType");
    }
    public void CallChannelID()
    {
        CallAD("CallChannelID");
    }
    public void CallBackPressed()
    {
        CallAD("BackPressed");
    }
    public void CallSplashAd()
    {
        CallAD("CallSplashAd");
    }
    public void CallBannerAd()
    {
        CallAD("CallBannerAd");
    }
    public void CallInterstialAd()
    {
        CallAD("CallInterstialAd");
    }
    public void CallVedioRewardAd()
    {
        CallAD("CallVedioRewardAd");
    }
    public void ApplicationPause()
    {
        CallAD("OnApplicationPause");
    }
}
/// <summary>
/// Implements the Java listener interface, so Java code calling onCallBack runs the C# Callback
/// supplied in the constructor.
/// </summary>
class AndroidListener : AndroidJavaProxy
{
    Callback callBack;
    public AndroidListener(Callback callBack) : base(AndroidPlatformUtil.S_Listener)
    {
        this.callBack = callBack;
    }
    public void onCallBack()
    {
        callBack();
    }
}
