/*
 * Adds light haptic feedback to every button click, controlled by a serialized flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEvents : MonoBehaviour
{
    private Button[] buttons;

    [SerializeField]
    private bool m_IsHapticActiveOnClick = true;

    private void Awake()
    {

        // Only buttons that are active when Awake runs are found, so buttons created or enabled
        // later get no listener.
        buttons = FindObjectsOfType<Button>();


        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].onClick.AddListener(OnAnyButtonClicked);
        }
    }

    private void OnAnyButtonClicked()
    {
        if (m_IsHapticActiveOnClick) HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Light);
    }
}
