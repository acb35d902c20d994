/*
 * Holds compile-time constants shared across the game: battle tuning values (timers, unit counts,
 * radii, health, speeds, respawn delay, AI population) and the string event IDs and labels sent to
 * analytics. The class holds no state or logic; other code reads these fields directly. Being
 * const, each value is baked into every place that reads it, so a change only takes effect once
 * that code is rebuilt. The three role counts add up to the camp total: 5 attack + 3 snipe + 7
 * resource = 15, matching TEAM_COUNT_BATTLE. Each AI train has 4 carriages, so the 2 trains give 8
 * carriages in all.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDefine{

    /// <summary>
    /// 刷怪模式下的Spanwer怪物刷新时间
    /// </summary>
    public const float SPAWNER_TIME_ENDLESS = 30f;

    /// <summary>
    /// 对战的游戏时间
    /// </summary>
    public const float GAME_TIME_BATTLE = 420f;

    /// <summary>
    /// 对战的阵营的总数量
    /// </summary>
    public const int TEAM_COUNT_BATTLE = 15;

    /// <summary>
    /// 对战里总共攻击单位有5人
    /// </summary>
    public const int ATTACK_COUNT_BATTLE = 5;

    /// <summary>
    /// 对战里总共狙击单位有3人
    /// </summary>
    public const int SNIPE_COUNT_BATTLE = 3;

    /// <summary>
    /// 对战里总回收单位有7人
    /// </summary>
    public const int RESOURCE_COUNT_BATTLE = 7;

    /// <summary>
    /// 攻击单位破坏防御塔的基础威力
    /// </summary>
    public const int BATTLE_BEATTACK_HAMMER_RADIUS = 60;

    /// <summary>
    /// 攻击类单位防御半径都是500
    /// </summary>
    public const float BATTLE_ATTACK_HOME_RADIUS = 500;

    /// <summary>
    /// 狙击类单位的防御半径都是200
    /// </summary>
    public const float BATTLE_SNIPE_HOME_RADIUS = 200;

    /// <summary>
    /// 资源类单位的防御半径都是160
    /// </summary>
    public const float BATTLE_RESOURCE_HOME_RADIUS = 160;

    /// <summary>
    /// 攻击类单位的攻击范围半径是80
    /// </summary>
    public const float BATTLE_ATTACK_ATTACK_RADIUS = 80f;

    /// <summary>
    /// 狙击类单位的攻击范围半径是200
    /// </summary>
    public const float BATTLE_SNIPE_ATTACK_RADIUS = 200;

    /// <summary>
    /// 资源类单位的攻击范围半径是100
    /// </summary>
    public const float BATTLE_RESOURCE_ATTACK_RADIUS = 100;

    /// <summary>
    /// 攻击作攻击单位时的血量
    /// </summary>
    public const float BATTLE_ATTACK_HEALTH = 100.0f;

    /// <summary>
    /// 狙击作为攻击单位时的血量
    /// </summary>
    public const float BATTLE_SNIPE_HEALTH = 100.0f;

    /// <summary>
    /// 作为攻击单位回收类的血量
    /// </summary>
    public const float BATTLE_RESOURCE_HEALTH = 100;

    /// <summary>
    /// 攻击作为攻击者的速度
    /// </summary>
    public const float BATTLE_ATTACK_SPEED = 12.0f;

    /// <summary>
    /// 狙击作为攻击单位的速度
    /// </summary>
    public const float BATTLE_SNIPE_SPEED = 10.0f;

    /// <summary>
    /// 平民作为资源的速度
    /// </summary>
    public const float BATTLE_RESOURCE_SPEED = 12.0f;

    /// <summary>
    /// 复活时间
    /// </summary>
    public const int RESURGENCE_TIME = 3;

    /// <summary>
    /// 总计AI玩家80个
    /// </summary>
    public const int AI_PLAYER_COUNT = 80;

    /// <summary>
    /// 总计AI小车30个
    /// </summary>
    public const int AI_CAR_COUNT = 30;

    /// <summary>
    /// 总计AI火车两辆
    /// </summary>
    public const int AI_TRAIN_COUNT = 2;

    /// <summary>
    /// 每辆AI火车有4节车厢
    /// </summary>
    public const int AI_TRAIN_CARRIAGE_COUNT = 4;

    /// <summary>
    /// AI玩家速度
    /// </summary>
    public const float AI_PLAYER_SPEED = 3.0f;

    /// <summary>
    /// AI小车的速度
    /// </summary>
    public const float AI_CAR_SPEED = 12.0f;





    //友盟统计事件
    /// <summary>
    /// 友盟统计事件
    /// </summary>
    public const string Inning = "inning";

    //ReYun 统计事件
    //ReYun Event 该事件必须报
    /// <summary>
    /// 视频弹窗
    /// </summary>
    public const string CallVedioAD = "VedioADRequest";
    /// <summary>
    /// Event name for a rewarded video request. MobileController.CallVedioReward reports it through
    /// ReYunGame with a dictionary whose only key is this same string and whose value is the reward
    /// type being requested.
    /// </summary>
    public const string CallBackVedioAD = "CallBackVedioAD";
    /// <summary>
    /// This and the next four strings are Chinese label values naming why a video was shown:
    /// start-of-match buff, revive, single and triple level-clear rewards, and a forced popup.
    /// </summary>
    public const string CallBackVedioAD_Parameter_Buff = "开局Buff";
    public const string CallBackVedioAD_Parameter_Resurgence = "复活";
    public const string CallBackVedioAD_Parameter_X1Vedio = "X1通关";
    public const string CallBackVedioAD_Parameter_X3Vedio = "X3通关";
    public const string CallBackVedioAD_Parameter_Force = "强制弹出";
    /// <summary>
    /// 开屏广告
    /// </summary>
    public const string SplashADRequest = "SplashADRequest";
    /// <summary>
    /// Counterpart of SplashADRequest. MobileController.Init reports only SplashADRequest, and only
    /// when the network is reachable.
    /// </summary>
    public const string SplashAD = "SplashAD";
    /// <summary>
    /// banner广告
    /// </summary>
    public const string BannerADRequest = "BannerADRequest";
    /// <summary>
    /// Counterpart of BannerADRequest. The banner itself is requested every 30 seconds by
    /// MobileController through MobileUtil.CallBannerAD.
    /// </summary>
    public const string BannerAD = "BannerAD";
    /// <summary>
    /// 插屏广告
    /// </summary>
    public const string InterstialADRequest = "InterstialADRequest";
    /// <summary>
    /// Counterpart of InterstialADRequest.
    /// </summary>
    public const string InterstialAD = "InterstialAD";
    /// <summary>
    /// 用户流失   
    /// </summary>
    public const string ProgressRecord = "ProgressRecord";
    //1	（正式时）开始界面	男孩从窗口上跳下时（倒数第三走）
    public const string ProgressRecord_Parameter_Hall = "开始界面";
    //2	匹配界面	进入匹配界面阶段（倒数第二走）
    public const string ProgressRecord_Parameter_Mach = "匹配界面";
    //3	开始游戏	进入对战
    public const string ProgressRecord_Parameter_Game = "开始游戏";
    //4	击杀一个敌人	有与敌人产生击杀行为“1个单位”
    public const string ProgressRecord_Parameter_KillEnemy = "击杀一个敌人";
    //5	道具视频弹窗	点击装备（双倍宝箱、淘宝箱、免费宝箱、道具复活）时只要不是弹banner，都弹视频
    public const string ProgressRecord_Parameter_VedioADPropBegin = "道具视频弹窗";
    //6	复活视频弹窗	点击复活按钮 倒计时为0
    public const string ProgressRecord_Parameter_VedioADResurgenceBegin = "复活视频弹窗";
    //7	强弹视频开始	完成前面六步骤后3分钟时强弹（或是死亡次数达到3次）点击结束倒计时 直接弹视频而不是banner
    public const string ProgressRecord_Parameter_VedioADForceBegin = "强弹视频开始";
    //8	道具视频结束	点击装备（双倍宝箱、淘宝箱、免费宝箱、道具复活）视频弹出成功后，此时点关闭视频（完整观看视频）
    public const string ProgressRecord_Parameter_VedioADPropEnd = "道具视频结束";
    //9	复活视频结束	点击复活按钮，并完整观看广告视频
    public const string ProgressRecord_Parameter_VedioADResurgenceEnd = "复活视频结束";
    //10	强弹视频结束	在11场内，当场架驼时间超过3分钟，并点击结束，出视频，没有banner，没有任何前置弹窗（或是死亡次数到达3次）
    public const string ProgressRecord_Parameter_VedioADForceEnd = "强弹视频结束";
    //11	游戏结束	完成前面十个步骤
    public const string ProgressRecord_Parameter_GameEnd = "游戏结束";



}
