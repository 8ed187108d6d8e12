using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One match of a series or streak: its number, its result, its size, and the fade of a lost step.
/// </summary>
public class MatchSerieDot : MonoBehaviour
{
    public enum ESize
    {
        Small,
        Big
    }

    public Text m_Number;
    public Text m_Result;
    public Image m_Dot;
    public Color m_SuccessColor = Color.green;
    public Color m_DefeatColor = Color.red;
    public Color m_DrawColor = Color.white;

    private const float c_BigScale = 1.5f;
    private const float c_FadedAlpha = 0.5f;

    public RectTransform RectTransform { get { return (RectTransform)transform; } }

    public void Show(int _Number, MatchResult _Result, bool _IsSpecial, bool _SpecialIntro)
    {
        gameObject.SetActive(true);
        m_Number.text = _Number > 0 ? _Number.ToString() : string.Empty;
        m_Result.text = _Result == MatchResult.Success ? "WIN" : _Result == MatchResult.Defeat ? "LOSS" : "-";
        m_Dot.color = _Result == MatchResult.Success ? m_SuccessColor : _Result == MatchResult.Defeat ? m_DefeatColor : m_DrawColor;
    }

    public void SetSize(ESize _Size)
    {
        transform.localScale = Vector3.one * (_Size == ESize.Big ? c_BigScale : 1f);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The step won before and now lost again shows faded.
    /// </summary>
    public void FadeSuccess(int _Number)
    {
        Color l_Color = m_SuccessColor;
        l_Color.a = c_FadedAlpha;
        m_Dot.color = l_Color;
        m_Result.text = "LOST";
    }
}
