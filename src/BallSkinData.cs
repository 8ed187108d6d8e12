/*
 * Ball skin asset that shows its icon sprite on a given UI Image.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/BallSkin", fileName = "BallSkinData01")]
public class BallSkinData : UnlockableData
{
	public Sprite m_Icon;
	public int m_SkinID;

	public override void Show(Image _Icon)
	{
		// White applies no tint, so the sprite shows in its own colours.
		_Icon.color = Color.white;
		_Icon.sprite = m_Icon;
	}
}
