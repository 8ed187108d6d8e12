/*
 * Abstract base for match rules. Init caches the game manager and game mode manager singletons,
 * and the default score reporting reads them, so Init must run before GetGameProgress. Subclasses
 * supply the win, end and progress checks, while the other hooks do nothing by default.
 */
using UnityEngine;
using Managers;

public abstract class GameMode
{
	public virtual void Init() {
		m_GameManager = SingletonMB<GameManager>.Instance;
		m_GameModeManager = SingletonMB<GameModeManager>.Instance;
	}

	/// <summary>
	/// Returns Success only when Team A is the winner; any other outcome counts as Defeat.
	/// </summary>
	public virtual MatchResult MatchResult {
		get {
			if(IsWinner(Team.A)) {
				return MatchResult.Success;
			}
			return MatchResult.Defeat;
		}
	}

	public virtual void GetGameProgress(out int _ScoreA, out int _ScoreB) {
		_ScoreA = m_GameManager.ScoreTeamA;
		_ScoreB = m_GameManager.ScoreTeamB;
	}

	public virtual void OnGameInit() { }
	public virtual void OnTouchDown(Team _Team) { }
	public virtual void OnGameOver() { }
	public abstract void OnGameBreak();
	public virtual void OnGameStopBreak() { }
	public abstract bool IsOver();
	public virtual void OnLoadExtraTime() { }
	public abstract bool IsWinner(Team _Team);

	public virtual string GetCurrentStateText() { return string.Empty; }

	public abstract int GetCurrentStep();
	public abstract int GetPlayerProgression();
	public abstract int GetEnemyProgression();

	protected GameManager m_GameManager;
	protected GameModeManager m_GameModeManager;
}
