// Stand-ins for the outside packages, which cannot be had here: the ad SDKs' AdsManager, the share
// plug-in's SocialNetworks and the car-controller package's RCC_UIDashboardButton and
// RCC_UIController. Only the members the scripts call; an advert or a share is a printed line.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager ();

	static void Show ([CallerMemberName] string ad = "") => Console.WriteLine ("Ad: " + ad);

	public void ShowInterstitial () => Show ();

	public void HideBanner () => Show ();

	public void ShowStartApp () => Show ();

	public void ShowStartappSplash () => Show ();

	public void CompleteAd_Unity_Admob_Applovin_StartAppIntertitial () => Show ();

	public void FailAd_Heyzapp_Admob_Unity_Applovin_Startapp () => Show ();

	public void PauseAd_Unity_Heyzapp_admob_applovin_Startapp () => Show ();
}

public static class SocialNetworks
{
	public static void ShareURL (string text, string url) => Console.WriteLine ("Share: " + text + url);
}

public class RCC_UIDashboardButton : MonoBehaviour
{
	/// <summary>The car controller's gear state.</summary>
	public static bool gearD;
}

public class RCC_UIController : MonoBehaviour
{
	/// <summary>The on-screen handbrake control, held down.</summary>
	public bool pressing;
}
