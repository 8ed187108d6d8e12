using Managers;

namespace Dradeno.LevelViews {
    /// <summary>
    /// The break between two steps of a game mode: half time, the next match of a series or streak.
    /// </summary>
    public class GameModeBreakView : View<GameModeBreakView> {

        public GameResultSubView m_GameResultSubView;

        protected override void OnGamePhaseChanged(GamePhase _Gamephase) {
            if (_Gamephase == GamePhase.GAME_MODE_BREAK) {
                Show();
                m_GameResultSubView.Show();
            }
            else {
                Hide();
            }
        }

        public void Continue() {
            SingletonMB<GameModeManager>.Instance.GameMode.OnGameStopBreak();
            SingletonMB<GameManager>.Instance.LoadKickOff();
        }
    }
}
