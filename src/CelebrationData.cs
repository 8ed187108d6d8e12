/*
 * Unlockable celebration pairing a shop icon with the animation it plays. Show resets the image
 * tint to white before assigning the sprite, so the icon appears in its own colours.
 */
using UnityEngine;
using UnityEngine.UI;

[ CreateAssetMenu( menuName = "Data/Celebration", fileName = "CelebrationData01" ) ]
public class CelebrationData : UnlockableData
{
    public Sprite m_Icon;
    public CelebrationAnim m_CelebrationAnim;

    public override void Show( Image _Icon )
    {
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
