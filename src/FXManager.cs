using System.Collections;
using UnityEngine;

/// <summary>
/// Effects that are not a player's own: the slow motion of a boost and the shock wave.
/// </summary>
public class FXManager : SingletonMB<FXManager>
{
    private const float c_SlowTimeScale = 0.3f;

    [SerializeField] private ParticleSystem m_ShockWave;

    private void Awake()
    {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Slows the game for _Duration real seconds.
    /// </summary>
    public void SlowTime(float _Duration)
    {
        StopAllCoroutines();
        StartCoroutine(SlowTimeRoutine(_Duration));
    }

    private IEnumerator SlowTimeRoutine(float _Duration)
    {
        Time.timeScale = c_SlowTimeScale;
        yield return new WaitForSecondsRealtime(_Duration);
        Time.timeScale = 1f;
    }

    public void ShockWave(Transform _Origin, float _Radius, PlayerType _PlayerType)
    {
        m_ShockWave.transform.position = _Origin.position;
        m_ShockWave.transform.localScale = Vector3.one * _Radius;
        m_ShockWave.Play();
    }
}
