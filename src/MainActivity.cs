/*
 * Builds the launcher screen: unauthenticated, it starts fingerprint authentication and shows just
 * an ad banner; authenticated with a readable NIP, it lists the decrypted records above the
 * banner.
 */
using System;
using Android.App;
using Android.Gms.Ads;
using Android.Hardware.Fingerprints;
using Android.OS;
using Android.Widget;

[assembly: UsesPermission(Android.Manifest.Permission.UseFingerprint)]

namespace PasswordSaver
{
    [Activity(Label = "PasswordSaver", MainLauncher = true)]
    public class MainActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            LinearLayout layout = new LinearLayout(this);
            Actions actions = new Actions();

            if (!Global.Authenticated)
            {
                new FingerprintHandler(this).StartAuthentication((FingerprintManager)GetSystemService(FingerprintService), null);
            }
            else if (actions.ReadNip())
            {
                // Newlines go first, so "#P;\nA;\nB;\n" becomes "#P;A;B;" and splits into #P, A,
                // B, dropping the empty tail.
                string[] dataRaw = actions.ReadFile().Replace("\n", string.Empty).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // Index 0 is the '#' NIP record, so only A and B are shown.
                for (int i = 1; i < dataRaw.Length; i++)
                {
                    layout.AddView(new TextView(this) { Text = actions.DecryptString(dataRaw[i]) });
                }
            }

            layout.AddView(AdWrapper.ConstructStandardBanner(this, AdSize.SmartBanner, "ca-app-pub-3940256099942544/6300978111").CustomBuild());
            SetContentView(layout);
        }
    }
}
