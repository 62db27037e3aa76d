// Stand-in for Android and its Support library, which can't be had here, and a phone that starts the app.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware.Fingerprints;
using Android.OS;
using Android.Views;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string UseFingerprint = "android.permission.USE_FINGERPRINT";
        }
    }

    public static class Phone
    {
        public static readonly HashSet<string> Granted = new HashSet<string>();
        public static FingerprintManager Sensor = new FingerprintManager();
        public static Activity Top;

        public static void Main()
        {
            Grant();
            Launch();
            Print();

            string sLine;

            while ((sLine = Console.ReadLine()) != null)
            {
                if (sLine == "finger good" || sLine == "finger bad")
                {
                    Sensor.Touch(sLine == "finger good");
                    Print();
                }
            }
        }

        public static void Grant()
        {
            foreach (UsesPermissionAttribute permission in typeof(Phone).Assembly.GetCustomAttributes<UsesPermissionAttribute>())
            {
                Granted.Add(permission.Name);
            }
        }

        public static void Launch()
        {
            Type main = typeof(Phone).Assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            new Context().StartActivity(new Intent(null, main));
        }

        public static void Print() => Console.WriteLine(Top.ContentView + Environment.NewLine + "--");
    }
}

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class UsesPermissionAttribute : Attribute
    {
        public UsesPermissionAttribute(string name) => Name = name;

        public string Name { get; }
    }

    public class Activity : Context
    {
        internal View ContentView { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        /// <summary>
        /// Passes a null bundle every time, where Android passes the saved state on re-creation.
        /// </summary>
        internal void Create() => OnCreate(null);

        public void SetContentView(View view) => ContentView = view;
    }
}

namespace Android.Content
{
    public class Context
    {
        public const string FingerprintService = "fingerprint";

        /// <summary>
        /// Only "fingerprint" is known here, giving the shared Phone.Sensor; any other name gives
        /// null, unlike Android, which returns its other system services.
        /// </summary>
        public object GetSystemService(string name) => name == FingerprintService ? Phone.Sensor : null;

        public void StartActivity(Intent intent)
        {
            // The activity is built and its OnCreate runs at once, before this returns, whereas
            // Android launches activities later through the system.
            Activity activity = (Activity)Activator.CreateInstance(intent.Type);
            activity.Create();
            Phone.Top = activity;
        }
    }

    public class Intent
    {
        public Intent(Context packageContext, Type type) => Type = type;

        internal Type Type { get; }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Granted,
        Denied
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// Permissions count as granted only after Phone.Grant copies the assembly's UsesPermission
        /// attributes, unlike Android, where a normal manifest permission such as USE_FINGERPRINT
        /// is granted at install.
        /// </summary>
        public static Permission CheckSelfPermission(Context context, string permission) =>
            Phone.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
    }
}

namespace Android.OS
{
    public class Bundle { }

    public class CancellationSignal { }
}

namespace Android.Hardware.Fingerprints
{
    public class FingerprintManager
    {
        private AuthenticationCallback _callback;

        public void Authenticate(CryptoObject crypto, CancellationSignal cancel, int flags, AuthenticationCallback callback, object handler) =>
            _callback = callback;

        // The sensor: a matching finger ends the authentication
        public void Touch(bool bMatches)
        {
            AuthenticationCallback callback = _callback;

            if (bMatches)
            {
                _callback = null;
                callback?.OnAuthenticationSucceeded(new AuthenticationResult());
            }
            else
            {
                callback?.OnAuthenticationFailed();
            }
        }

        public abstract class AuthenticationCallback
        {
            public virtual void OnAuthenticationFailed() { }

            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
        }

        public class CryptoObject { }

        public class AuthenticationResult { }
    }
}

namespace Android.Views
{
    public class View
    {
        public View(Context context) { }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Long
    }

    public class Toast
    {
        private string _sText;

        // An id's low 16 bits are the string's place in Strings.xml
        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            XDocument strings = XDocument.Load(typeof(Toast).Assembly.GetManifestResourceStream("Strings.xml"));
            return new Toast { _sText = strings.Root.Elements("string").ElementAt(resId & 0xFFFF).Value };
        }

        public void Show() => Console.WriteLine("toast: " + _sText);
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; }

        public override string ToString() => Text;
    }

    public class LinearLayout : View
    {
        private readonly List<View> _views = new List<View>();

        public LinearLayout(Context context) : base(context) { }

        public void AddView(View view) => _views.Add(view);

        public override string ToString() => string.Join(Environment.NewLine, _views);
    }
}
