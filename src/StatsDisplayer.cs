/*
 * Copies the touchdown, tackle, yard and dodge values from a StatsInfo into four Text fields
 * assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsDisplayer : MonoBehaviour
{
	[SerializeField]
	private Text m_Touchdowns = null;
	[SerializeField]
	private Text m_Tackles = null;
	[SerializeField]
	private Text m_Yards = null;
	[SerializeField]
	private Text m_Dodges = null;
	
	public void DisplayStats(StatsInfo _Stats)
	{
		m_Touchdowns.text = _Stats.m_TouchDown.ToString();
		m_Tackles.text = _Stats.m_Tackle.ToString();
		// Yards is rounded to a whole number for display, with halves going to even, so 2.5 shows
		// as 2.
		m_Yards.text = Mathf.RoundToInt(_Stats.m_Yards).ToString();
		m_Dodges.text = _Stats.m_Dodge.ToString();
	}
}
