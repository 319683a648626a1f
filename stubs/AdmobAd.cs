// Stand-in for the AdMob plug-in's AdmobAd: it shows no ad, and prints a line where an interstitial would load or show.
public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() { return instance; }

    public void LoadInterstitialAd(bool value) { System.Console.WriteLine("ad: interstitial loaded"); }

    public void ShowInterstitialAd() { System.Console.WriteLine("ad: interstitial shown"); }
}
