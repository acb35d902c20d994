/*
 * Drives a floating on-screen joystick that feeds movement input to PlayerManager. A press or drag
 * start places and shows the stick at the touch point, OnDrag moves the knob child within maxDis
 * of the centre, and while a drag is active Update turns the knob offset into h and v and passes
 * them to KeyMove each frame. Ending a drag sends zero movement, then a coroutine slides the knob
 * back to the centre over 0.1 seconds and hides the stick. The flags isPointerDown, isDrag and
 * isEndDrag decide which handler shows, hides or moves the stick, and an idle stick is parked at
 * (-100,-100) with zero alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyJoyStickController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    public static MyJoyStickController _instance;
    public Image myJoyStick;
    public Image image;
    public Vector2 mouseDown;//记录鼠标点击的位置
    public PlayerManager playerManager;
    private bool isPointerDown = false;
    private bool isDrag = false;
    /// <summary>
    /// Last computed input, readable from anywhere; the knob offset is clamped to length maxDis, so
    /// each component stays within -1 to 1, e.g. maxDis 100 and knob at (50,0) give h 0.5, v 0.
    /// </summary>
    public static float h, v;
    public float maxDis;
    public RectTransform childRectTrans;
    private Coroutine coroutine = null;
    private bool isEndDrag = true;
    private void Awake()
    {
        // Only the first instance survives; later copies destroy their own GameObject.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
    }
    private void OnEnable()
    {
        // Starts hidden: moved off-screen and made fully transparent.
        myJoyStick.transform.GetComponent<RectTransform>().position = new Vector3(-100, -100, 0);
        myJoyStick.color = new Color(1f, 1f, 1f, 0f);
        image.color = new Color(1f, 1f, 1f, 0f);
    }
    private void Update()
    {
        // Polls only during a drag, so KeyMove is sent every frame even while the knob is held
        // still.
        if (!isEndDrag)
        {
            GetHV();
        }

    }
    //用于OnDrag更新时有没有在指定的UI上点击 在使用一次Ondrag到指定UI外再回到指定OnDrag不会重置位置
    public void OnPointerDown(PointerEventData eventData)
    {
        // Shows the stick only after the game menu reports started and a player is assigned.
        if (GameMenuManager._instance.startTime && playerManager)
        {
            isPointerDown = true;
            mouseDown = eventData.position;
            myJoyStick.transform.GetComponent<RectTransform>().position = new Vector3(mouseDown.x, mouseDown.y, 0);
            myJoyStick.color = new Color(1f, 1f, 1f, 1f);//有点击显示摇杆
            image.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // During a drag the stick stays visible; the return coroutine hides it once the knob
        // reaches the centre.
        if (!isDrag)
        {
            isPointerDown = false;
            myJoyStick.color = new Color(1f, 1f, 1f, 0f);//松开隐藏摇杆
            image.color = new Color(1f, 1f, 1f, 0f);
            myJoyStick.transform.GetComponent<RectTransform>().position = new Vector3(-100, -100, 0);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (playerManager)//玩家检测 检测一次后删除不影响子类的拖动显示
        {
            // If a press already placed the stick it stays there; otherwise the drag start point
            // becomes the stick centre.
            if (!isPointerDown)
            {
                mouseDown = eventData.position;
                myJoyStick.transform.GetComponent<RectTransform>().position = new Vector3(mouseDown.x, mouseDown.y, 0);
                myJoyStick.color = new Color(1f, 1f, 1f, 1f);//拖拽点击位置显示摇杆
                image.color = new Color(1f, 1f, 1f, 1f);
            }
            isDrag = true;
            isEndDrag = false;
            // Stops an unfinished return-to-centre so it does not fight the new drag.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
        }
    }
    /// <summary>
    /// 拖动
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        Vector3 globalMousePos;//实际点击对应的世界UI界面坐标
        // Converts the screen point to a world point on this rect's plane; if that fails the knob
        // is not moved.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            childRectTrans.position = globalMousePos;
            // Keeps the direction but limits the length, e.g. (150,0) with maxDis 100 becomes
            // (100,0).
            childRectTrans.anchoredPosition = Vector2.ClampMagnitude(childRectTrans.anchoredPosition, maxDis);

        }
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // Set before GetHV so it takes the else branch, sending zero movement and playerSilent.
        isEndDrag = true;
        GetHV();
        if (coroutine == null)
        {
            // The null check keeps a single return coroutine running.
            coroutine = StartCoroutine(IEToZeroPos(childRectTrans, 0.1f));
        }
    }

    /// <summary>
    /// 获取当前摇杆数值
    /// </summary>
    private void GetHV()
    {
        if (!isEndDrag)
        {
            h = childRectTrans.anchoredPosition.x / maxDis;
            v = childRectTrans.anchoredPosition.y / maxDis;
            playerManager.KeyMove(h, v);
        }
        else if (playerManager)
        {
            playerManager.KeyMove(0, 0);
            playerManager.playerSilent();
        }
    }
    /// <summary>
    /// 回到原点
    /// </summary>
    /// <param name="rectTransform"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    private IEnumerator IEToZeroPos(RectTransform rectTransform, float duration)
    {
        if (duration == 0f)
        {
            yield return null;
            rectTransform.anchoredPosition = Vector2.zero;//为0松开鼠标直接回到中间
            coroutine = null;
            yield break;
        }
        Vector2 currentpos = rectTransform.anchoredPosition;
        // Speed per second needed to cover the start offset in duration, e.g. start (80,0) and 0.1
        // seconds give 800 units per second, about 13 per frame at 60 fps.
        float offx = currentpos.x / duration;
        float offy = currentpos.y / duration;
        while (rectTransform.anchoredPosition != Vector2.zero)
        {
            yield return null;
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x - offx * Time.deltaTime, rectTransform.anchoredPosition.y - offy * Time.deltaTime);
            // Stops within 2 units of the centre (squared length under 4) or once the dot product
            // with the start offset is zero or negative, meaning the knob has passed the centre.
            if (rectTransform.anchoredPosition.sqrMagnitude < 4f || rectTransform.anchoredPosition.x * currentpos.x + rectTransform.anchoredPosition.y * currentpos.y <= 0f)//非常近似0或越过0时就固定为0
            {
                rectTransform.anchoredPosition = Vector2.zero;
                coroutine = null;
                // isDrag is cleared only here, so the stick hides after the knob is back in the
                // centre.
                isDrag = false;
                myJoyStick.color = new Color(1f, 1f, 1f, 0f);//隐藏摇杆
                image.color = new Color(1f, 1f, 1f, 0f);
                myJoyStick.transform.GetComponent<RectTransform>().position = new Vector3(-100, -100, 0);
                break;
            }
        }
    }

}
