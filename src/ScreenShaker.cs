/*
 * Jolts its own transform: Shake offsets position randomly in the XY plane, and Wave tilts
 * rotation about an axis, flipping direction each quarter of the duration. Both use one shared
 * coroutine slot, so starting either stops the one running. Each frame applies the displacement,
 * waits for the end of the frame so that frame renders with it, then restores the base pose before
 * the next frame's updates. Time advances with scaled deltaTime, so both pause when timeScale is
 * 0.
 */
using System.Collections;
using UnityEngine;

public class ScreenShaker : SingletonMB<ScreenShaker>
{
    private const float c_DefaultShakeIntensity = 0.15f;
    private const float c_DefaultWaveIntensity = 2f;
    private const float c_DefaultDuration = 0.2f;

    private Transform m_Transform;
    /// <summary>
    /// Shared by Shake and Wave so only one effect runs at a time.
    /// </summary>
    private Coroutine m_ShakeCoroutine;

    void Awake()
    {
        m_Transform = transform;
    }

    public void Shake(bool _FadeOut = false)
    {
        Shake(c_DefaultShakeIntensity, c_DefaultDuration, _FadeOut);
    }

    public void Shake(float _Intensity, float _Duration, bool _FadeOut = false)
    {
        if (m_ShakeCoroutine != null)
        {
            StopCoroutine(m_ShakeCoroutine);
        }
        m_ShakeCoroutine = StartCoroutine(ShakeCoroutine(_Intensity, _Duration, _FadeOut));
    }

    private IEnumerator ShakeCoroutine(float _Intensity, float _Duration, bool _FadeOut = false)
    {
        float _Time = 0f;
        float _CurrentIntensity = _Intensity;
        while (_Time < _Duration)
        {
            // Re-read each frame, after the previous restore, so movement made by other code
            // between frames is kept.
            Vector3 _basePos = transform.position;
            // insideUnitCircle is 2D, so the offset has no z part and its length is at most the
            // current intensity.
            m_Transform.position = _basePos + (Vector3)(Random.insideUnitCircle * _CurrentIntensity);

            yield return new WaitForEndOfFrame();

            m_Transform.position = _basePos;

            yield return null;

            if (_FadeOut)
            {
                // Lerping from the current value compounds the decay: halfway through the duration
                // each frame keeps only half of what remains.
                _CurrentIntensity = Mathf.Lerp(_CurrentIntensity, 0f, _Time / _Duration);
            }

            _Time += Time.deltaTime;
        }

        yield break;
    }

    public void Wave(bool _FadeOut = true)
    {
        Wave(Vector3.right, c_DefaultWaveIntensity, c_DefaultDuration, _FadeOut);
    }

    public void Wave(Vector3 _Axis, float _Intensity, float _Duration, bool _FadeOut = true)
    {
        if (m_ShakeCoroutine != null)
        {
            StopCoroutine(m_ShakeCoroutine);
        }
        m_ShakeCoroutine = StartCoroutine(WaveCoroutine(_Axis, _Intensity, _Duration, _FadeOut));
    }

    private IEnumerator WaveCoroutine(Vector3 _Axis, float _Intensity, float _Duration, bool _FadeOut = true)
    {
        float _Time = 0f;
        float _CurrentIntensity = _Intensity;
        int _Sign = 1;
        while (_Time < _Duration)
        {
            Quaternion _baseRot = m_Transform.rotation;

            m_Transform.rotation = _baseRot;
            m_Transform.Rotate(_Axis, _CurrentIntensity * _Sign, Space.Self);

            yield return new WaitForEndOfFrame();

            m_Transform.rotation = _baseRot;

            yield return null;

            // Quarter index: with duration 0.2 and time 0.12, 0.12 / 0.05 = 2.4, which floors to
            // 2.
            int _Seg = (int)Mathf.Floor(_Time / (_Duration / 4f));
            if (_FadeOut)
            {
                // A drop of a quarter per finished segment is combined with a lerp across the
                // current segment, applied to the already faded value each frame.
                _CurrentIntensity = Mathf.Lerp(Mathf.Lerp(_CurrentIntensity, 0f, 0.25f * _Seg), 0f, (_Time - (_Duration / 4f) * _Seg) / (_Duration / 4f));
            }

            _Time += Time.deltaTime;
            // Odd quarters tilt the opposite way, giving +, -, +, - across the duration.
            _Sign = _Seg % 2 != 0 ?  -1 : 1;
        }

        yield break;
    }
}
