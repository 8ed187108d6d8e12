/*
 * Steps through the level views with the right arrow key, hiding the previous view and showing the
 * next in a fixed cycle of five states.
 */
using UnityEngine;
using Dradeno.LevelViews;

public class Player_Views : MonoBehaviour
{
  // ===== DONNÉES ===== \\
  private enum State
  {
    MAIN_MENU,
    GAME,
    SUCCESS,
    FAILURE,
    SUCCESSSTARS
  };

  private State m_State;
  private int m_Level;
  private int m_BestScore;
  private float m_StartTime;

  private void Start()
  {
    // Start sets the state only; no view is shown until the first key press.
    m_State      = State.MAIN_MENU;
    m_Level      = 1;
    m_BestScore  = 100;
  }

  private void Update()
  {
    if (Input.GetKeyDown(KeyCode.RightArrow))
    {
      // The modulo matches the five enum values: from SUCCESSSTARS (4), 5 % 5 wraps back to
      // MAIN_MENU.
      m_State = (State)(((int)m_State + 1) % 5);

      switch (m_State)
      {
        case State.MAIN_MENU:
          // Every return to the main menu raises the level by one and the best score by 100.
          ++m_Level;
          m_BestScore += 100;

          SingletonMB<SuccessStarsView>.Instance.Hide();
          SingletonMB<MainMenuView>.Instance.Show();
          break;

        case State.GAME:
          m_StartTime = Time.time;

          SingletonMB<MainMenuView>.Instance.Hide();
          SingletonMB<ProgressionView>.Instance.Show();
          break;

        case State.SUCCESS:
          SingletonMB<ProgressionView>.Instance.Hide();
          SingletonMB<SuccessView>.Instance.Show();
          break;

        case State.FAILURE:
          SingletonMB<SuccessView>.Instance.Hide();
          SingletonMB<FailureView>.Instance.Show();
          break;

        case State.SUCCESSSTARS:
          SingletonMB<FailureView>.Instance.Hide();
          SingletonMB<SuccessStarsView>.Instance.Show(3);
          break;
        default:
          break;
      }
    }
  }

}
