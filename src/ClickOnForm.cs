namespace ClickOnApp;

using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

public partial class ClickOnForm : Form
{
    /// <summary>
    /// Milliseconds on the TickCount scale, compared against tick differences in RunActionsAsync.
    /// </summary>
    private const int OwnInputMargin = 100;
    private bool trialExpired;
    private bool settingsLoaded;
    private CancellationTokenSource cancellation;
    /// <summary>
    /// Set at construction, so before any action runs, input counts as the user's once it comes
    /// more than OwnInputMargin after the form was created.
    /// </summary>
    private int lastOwnInputTick = Environment.TickCount;

    public ClickOnForm()
    {
        InitializeComponent();
        // Combo cells may only hold these display names. ShowSettings and DefaultValuesNeeded must
        // supply display names, not stored ones.
        colAction.Items.AddRange(ValueMappings.ActionValueToDisplay.Values.ToArray());
        colPosition.Items.AddRange(ValueMappings.PositionValueToDisplay.Values.ToArray());
    }

    private async void ClickOnForm_Load(object sender, EventArgs e)
    {
        // A missing settings file counts as a first run. If the terms are declined, the form
        // closes before settingsLoaded is set, so nothing is saved and the terms show again next
        // launch.
        if (!File.Exists(AppSettings.SettingsFilePath))
        {
            using var terms = new AboutForm { IsFirstRun = true };
            terms.ShowDialog();
            if (!terms.IsAccepted)
            {
                Close();
                return;
            }
        }

        ShowSettings(AppSettings.Load());
        // Set only after the grid is filled. Until then FormClosing does not save, so an early
        // close cannot overwrite the file with an empty grid.
        settingsLoaded = true;

        // The callbacks set the trial label and trialExpired, which btnStart_Click checks before
        // running.
        var license = await PaymentGatewayHelper.ValidateUserLicense(
            text => lblTrial.Text = text,
            expired => trialExpired = expired);
        if (license.Registered)
            MarkAsRegistered();
    }

    internal void ShowSettings(AppSettings settings)
    {
        dgvActions.Rows.Clear();
        foreach (var a in settings.ClickActions)
            dgvActions.Rows.Add(a.WindowTitle, a.Action, a.PositionType, a.MouseX, a.MouseY, a.DelayInterval, a.DelayUnit, a.Occurrences);
        chkMinimizeToTray.Checked = settings.MinimizeToTray;
        chkRepeatClicks.Checked = settings.RepeatClicks;
        chkEnableLogs.Checked = settings.EnableLogs;
        chkSkipIfUserActive.Checked = settings.SkipIfUserActive;
        numIdleSeconds.Value = settings.IdleSeconds;
    }

    internal AppSettings ReadSettings()
    {
        var settings = new AppSettings
        {
            MinimizeToTray = chkMinimizeToTray.Checked,
            RepeatClicks = chkRepeatClicks.Checked,
            EnableLogs = chkEnableLogs.Checked,
            SkipIfUserActive = chkSkipIfUserActive.Checked,
            IdleSeconds = (int)numIdleSeconds.Value
        };
        foreach (DataGridViewRow row in dgvActions.Rows)
        {
            // Skips the grid's uncommitted placeholder row.
            if (row.IsNewRow)
                continue;
            var action = new MouseAction
            {
                WindowTitle = Convert.ToString(row.Cells[colWindowTitle.Index].Value) ?? "",
                Action = ValueMappings.NormalizeAction(Convert.ToString(row.Cells[colAction.Index].Value)),
                PositionType = ValueMappings.NormalizePosition(Convert.ToString(row.Cells[colPosition.Index].Value))
            };
            // An empty or non-numeric cell keeps the MouseAction default instead of failing the
            // whole save.
            if (int.TryParse(Convert.ToString(row.Cells[colMouseX.Index].Value), out int x)) action.MouseX = x;
            if (int.TryParse(Convert.ToString(row.Cells[colMouseY.Index].Value), out int y)) action.MouseY = y;
            if (int.TryParse(Convert.ToString(row.Cells[colDelay.Index].Value), out int delay)) action.DelayInterval = delay;
            // A blank unit keeps the MouseAction default.
            if (row.Cells[colDelayUnit.Index].Value is string unit && unit != "") action.DelayUnit = unit;
            if (int.TryParse(Convert.ToString(row.Cells[colOccurrences.Index].Value), out int n)) action.Occurrences = n;
            settings.ClickActions.Add(action);
        }
        return settings;
    }

    /// <summary>
    /// A new row starts with the same defaults as a new MouseAction, so an untouched row reads back
    /// unchanged.
    /// </summary>
    private void dgvActions_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
    {
        var a = new MouseAction();
        e.Row.Cells[colWindowTitle.Index].Value = a.WindowTitle;
        e.Row.Cells[colAction.Index].Value = a.Action;
        e.Row.Cells[colPosition.Index].Value = a.PositionType;
        e.Row.Cells[colMouseX.Index].Value = a.MouseX;
        e.Row.Cells[colMouseY.Index].Value = a.MouseY;
        e.Row.Cells[colDelay.Index].Value = a.DelayInterval;
        e.Row.Cells[colDelayUnit.Index].Value = a.DelayUnit;
        e.Row.Cells[colOccurrences.Index].Value = a.Occurrences;
    }

    private AppSettings SaveSettings()
    {
        // Commits the cell being edited. Without this, the last typed value is missing from
        // ReadSettings.
        dgvActions.EndEdit();
        var settings = ReadSettings();
        settings.Save();
        return settings;
    }

    private void btnSave_Click(object sender, EventArgs e) => SaveSettings();

