/*
 * Runs a radial countdown on an outline image: starting cancels any running coroutine and drains
 * fillAmount from 1 toward 0 over 10 seconds, and stopping leaves the fill where it is.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RVButton : MonoBehaviour
{
    public Image m_Outline;

    private Coroutine m_CountdownCo;

    public void StopCountdownAnimation()
    {
        this.StopAllCoroutines();
    }

    public void StartCountDownAnimation()
    {
        this.StopAllCoroutines();
        this.StartCoroutine(CountdownAnimation(10f));
    }

    IEnumerator CountdownAnimation(float _Duration)
    {
        float _Time = 0f;
        while (_Time < _Duration)
        {
            m_Outline.fillAmount = 1 - _Time / _Duration;

            // Unscaled delta time keeps the countdown moving even while Time.timeScale is 0.
            _Time += Time.unscaledDeltaTime;

            yield return null;
        }

        yield break;
    }
}
