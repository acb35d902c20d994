/*
 * Wraps the Java class com.reyun.sdk.ReYunGame through Unity's Android JNI bridge. Game code uses
 * it to report SDK start-up, account registration and login, payments, item purchases, quests and
 * custom events, and to read a device ID. Each method opens the Java class, converts C# values
 * where needed (enum names to strings, a dictionary to java.util.HashMap) and makes a single
 * static call. The Instance property gives one component that is kept alive across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

/* 中文开发文档：http://doc.reyun.com/pages/viewpage.action?pageId=3278862 */
/* 英文开发文档：http://doc.reyun.com/en/unity3d-android-sdk.html */
public class ReYunGame : MonoBehaviour
{
    /// <summary>
    /// Resolved lazily by Instance; Awake does not set it.
    /// </summary>
    private static ReYunGame _instance = null;
    public static ReYunGame Instance
    {
        get
        {
            // Unity's bool conversion also treats a destroyed component as missing, so a destroyed
            // instance is looked up again or recreated.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(ReYunGame)) as ReYunGame;
                if (!_instance)
                {
                    GameObject obj = new GameObject("ReYunGame");
                    _instance = obj.AddComponent<ReYunGame>();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Keeps this component's GameObject alive across scene loads.
        DontDestroyOnLoad(this);
    }


    //获取Context
    public static AndroidJavaObject getApplicationContext()
    {
        // Reaches the Android Context through UnityPlayer.currentActivity. The class and activity
        // wrappers are released by the using blocks, while the returned context wrapper is left to
        // the caller.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return activity.Call<AndroidJavaObject>("getApplicationContext");
            }
        }
    }