    private void ClickOnForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Stops a running sequence. Settings are still saved on close if they were loaded.
        cancellation?.Cancel();
        if (settingsLoaded)
            SaveSettings();
    }

    public void MarkAsRegistered()
    {
        lblTrial.Text = "";
        trialExpired = false;
        btnRegister.Visible = false;
    }

    private void btnRegister_Click(object sender, EventArgs e)
    {
        using var registration = new RegistrationForm();
        registration.ShowDialog(this);
    }

    private void btnAbout_Click(object sender, EventArgs e)
    {
        using var about = new AboutForm();
        about.ShowDialog(this);
    }

    private void Log(string text)
    {
        // Checks the live checkbox rather than the run's settings, so toggling it takes effect
        // mid-run.
        if (chkEnableLogs.Checked)
            lbLogs.Items.Add($"{DateTime.Now:HH:mm:ss} {text}");
    }

    private void ClickOnForm_Resize(object sender, EventArgs e)
    {
        if (WindowState == FormWindowState.Minimized && chkMinimizeToTray.Checked)
        {
            Hide();
            notifyIcon.Visible = true;
        }
    }

    private void notifyIcon_DoubleClick(object sender, EventArgs e)
    {
        Show();
        WindowState = FormWindowState.Normal;
        notifyIcon.Visible = false;
    }

    private async void btnStart_Click(object sender, EventArgs e)
    {
        // Saves before the trial check, so edits persist even when the run is refused.
        var settings = SaveSettings();
        if (trialExpired)
        {
            MessageBox.Show("Your trial has expired. Please register to continue.", "Trial Expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            btnRegister_Click(sender, e);
            return;
        }

        btnStart.Enabled = false;
        btnStop.Enabled = true;
        cancellation = new CancellationTokenSource();
        try
        {
            await RunActionsAsync(settings, cancellation.Token);
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            // Runs after a stop or a failure as well, so Start is never left disabled.
            btnStart.Enabled = true;
            btnStop.Enabled = false;
        }
    }

    private void btnStop_Click(object sender, EventArgs e)
    {
        cancellation?.Cancel();
    }

    internal async Task RunActionsAsync(AppSettings settings, CancellationToken token)
    {
        // The list runs at least once. With RepeatClicks it repeats until the token is cancelled.
        do
        {
            foreach (var action in settings.ClickActions)
            {
                // Occurrences of zero or less means the action never runs.
                for (int i = 0; i < action.Occurrences; i++)
                {
                    // The wait comes before every occurrence, including the first. Cancelling here
                    // throws OperationCanceledException.
                    await Task.Delay(DelayMilliseconds(action), token);

                    // Input up to OwnInputMargin after the program's own action is that action.
                    int lastInput = WindowsHelper.GetLastInputTick();
                    // Example: IdleSeconds 5, own click at tick 1000, user input at 3000, now
                    // 6000. Then 2000 > 100 and 3000 < 5000, so the occurrence is skipped. With
                    // IdleSeconds 0 nothing is skipped.
                    if (settings.SkipIfUserActive && lastInput - lastOwnInputTick > OwnInputMargin
                        && Environment.TickCount - lastInput < settings.IdleSeconds * 1000)
                    {
                        Log($"User active, skipped: {action.Action} on {action.WindowTitle}");
                        // A skipped occurrence still counts toward Occurrences.
                        continue;
                    }

                    var point = FindPoint(action);
                    if (point == null)
                    {
                        Log($"Window not found: {action.WindowTitle}");
                        continue;
                    }

                    await PerformAsync(action.Action, point.Value, token);
                    // Recorded after the action, so the input it generated falls inside
                    // OwnInputMargin.
                    lastOwnInputTick = Environment.TickCount;
                    Log($"{action.Action} at ({point.Value.X}, {point.Value.Y})");
                }
            }
        } while (settings.RepeatClicks);
    }

    /// <summary>
    /// Example: 2 Minutes gives 120000 ms. Any other unit, including Milliseconds, uses the value
    /// as is.
    /// </summary>
    private static int DelayMilliseconds(MouseAction action) => action.DelayUnit switch
    {
        "Minutes" => action.DelayInterval * 60000,
        "Seconds" => action.DelayInterval * 1000,
        _ => action.DelayInterval
    };

    /// <summary>
    /// Returns null only when the window is not found. Screen-XY ignores the title.
    /// </summary>
    private static Point? FindPoint(MouseAction action)
    {
        if (action.PositionType == "Custom (Screen-XY)")
            return new Point(action.MouseX, action.MouseY);

        var window = WindowsHelper.FindWindowRectangle(action.WindowTitle);
        if (window == null)
            return null;

        var r = window.Value;
        // Any other position type means the window centre. Example: Left 300, Width 200 gives X
        // 400.
        return action.PositionType == "Custom (Window-XY)"
            ? new Point(r.Left + action.MouseX, r.Top + action.MouseY)
            : new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
    }

    private static async Task PerformAsync(string action, Point point, CancellationToken token)
    {
        // The cursor moves for every action, so "Mouse Hover" or an unknown action only moves it.
        WindowsHelper.SetCursorPos(point.X, point.Y);
        switch (action)
        {
            case "Click":
                WindowsHelper.LeftDown();
                WindowsHelper.LeftUp();
                break;
            // Two back-to-back press pairs, which the system reports as one double click.
            case "Double Click":
                WindowsHelper.LeftDown();
                WindowsHelper.LeftUp();
                WindowsHelper.LeftDown();
                WindowsHelper.LeftUp();
                break;
            case "Long Push":
                WindowsHelper.LeftDown();
                try
                {
                    await Task.Delay(1000, token);
                }
                finally
                {
                    // Releases the button even if the hold is cancelled, so it is never left
                    // pressed.
                    WindowsHelper.LeftUp();
                }
                break;
        }
    }
}
