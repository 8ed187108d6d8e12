/*
 * Success screen that plays up to three star animations after a short delay and shows a continue
 * button. Hiding it stops any star sequence still running and resets every star to its hidden
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Dradeno.LevelViews {
    public class SuccessStarsView : View<SuccessStarsView> {
        public GameObject m_ContinueButton;

        public List<Animator> m_Stars;

        /// <summary>
        /// Wait before each star; with the 0.1 s start delay, the third star starts at 0.85 s real
        /// time.
        /// </summary>
        const float c_StarIntervalDisplay = 0.25f;
        const float c_StarDelayDisplay = 0.1f;

        public void OnContinueButton() {
        }

        public void Show(int _NbStars) {
            base.Show();
            StartCoroutine(ShowXStars(_NbStars));
            m_ContinueButton.SetActive(true);
        }

        public override void Hide() {
            base.Hide();
            // Stopping coroutines before the reset keeps a pending star from playing after the
            // stars are hidden.
            StopAllCoroutines();
            HideStars();
            m_ContinueButton.SetActive(false);
        }

        IEnumerator ShowXStars(int _X) {
            // Exactly three animators are required; any other count logs a warning and plays no
            // stars.
            if (m_Stars.Count != 3) {
                Debug.LogWarning("Please reference 3 star animators in the inspector");
                yield break;
            }

            yield return new WaitForSecondsRealtime(c_StarDelayDisplay);

            // Only the first _X stars, the number earned, are played.
            for (int i = 0; i < m_Stars.Count && i < _X; i++) {
                yield return new WaitForSecondsRealtime(c_StarIntervalDisplay);

                if (m_Stars[i] == null) {
                    Debug.LogWarning("Star animator " + i + " hasn't been referenced in the inspector");
                    continue;
                }

                m_Stars[i].Play("Show");
            }

            yield return true;
        }

        void HideStars() {
            if (m_Stars.Count != 3) {
                Debug.LogWarning("Please reference 3 star animators in the inspector");
                return;
            }

            for (int i = 0; i < m_Stars.Count; i++) {
                if (m_Stars[i] == null) {
                    Debug.LogWarning("Star animator " + i + " hasn't been referenced in the inspector");
                    continue;
                }

                m_Stars[i].Play("Hidden");
            }
        }
    }
}
