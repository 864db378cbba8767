// Stand-in for the Google Mobile Ads plugin, written for this project from how src/ calls it: no network, no ad is
// fetched; an interstitial counts as loaded as soon as it is asked for, and showing it prints a line.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class InterstitialAd {
		bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) {
			loaded = true;
			Console.WriteLine("Interstitial loaded");
		}

		public bool IsLoaded() => loaded;

		public void Show() => Console.WriteLine("Interstitial shown");

		public void Destroy() {
			loaded = false;
			Console.WriteLine("Interstitial destroyed");
		}
	}
}
