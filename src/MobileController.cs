/*
 * Stays alive across scenes as the game-side end of the ad bridge. Init shows a splash ad and
 * starts a repeating banner timer. CallVedioReward remembers which reward was asked for and logs
 * the request. The CallBack* methods forward native callbacks to MobileUtil, and
 * CallBackVedioRewardAd then grants the remembered reward through the menu or checkpoint
 * controller. Update forwards the Escape key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MobileController : UnitySingleton<MobileController>
{

    private bool b_splashAD;
    private bool b_bannerAdShowed;

    private string vedioRewardTypeCurrent;
    /// <summary>
    /// Index order matters: CallVedioReward picks an entry by its argument (0 buff, 1 revive, 2 X1,
    /// 3 X3), and CallBackVedioRewardAd switches on these exact strings.
    /// </summary>
    private string[] vedioRewardType = { "VedioAD_Parameter_Buff",
                                        "VedioAD_Parameter_Resurgence",
                                        "VedioAD_Parameter_X1Vedio",
                                        "VedioAD_Parameter_X3Vedio"   };

    public override void Init()
    {
        base.Init();

        // The splash request and its analytics event are skipped offline. MobileUtil.CallSplashAD
        // checks the network again on its own.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            //启动屏幕广告
            MobileUtil.Instance.CallSplashAD();
            MobileUtil.Instance.UmengAnalysis(GameDefine.SplashADRequest);
        }

        // The first banner call comes 30 seconds after Init and then repeats every 30 seconds for
        // as long as this component is enabled. The method is named by string, so renaming
        // ShowBannerAD breaks the timer silently.
        this.InvokeRepeating("ShowBannerAD", 30, 30);
    }


    #region [Mono]
    /// <summary>
    /// 此方法不能放初始化，因为场景存在sound 跳转会清除管理器，
    /// </summary>
    public void AwakeFun()
    {
        DontDestroyOnLoad(this);
    }
    #endregion

    private void ShowBannerAD()
    {
        //显示页面下方的banner栏广告
        MobileUtil.Instance.CallBannerAD();
    }
    #region [Call]
    public void CallVedioReward( int _vedioRewardType )
    {
        MobileUtil.Instance.CallVedioRewardAd();
        // The argument must be 0 to 3, or the array access throws. The stored string decides which
        // reward CallBackVedioRewardAd grants, and it stays set until the next request.
        vedioRewardTypeCurrent = vedioRewardType[_vedioRewardType];
        Dictionary<string, string> dicTemp = new Dictionary<string, string>();
        dicTemp.Add(GameDefine.CallBackVedioAD, vedioRewardTypeCurrent);
        ReYunGame.Instance.Game_SetEvent(GameDefine.CallBackVedioAD,dicTemp);
    }
    public void CallBackPackageType(string callBackArg)
    {
    }

    public void CallBackChannelID(string callBackArg)
    {

    }

    public void CallBackSplashAd(string callBackArg)
    {
        MobileUtil.Instance.CallBackSplashAd();
    }

    public void CallBackBannerAd(string callBackArg)
    {
        MobileUtil.Instance.CallBackBannerAd();
    }

    public void CallBackInterstialAd(string callBackArg)
    {
        MobileUtil.Instance.CallBackInterstialAd();
    }

    public void CallBackVedioRewardAd(string callBackArg)
    {
        MobileUtil.Instance.CallBackVedioRewardAd();

        // A type that is null or not in the list matches no case, so the callback then grants
        // nothing.
        switch (vedioRewardTypeCurrent)
        {
            case "VedioAD_Parameter_Buff":
                GameMenuManager._instance.CallBackVedioRewardBuff();
                break;
            case "VedioAD_Parameter_Resurgence":
                GameMenuManager._instance.CallBackVedioRewardResurgence();
                break;
            case "VedioAD_Parameter_X1Vedio":
                CheckpointSliderController._instance.CallBackVedioRewardX1();
                break;
            case "VedioAD_Parameter_X3Vedio":
                CheckpointSliderController._instance.CallBackVedioRewardX3();
                break;
        }
    }
    #endregion

    void Update()
    {
        // 监听返回键
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // On Android, Unity reports the hardware back button as Escape, so this also forwards
            // back presses.
            MobileUtil.Instance.CallBackPressed();
        }
    }
}
