/*
 * Ad manager that does nothing for banners and only logs gravity changes.
 */
using UnityEngine;

internal class FDStubAdManager : FDAdManager
{
	public override void SetBannerAdsEnabled(bool enabled)
	{
	}

	public override void SetAdsGravity(FDAdManager.Gravity gravity)
	{
		Debug.Log("Setting ads gravity : " + gravity);
	}
}
