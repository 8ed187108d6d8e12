/*
 * Popup view that fills its title and description texts for a currency reward, a no-ads purchase
 * or a failed purchase and then shows itself, while the continue button hides it. The currency
 * icon is shown only for a reward.
 */
using UnityEngine;
using UnityEngine.UI;
using Dradeno.LevelViews;

public class RewardView : View<RewardView>
{
    public Text m_TitleText;
    public Text m_DescText;
    public GameObject m_CurrencyGo;
    public Image m_CurrencyImage;

    public void SetReward(int _Reward)
    {
        m_TitleText.text = "YOU RECEIVED";
        m_DescText.text = _Reward.ToString();
        m_CurrencyGo.SetActive(true);
        Show();
    }

    public void SetNoAds()
    {
        m_TitleText.text = "NO-ADS PURCHASED!";
        m_DescText.text = "OK";
        m_CurrencyGo.SetActive(false);
        Show();
    }

    public void SetFailed()
    {
        m_TitleText.text = "PURCHASE FAILED";
        m_DescText.text = "OK";
        m_CurrencyGo.SetActive(false);
        Show();
    }

    public void OnContinueButton()
    {
        Hide();
    }
}
