/*
 * Blinks the Image on this object by rewriting its alpha every frame, timed with unscaled real
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkEffect : MonoBehaviour {

    /// <summary>
    /// At the default 2, each phase lasts 0.5 s of real time.
    /// </summary>
    public float m_speed = 2.0f;

    public bool m_isSmooth;

    float m_timeTick;

    float m_startTime;

    Image m_image;

    // Use this for initialization
    void Start () {
        m_startTime = Time.realtimeSinceStartup;
        m_image = GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update () {
        if (m_image == null)
        {
            return;
        }
        float loopTime = Time.realtimeSinceStartup - m_startTime;
        // Re-anchoring makes the next frame add only its own elapsed time.
        m_startTime = Time.realtimeSinceStartup;
        m_timeTick += loopTime * m_speed;

        // Tick 0 to 1 shows the image (smooth mode fades it from 1 to 0), 1 to 2 hides it (smooth
        // mode fades it back in), and 2 or more restarts the cycle; RGB is always forced to white.
        if(m_timeTick < 1.0f)
        {
            if (m_isSmooth)
            {
                float alpha = 1.0f - Mathf.Lerp(0, 1, m_timeTick);
                m_image.color = new Color(1, 1, 1, alpha);
            }
            else
            {
                m_image.color = new Color(1, 1, 1, 1);
            }
        }
        else if(m_timeTick < 2.0f)
        {
            if (m_isSmooth)
            {
                float alpha = Mathf.Lerp(0, 1, m_timeTick - 1);
                m_image.color = new Color(1, 1, 1, alpha);
            }
            else
            {
                m_image.color = new Color(1, 1, 1, 0);
            }
        }
        else
        {
            m_timeTick = 0;
            m_image.color = new Color(1, 1, 1, 1);
        }
	}
}
