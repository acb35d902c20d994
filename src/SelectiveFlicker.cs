/*
 * Animates the Image and/or Text on this GameObject towards a highlighted look when flicker is
 * called, and restores the normal look when noFlicker is called. Awake records which of the two
 * components exist. While isShow is set, Update moves showTime between 0 and flickerTime on
 * unscaled time, so a zero Time.timeScale does not stop it, and maps the ratio onto alpha, scale
 * and colour. With isOnce the value rises once and then holds. With neither isOnce nor
 * isRepeatFlicker, flicker applies the highlighted values at once. Sprite swapping uses
 * imageSprite index 1 for highlighted and 0 for normal.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectiveFlicker : MonoBehaviour
{
    private Image image = null;
    private bool imageIsFlicker = false;
    private Text text = null;
    private bool textIsFlicker = false;

    public bool isRepeatFlicker = true;
    public bool isOnce = false;
    public float flickerTime = 0.5f;

    public bool isChangeAlpha = true;
    public float flickerAlpha = 0.5f;
    public bool isChangeScale = true;
    public float flickerScale = 1.1f;
    public bool isChangeColor = false;
    public bool isCanChangeColor = false;
    public bool isChangeImageSprite = false;

    /// <summary>
    /// The colour that noFlicker restores when isChangeColor is set; flicker captures it from the
    /// Image, or else from the Text, before changing anything.
    /// </summary>
    private Color recoveryColor = new Color(1f, 1f, 1f);
    public Color flickerColor = new Color(1f, 1f, 1f);
    public Sprite[] imageSprite;


    /// <summary>
    /// lerpTime is showTime divided by flickerTime, a 0..1 fraction of the way to the highlighted
    /// look.
    /// </summary>
    private float lerpTime;
    private float showTime;

    /// <summary>
    /// isIncrease sets the direction of the showTime ramp, and isShow gates Update so nothing
    /// animates before flicker is called.
    /// </summary>
    private bool isIncrease = true;
    private bool isShow = false;
    void Awake()
    {
        if (transform.GetComponent<Image>())
        {
            image = transform.GetComponent<Image>();
            imageIsFlicker = true;
        }
        if (transform.GetComponent<Text>())
        {
            text = transform.GetComponent<Text>();
            textIsFlicker = true;
        }
    }
    void Update()
    {
        if (isRepeatFlicker||isOnce)
        {
            if (isShow)
            {
                if (isIncrease)
                {
                    showTime += Time.unscaledDeltaTime;
                    // Clamping to flickerTime and clearing isIncrease starts the fall on the next
                    // frame; with flickerTime 0.5 and flickerAlpha 0.5, a showTime of 0.25 gives
                    // lerpTime 0.5 and alpha 0.75.
                    if (showTime >= flickerTime)
                    {
                        showTime = flickerTime;
                        isIncrease = false;
                    }

                    lerpTime = showTime / flickerTime;
                    if (isChangeAlpha)
                    {
                        if (imageIsFlicker) { image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Lerp(1f, flickerAlpha, lerpTime)); }
                        if (textIsFlicker)
                        {
                            text.color = new Color(text.color.r, text.color.g, text.color.b, Mathf.Lerp(1f, flickerAlpha, lerpTime));
                        }
                    }
                    if (isChangeScale)
                    {
                        // Scale goes from 1 to flickerScale in x and y, with z fixed at 1; with
                        // 1.1 and lerpTime 0.5 the scale is 1.05.
                        transform.localScale = new Vector3(Mathf.Lerp(1f, flickerScale, lerpTime), Mathf.Lerp(1f, flickerScale, lerpTime), 1f);
                    }
                    if (isChangeColor)
                    {
                        // A Color built from three components has alpha 1, so this step also sets
                        // full opacity, replacing the alpha step above when both options are on.
                        if (imageIsFlicker) { image.color = new Color(Mathf.Lerp(recoveryColor.r, flickerColor.r, lerpTime), Mathf.Lerp(recoveryColor.g, flickerColor.g, lerpTime), Mathf.Lerp(recoveryColor.b, flickerColor.b, lerpTime)); }
                        if (textIsFlicker)
                        {
                            text.color = new Color(Mathf.Lerp(recoveryColor.r, flickerColor.r, lerpTime), Mathf.Lerp(recoveryColor.g, flickerColor.g, lerpTime), Mathf.Lerp(recoveryColor.b, flickerColor.b, lerpTime));
                        }

                    }
                }
                else if(!isOnce)
                {
                    // Reached only when isOnce is false: showTime falls back to 0 and sets
                    // isIncrease again, so one full pulse lasts twice flickerTime.
                    showTime -= Time.unscaledDeltaTime;
                    if (showTime <= 0f)
                    {
                        showTime = 0f;
                        isIncrease = true;
                    }

                    lerpTime = showTime / flickerTime;
                    if (isChangeAlpha)
                    {
                        if (imageIsFlicker) { image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Lerp(1f, flickerAlpha, lerpTime)); }
                        if (textIsFlicker)
                        {
                            text.color = new Color(text.color.r, text.color.g, text.color.b, Mathf.Lerp(1f, flickerAlpha, lerpTime));
                        }
                    }
                    if (isChangeScale)
                    {
                        transform.localScale = new Vector3(Mathf.Lerp(1f, flickerScale, lerpTime), Mathf.Lerp(1f, flickerScale, lerpTime), 1f);
                    }
                    if (isChangeColor)
                    {
                        if (imageIsFlicker) { image.color = new Color(Mathf.Lerp(recoveryColor.r, flickerColor.r, lerpTime), Mathf.Lerp(recoveryColor.g, flickerColor.g, lerpTime), Mathf.Lerp(recoveryColor.b, flickerColor.b, lerpTime)); }
                        if (textIsFlicker)
                        {
                            text.color = new Color(Mathf.Lerp(recoveryColor.r, flickerColor.r, lerpTime), Mathf.Lerp(recoveryColor.g, flickerColor.g, lerpTime), Mathf.Lerp(recoveryColor.b, flickerColor.b, lerpTime));
                        }

                    }
                }
            }
        }
    }
    public void flicker()
    {
        isShow = true;
        // The colour is saved before any change so noFlicker can restore it; the Image is used
        // when both components exist.
        if (isChangeColor)
        {
            if (imageIsFlicker)
            {
                recoveryColor = image.color;
            }
            else if (textIsFlicker)
            {
                recoveryColor = text.color;
            }
        }
        // With neither animation mode set, the highlighted values are applied at once, and Update
        // leaves this object alone because both of its flags are off.
        if (!isRepeatFlicker&&!isOnce)
        {
            if (isChangeAlpha)
            {
                if (imageIsFlicker) { image.color = new Color(image.color.r, image.color.g, image.color.b, flickerAlpha); }
                if (textIsFlicker)
                {
                    text.color = new Color(text.color.r, text.color.g, text.color.b, flickerAlpha);
                }
            }
            if (isChangeScale)
            {
                transform.localScale = new Vector3(flickerScale, flickerScale, 1f);
            }
            if (isChangeColor)
            {
                if (imageIsFlicker) { image.color = new Color(flickerColor.r, flickerColor.g, flickerColor.b); }
                if (textIsFlicker)
                {
                    text.color = new Color(flickerColor.r, flickerColor.g, flickerColor.b);
                }
            }
        }
        if (isOnce)
        {
            // Lets a once-only flicker rise again; showTime itself is set back to zero only by
            // noFlicker.
            isIncrease = true;
        }
        if (isChangeImageSprite)
        {
            if (image==null)
            {
                image = transform.GetComponent<Image>();
                imageIsFlicker = true;
            }
            // imageSprite must hold at least two entries: index 1 is the highlighted sprite here,
            // and index 0 is the normal one used by noFlicker.
            image.sprite = imageSprite[1];
        }
    }

    public void noFlicker()
    {
        isShow = false;
        // Resetting showTime makes the next flicker start its animation from the normal look.
        showTime = 0f;
        if (imageIsFlicker)
        {
            // With isChangeColor the saved colour returns at full opacity; otherwise only alpha is
            // restored, unless isCanChangeColor is set, in which case the colour is left as it is.
            if (isChangeColor)
            {
                image.color = new Color(recoveryColor.r, recoveryColor.g, recoveryColor.b, 1f);
            }
            else if (!isCanChangeColor)
            {
                image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
            }
        }
        if (textIsFlicker)
        {
            if (isChangeColor)
            {
                text.color = new Color(recoveryColor.r, recoveryColor.g, recoveryColor.b, 1f);
            }
            else if (!isCanChangeColor)
            {
                text.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
            }
        }
        
        if (isChangeScale)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        if (isChangeImageSprite)
        {
            image.sprite = imageSprite[0];
        }
    }
}




//自写唯一而简单的闪烁UI介绍
//1.可选择仅一次闪烁或重复闪烁
//2.可选择闪烁时的透明值
//3.可选择闪烁时的缩放值
//4.可选择闪烁时的色彩值
