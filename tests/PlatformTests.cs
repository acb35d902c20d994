/*
 * Exercises the wrappers that connect the game to Android Java code by checking the exact calls
 * the test host records for ads, rewarded videos, analytics events, device utilities, payment and
 * voice. Most tests call the singletons directly rather than through scenes. They switch the
 * host's platform or network reachability, and they preset Java answers with SetJavaAnswer to
 * steer return values. MobileUtil.Instance is the same object in every test, so the test that
 * changes its packageType restores it in a finally block.
 */
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
    /// <summary>
    /// The text the host records for the current Android activity; expected call strings embed it
    /// wherever the activity is passed to Java.
    /// </summary>
    const string Activity = "com.unity3d.player.UnityPlayer.currentActivity";

    [Fact]
    public void EachRewardIsAskedOfJavaAndGrantedByItsCallback()
    {
        Start();
        string[] types = { "Buff", "Resurgence", "X1Vedio", "X3Vedio" };
        // Clearing the calls on each pass lets Assert.Equal see one request alone. Index i maps to
        // types[i] (0 Buff, 1 Resurgence, 2 X1Vedio, 3 X3Vedio). Each request constructs
        // MainActivity and asks it for the rewarded ad. It then logs an analytics event whose
        // HashMap maps CallBackVedioAD to VedioAD_Parameter_ plus that type.
        for (int i = 0; i < 4; i++)
        {
            Host.JavaCalls.Clear();
            MobileController.Instance.CallVedioReward(i);
            Assert.Equal(new[] {
                "java.lang.Class.forName(\"com.unity3d.player.UnityPlayer\")", Activity,
                "com.normevel.util.MainActivity.<init>()", "com.normevel.util.MainActivity.CallVedioRewardAd(" + Activity + ")",
                "java.lang.Class.forName(\"com.reyun.sdk.ReYunGame\")", "java.util.HashMap.<init>()",
                "java.lang.String.<init>(\"CallBackVedioAD\")", "java.lang.String.<init>(\"VedioAD_Parameter_" + types[i] + "\")",
                "java.util.HashMap.put(\"CallBackVedioAD\", \"VedioAD_Parameter_" + types[i] + "\")",
                "com.reyun.sdk.ReYunGame.setEvent(\"CallBackVedioAD\", java.util.HashMap)" }, Host.JavaCalls);
        }
        // The X3 reward is remembered; its callback reaches the level list.
        Run("click ToSelectMenu", "frames 1", "click Stage1");
        // The loop pairs index 2 with X1Vedio; with Stage1's level list open, sending the callback
        // "ok" to MobileController stores 1 under the VedioX1 preference.
        MobileController.Instance.CallVedioReward(2);
        Run("send MobileController CallBackVedioRewardAd ok");
        Assert.Equal(1, PlayerPrefs.GetInt("VedioX1"));
    }

    [Fact]
    public void AdsNeedTheAdPackageAndTheNetworkBackAndPauseAllButNative()
    {
        Start();
        MobileUtil util = MobileUtil.Instance;
        Host.JavaCalls.Clear();
        // With no network, the four ad requests make no MainActivity call at all, while the back
        // press from Escape and the pause notice still reach Java.
        Host.SetReachability(NetworkReachability.NotReachable);
        util.CallSplashAD();
        util.CallBannerAD();
        util.CallInterstialAD();
        util.CallVedioRewardAd();
        Assert.DoesNotContain(Host.JavaCalls, c => c.Contains("MainActivity"));
        Run("key Escape");
        util.ApplicationPause();
        Assert.Contains("com.normevel.util.MainActivity.BackPressed(" + Activity + ")", Host.JavaCalls);
        Assert.Contains("com.normevel.util.MainActivity.OnApplicationPause(" + Activity + ")", Host.JavaCalls);

        // Carrier data counts as reachable, so the interstitial request goes through.
        Host.SetReachability(NetworkReachability.ReachableViaCarrierDataNetwork);
        util.CallInterstialAD();
        Assert.Contains("com.normevel.util.MainActivity.CallInterstialAd(" + Activity + ")", Host.JavaCalls);

        // With a Native package the banner, back-press and pause calls record nothing; the finally
        // block sets AD back so that other tests using MobileUtil.Instance see the default.
        util.packageType = PackageType.Native;
        try
        {
            Host.JavaCalls.Clear();
            util.CallBannerAD();
            util.CallBackPressed();
            util.ApplicationPause();
            Assert.Empty(Host.JavaCalls);
        }
        finally
        {
            util.packageType = PackageType.AD;
        }
    }

    [Fact]
    public void DeviceCallsReachTheSystemUtilities()
    {
        MobileUtil util = MobileUtil.Instance;
        // Off Android, Init records no Java call. On Android each utility call is recorded, and
        // Service pads its two arguments with two empty strings. GetHardID returns the device
        // identifier and GetGraphicsDeviceID returns "0".
        util.Init("cfg");
        Assert.Empty(Host.JavaCalls);
        Host.SetPlatform(RuntimePlatform.Android);
        util.Init("cfg");
        util.CopyTextToClipboard("hello");
        util.Service(3, "a");
        util.CallChannel();
        Assert.Contains(Activity + ".Init(\"cfg\")", Host.JavaCalls);
        Assert.Contains("com.NorlaRio.Util.SystemUtil.getInstance(" + Activity + ")", Host.JavaCalls);
        Assert.Contains("com.NorlaRio.Util.SystemUtil.getInstance.setTextToClipboard(\"hello\")", Host.JavaCalls);
        Assert.Contains(Activity + ".callUtil(3, \"a\", \"\", \"\")", Host.JavaCalls);
        Assert.Contains("com.normevel.util.MainActivity.CallChannelID(" + Activity + ")", Host.JavaCalls);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, util.GetHardID());
        Assert.Equal("0", util.GetGraphicsDeviceID());
    }

    /// <summary>
    /// The Java answer is split at the bar. "123|abc" gives 123 and abc. An answer with no bar, or
    /// a null answer, gives -1 and no password. An id that is not a number gives 0 and no password.
    /// </summary>
    [Theory]
    [InlineData("123|abc", 123, "abc")]
    [InlineData("123", -1, null)]
    [InlineData("x|abc", 0, null)]
    [InlineData(null, -1, null)]
    public void InviteInfoIsReadAsIdBarPassword(string answer, int id, string password)
    {
        Host.SetPlatform(RuntimePlatform.Android);
        Host.SetJavaAnswer("GetInviteInfo", answer);
        MobileUtil.Instance.GetInviteInfo(out int nameId, out string pass);
        Assert.Equal(id, nameId);
        Assert.Equal(password, pass);
    }

    [Fact]
    public void InviteInfoAndInstalledAppsOffMobile()
    {
        // Off Android the preset answers are not used: no Java call is made, the invite id is -1,
        // and IsAppInstalled reports true even though the answer is false.
        Host.SetJavaAnswer("GetInviteInfo", "123|abc");
        Host.SetJavaAnswer("isAppInstalled", false);
        MobileUtil.Instance.GetInviteInfo(out int nameId, out string pass);
        Assert.Equal(-1, nameId);
        Assert.True(MobileUtil.Instance.IsAppInstalled(0));
        Assert.Empty(Host.JavaCalls);

        Host.SetPlatform(RuntimePlatform.Android);
        // On Android, indexes 0 and 2 query two different package names and pass the false answer
        // back, while index 1 still reports true.
        Assert.False(MobileUtil.Instance.IsAppInstalled(0));
        Assert.Contains("com.NorlaRio.Util.SystemUtil.getInstance.isAppInstalled(\"com.tencent.mobileqq\")", Host.JavaCalls);
        Assert.False(MobileUtil.Instance.IsAppInstalled(2));
        Assert.Contains("com.NorlaRio.Util.SystemUtil.getInstance.isAppInstalled(\"com.tencent.mm\")", Host.JavaCalls);
        Assert.True(MobileUtil.Instance.IsAppInstalled(1));
    }

    [Fact]
    public void ReYunCallsCarryTheGamesArguments()
    {
        // Instance returns the same object each time. Register moves its fifth argument ahead of
        // the gender in the Java call, enum values go to Java as their names, and a null event map
        // stays null.
        ReYunGame reyun = ReYunGame.Instance;
        Assert.Same(reyun, ReYunGame.Instance);
        reyun.Game_Register("acc", ReYunGame.Gender.reyun_f, "20", "s1", "default", "hero");
        reyun.Game_SetPaymentStart("t1", "alipay", "CNY", 6, 60, "gold", 1);
        reyun.Game_SetPayment("t1", "alipay", "CNY", 6, 60, "gold", 1, 3);
        reyun.Game_SetEconomy("sword", 2, 1.5f);
        reyun.Game_Quest("q1", ReYunGame.QuestStatus.reyun_done, "main");
        reyun.Game_SetEvent("start", null);
        // The device id comes from the preset Java answer, and the call is recorded with no
        // arguments.
        Host.SetJavaAnswer("getDeviceId", "dev-1");
        Assert.Equal("dev-1", reyun.Game_getDeviceId());
        const string R = "com.reyun.sdk.ReYunGame.";
        Assert.Contains(R + "setNRegisterWithAccountID(\"acc\", \"default\", \"reyun_f\", \"20\", \"s1\", \"hero\")", Host.JavaCalls);
        Assert.Contains(R + "setPaymentStart(\"t1\", \"alipay\", \"CNY\", 6, 60, \"gold\", 1)", Host.JavaCalls);
        Assert.Contains(R + "setPayment(\"t1\", \"alipay\", \"CNY\", 6, 60, \"gold\", 1, 3)", Host.JavaCalls);
        Assert.Contains(R + "setEconomy(\"sword\", 2, 1.5)", Host.JavaCalls);
        Assert.Contains(R + "setNQuest(\"q1\", \"reyun_done\", \"main\")", Host.JavaCalls);
        Assert.Contains(R + "setEvent(\"start\", null)", Host.JavaCalls);
        Assert.Contains(R + "getDeviceId()", Host.JavaCalls);
    }

    [Fact]
    public void PayAndVoiceReachTheirJavaClasses()
    {
        // Payment goes through the pay class's instance() and then payV2 with the order text; the
        // voice call is checked through its class lookup.
        AndroidPlatformUtil.instance.GVoiceActivity();
        AndroidPlatformUtil.instance.AliPay("order=1");
        Assert.Contains("com.cysania.lewan.PayDemoActivity.instance()", Host.JavaCalls);
        Assert.Contains("com.cysania.lewan.PayDemoActivity.instance.payV2(\"order=1\")", Host.JavaCalls);
        Assert.Contains("java.lang.Class.forName(\"com.cysania.qp.GVoiceActivity\")", Host.JavaCalls);
    }
}
