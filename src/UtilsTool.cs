/*
 * Reports whether Application.platform is Android or iPhone, checked again on each read.
 */
using UnityEngine;

public static class UtilsTool
{
    //是否移动平台
    public static bool isMobile
    {
        get
        {
            return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
        }
    }
}
