// Plain stand-ins of the ad service (a shown ad finishes) and the billing service (every purchase is
// answered unpaid; only a test's own call sets paysForTests). Neither reaches a server.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static void Show (string placementId, ShowOptions options = null) {
			Debug.Log ("Ad shown: " + placementId);
			if (options != null && options.resultCallback != null) {
				options.resultCallback (ShowResult.Finished);
			}
		}
	}
}

namespace UnityEngine.Purchasing {

	public class Product {
		public string id;
	}

	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IStoreListener {
		void ProcessPurchase (Product product);
		void OnPurchaseFailed (Product product, PurchaseFailureReason reason);
	}

	public static class UnityPurchasing {
		public static bool paysForTests;

		public static void Purchase (string productId, IStoreListener listener) {
			var product = new Product { id = productId };
			Debug.Log ("Purchase asked: " + productId);
			if (paysForTests) {
				listener.ProcessPurchase (product);
			}
			else {
				listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
