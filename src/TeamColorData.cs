using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/TeamColor", fileName = "TeamColorData01")]
public class TeamColorData : UnlockableData
{
    public Color m_TeamDarkColor;
    public Material m_TeamMat;
    /// <summary>
    /// Colours of one family are never given to both teams.
    /// </summary>
    public string m_ColorFamily;

    public override void Show(Image _Icon)
    {
        _Icon.sprite = null;
        _Icon.color = m_TeamDarkColor;
    }
}
