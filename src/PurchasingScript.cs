using UnityEngine;
using UnityEngine.Purchasing;
using ToastPlugin;

/// <summary>
/// Sells the store's products. Kept across scenes, so the showroom reaches it through Instance.
/// </summary>
public class PurchasingScript : MonoBehaviour, IStoreListener {

	public static PurchasingScript Instance;

	void Awake () {
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void BuyProductID (string productId) {
		UnityPurchasing.Purchase (productId, this);
	}

	// A paid product is recorded as owned, the way the game records owned vehicles.
	public void ProcessPurchase (Product product) {
		PlayerPrefs.SetInt (product.id, 1);
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason reason) {
		ToastHelper.ShowToast ("Purchase failed", false);
	}
}
