/// <summary>
/// Holds one saved value under a key: the first read loads it from the shared SaveManager, falling
/// back to the default, and caches it, while each write updates the cache and saves at once.
/// </summary>
public class PersistentVariable<T>
{
	private bool m_Init;
	private T m_Value;
	private string m_Key;
	private T m_DefaultValue;

	protected static SaveManager s_SaveManager;

	public PersistentVariable(string _PlayerPrefKey, T _DefaultValue = default(T))
	{
		if (s_SaveManager == null)
		{
			s_SaveManager = Singleton<SaveManager>.Instance;
		}

		m_Init = false;
		m_Key = _PlayerPrefKey;
		m_DefaultValue = _DefaultValue;
	}

	public T Value
	{
		get
		{
			if (!m_Init)
			{
				m_Value = s_SaveManager.Get(m_Key, m_DefaultValue);
				m_Init = true;
			}
			return m_Value;
		}
		set
		{
			m_Value = value;
			s_SaveManager.Set(m_Key, m_Value);
		}
	}
}
