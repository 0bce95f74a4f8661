// Stand-ins for the ad services (AppAdvisory.Ads, Chartboost, Google Mobile Ads). Each prints what
// it would show and earns nothing: a rewarded video answers false, none was watched.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AppAdvisory.Ads
{
	public class Singleton<T> where T : new()
	{
		public static readonly T Instance = new T();
	}

	public class AdsManager : Singleton<AdsManager>
	{
		public static AdsManager instance => Instance;

		public void ShowInterstitial() => Console.WriteLine("Ads: interstitial");

		public void ShowRewardedVideo(Action<bool> onDone)
		{
			Console.WriteLine("Ads: rewarded video, not watched");
			onDone(false);
		}
	}

	public class ButtonBase : MonoBehaviour
	{
		protected void SetText(string text) => GetComponent<Text>().text = text;
		public virtual void OnClicked() { }
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() => name;
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost: interstitial at " + location);
	}
}

namespace GoogleMobileAds.Api
{
	public class CustomNativeTemplateAd { }
}
