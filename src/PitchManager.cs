/*
 * Shows one pitch out of a serialized list, keeps its index in a saved preference, moves to the
 * following index after a won game and recolours the team areas on every pitch. Awake needs the
 * FSM, player, inventory and game managers to exist already, since it subscribes to their events
 * before switching to the saved pitch.
 */
using UnityEngine;
using Managers;

public class PitchManager : SingletonMB<PitchManager>
{
  [SerializeField]
  private Pitch[] m_Pitches;                                    // Pitchs

  // ===== Références ===== \\
  private FSMManager   m_FsmManager;
  private PlayerManager    m_PlayerManager;
  private InventoryManager m_InventoryManager;
  private GameManager      m_GameManager;

  // ===== VARIABLES ===== \\
  public static PersistentVariable<int> s_PersistentPitchIndex;       // Pitch index
  private const string c_PitchIndexPrefKey = "pitchIndex";            // Prefs key
  private const int    c_DefaultPitchIndex = 0;                       // Default pitch index

  // ===== FONCTIONS ===== \\
  public int PitchIndex
  {
    get
    {
      if (s_PersistentPitchIndex == null)
      {
        s_PersistentPitchIndex = new PersistentVariable<int>(c_PitchIndexPrefKey, c_DefaultPitchIndex);
      }
      return s_PersistentPitchIndex.Value;
    }

    // Reading first creates the persistent variable, so a write before any read still lands.
    set { _ = PitchIndex; s_PersistentPitchIndex.Value = value; }
  }

  [ContextMenu("Reset Pitch")]
  public void ResetPitch()
  {
    // Only the saved value changes; the active pitch stays the same until SwitchPitch runs again.
    PitchIndex = 0;
  }

  private void Awake()
  {
    m_FsmManager = SingletonMB<FSMManager>.Instance;
    m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;

    m_PlayerManager    = SingletonMB<PlayerManager>.Instance;
    m_InventoryManager = SingletonMB<InventoryManager>.Instance;
    m_GameManager      = SingletonMB<GameManager>.Instance;

    m_GameManager.OnGameOver          += OnGameOver;
    m_InventoryManager.OnTeamColorChanged += OnTeamColorChange;

    SwitchPitch(PitchIndex);

  }

  void OnGameOver(GamePhase _GamePhase)
  {
    if(_GamePhase == GamePhase.SUCCESS)
    {
      // The new index is saved but not shown here; only Awake calls SwitchPitch with the saved
      // index.
      PitchIndex = NextUnlockedPitch(PitchIndex);
    }
  }

  /// <summary>
  /// Returns the following index with wrap-around and no lock check: with three pitches 0 gives 1
  /// and 2 gives 0; an empty list gives 0.
  /// </summary>
  private int NextUnlockedPitch(int _CurrentIndex)
  {
    int l_PitchCount = m_Pitches.Length;
    _CurrentIndex++;
    if (_CurrentIndex > l_PitchCount - 1)
    {
      _CurrentIndex = 0;
    }

    return _CurrentIndex;
  }

  private void OnTeamColorChange(TeamColorData _Newcolor)
  {
    // Only team A follows inventory colour changes; team B is coloured only at kickoff.
    SetPitchColor(Team.A, _Newcolor.m_TeamDarkColor);
  }

  private void OnGamePhaseChanged(GamePhase _Gamephase)
  {
    if (_Gamephase == GamePhase.KICKOFF)
    {
      SetPitchColor(Team.A, m_PlayerManager.m_TeamAMaterial.m_TeamDarkColor);
      SetPitchColor(Team.B, m_PlayerManager.m_TeamBMaterial.m_TeamDarkColor);
    }
  }

  public void SwitchPitch(int _PitchIndex)
  {
    // An index outside the list leaves every pitch inactive.
    for (int i = 0; i < m_Pitches.Length; i++)
    {
      m_Pitches[i].gameObject.SetActive(i == _PitchIndex);
    }
  }

  public void SetPitchColor(Team _Team, Color _ColorTeam)
  {
    // Colour goes to every pitch, inactive ones included, so a later switch keeps it; a team other
    // than A or B changes nothing.
    for (int i = 0; i < m_Pitches.Length; i++)
    {
      if (_Team == Team.A)
      {
        m_Pitches[i].SetColor(Team.A, _ColorTeam);
      }
      else if (_Team == Team.B)
      {
        m_Pitches[i].SetColor(Team.B, _ColorTeam);
      }
    }
  }
}
