// Stand-in for the Google Mobile Ad plug-in, an ad service that can't be had here: it shows no ad and
// uses no network; it logs what the player would see. A banner reports loaded on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public static class GoogleMobileAd {
	static readonly HashSet<int> banners = new HashSet<int>();
	static int lastId;
	static bool interstitialLoaded;

	public static void Init() => Debug.Log("GoogleMobileAd: init");

	public static void LoadInterstitialAd() {
		interstitialLoaded = true;
		Debug.Log("GoogleMobileAd: interstitial loaded");
	}

	public static void ShowInterstitialAd() {
		if (interstitialLoaded)
			Debug.Log("GoogleMobileAd: interstitial shown");
		interstitialLoaded = false;
	}

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
		var banner = new GoogleMobileAdBanner { id = ++lastId };
		banners.Add(banner.id);
		new GameObject("GoogleMobileAdBanner").AddComponent<BannerLoader>().banner = banner;
		Debug.Log("GoogleMobileAd: banner " + banner.id + " created");
		return banner;
	}

	public static void DestroyBanner(int id) {
		banners.Remove(id);
		Debug.Log("GoogleMobileAd: banner " + id + " destroyed");
	}

	/// <summary>Reports its banner loaded on its first frame, unless the banner was destroyed before.</summary>
	class BannerLoader : MonoBehaviour {
		public GoogleMobileAdBanner banner;

		void Update() {
			Destroy(gameObject);
			if (!banners.Contains(banner.id))
				return;
			if (banner.ShowOnLoad)
				banner.Show();
			banner.OnLoadedAction?.Invoke(banner);
		}
	}
}

public class GoogleMobileAdBanner {
	public int id;
	public bool ShowOnLoad = true;
	public Action<GoogleMobileAdBanner> OnLoadedAction;

	public void Show() => Debug.Log("GoogleMobileAd: banner " + id + " shown");
}
