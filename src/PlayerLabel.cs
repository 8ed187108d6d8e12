using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The flag and name over a player; a LookAtCamera beside it keeps it facing the camera.
/// </summary>
public class PlayerLabel : MonoBehaviour
{
    public Image m_Flag;
    public Text m_Name;

    public void SetLabel(Sprite _Flag, string _Name)
    {
        m_Flag.sprite = _Flag;
        m_Name.text = _Name;
    }
}
