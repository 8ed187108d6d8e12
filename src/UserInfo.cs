/*
 * Holds the player's name, vibration setting, currency and played-match count. Each is backed by a
 * static persistent variable with its own preference key and default. Each getter creates its
 * variable on first read, and each setter writes to the variable the getter created. Changing
 * Currency raises OnCurrencyChange with the new value. Setting the match count also copies it into
 * a serialized field.
 */
using UnityEngine;

using Debug = Dradeno.Debug;
using URandom = UnityEngine.Random;

public class UserInfo : SingletonMB<UserInfo>
{
    [SerializeField] private int m_MatchedPlayed;

    public delegate void OnCurrencyChangeEvent(int _Value);
    public OnCurrencyChangeEvent OnCurrencyChange;

    private const string c_DefaultName = "You";
    private const string c_NamePrefKey = "userName";
    /// <summary>
    /// Static, so the values are shared by every instance and outlive the object being recreated
    /// within a run.
    /// </summary>
    public static PersistentVariable<string> s_PersistentNickname;

    private const bool c_DefaultVibration = true;
    private const string c_VibrationPrefKey = "vibration";
    public static PersistentVariable<bool> s_PersistentVibration;

    private const int c_DefaultCurrency = 0;
    private const string c_CurrencyPrefKey = "currency";
    public static PersistentVariable<int> s_PersistentCurrency;

    private const int c_DefaultNbMatchPlayed = 0;
    private const string c_NbMatchPlayedPrefKey = "nbMatchPlayed";
    public static PersistentVariable<int> s_PersistentNbMatchPlayed;

    public string Name
    {
        get
        {
			if (s_PersistentNickname == null)
			{
				s_PersistentNickname = new PersistentVariable<string>(c_NamePrefKey, c_DefaultName);
			}

            return s_PersistentNickname.Value;
        }

        set
        {
			s_PersistentNickname.Value = value;
        }
    }

    public bool IsVibration
    {
        get
        {
			if (s_PersistentVibration == null)
			{
				s_PersistentVibration = new PersistentVariable<bool>(c_VibrationPrefKey, c_DefaultVibration);
			}

			return s_PersistentVibration.Value;
        }

        set
        {
			s_PersistentVibration.Value = value;
        }
    }

    public int Currency
    {
        get
        {
			if (s_PersistentCurrency == null)
			{
				s_PersistentCurrency = new PersistentVariable<int>(c_CurrencyPrefKey, c_DefaultCurrency);
			}

			return s_PersistentCurrency.Value;
        }

        set
        {
			s_PersistentCurrency.Value = value;

            if (OnCurrencyChange != null)
            {
                // Raised on every assignment, even when the value is unchanged, and carries the
                // new total.
                OnCurrencyChange(value);
            }
        }
    }

    public int NbMatchPlayed
    {
        get
        {
			if (s_PersistentNbMatchPlayed == null)
			{
				s_PersistentNbMatchPlayed = new PersistentVariable<int>(c_NbMatchPlayedPrefKey, c_DefaultNbMatchPlayed);
			}

			return s_PersistentNbMatchPlayed.Value;
        }

        set
        {
            // Keeps the serialized field in step with the stored count.
            m_MatchedPlayed = value;
			s_PersistentNbMatchPlayed.Value = value;
        }
    }

    # region cheat
    [ContextMenu("Reset Nb Match")]
    public void ResetNbMatch()
    {
        NbMatchPlayed = 0;
    }

    #endregion
}
