/*
 * Tints one team's touchdown area through its renderer's material color; a team other than A or B
 * leaves both areas unchanged.
 */
using UnityEngine;

public class Pitch : MonoBehaviour 
{
    [SerializeField] private MeshRenderer m_TouchdownAreaTeamA;
    [SerializeField] private MeshRenderer m_TouchdownAreaTeamB;

    public void SetColor(Team _Team, Color _Color)
    {
        switch (_Team)
        {
            case Team.A:
                m_TouchdownAreaTeamA.material.color = _Color;
                break;
            case Team.B:
                m_TouchdownAreaTeamB.material.color = _Color;
                break;
        }
    }
}
