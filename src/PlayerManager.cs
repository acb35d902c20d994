/*
 * Moves its object each frame by the last joystick input times speed, and stops while the shared
 * levelIsFinished flag is set. On Start it hands its transform to EventCenter for the camera.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public static bool levelIsFinished;     //关卡是否已结束
    public float speed = 3f;                //移动速度

    private float h, v;

    void Start()
    {
        //通知摄像机跟随玩家
        EventCenter.Broadcast<Transform>(EGameEvent.eGameEvent_StartUpdateCamera, transform);
    }

    void Update()
    {
        if (levelIsFinished)
        {
            return;
        }
        // The input is not normalised. With h = 1, v = 1, speed 3 and a 1/60 s frame, the player
        // moves 0.05 on each axis, about 0.07 diagonally.
        transform.position += new Vector3(h, v, 0) * speed * Time.deltaTime;
    }

    //摇杆移动
    public void KeyMove(float h, float v)
    {
        this.h = h;
        this.v = v;
    }

    //停止移动
    public void playerSilent()
    {
        h = 0;
        v = 0;
    }

    //视频奖励：速度加倍
    public void SetBuff()
    {
        // Each call doubles the speed again: 3, then 6, then 12.
        speed *= 2;
    }

    //视频复活：原地复活并显示光环
    public void SetResurgence()
    {
        levelIsFinished = false;
        GameMenuManager._instance.SetHaloEffect(transform);
    }
}
