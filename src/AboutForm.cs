namespace ClickOnApp;

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public partial class AboutForm : Form
{
    public bool IsFirstRun { get; set; }
    public bool IsAccepted { get; private set; } = false;

    public AboutForm()
    {
        InitializeComponent();
    }

    private void label2_Click(object sender, EventArgs e)
    {
    }

    private void AboutForm_Load(object sender, EventArgs e)
    {
        if (IsFirstRun)
        {
            btnCloseAbout.Text = "Accept";
            btnReject.Visible = true;
        }

        rtbTermsAndConditions.Rtf = @"{\rtf1\ansi\deff0
{\b TERMS AND CONDITIONS}\par
Last Updated: June 10, 2025\par
\par
Thank you for using this application developed and owned by {\b SydeNex} (""we"", ""our"", ""us""). By using this software, you (""the user"") agree to the following terms and conditions. Please read them carefully before proceeding.\par
\par
{\b 1. PURPOSE AND FUNCTIONALITY}\par
This application helps automate {\b mouse actions} on windows for productivity, testing, or accessibility. It allows users to define sequences including clicks, hovers, double-clicks, and position-based behaviors for one or multiple windows.\par
\par
{\b 2. ACCEPTABLE USE POLICY}\par
This software is intended for lawful and personal use only. Misuse or using the app for malicious or unethical actions is strictly prohibited. You are solely responsible for how you use this app.\par
\par
{\b 3. DEVICE LIMITATIONS}\par
A valid license permits usage on up to {\b five (5)} unique devices. Attempts to bypass this restriction may result in license termination.\par
\par
{\b 4. LICENSE VALIDATION}\par
License validation is performed internally by the application to ensure authenticity and compliance. Tampering with validation mechanisms or unauthorized usage may result in revocation of access.\par
\par
{\b 5. TRIAL PERIOD}\par
Users are offered a limited-time trial. After expiry, a valid license is required to continue using the application.\par
\par
{\b 6. PAYMENT AND COST}\par
License fees are shown at the time of purchase. Prices are subject to change in the future without prior notice.\par
\par
{\b 7. NO GUARANTEE}\par
This app is thoroughly tested, but we do not guarantee uninterrupted, error-free performance. We take no responsibility for any loss, malfunction, or disruption arising from use of the application.\par
\par
{\b 8. DISCONTINUATION}\par
We reserve the right to update or discontinue the application at any time without prior notice.\par
\par
{\b 9. COPYRIGHT}\par
All rights reserved. {\b \i \cf1 © 2025 SydeNex}. Unauthorized copying, redistribution, or modification is strictly prohibited.\par
\par
By continuing to use this application, you acknowledge that you have read, understood, and agreed to these terms.\par
}";
    }

    private void btnCloseAbout_Click(object sender, EventArgs e)
    {
        IsAccepted = true;
        Close();
    }

    private void btnReject_Click(object sender, EventArgs e)
    {
        IsAccepted = false;
        Close();
    }

    private void llEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        OpenUrl("mailto:support@mouse-tool.example");
    }

    private void llWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        OpenUrl("https://www.mouse-tool.example");
    }

    private void OpenUrl(string url)
    {
        try
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            else
            {
                MessageBox.Show("Only supported on Windows.", "Unsupported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("Unable to open link: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
