using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Keeps every persistent value as text in one SaveDictionnary, saved through JsonUtility in
/// PlayerPrefs on every change.
/// </summary>
public class SaveManager
{
    private const string c_SaveKey = "save";

    private SaveDictionnary m_Values;

    public SaveManager()
    {
        m_Values = PlayerPrefs.HasKey(c_SaveKey) ? JsonUtility.FromJson<SaveDictionnary>(PlayerPrefs.GetString(c_SaveKey)) : new SaveDictionnary();
    }

    public T Get<T>(string _Key, T _DefaultValue)
    {
        string l_Value;
        if (!m_Values.TryGetValue(_Key, out l_Value))
        {
            return _DefaultValue;
        }
        return (T)Convert.ChangeType(l_Value, typeof(T), CultureInfo.InvariantCulture);
    }

    public void Set<T>(string _Key, T _Value)
    {
        m_Values[_Key] = Convert.ToString(_Value, CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(c_SaveKey, JsonUtility.ToJson(m_Values));
    }
}
