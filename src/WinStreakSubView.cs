/*
 * Displays touchdown-streak progress after a match. It shows one dot per match in the series and a
 * cursor that slides from the previous streak position to the current one. It also shows a counter
 * element for the previous streak and a victory, defeat or draw image for the last result.
 * FillSeries is static, reads the active game mode, which must be a TouchdownStreakMode, and takes
 * the dot list and cursor as arguments, so it can fill any such list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WinStreakSubView : SubView
{
    public List<MatchSerieDot> m_MatchSeries;
    public List<GameObject> m_MatchCount;
    public Image m_Cursor;

    public GameObject m_DefeatImage;
    public GameObject m_VictoryImage;
    public GameObject m_TieImage;

    private GameModeManager m_GameModeManager;

    #region LifeCycle
    protected override void Awake()
    {
        base.Awake();

        m_GameModeManager = SingletonMB<GameModeManager>.Instance;
    }
    #endregion

    #region Public
    public override void Show()
    {
        TouchdownStreakMode streakMode = SingletonMB<GameModeManager>.Instance.GameMode as TouchdownStreakMode;

        int step = streakMode.GetCurrentStep();

        FillSeries(ref m_MatchSeries, m_Cursor);

        for (int i = 0; i < m_MatchCount.Count; i++)
        {
            m_MatchCount[i].SetActive(i == streakMode.GetLastStep());
        }

        m_DefeatImage.SetActive(streakMode.GetLastResult() == MatchResult.Defeat);
        m_TieImage.SetActive(streakMode.GetLastResult() == MatchResult.Draw);
        m_VictoryImage.SetActive(streakMode.GetLastResult() == MatchResult.Success);

        base.Show();
    }

    public static void FillSeries(ref List<MatchSerieDot> _MatchSeries, Image _Cursor)
    {
        TouchdownStreakMode streakMode = SingletonMB<GameModeManager>.Instance.GameMode as TouchdownStreakMode;

        int step = streakMode.GetCurrentStep();
        int mostAdvanced = streakMode.GetMostAdvancedStep();
        int maxStep = SingletonMB<GameModeManager>.Instance.ModeValue;


        Vector3 cursorPos = _Cursor.rectTransform.position;
        // Both indices are clamped to the dot list, e.g. a streak of 5 with 5 dots lands on index
        // 4.
        int lastStep = Mathf.Clamp(streakMode.GetLastStep(), 0, _MatchSeries.Count - 1);
        int currentStep = Mathf.Clamp(step, 0, _MatchSeries.Count - 1);

        cursorPos.x = _MatchSeries[lastStep].RectTransform.position.x;
        _Cursor.rectTransform.position = cursorPos;

        // After a 0.8 s delay the cursor eases over 0.6 s to the current dot. The tween ignores
        // time scale, so it still plays while the game is paused.
        _Cursor.rectTransform.DOMoveX(_MatchSeries[currentStep].RectTransform.position.x, .6f)
            .SetDelay(.8f)
            .SetUpdate(UpdateType.Normal, true)
            .SetEase(Ease.InOutElastic)
            ;

        for (int i = 0; i < _MatchSeries.Count; i++)
        {
            bool isLastDot = (i == (maxStep - 1));
            bool isLastStep = i == streakMode.GetLastStep();
            // A dot is animated when it is the current step after a loss, unless it is also the
            // previous step.
            bool animate = i == step && streakMode.LastGameWasLost && !isLastStep;

            if (streakMode != null && maxStep > i)
            {
                MatchResult result = MatchResult.Draw;

                if(i < step || animate)
                {
                    result = MatchResult.Success;
                }

                // Dots past the current streak but at or below the best streak reached show as
                // defeats, e.g. streak 1 with best 3 marks indices 2 and 3 as lost. Dots beyond
                // ModeValue are hidden.
                if (i > step && i <= mostAdvanced)
                {
                    _MatchSeries[i].Show(i + 1, MatchResult.Defeat, isLastDot, isLastStep);
                }
                else
                {
                    _MatchSeries[i].Show(i + 1, result, isLastDot, isLastStep);

                    if(animate)
                    {
                        _MatchSeries[i].FadeSuccess(i + 1);
                    }
                }
            }
            else
            {
                _MatchSeries[i].Hide();
            }
        }
    }
    #endregion
}
