/*
 * Shakes the camera on demand and can add a haptic pulse. Its tweens use manual updates, and
 * Update advances DOTween by the unscaled frame time, so shakes keep playing when Time.timeScale
 * is slowed or zero. Shake chains five 0.05 s local moves, a quarter second in total, and ends
 * back at the local origin.
 */
using DG.Tweening;
using UnityEngine;

public class CameraShake : SingletonMB< CameraShake >
{
    public enum ShakePower : int
    {
        Light = 0,
        Medium,
        Heavy
    }

    UserInfo    m_UserInfo;

    private void Awake()
    {
        m_UserInfo = SingletonMB<UserInfo>.Instance;
    }

    void Update()
    {
        // ManualUpdate advances every tween set to UpdateType.Manual, not only the tweens created
        // here.
        DG.Tweening.DOTween.ManualUpdate( Time.unscaledDeltaTime, Time.unscaledDeltaTime );
    }

    public void Shake( ShakePower _ShakePower )
    {
        var power = 0f;
        switch( _ShakePower )
        {
            // Default shares the Light branch, so any unlisted value shakes with power 1.
            default:
            case ShakePower.Light   : power = 1f; break;
            case ShakePower.Medium  : power = 2f; break;
            case ShakePower.Heavy   : power = 3f; break;
        }

        var sequence = DOTween.Sequence().SetUpdate( UpdateType.Manual, true );

        // shake the camera position 1st time
        sequence.Append( this.transform.DOLocalMove( new Vector3( power, 0f, 0f ), 0.05f ).SetUpdate( UpdateType.Manual, true ) );
        // shake the camera position 2nd time
        sequence.Append( this.transform.DOLocalMove( new Vector3( power, 0f, power ), 0.05f ).SetUpdate( UpdateType.Manual, true ) );
        // shake the camera position 3rd time
        sequence.Append( this.transform.DOLocalMove( new Vector3( 0f, power, 0 ), 0.05f ).SetUpdate( UpdateType.Manual, true ) );
        // shake the camera position 4th time
        sequence.Append( this.transform.DOLocalMove( new Vector3( 0, power, power ), 0.05f ).SetUpdate( UpdateType.Manual, true ) );
        // shake the camera position 5th time
        sequence.Append( this.transform.DOLocalMove( new Vector3( 0f, 0f, 0f ), 0.05f ).SetUpdate( UpdateType.Manual, true ) );

        // When the user setting is on, the pulse is Heavy for every ShakePower.
        if( m_UserInfo.IsVibration )
            HapticFeedback.DoHaptic( HapticFeedback.HapticForce.Heavy );
    }
}
