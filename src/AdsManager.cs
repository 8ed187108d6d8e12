using UnityEngine.SceneManagement;

/// <summary>
/// The full-screen ad that closes a match: the interstitial, then the scene again.
/// </summary>
public class AdsManager : SingletonMB<AdsManager>
{
    public void ShowFS()
    {
        DradenoSauce.ShowInterstitial(() => SceneManager.LoadScene(SceneManager.GetActiveScene().name));
    }
}
