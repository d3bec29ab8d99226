/*
 * Lets the user enter an email and license key to register this device, and offers a purchase link
 * fetched from the store. On load, the price request fills the Buy Now button text and stores the
 * link in its Tag, which the click handler opens. Register passes the trimmed inputs to
 * PaymentGatewayHelper.RegisterLicenseForEmailAsync. On success it tells an owning ClickOnForm and
 * then closes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ClickOnApp
{
    public class RegistrationForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label label1;
        private TextBox tbEmail;
        private Label label2;
        private TextBox tbLicenseKey;
        private Button btnRegister;
        private Button btnBuyNow;

        public RegistrationForm()
        {
            InitializeComponent();
        }

        private async void btnRegister_Click(object sender, EventArgs e)
        {
            string email = tbEmail.Text.Trim();
            string licenseKey = tbLicenseKey.Text.Trim();
            // Inputs are trimmed first, so a field holding only spaces is rejected here.
            if (string.IsNullOrWhiteSpace(email) || string.IsNullOrWhiteSpace(licenseKey))
            {
                MessageBox.Show("Please enter both email and license key.");
                return;
            }

            try
            {
                // Show waiting cursor and disable controls
                this.Cursor = Cursors.WaitCursor;
                // Disabling the button stops a second click from starting another registration
                // while the first awaits.
                btnRegister.Enabled = false;

                var licenseData = await PaymentGatewayHelper.RegisterLicenseForEmailAsync(email, licenseKey);

                if (licenseData == null)
                {
                    MessageBox.Show("Registration failed. Please check your License Key or Email and try again.");
                }
                else
                {
                    // The main form is updated only when this dialog was shown with a ClickOnForm
                    // as its Owner; otherwise only the message appears.
                    if (this.Owner is ClickOnForm clickOnForm)
                    {
                        clickOnForm.MarkAsRegistered();
                    }
                    MessageBox.Show("Registration successful.");
                    this.Close();
                }
            }
            finally
            {
                // Restore cursor and enable controls
                this.Cursor = Cursors.Default;
                // Runs after success, failure or an exception, including after Close.
                btnRegister.Enabled = true;
            }
        }

        private async void RegistrationForm_Load(object sender, EventArgs e)
        {
            await LoadPriceAsync();
        }

        private async Task LoadPriceAsync()
        {
            // These fixed values form the price URL path, e.g. /price/ClickOnApp/1.0.0.
            string appName = "ClickOnApp";
            string appVersion = "1.0.0";

            try
            {
                var client = new System.Net.Http.HttpClient();
                client.DefaultRequestHeaders.Add("x-api-key", AppConfig.ApiKey);
                string url = $"{AppConfig.ApiBaseUrl}/price/{appName}/{appVersion}";

                var response = await client.GetAsync(url);
                if (!response.IsSuccessStatusCode)
                {
                    // Leaves the designer text and a null Tag, so clicking Buy Now then does
                    // nothing.
                    return;
                }

                string json = await response.Content.ReadAsStringAsync();
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    var root = doc.RootElement;
                    string cost = root.GetProperty("cost").GetString();
                    string link = root.GetProperty("registrationLink").GetString();

                    // The dollar sign before the braces is literal text, so a cost of 9.99 shows
                    // as Buy Now only for $9.99.
                    btnBuyNow.Text = $"Buy Now only for ${cost}";
                    btnBuyNow.Tag = link;
                }
            }
            catch
            {
                // An exception leaves Tag unset, so the button only gets a plain label and opens
                // nothing.
                btnBuyNow.Text = "Buy Now";
            }
        }

        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            if (btnBuyNow.Tag is string url && !string.IsNullOrWhiteSpace(url))
            {
                // UseShellExecute lets the system open the URL in the default browser instead of
                // treating it as an executable.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true
                });
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbLicenseKey = new System.Windows.Forms.TextBox();
            this.btnRegister = new System.Windows.Forms.Button();
            this.btnBuyNow = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(38, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Email";
            //
            // tbEmail
            //
            this.tbEmail.Location = new System.Drawing.Point(124, 23);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(345, 23);
            this.tbEmail.TabIndex = 1;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(38, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "License Key";
            //
            // tbLicenseKey
            //
            this.tbLicenseKey.Location = new System.Drawing.Point(124, 66);
            this.tbLicenseKey.Name = "tbLicenseKey";
            this.tbLicenseKey.Size = new System.Drawing.Size(345, 23);
            this.tbLicenseKey.TabIndex = 3;
            //
            // btnRegister
            //
            this.btnRegister.Location = new System.Drawing.Point(332, 117);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(137, 30);
            this.btnRegister.TabIndex = 4;
            this.btnRegister.Text = "Register";
            this.btnRegister.UseVisualStyleBackColor = true;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            //
            // btnBuyNow
            //
            this.btnBuyNow.Location = new System.Drawing.Point(38, 117);
            this.btnBuyNow.Name = "btnBuyNow";
            this.btnBuyNow.Size = new System.Drawing.Size(288, 30);
            this.btnBuyNow.TabIndex = 5;
            this.btnBuyNow.Text = "Buy Now ";
            this.btnBuyNow.UseVisualStyleBackColor = true;
            this.btnBuyNow.Click += new System.EventHandler(this.btnBuyNow_Click);
            //
            // RegistrationForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 159);
            this.Controls.Add(this.btnBuyNow);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.tbLicenseKey);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbEmail);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegistrationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Registration";
            this.Load += new System.EventHandler(this.RegistrationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
