/*
 * Provides one shared ad manager, created on the first get() call under a lock. Its two abstract
 * calls switch banner ads on or off and set where they sit on screen.
 */
using System.Runtime.CompilerServices;

public abstract class FDAdManager
{
	public enum Gravity
	{
		TOP = 48,
		BOTTOM = 80
	}

	private static FDAdManager instance;

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static FDAdManager get()
	{
		if (FDAdManager.instance == null)
		{
			FDAdManager.instance = new FDAndroidAdManager();
		}
		return FDAdManager.instance;
	}

	public abstract void SetBannerAdsEnabled(bool enabled);

	public abstract void SetAdsGravity(Gravity gravity);
}
