/*
 * Runs the app end to end on the stub phone: each test resets shared static state, seeds the
 * password file through Actions with a '#'-prefixed encrypted NIP record followed by encrypted
 * entries, launches the MainLauncher activity, then drives the fingerprint sensor and compares
 * console output, or Global.Authenticated, with the expected screen.
 */
using System;
using System.IO;
using Android;
using Android.Hardware.Fingerprints;
using PasswordSaver;
using Xunit;

public class AppTests
{
    /// <summary>
    /// Matches Phone.Print for a screen holding only the banner: the AdView text, a newline, "--"
    /// and the newline WriteLine adds.
    /// </summary>
    private const string Banner = "banner ca-app-pub-3940256099942544/6300978111: ad requested\n--\n";

    static AppTests()
    {
        // Runs once for the class, pointing HOME at a fresh random temp folder with a Documents
        // subfolder so stored state starts empty.
        string sHome = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(sHome, "Documents"));
        Environment.SetEnvironmentVariable("HOME", sHome);
    }

    private readonly StringWriter _printed = new StringWriter();

    public AppTests()
    {
        // xUnit builds a new instance per test, so this undoes statics left by earlier tests: the
        // flag, granted permissions, a sensor with a pending callback, the file; output is
        // captured for assertions.
        Global.Authenticated = false;
        Phone.Granted.Clear();
        Phone.Sensor = new FingerprintManager();
        new Actions().ClearFile();
        Console.SetOut(_printed);
    }

    private static void Start(string sNip, params string[] entries)
    {
        Actions actions = new Actions();
        actions.WriteFile("#" + actions.EncryptString(sNip) + ";");
        actions.EncryptionKey = sNip;

        foreach (string sEntry in entries)
        {
            actions.WriteFile(actions.EncryptString(sEntry) + ";");
        }

        // Grant must precede Launch; WithoutPermissionNoFingerUnlocks launches ungranted and
        // expects a good finger to leave the app locked.
        Phone.Grant();
        Phone.Launch();
    }

    [Fact]
    public void FileKeepsWrittenLinesUntilCleared()
    {
        Actions actions = new Actions();
        actions.WriteFile("a;");
        actions.WriteFile("b;");
        Assert.Equal("a;\nb;\n", actions.ReadFile());

        actions.ClearFile();
        Assert.Equal("", actions.ReadFile());
    }

    [Fact]
    public void RecordDecryptsOnlyWithItsNip()
    {
        Actions actions = new Actions { EncryptionKey = "1234" };
        string sRecord = actions.EncryptString("mail: sécret");
        Assert.Equal("mail: sécret", actions.DecryptString(sRecord));

        actions.EncryptionKey = "4321";
        Assert.Equal("", actions.DecryptString(sRecord));
        Assert.Equal("", actions.DecryptString("not base64"));
    }

    [Fact]
    public void ReadNipLoadsOnlyAHashRecord()
    {
        Actions actions = new Actions();
        Assert.False(actions.ReadNip());

        actions.WriteFile(actions.EncryptString("1234") + ";");
        Assert.False(actions.ReadNip());

        actions.ClearFile();
        Start("1234");
        Assert.True(actions.ReadNip());
        Assert.Equal("1234", actions.EncryptionKey);
    }

    [Fact]
    public void StartShowsLockedScreenWithLoadedBanner()
    {
        Start("1234", "mail: s3cret");

        Phone.Print();
        Assert.Equal(Banner, _printed.ToString());
    }

    [Fact]
    public void GoodFingerShowsDecryptedEntries()
    {
        Start("1234", "mail: s3cret", "bank: 0042");
        Phone.Sensor.Touch(true);
        Phone.Print();

        Assert.True(Global.Authenticated);
        Assert.Equal("mail: s3cret\nbank: 0042\n" + Banner, _printed.ToString());
    }

    [Fact]
    public void BadFingerShowsToastAndStaysLocked()
    {
        Start("1234");
        Phone.Sensor.Touch(false);

        Assert.Equal("toast: Fingerprint does not match\n", _printed.ToString());
        Assert.False(Global.Authenticated);
    }

    [Fact]
    public void WithoutPermissionNoFingerUnlocks()
    {
        Phone.Launch();
        Phone.Sensor.Touch(true);

        Assert.False(Global.Authenticated);
    }
}
