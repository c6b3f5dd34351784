// Stand-in for the Heyzap ads SDK: the interstitial that the game fetches and shows, shown as a printed line.
namespace Heyzap
{
	public class HZInterstitialAd
	{
		public static void fetch() { }
		public static void show() { System.Console.WriteLine("ad: Heyzap interstitial shown"); }
	}
}
