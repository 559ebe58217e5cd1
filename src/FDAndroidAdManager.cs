using UnityEngine;

internal class FDAndroidAdManager : FDAdManager
{
	public override void SetBannerAdsEnabled(bool enabled)
	{
		var androidJavaClass = new AndroidJavaClass("com.zalnovel.unity3d.util.InMemorySharedPreference");
		var androidJavaObject = androidJavaClass.CallStatic<AndroidJavaObject>("getStaticInstance", new object[0]);
		// Visibility is passed through an in-memory key that the Java side reads.
		androidJavaObject.Call("putBoolean", new object[] { "__adsVisible", enabled });
	}

	public override void SetAdsGravity(FDAdManager.Gravity gravity)
	{
		var androidJavaClass = new AndroidJavaClass("com.zalnovel.unity3d.util.InMemorySharedPreference");
		var androidJavaObject = androidJavaClass.CallStatic<AndroidJavaObject>("getStaticInstance", new object[0]);
		// The enum values are sent as raw integers.
		androidJavaObject.Call("putInt", new object[] { "__adsGravity", (int)gravity });
	}
}
