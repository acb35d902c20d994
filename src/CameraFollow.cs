/*
 * Keeps the camera centred on the player transform that arrives with the
 * eGameEvent_StartUpdateCamera event. Until that event arrives LateUpdate does nothing; after it,
 * each frame copies the player's x and y and fixes z at -10.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
public class CameraFollow : MonoBehaviour
{
    public Transform tf_playerSelf; 
    private bool bo_startUpdate = false;
    private void Start()
    {
        EventCenter.AddListener<Transform>(EGameEvent.eGameEvent_StartUpdateCamera,StartUpdate);
    }
    public void StartUpdate(Transform player)
    {
        tf_playerSelf = player;
        bo_startUpdate = true;
    }
    void LateUpdate()
    {
        if (bo_startUpdate == true)
        {
            Vector3 point = tf_playerSelf.position;
            transform.position = new Vector3(point.x, point.y,-10);
        }
    }
}
