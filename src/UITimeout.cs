/*
 * Counts from zero up to timeout seconds each time the component is enabled, showing the fraction
 * on imageProgess and textPercent. It raises EventTimeout once, when the limit is passed.
 */
using UnityEngine;
using UnityEngine.UI;

//计时器
public class UITimeout : MonoBehaviour
{
    public float timeout = 5;
    public Image imageProgess;
    public Text textPercent;
    float time = 0;


    public event System.Action EventTimeout;

    private void OnEnable()
    {
        time = 0;
    }

    void Update()
    {
        // Once time is clamped to timeout, Update stops. End uses the same clamp to stop the
        // countdown without raising the event.
        if (time == timeout)
            return;
        time += Time.deltaTime;
        if (time > timeout)
        {
            time = timeout;
            if (null != EventTimeout)
            {
                EventTimeout();
            }
        }
        // Example: with a timeout of 5 and time 2.3, the fraction is 0.46 and the text shows 46%.
        float normal = time / timeout;
        SetProgress(normal);
    }

    void SetProgress(float normal)
    {
        if (null != imageProgess)
        {
            imageProgess.fillAmount = normal;
        }
        if (null != textPercent)
        {
            // The cast truncates, so 0.999 shows as 99%.
            textPercent.text = ((int)(normal * 100)).ToString() + "%";
        }
    }

    public void End()
    {
        time = timeout;
    }
}
