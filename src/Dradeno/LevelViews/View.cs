using UnityEngine;

namespace Dradeno.LevelViews {
    /// <summary>
    /// A screen of the game. It listens to the phase from Awake and, from its first frame, stays hidden
    /// until shown; a view that does not say otherwise hides on every phase change.
    /// </summary>
    public class View<T> : SingletonMB<T> where T : View<T> {

        protected FSMManager m_FsmManager;
        protected bool m_Visible;

        protected virtual void Awake() {
            m_FsmManager = SingletonMB<FSMManager>.Instance;
            m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
        }

        private void Start() {
            gameObject.SetActive(m_Visible);
        }

        protected virtual void OnGamePhaseChanged(GamePhase _Gamephase) {
            Hide();
        }

        public virtual void Show() {
            m_Visible = true;
            gameObject.SetActive(true);
        }

        public virtual void Hide() {
            m_Visible = false;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Seconds as m:ss, 75 gives 1:15.
        /// </summary>
        public string ToMinutes(int _Seconds) {
            return $"{_Seconds / 60}:{Mathf.Abs(_Seconds % 60):00}";
        }
    }
}
