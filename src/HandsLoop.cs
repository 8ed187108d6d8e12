/*
 * Shows a hand tutorial animation at kickoff and hides it once the player has touched the screen
 * and the animation has been visible for m_StayActiveDuration seconds. After that, tutorialOver
 * keeps it hidden for every later phase change.
 */
using DG.Tweening;
using UnityEngine;

public class HandsLoop : MonoBehaviour {

    [SerializeField]
    private float m_StayActiveDuration = 2f;

    private FSMManager m_FsmManager;

    [SerializeField]
    private Animator m_Animator;


    private bool m_PlayerFirstTouch = false;
    private float m_StartGameTimer;

    private bool tutorialOver;

    private bool IsEndTutoReady {
        get {
            // For example, shown at time 10 with a duration of 2, it is ready after time 12.
            return Time.time - m_StartGameTimer > m_StayActiveDuration;
            }
   }

    private void Awake() {
        m_FsmManager = FSMManager.Instance;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase) {
        if(_Gamephase == GamePhase.KICKOFF && !tutorialOver) {
            m_Animator.Play("In");
            m_StartGameTimer = Time.time;
            gameObject.SetActive(true);
        } else {
            gameObject.SetActive(false);
        }
    }

    private void Update() {
        if(m_FsmManager.currentPhase != GamePhase.KICKOFF) {
            return;
        }
        // The touch is remembered, so a tap during the first seconds still ends the tutorial once
        // the delay has passed.
        if(Input.GetMouseButton(0) && !m_PlayerFirstTouch) {
            m_PlayerFirstTouch = true;
        }
        if(IsEndTutoReady && m_PlayerFirstTouch) {
            tutorialOver = true;
            m_Animator.Play("Out");
            gameObject.SetActive(false);
        }
    }
}
