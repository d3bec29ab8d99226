/*
 * Keeps a per-device license record in a remote store keyed by the device fingerprint, and checks
 * license keys against a separate license service. ValidateUserLicense loads or creates the record
 * and works out the trial state. The two register methods verify a key, read the buyer email and
 * write a registered record back. Every call opens its own HttpClient and sends the key header its
 * service expects. Any exception in the store helpers or in RegisterLicenseForEmailAsync ends the
 * process through ShowConnectionErrorAndExit instead of returning to the caller.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace ClickOnApp
{
    public class PaymentGatewayHelper
    {
        /// <summary>
        /// Represents the license data.
        /// </summary>
        public class LicenseData
        {
            /// <summary>
            /// Property names are serialized as written, so the store's JSON must use the same
            /// names and casing for default System.Text.Json deserialization to fill them.
            /// </summary>
            public string Email { get; set; }
            public string DeviceFingerprint { get; set; }
            /// <summary>
            /// UTC time the trial began; TrialDaysUsed is recomputed from it on each validation
            /// rather than counted up.
            /// </summary>
            public DateTime TrialStartDate { get; set; }
            public int TrialDaysUsed { get; set; }
            public bool Registered { get; set; }
            public string LicenseKey { get; set; }
        }

        /// <summary>
        /// Trial length in days; a trial is expired once the whole days elapsed reach this value.
        /// </summary>
        private const int MaxTrialDays = 14;

        /// <summary>
        /// Validates whether the current user has a valid license.
        /// If no valid license is found, starts or continues the trial.
        /// </summary>
        /// <param name="updateTrialLabel">Callback to update a label in the UI indicating trial days left.</param>
        /// <param name="setTrialExpired">Callback to set a flag if the trial has expired.</param>
        /// <returns>The current LicenseData object with user info.</returns>
        public static async Task<LicenseData> ValidateUserLicense(Action<string> updateTrialLabel, Action<bool> setTrialExpired)
        {
            // The fingerprint is both the lookup key and the URL segment under which the record is
            // saved.
            var fingerprint = WindowsHelper.GetDeviceFingerprint();
            var license = await LoadLicenseFromAWS(fingerprint);

            bool newTrial = false;
            // A null here covers both a missing record and any non-success status from the store,
            // so either one starts a fresh trial; a thrown error has already exited the process.
            if (license == null)
            {
                newTrial = true;
                license = new LicenseData
                {
                    Email = "",
                    DeviceFingerprint = fingerprint,
                    TrialStartDate = DateTime.UtcNow,
                    TrialDaysUsed = 0,
                    Registered = false,
                    LicenseKey = ""
                };
                // Saved at once so the start date is fixed on the server; newTrial then skips the
                // second save below.
                await SaveLicenseToAWS(license);
            }

            // If registered, no trial logic needed
            if (license.Registered)
            {
                // Registered devices get an empty label and return without the trial date being
                // read or saved.
                updateTrialLabel("");
                return license;
            }

            // Otherwise, compute trial
            license.TrialDaysUsed = (int)(DateTime.UtcNow - license.TrialStartDate).TotalDays;

            // The cast truncates toward zero: a start 13.9 days ago gives 13 and the label reads
            // 13 of 14 days, while exactly 14.0 days gives 14 and the trial is reported expired. A
            // start date in the future yields a negative count and falls in the else branch.
            if (license.TrialDaysUsed >= MaxTrialDays)
            {
                updateTrialLabel($"{MaxTrialDays} Days Trial expired.");
                setTrialExpired(true);
            }
            else
            {
                license.TrialDaysUsed = (int)(DateTime.UtcNow - license.TrialStartDate).TotalDays;
                updateTrialLabel?.Invoke($"Trial: {license.TrialDaysUsed} of {MaxTrialDays} days used");
                setTrialExpired(false);
            }

            // Only an existing record is saved again, storing the refreshed day count.
            if (!newTrial)
            {
                await SaveLicenseToAWS(license);
            }

            return license;
        }

        /// <summary>
        /// Attempts to register this device for the given email.
        /// Checks remote license usage count (max 5) before registering.
        /// </summary>
        /// <param name="enteredEmail">The email to bind this license to.</param>
        /// <returns>The registered license data if successful, null otherwise.</returns>
        public static async Task<LicenseData> RegisterLicenseForEmailAsync(string enteredEmail, string licenseKey)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    // The license service authenticates with this header, which is separate from
                    // the x-api-key used for the record store.
                    client.DefaultRequestHeaders.Add("product-secret-key", ProductSecretKey);
                    var verifyResponse = await client.GetAsync($"{LicenseServiceUrl}/api/v2/license/verify?license_key={licenseKey}");
                    if (!verifyResponse.IsSuccessStatusCode) return null;
                    var verifyJson = await verifyResponse.Content.ReadAsStringAsync();
                    // Expects a root object with a data property holding enabled and buyer_email;
                    // a missing property or wrong type throws and lands in the catch, which exits.
                    using var doc = JsonDocument.Parse(verifyJson);
                    var data = doc.RootElement.GetProperty("data");

                    bool valid = data.GetProperty("enabled").GetBoolean();
                    if (!valid) return null;

                    var buyerEmail = data.GetProperty("buyer_email").GetString();
                    if (!string.Equals(buyerEmail, enteredEmail, StringComparison.OrdinalIgnoreCase))
                        return null;

                    // Query license count for email from AWS
                    var devices = await GetRegisteredDevicesForEmail(enteredEmail);
                    var currentFingerprint = WindowsHelper.GetDeviceFingerprint();
                    // Records for this same device are excluded, so registering a machine again is
                    // not counted. With four other registered devices the count is 4 and
                    // registration goes ahead; with five it is refused.
                    int count = devices.Count(d => d.Registered && d.DeviceFingerprint != currentFingerprint);
                    if (count >= 5)
                    {
                        // Too many registrations
                        return null;
                    }
                    // Save to the server and register
                    LicenseData license = new LicenseData
                    {
                        Email = enteredEmail,
                        DeviceFingerprint = currentFingerprint,
                        TrialStartDate = DateTime.UtcNow,
                        TrialDaysUsed = 0,
                        Registered = true,
                        LicenseKey = licenseKey
                    };
                    // The new record replaces the stored one for this fingerprint, with a fresh
                    // TrialStartDate and Registered set.
                    await SaveLicenseToAWS(license);
                    return license;
                }
            }
            catch
            {
                ShowConnectionErrorAndExit();
                // Not reached in normal flow because Environment.Exit ends the process; it only
                // satisfies the return type.
                return null;
            }
        }

        /// <summary>
        /// Attempts to register this device (by reading the email from the license verification).
        /// </summary>
        /// <returns>True if successful, false otherwise.</returns>
        public static async Task<bool> RegisterLicenseAsync(string licenseKey)
        {
            // There is no catch in this method, so HTTP or JSON exceptions from the license
            // service reach the caller; only the store helpers exit on failure.
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Add("product-secret-key", ProductSecretKey);
            var verifyResponse = await client.GetAsync($"{LicenseServiceUrl}/api/v2/license/verify?license_key={licenseKey}");
            if (!verifyResponse.IsSuccessStatusCode) return false;
            var verifyJson = await verifyResponse.Content.ReadAsStringAsync();
            using var doc = JsonDocument.Parse(verifyJson);
            var data = doc.RootElement.GetProperty("data");
            if (!data.GetProperty("enabled").GetBoolean()) return false;
            string email = data.GetProperty("buyer_email").GetString();

            // Register usage
            var fingerprint = WindowsHelper.GetDeviceFingerprint();
            // Usage is reported with a form-encoded PUT after verification, and the store is
            // updated only if both calls succeed.
            var usageResponse = await client.PutAsync($"{LicenseServiceUrl}/api/v2/license/usage",
                new StringContent($"license_key={licenseKey}", System.Text.Encoding.UTF8, "application/x-www-form-urlencoded"));
            if (!usageResponse.IsSuccessStatusCode) return false;

            // Update AWS license
            var license = await LoadLicenseFromAWS(fingerprint) ?? new LicenseData();
            // An existing record keeps its trial fields; when none exists, a new LicenseData is
            // used whose TrialStartDate is the DateTime default value.
            license.Email = email;
            license.DeviceFingerprint = fingerprint;
            license.Registered = true;
            license.LicenseKey = licenseKey;
            await SaveLicenseToAWS(license);
            return true;
        }

        private const string ProductSecretKey = "YOUR_PRODUCT_SECRET_KEY";

        /// <summary>
        /// Read from the environment on every access, falling back to the built-in address when the
        /// variable is unset.
        /// </summary>
        private static string LicenseServiceUrl => Environment.GetEnvironmentVariable("APP_LICENSE_SERVICE_URL") ?? "https://payhip.com";

        private static async Task<LicenseData> LoadLicenseFromAWS(string fingerprint)
        {
            try
            {
                using var client = new HttpClient();
                client.DefaultRequestHeaders.Add("x-api-key", AppConfig.ApiKey);
                var url = $"{AppConfig.ApiBaseUrl}/license/{fingerprint}";
                var resp = await client.GetAsync(url);
                // A non-success status returns null, which ValidateUserLicense treats as no
                // record.
                if (!resp.IsSuccessStatusCode) return null;
                var json = await resp.Content.ReadAsStringAsync();
                return JsonSerializer.Deserialize<LicenseData>(json);
            }
            catch
            {
                ShowConnectionErrorAndExit();
                return null;
            }
        }

        private static async Task SaveLicenseToAWS(LicenseData data)
        {
            try
            {
                using var client = new HttpClient();
                client.DefaultRequestHeaders.Add("x-api-key", AppConfig.ApiKey);
                var url = $"{AppConfig.ApiBaseUrl}/license/{data.DeviceFingerprint}";
                var json = JsonSerializer.Serialize(data);
                var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
                // Only a thrown exception reaches the exit path; the status of a completed
                // response is not read, and the call returns normally.
                var resp = await client.PostAsync(url, content);
            }
            catch
            {
                ShowConnectionErrorAndExit();
            }
        }

        private static void ShowConnectionErrorAndExit()
        {
            System.Windows.Forms.MessageBox.Show(
                "Unable to connect to our server. Please check your internet connection and try again.",
                "Connection Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error
            );
            // Exit code 1 ends the process after the user dismisses the dialog, so callers never
            // resume after this call.
            Environment.Exit(1);
        }

        public static async Task<System.Collections.Generic.List<LicenseData>> GetRegisteredDevicesForEmail(string email)
        {
            try
            {
                using var client = new HttpClient();
                client.DefaultRequestHeaders.Add("x-api-key", AppConfig.ApiKey);
                // The email is escaped because it forms a path segment, e.g. @ becomes %40.
                var url = $"{AppConfig.ApiBaseUrl}/devices/{System.Uri.EscapeDataString(email)}";
                var resp = await client.GetAsync(url);
                // An empty list makes the device count zero, so a failed lookup does not block
                // registration.
                if (!resp.IsSuccessStatusCode) return new System.Collections.Generic.List<LicenseData>();
                var json = await resp.Content.ReadAsStringAsync();
                return JsonSerializer.Deserialize<System.Collections.Generic.List<LicenseData>>(json);
            }
            catch
            {
                ShowConnectionErrorAndExit();
                return new System.Collections.Generic.List<LicenseData>();
            }
        }
    }
}
