// Stand-in for the ads and in-app billing service (AdsManager): it shows no ads and sells nothing.
// Every purchase is answered unpaid; the calls that would show or time ads print what was asked.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    public delegate void OnInappItemPurchase(bool result, string productId);
    public event OnInappItemPurchase OnItemPurchased;

    void Awake()
    {
        if (Instance && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PurchaseProduct(string productId)
    {
        print("AdsManager.PurchaseProduct " + productId);
        OnItemPurchased?.Invoke(IsPaid(productId), productId);
    }

    /// <summary>Billing's answer: unpaid. Only a test's double answers otherwise.</summary>
    protected virtual bool IsPaid(string productId) { return false; }

    public void SetEvent(string eventName) { print("AdsManager.SetEvent " + eventName); }
    public void SetCanvas(GameObject canvas) { print("AdsManager.SetCanvas " + canvas.name); }
    public void ShowConsentPopup() { print("AdsManager.ShowConsentPopup"); }
    public void OnExitScreen() { print("AdsManager.OnExitScreen"); }
    public void OnSettingsScreen() { print("AdsManager.OnSettingsScreen"); }
    public void OnLoading() { print("AdsManager.OnLoading"); }
    public void HideBanner() { print("AdsManager.HideBanner"); }
    public void ShowBanner() { print("AdsManager.ShowBanner"); }
    public void OnGameComplete() { print("AdsManager.OnGameComplete"); }
    public void OnGameFail() { print("AdsManager.OnGameFail"); }
    public void OnGamePause() { print("AdsManager.OnGamePause"); }
    public void OnHomeButton() { print("AdsManager.OnHomeButton"); }
    public void OnReplayButton() { print("AdsManager.OnReplayButton"); }
}
