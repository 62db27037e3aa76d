/*
 * Creates a banner AdView with a given size and unit id; the extension method then loads it with a
 * plain request.
 */
using Android.Content;
using Android.Gms.Ads;

namespace PasswordSaver
{

 public static class AdWrapper
    {
        public static AdView ConstructStandardBanner(Context con, AdSize adsize, string UnitID)
        {
            AdView adView = new AdView(con);
            adView.AdSize = adsize;
            adView.AdUnitId = UnitID;
            return adView;

        }

        /// <summary>
        /// Returns the same view so building and loading chain in one expression.
        /// </summary>
        public static AdView CustomBuild(this AdView ad)
        {
            AdRequest.Builder builder = new AdRequest.Builder();
            ad.LoadAd(builder.Build());
            return ad;
        }

    }
}
