/*
 * Wraps native platform calls behind one singleton: device IDs, clipboard, a generic service call,
 * invite info, app-installed checks, the ad requests and the back and pause events. Every ad
 * request is gated on packageType being AD and on network access. Back and pause are forwarded for
 * every package type except Native. The Umeng analytics methods have empty bodies here, and the
 * CallBack* methods are hooks that MobileController calls when a native ad callback arrives.
 */
using System;
using UnityEngine;

public class MobileUtil  : Singleton<MobileUtil>
{
    /// <summary>
    /// 举例：大厅只有taptap包需要启动前弹框
    /// </summary>
    public PackageType packageType = PackageType.AD;

    #region [启动二次封装]
    /// <summary>
    /// init
    /// </summary>
    /// <param name="config"></param>
    public void Init(string config)
    {
        // Init does nothing unless UtilsTool.isMobile is true, so nothing is forwarded to
        // AndroidPlatformUtil.instance.Init off mobile.
        if (!UtilsTool.isMobile) return;
        AndroidPlatformUtil.instance.Init(config);
    }
    #endregion

    #region [原生通用封装]
    /// <summary>
    /// 获取唯一id
    /// </summary>
    /// <returns></returns>
    public string GetHardID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// 获取graphicsDeviceID
    /// </summary>
    /// <returns></returns>
    public string GetGraphicsDeviceID()
    {
        return SystemInfo.graphicsDeviceID.ToString();
    }
    /// <summary>
    /// 复制到剪贴板
    /// </summary>
    /// <param name="msg"></param>
    public void CopyTextToClipboard(string msg)
    {
        AndroidPlatformUtil.SystemUtil<bool>("setTextToClipboard", msg);
    }

    /// <summary>
    /// 所有原生接口的适配器
    /// </summary>
    /// <param name="type"></param>
    /// <param name="msg1"></param>
    /// <param name="msg2"></param>
    /// <param name="msg3"></param>
    public void Service(int type, string msg1 = "", string msg2 = "", string msg3 = "")
    {
        // Every argument goes to the native "callUtil" method, and unused message slots are sent
        // as empty strings.
        AndroidPlatformUtil.Call("callUtil", type, msg1, msg2, msg3);
    }

    /// <summary>
    /// 获取邀请好友的邀请码和id
    /// </summary>
    /// <param name="nameID"></param>
    /// <param name="password"></param>
    public void GetInviteInfo(out int nameID, out string password)
    {
        // These defaults are what callers get when not on mobile or when the native result is
        // empty.
        nameID = -1;
        password = null;
        if (!UtilsTool.isMobile) return;

        string url = AndroidPlatformUtil.Call<string>("GetInviteInfo");

        if (string.IsNullOrEmpty(url)) return;

        string[] arr = url.Split('|');
        // The native string is read as "id|password", so "123|abc" gives nameID 123 and password
        // "abc". With no "|" the id stays -1. If the first part is not an integer, TryParse writes
        // 0 into nameID and password stays null.
        if (arr.Length > 1 && int.TryParse(arr[0], out nameID))
        {
            password = arr[1];
        }
    }
    #endregion
    /// <summary>
    /// 是否安装QQ
    /// </summary>
    /// <returns></returns>
    public bool IsAppInstalled(int type)
    {
        // On Android, type 0 and type 2 each check one fixed package name. Every other type, and
        // every non-Android platform, falls through to return true.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (type == 0) //QQ分享
            {
                return AndroidPlatformUtil.SystemUtil<bool>("isAppInstalled", "com.tencent.mobileqq");
            }
            else if (type == 2) //微信分享
            {
                return AndroidPlatformUtil.SystemUtil<bool>("isAppInstalled", "com.tencent.mm");
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //恒返回true，因为没有类似的api
        }
        return true;
    }

    #region [调用视频接口API]
    /// <summary>
    /// 启动后第一次调用分包ID接口
    /// </summary>
    public void CallChannel()
    {
        AndroidPlatformUtil.instance.CallChannelID();
    }

    /// <summary>
    /// 显示屏幕广告
    /// </summary>
    public void CallSplashAD()
    {
        // The Call*AD methods share this gate: any package type other than AD, or no network,
        // returns without calling native code.
        if (this.packageType != PackageType.AD) return;
        if (Application.internetReachability == NetworkReachability.NotReachable) return;
        AndroidPlatformUtil.instance.CallSplashAd();
    }

    /// <summary>
    /// 显示banner广告
    /// </summary>
    public void CallBannerAD()
    {
        if (this.packageType != PackageType.AD) return;
        if (Application.internetReachability == NetworkReachability.NotReachable) return;
        AndroidPlatformUtil.instance.CallBannerAd();

    }

    /// <summary>
    /// 显示插屏广告
    /// </summary>
    public void CallInterstialAD()
    {
        if (this.packageType != PackageType.AD) return;
        if (Application.internetReachability == NetworkReachability.NotReachable) return;
        AndroidPlatformUtil.instance.CallInterstialAd();
    }

    /// <summary>
    /// 显示广告视频奖励
    /// </summary>
    public void CallVedioRewardAd()
    {
        if (this.packageType != PackageType.AD) return;
        if (Application.internetReachability == NetworkReachability.NotReachable) return;
        AndroidPlatformUtil.instance.CallVedioRewardAd();
    }

    public void CallBackSplashAd()
    {

    }

    public void CallBackBannerAd()
    {

    }

    public void CallBackInterstialAd()
    {

    }

    public void CallBackVedioRewardAd()
    {

    }

    public void CallBackPressed()
    {
        // Native packages skip the back-button handling. Every other package type passes it to
        // AndroidPlatformUtil.
        if (this.packageType == PackageType.Native) return;
        AndroidPlatformUtil.instance.CallBackPressed();
    }

    public void ApplicationPause()
    {
        // The same Native exclusion applies to the pause forward.
        if (this.packageType == PackageType.Native) return;
        //Home 键调用此处方法接口
        AndroidPlatformUtil.instance.ApplicationPause();
    }
    #endregion

    #region [友盟统计接口API]
    //友盟统计初始化
    public void UmengAnalysisInit()
    {
    }

    public void UmengAnalysis(string eventId)
    {

    }

    public void UmengAnalysis(string eventId,string label)
    {
    }

    /// <summary>
    /// 通关时间,21-30;31-60;61-120;121-180;181-300
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="label"></param>
    /// <param name="playerPrefs"></param>
    public void UmengAnalysisOnce(string eventId,string label,string playerPrefs)
    {
    }
    #endregion

}