    /*
     * 热云游戏SDK初始化
     * appId：在Reyun.com注册得到的APPID
     * channelId：应用的渠道地址
     */
    public void Game_Init(string appId, string channelId)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            // Passes the Android application context along with the two ids.
            jc.CallStatic("initWithKeyAndChannelId", getApplicationContext(), appId, channelId);
        }
    }



    #region 账户
    /********账户类********/

    public enum Gender { reyun_m, reyun_f, reyun_o };//性别：男，女，其他
    
    /*
     * 新玩家注册
     * account：            玩家的账号
     * Gender：             玩家的性别
     * age：                账号年龄
     * serverId：           游戏分区ID
     * accountType：        账户类型(微博、qq)，默认填写"default"
     * rolename：           玩家角色名
     */
    public void Game_Register(string account, ReYunGame.Gender gender, string age, string serverId, string accountType, string rolename)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            // The enum member's name, not its number, is sent, so renaming a Gender member changes
            // the string the SDK receives.
            string genderName = System.Enum.GetName(typeof(ReYunGame.Gender), gender);
            // The Java method takes accountType second, ahead of gender, unlike this method's
            // parameter order.
            jc.CallStatic("setNRegisterWithAccountID", account, accountType, genderName, age, serverId, rolename);
        }
    }

    /*
     * 用户登录
     * account：            玩家的账号
     * Gender：             玩家的性别
     * age：                账号年龄
     * serverId：           游戏分区ID
     * level：              玩家等级
     * rolename：           玩家角色名
     */
    public void Game_Login(string account, ReYunGame.Gender gender, string age, string serverId, int level, string rolename)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            string genderName = System.Enum.GetName(typeof(ReYunGame.Gender), gender);
            // The Java order here is account, level, server, role name, gender, age, with level
            // going across as a Java int.
            jc.CallStatic("setNLoginWithAccountID", account, level, serverId, rolename, genderName, age);
        }
    }

    #endregion



    #region 支付
    /********支付类********/

    /*
     * 玩家在线支付操作开始
     * transactionId：       订单编号
     * paymentType：         支付类型
     * currencyType：        货币种类
     * currencyAmount：      支付金额
     * virtualCoinAmount：   虚拟币数量
     * iapName：             商品名称
     * iapAmount：           商品数量
     */
    public void Game_SetPaymentStart(string transactionId, string paymentType, string currencyType, float currencyAmount, float virtualCoinAmount, string iapName, int iapAmount)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            // The bridge sends the floats and the int as Java float and int arguments, so the Java
            // method must take exactly these types in this order.
            jc.CallStatic("setPaymentStart", transactionId, paymentType, currencyType, currencyAmount, virtualCoinAmount, iapName, iapAmount);
        }
    }

    /*
     * 玩家成功完成在线支付
     * transactionId：       订单编号
     * paymentType：         支付类型
     * currencyType：        货币种类
     * currencyAmount：      支付金额
     * virtualCoinAmount：   虚拟币数量
     * iapName：             商品名称
     * iapAmount：           商品数量
     * level：               等级
     */
    public void Game_SetPayment(string transactionId, string paymentType, string currencyType, float currencyAmount, float virtualCoinAmount, string iapName, int iapAmount, int level)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            // Same fields as setPaymentStart, plus the player level at the end.
            jc.CallStatic("setPayment", transactionId, paymentType, currencyType, currencyAmount, virtualCoinAmount, iapName, iapAmount, level);
        }
    }

    /*
     * 物品购买的统计
     * itemName：            物品名称
     * itemAmount：          物品数量
     * itemTotalPrice：      物品价格
     */
    public void Game_SetEconomy(string itemName, int itemAmount, float itemTotalPrice)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            jc.CallStatic("setEconomy", itemName, itemAmount, itemTotalPrice);
        }
    }

    //任务统计
    public enum QuestStatus { reyun_start, reyun_done, reyun_fail };

    /*
     * 任务统计
     * questId：             任务ID
     * questStatus：         任务状态
     * questType：           任务类型
     */
    public void Game_Quest(string questId, ReYunGame.QuestStatus questStatus, string questType)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            // The quest status is sent by its enum name, as with Gender.
            string type = System.Enum.GetName(typeof(ReYunGame.QuestStatus), questStatus);
            jc.CallStatic("setNQuest", questId, type, questType);
        }
    }

    /*
     * 事件统计
     * eventName：           事件名称
     * variables：           事件键值对
     */
    public void Game_SetEvent(string eventName, Dictionary<string, string> dict)
    {
        // A null dictionary sends a null map to setEvent.
        if (dict == null)
        {
            using(AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame")){
                jc.CallStatic("setEvent", eventName, null);
            }
        }
        else
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
            {
                using (AndroidJavaObject jHashMap = new AndroidJavaObject("java.util.HashMap"))
                {
                    // HashMap.put is looked up once by its JNI signature so that each pair can be
                    // inserted with a raw call.
                    System.IntPtr method_Put = AndroidJNIHelper.GetMethodID(jHashMap.GetRawClass(), "put",
                        "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
                    // One argument array is reused for every put.
                    object[] args = new object[2];
                    foreach (KeyValuePair<string, string> kvp in dict)
                    {
                        // Each key and value becomes a java.lang.String. Disposing the wrappers
                        // after put drops only the C# side's reference, and the map keeps the
                        // strings.
                        using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kvp.Key))
                        {
                            using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kvp.Value))
                            {
                                args[0] = k;
                                args[1] = v;
                                AndroidJNI.CallObjectMethod(jHashMap.GetRawObject(), method_Put,
                                    AndroidJNIHelper.CreateJNIArgArray(args));
                            }
                        }
                    }
                    // Called inside the using block, so the map is still alive during the call and
                    // released afterwards.
                    jc.CallStatic("setEvent", eventName, jHashMap);
                }
            }
        }
    }

    /*
     * 获取设备ID
     */
    public string Game_getDeviceId()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            // The bridge converts the returned Java string to a C# string.
            return jc.CallStatic<string>("getDeviceId");
        }
    }
    
    /// <summary>
    /// A plain pair of key and value strings.
    /// </summary>
    public struct strutDict
    {
        public string key;
        public string value;
    };
    

    #endregion


    public void Game_setPrintLog(bool print)
    {
    }


}
