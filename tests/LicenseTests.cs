using System.Text.Json;
using Xunit;

namespace ClickOnApp.Tests;

// Runs against stubs/license_server.py, whose data file tests/run.sh names in LICENSE_DATA.
public class LicenseTests
{
    /// <summary>
    /// The stub's data file; each test overwrites it.
    /// </summary>
    private static readonly string DataFile = Environment.GetEnvironmentVariable("LICENSE_DATA");
    private static readonly string Fingerprint = WindowsHelper.GetDeviceFingerprint();

    private static void WriteRecord(DateTime trialStart, bool registered)
    {
        // Keyed by device fingerprint, matching the stub's stored layout.
        var record = new PaymentGatewayHelper.LicenseData { DeviceFingerprint = Fingerprint, TrialStartDate = trialStart, Registered = registered };
        File.WriteAllText(DataFile, JsonSerializer.Serialize(new Dictionary<string, object> { [Fingerprint] = record }));
    }

    private static PaymentGatewayHelper.LicenseData StoredRecord() =>
        JsonSerializer.Deserialize<Dictionary<string, PaymentGatewayHelper.LicenseData>>(File.ReadAllText(DataFile))[Fingerprint];

    private static async Task<(string Label, bool Expired, PaymentGatewayHelper.LicenseData License)> Validate()
    {
        string label = null;
        // Starts true, so the not-expired assertion only passes if the callback ran.
        bool expired = true;
        var license = await PaymentGatewayHelper.ValidateUserLicense(text => label = text, value => expired = value);
        return (label, expired, license);
    }

    [Fact]
    public async Task NewDeviceStartsTrialThatLaterExpires()
    {
        // An empty object means no record for this device, so validation starts a trial.
        File.WriteAllText(DataFile, "{}");

        var first = await Validate();
        var started = StoredRecord();
        var second = await Validate();

        Assert.Equal(("Trial: 0 of 14 days used", false), (first.Label, first.Expired));
        Assert.False(started.Registered);
        // A second validation must not restart the trial.
        Assert.Equal(started.TrialStartDate, StoredRecord().TrialStartDate);
        Assert.Equal(first.Label, second.Label);

        // Fifteen days back is past the 14-day trial.
        WriteRecord(DateTime.UtcNow.AddDays(-15), registered: false);
        var expired = await Validate();
        Assert.Equal(("14 Days Trial expired.", true), (expired.Label, expired.Expired));
    }

    [Fact]
    public async Task RegisteredDeviceShowsNoTrial()
    {
        WriteRecord(DateTime.UtcNow.AddDays(-30), registered: true);

        var result = await Validate();

        Assert.Equal("", result.Label);
        Assert.True(result.License.Registered);
    }

    [Fact]
    public async Task RefusedLicenseKeyRegistersNothing()
    {
        WriteRecord(DateTime.UtcNow, registered: false);

        // Null means the key was refused, and the stored record must stay unregistered.
        Assert.Null(await PaymentGatewayHelper.RegisterLicenseForEmailAsync("user@mouse-tool.example", "KEY-1234"));
        Assert.False(StoredRecord().Registered);
    }
}
