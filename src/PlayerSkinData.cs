/*
 * Asset holding a skin's icon and ID; Show draws that icon on a given UI Image.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "PlayerSkinData01", menuName = "Data/PlayerSkin")]
public class PlayerSkinData : UnlockableData
{
    public Sprite m_Icon;
    public int m_SkinID;

    public override void Show(Image _Icon)
    {
        // White is the neutral tint, so the sprite shows in its own colors.
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
