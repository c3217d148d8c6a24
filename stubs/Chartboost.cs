// Stand-in for the Chartboost SDK, an ad service: caching an interstitial only says what it would do.
using System;

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost {
		public static void cacheInterstitial(CBLocation location) {
			Console.WriteLine("Chartboost.cacheInterstitial: would cache an ad");
		}
	}
}
