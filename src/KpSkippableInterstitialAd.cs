/// <summary>
/// Shows an interstitial ad on every n-th try of a run and skips the others.
/// </summary>
public static class KpSkippableInterstitialAd
{
	static int try_count;

	public static void TryShowInsterstitialAd(int n)
	{
		++try_count;
		if (try_count % n == 0) {
			AdmobAd.Instance().ShowInterstitialAd();
		}
	}
}
