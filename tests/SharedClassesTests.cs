using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The game's own classes that the first commit calls and lacked, used as the scripts call them.
public class SharedClassesTests {

	public SharedClassesTests () {
		Engine.Reset ();
	}

	static T Make<T> (string name) where T : Component {
		return new GameObject (name).AddComponent<T> ();
	}

	[Fact]
	public void LoadingManagerOpensTheNamedSceneAtTheEndOfTheFrame () {
		Engine.AddScene ("Next", () => new GameObject ("Marker"));
		Make<LoadingManager> ("Loading");
		LoadingManager.instance.LoadLevel ("Next");
		Assert.Null (Engine.scene);
		Engine.Frame ();
		Assert.Equal ("Next", Engine.scene);
		Assert.Equal ("Marker", Assert.Single (Engine.objects).name);
	}

	[Fact]
	public void BubbleFastPulsesOnlyWhileEnabled () {
		BubbleFast bubble = Make<BubbleFast> ("Next Button");
		bubble.enabled = false;
		Engine.Wait (0.5f);
		Assert.Equal (1, bubble.transform.localScale.x);
		bubble.enabled = true;
		Time.timeScale = 0.001f;
		Engine.Wait (0.1f);
		Assert.NotEqual (1, bubble.transform.localScale.x);
		bubble.enabled = false;
		Assert.Equal (1, bubble.transform.localScale.x);
	}

	[Fact]
	public void FreeCashAddsTheRewardWhenTheAdFinishes () {
		PlayerPrefs.SetInt ("TotalEarning", 120);
		Make<AdsLoader> ("AdsLoader");
		AdsLoader.instance.FreeCash ();
		Assert.Equal (620, PlayerPrefs.GetInt ("TotalEarning"));
		AdsLoader.instance.PauseMenuAds ();
		Assert.Equal (620, PlayerPrefs.GetInt ("TotalEarning"));
	}

	[Fact]
	public void PurchaseIsAnsweredUnpaidAndGrantsNothing () {
		var output = new StringWriter ();
		Console.SetOut (output);
		Make<PurchasingScript> ("PurchasingScript");
		PurchasingScript.Instance.BuyProductID ("remove_ads");
		Assert.Equal (0, PlayerPrefs.GetInt ("remove_ads"));
		Assert.Contains ("Toast: Purchase failed", output.ToString ());
		UnityEngine.Purchasing.UnityPurchasing.paysForTests = true;
		PurchasingScript.Instance.BuyProductID ("remove_ads");
		Assert.Equal (1, PlayerPrefs.GetInt ("remove_ads"));
	}
}
