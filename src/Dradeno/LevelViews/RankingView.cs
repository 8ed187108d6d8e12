/*
 * End-of-match ranking popup, shown in the FAILURE and SUCCESS phases and hidden otherwise.
 * DisplayEarnXp either adds earned XP to the ranking manager directly, or plays a coroutine that
 * animates from the Current to the Final rank info. The plain coroutine fills within one rank. The
 * rank-up coroutine fills to full, plays shake and effects, fills into the new rank and then shows
 * a currency reward. Both store the Final info so that OnRankVisualTransition can swap the rank
 * sprite when it is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Dradeno.LevelViews {
    public class RankingView : View<RankingView> {

        [Header("Cristaux")]
        [SerializeField] private GameObject m_CristauxPop_Up;
        [SerializeField] private TextMeshProUGUI m_CxEarned;
        [SerializeField] private Animator m_CristauxEarnedAnimator;

        [Header("XP")]
        [SerializeField] private TextMeshProUGUI m_XPEarned;
        [SerializeField] private Slider m_ProgressBarCurrent;
        [SerializeField] private Slider m_ProgressBarFinal;

        [Header("RNK")]
        [SerializeField] private GameObject m_PopUpRanking;
        [SerializeField] private Animator m_RankAnimator;
        [SerializeField] Text m_RankName;
        [SerializeField] Image m_Rank;
        [SerializeField] Image m_RankBanner;

        RankingInfo m_Final;

        /// <summary>
        /// Bar fill added per frame; filling from 0.4 to 1.0 takes 120 frames, so the real duration
        /// depends on the frame rate.
        /// </summary>
        const float  c_FillProgressBarSpeed = 0.005f;
        MainCamera   m_Camera;
        RankingManager m_RankingManager;

        protected override void Awake() {
            base.Awake();
            m_Camera        = SingletonMB<MainCamera>.Instance;
            m_RankingManager = SingletonMB<RankingManager>.Instance;

            m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
        }

        private void DisplayEarnCristaux(bool _IsDisplayed) {
            if (_IsDisplayed) {
                m_CristauxEarnedAnimator.Play("Earn");
            }
            else {
                m_CristauxEarnedAnimator.Play("Idle");
            }
        }

        protected override void OnGamePhaseChanged(GamePhase _Gamephase) {
            base.OnGamePhaseChanged(_Gamephase);
            // The popup and the view both follow this flag, so any phase other than FAILURE or
            // SUCCESS hides them.
            bool active = (_Gamephase == GamePhase.FAILURE || _Gamephase == GamePhase.SUCCESS);

            m_PopUpRanking.SetActive(active);

            if (active) {
                Show();
            }
            else {
                Hide();
            }
        }

        /// <summary>
        /// With the popup, the coroutines only animate and leave the ranking manager's XP
        /// untouched; without it, XP is added with no animation.
        /// </summary>
        public void DisplayEarnXp(RankUpInfo _RankUpInfo, bool _DisplayPopUp = false) {

            if (_DisplayPopUp) {
                // Zero rank-ups take the plain fill; any non-zero count plays one rank-up sequence
                // from Current straight to Final.
                if (_RankUpInfo.NbRankUp == 0) {
                    StartCoroutine(XpProgression(_RankUpInfo));
                }
                else {
                    StartCoroutine(XpProgressionRankUp(_RankUpInfo));
                }
            }
            else {
                m_RankingManager.XP += _RankUpInfo.NbXPEarn;// Ajout Rank
            }
        }

        /// <summary>
        /// Reads m_Final, so it shows the final sprite only after a coroutine has stored it, past
        /// its first 0.2 s wait.
        /// </summary>
        public void OnRankVisualTransition() {
            m_Rank.sprite = m_Final.SpriteRank;
        }

        IEnumerator XpProgressionRankUp(RankUpInfo _RankUpInfo) {
            // -- Reset values
            m_CristauxPop_Up.SetActive(false);
            DisplayEarnCristaux(false);
            m_CristauxPop_Up.SetActive(false);

            m_ProgressBarCurrent.value = _RankUpInfo.Current.Progress;
            m_XPEarned.text = "+" + _RankUpInfo.NbXPEarn;
            m_Rank.sprite = _RankUpInfo.Current.SpriteRank;

            var currentRankName = _RankUpInfo.Current.RankName;
            if (_RankUpInfo.Current.ChampionLevel != 0) {
                currentRankName = $"{currentRankName} {_RankUpInfo.Current.ChampionLevel}";
            }
            m_RankName.text = currentRankName;
            m_RankBanner.color = _RankUpInfo.Current.RankColor;

            m_PopUpRanking.SetActive(true);
            m_RankAnimator.Play("Idle");

            // Real-time waits keep these pauses independent of Time.timeScale.
            yield return new WaitForSecondsRealtime(0.2f);

            m_Final = _RankUpInfo.Final;

            // -- Progress to the end
            float progress = _RankUpInfo.Current.Progress;
            // Fills from the current progress to full; the last step can pass 1.0 by less than one
            // step.
            while (progress < 1.0f) {
                progress += c_FillProgressBarSpeed;
                m_ProgressBarFinal.value = progress;
                yield return new WaitForEndOfFrame();
            }

            m_RankAnimator.Play("Progress");
            yield return new WaitForSecondsRealtime(0.5f);


            // -- Play shake
            SingletonMB<CameraShake>.Instance.Shake(CameraShake.ShakePower.Heavy);

            // -- Play animator to the next rank
            /* While animator is playing -> rank update */
            m_ProgressBarFinal.value = 0.0f;
            // Both bars are emptied so the fill into the new rank starts from zero.
            m_ProgressBarCurrent.value = 0.0f;
            m_RankBanner.color = _RankUpInfo.Final.RankColor;
            m_Camera.m_FxRankUp.Play();

            var finalRankName = _RankUpInfo.Final.RankName;
            if (_RankUpInfo.Final.ChampionLevel != 0) {
                finalRankName = $"{finalRankName} {_RankUpInfo.Final.ChampionLevel}";
            }
            m_RankName.text = finalRankName;

            yield return new WaitForSecondsRealtime(1f);

            

            // -- Progress to target value
            progress = 0;
            while (progress < _RankUpInfo.Final.Progress) {
                progress += c_FillProgressBarSpeed;
                m_ProgressBarFinal.value = progress;
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSecondsRealtime(0.5f);

            m_CristauxPop_Up.SetActive(true);
            DisplayEarnCristaux(true);
            // The crystal amount shown is a fixed +10, whatever XP was earned.
            m_CxEarned.text = "+" + 10;
            SingletonMB<CurrencyView>.Instance.DisplayEarnCurrency(true);

            yield return new WaitForSecondsRealtime(1f);

            // After one second both earn displays are switched off, with the crystal animator back
            // on Idle.
            SingletonMB<CurrencyView>.Instance.DisplayEarnCurrency(false);
            DisplayEarnCristaux(false);
        }

        IEnumerator XpProgression(RankUpInfo _RankUpInfo)
        {
            m_CristauxPop_Up.SetActive(false);
            

            // -- Reset values
            m_ProgressBarCurrent.value = _RankUpInfo.Current.Progress;
            m_XPEarned.text = "+" + _RankUpInfo.NbXPEarn;
            m_Rank.sprite = _RankUpInfo.Current.SpriteRank;

            var currentRankName = _RankUpInfo.Current.RankName;
            if (_RankUpInfo.Current.ChampionLevel != 0) {
                currentRankName = $"{currentRankName} {_RankUpInfo.Current.ChampionLevel}";
            }
            m_RankName.text = currentRankName;
            m_RankBanner.color = _RankUpInfo.Current.RankColor;

            m_PopUpRanking.SetActive(true);
            m_RankAnimator.Play("Idle");
            yield return new WaitForSecondsRealtime(0.2f);

            m_Final = _RankUpInfo.Final;
            // When the two ranks differ here, nothing fills and m_ProgressBarFinal keeps its
            // previous value.
            if (_RankUpInfo.Current.Rank == _RankUpInfo.Final.Rank)
            {
                // -- Progress to target value
                float progress = _RankUpInfo.Current.Progress;
                while (progress < _RankUpInfo.Final.Progress) {
                    progress += c_FillProgressBarSpeed;
                    m_ProgressBarFinal.value = progress;
                    yield return new WaitForEndOfFrame();
                }
            }

            yield break;
        }
    }
}
