/*
 * Event argument types for ad callbacks, carrying a load-failure message or a custom native ad.
 */
using UnityEngine;
using System;


namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public AdFailedToLoadEventArgs() {}

		public string Message { get; set; }
	}
}

namespace GoogleMobileAds.Api
{
	public class CustomNativeEventArgs : EventArgs
	{
		public CustomNativeEventArgs() {}

		public CustomNativeTemplateAd nativeAd { get; set; }
	}
}
