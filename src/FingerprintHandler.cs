/*
 * Receives fingerprint authentication callbacks for a context. Starting authentication needs the
 * fingerprint permission. A rejected finger shows a toast. A match sets the shared
 * Global.Authenticated flag and opens MainActivity.
 */
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Hardware.Fingerprints;
using Android.OS;
using Android.Support.V4.Content;
using Android.Widget;

namespace PasswordSaver
{
    internal class FingerprintHandler : FingerprintManager.AuthenticationCallback
    {

        private readonly Context mainActivity;
        public FingerprintHandler(Context mainActivity)
        {
            this.mainActivity = mainActivity;
        }
        internal void StartAuthentication(FingerprintManager fingerprintManager, FingerprintManager.CryptoObject cryptoObject)
        {
            // The signal is created but kept nowhere else, so nothing outside this method can
            // cancel the listening.
            CancellationSignal cancellationSignal = new CancellationSignal();
            //Check if the app has permission to use fingerprint authentications
            if (ContextCompat.CheckSelfPermission(mainActivity, Manifest.Permission.UseFingerprint) != Permission.Granted)
            {
                // Without the permission the method returns quietly and no callback ever fires.
                return;
            }
            //Start listening for authentication events
            fingerprintManager.Authenticate(cryptoObject, cancellationSignal, 0, this, null);
        }
        /// <summary>
        /// Called for each unrecognised finger while listening goes on, so several toasts can
        /// appear in a row.
        /// </summary>
        public override void OnAuthenticationFailed()
        {
            Toast.MakeText(mainActivity, Resource.String.fingerprintNotMatch, ToastLength.Long).Show();
        }
        public override void OnAuthenticationSucceeded(FingerprintManager.AuthenticationResult result)
        {
            // The flag is set before the activity is started.
            Global.Authenticated = true;
            mainActivity.StartActivity(new Intent(this.mainActivity, typeof(MainActivity)));
        }
    }
}
