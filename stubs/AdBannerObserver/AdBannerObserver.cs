// Stand-in for the ad banner plugin (AdBannerObserver). Ad services can't be had here: each call
// is printed, and no banner is shown.
using System;

public static class AdBannerObserver
{
	public static void Initialize( string adUnitId, string testDeviceId, float refresh )
	{
		Console.WriteLine( "AdBanner: Initialize(" + adUnitId + ", " + testDeviceId + ", " + refresh + ")" );
	}

	public static void SetDisp( bool disp )
	{
		Console.WriteLine( "AdBanner: SetDisp(" + disp + ")" );
	}

	public static void End()
	{
		Console.WriteLine( "AdBanner: End()" );
	}
}
