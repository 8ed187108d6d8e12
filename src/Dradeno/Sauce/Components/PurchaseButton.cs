/*
 * Wires a UI Button to an in-app purchase of one bundle id. Awake fetches the game, reward-view
 * and IAP singletons and routes clicks to the purchase call. It also leaves the button disabled
 * until the IAP manager reports it is initialized. The localized price label is filled in Start
 * and filled again when initialization succeeds, so a label set too early is refreshed. OnDestroy
 * unsubscribes from that init event.
 */
using Managers;
using Dradeno.Sauce;
using UnityEngine;
using UnityEngine.UI;

namespace Dradeno.Sauce.Components
{
    [RequireComponent(typeof(Button))]
    [AddComponentMenu("DradenoSauce/Purchase Button")]
    public class PurchaseButton : MonoBehaviour
    {
        public string m_BundleId;
        public Text m_PriceText;

        private Button m_Button;

        private GameManager m_GameManager;
        private RewardView m_RewardView;

        private IAPManager m_IAPManager;

        private void Awake()
        {
            m_Button = GetComponent<Button>();

            m_GameManager = SingletonMB<GameManager>.Instance;
            m_RewardView = SingletonMB<RewardView>.Instance;

            m_IAPManager = SingletonMB<IAPManager>.Instance;

            // The button starts disabled when the IAP manager is not yet initialized;
            // OnInitSuccess enables it later.
            m_Button.interactable = m_IAPManager.initialized;
            m_IAPManager.onInitSuccess += OnInitSuccess;

            m_Button.onClick.AddListener(Purchase);
        }

        private void Start()
        {
            if(m_PriceText != null)
            {
                m_PriceText.text = DradenoSauce.GetLocalizedProductPrice(m_BundleId);
            }
        }

        private void OnDestroy()
        {
            if(m_IAPManager != null)
            {
                m_IAPManager.onInitSuccess -= OnInitSuccess;
            } 
        }

        private void Purchase()
        {
            m_IAPManager.Purchase(m_BundleId);
        }

        private void OnInitSuccess()
        {
            m_Button.interactable = true;

            if (m_PriceText != null)
            {
                m_PriceText.text = DradenoSauce.GetLocalizedProductPrice(m_BundleId);
            }
        }
    }
}
