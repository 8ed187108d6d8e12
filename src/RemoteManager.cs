/*
 * Persistent singleton that sets the active cohort name when it wakes: it loads the RemoteSettings
 * asset from Resources if none is assigned, then takes the remote "VERSION" value when the asset's
 * index is 0 and the asset's stored cohort otherwise.
 */
using UnityEngine;
using RemoteTool;
using UnityEngine.Serialization;

public class RemoteManager : MonoBehaviour
{
    [HideInInspector]
    public RemoteTool.RemoteSettings remoteSettings;
    [ReadOnly]
    public string actualCohort;

    public static RemoteManager instance;

    public void InitGame()
    {
        if (remoteSettings == null)
        {
            remoteSettings = Resources.Load<RemoteTool.RemoteSettings>("RemoteSettings");
        }
        if (remoteSettings.index == 0)
        {
            // The default string is returned when the key has no remote value.
            actualCohort = UnityEngine.RemoteSettings.GetString("VERSION", "WithoutPass");
        }
        else
        {
            actualCohort = remoteSettings.cohort;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        InitGame();
    }
}
