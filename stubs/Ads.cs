// Stand-in for Google Mobile Ads, which can't be had here: an AdView keeps its request and fetches no ad.
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdView : View
    {
        private AdRequest _request;

        public AdView(Context context) : base(context) { }

        public AdSize AdSize { get; set; }

        public string AdUnitId { get; set; }

        public void LoadAd(AdRequest request) => _request = request;

        public override string ToString() => "banner " + AdUnitId + (_request != null ? ": ad requested" : ": no ad");
    }
}
