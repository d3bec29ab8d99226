namespace ClickOnApp;

using System.ComponentModel;

partial class ClickOnForm
{
    private IContainer components = null;
    private DataGridView dgvActions;
    private DataGridViewTextBoxColumn colWindowTitle;
    private DataGridViewComboBoxColumn colAction;
    private DataGridViewComboBoxColumn colPosition;
    private DataGridViewTextBoxColumn colMouseX;
    private DataGridViewTextBoxColumn colMouseY;
    private DataGridViewTextBoxColumn colDelay;
    private DataGridViewComboBoxColumn colDelayUnit;
    private DataGridViewTextBoxColumn colOccurrences;
    private CheckBox chkMinimizeToTray;
    private CheckBox chkRepeatClicks;
    private CheckBox chkEnableLogs;
    private CheckBox chkSkipIfUserActive;
    private Label lblIdleSeconds;
    private NumericUpDown numIdleSeconds;
    private Button btnStart;
    private Button btnStop;
    private Button btnSave;
    private Button btnRegister;
    private Button btnAbout;
    private Label lblTrial;
    private ListBox lbLogs;
    private NotifyIcon notifyIcon;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        dgvActions = new DataGridView();
        colWindowTitle = new DataGridViewTextBoxColumn();
        colAction = new DataGridViewComboBoxColumn();
        colPosition = new DataGridViewComboBoxColumn();
        colMouseX = new DataGridViewTextBoxColumn();
        colMouseY = new DataGridViewTextBoxColumn();
        colDelay = new DataGridViewTextBoxColumn();
        colDelayUnit = new DataGridViewComboBoxColumn();
        colOccurrences = new DataGridViewTextBoxColumn();
        chkMinimizeToTray = new CheckBox();
        chkRepeatClicks = new CheckBox();
        chkEnableLogs = new CheckBox();
        chkSkipIfUserActive = new CheckBox();
        lblIdleSeconds = new Label();
        numIdleSeconds = new NumericUpDown();
        btnStart = new Button();
        btnStop = new Button();
        btnSave = new Button();
        btnRegister = new Button();
        btnAbout = new Button();
        lblTrial = new Label();
        lbLogs = new ListBox();
        notifyIcon = new NotifyIcon(components);
        ((ISupportInitialize)dgvActions).BeginInit();
        ((ISupportInitialize)numIdleSeconds).BeginInit();
        SuspendLayout();
        // 
        // dgvActions
        // 
        dgvActions.AllowUserToAddRows = true;
        dgvActions.AllowUserToDeleteRows = true;
        dgvActions.Columns.AddRange(new DataGridViewColumn[] { colWindowTitle, colAction, colPosition, colMouseX, colMouseY, colDelay, colDelayUnit, colOccurrences });
        dgvActions.Location = new Point(12, 12);
        dgvActions.Name = "dgvActions";
        dgvActions.Size = new Size(860, 220);
        dgvActions.TabIndex = 0;
        dgvActions.DefaultValuesNeeded += dgvActions_DefaultValuesNeeded;
        // 
        // colWindowTitle
        // 
        colWindowTitle.HeaderText = "Window Title";
        colWindowTitle.Name = "colWindowTitle";
        colWindowTitle.Width = 140;
        // 
        // colAction
        // 
        colAction.HeaderText = "Action";
        colAction.Name = "colAction";
        colAction.Width = 100;
        // 
        // colPosition
        // 
        colPosition.HeaderText = "Position";
        colPosition.Name = "colPosition";
        colPosition.Width = 120;
        // 
        // colMouseX
        // 
        colMouseX.HeaderText = "X";
        colMouseX.Name = "colMouseX";
        colMouseX.ValueType = typeof(int);
        colMouseX.Width = 50;
        // 
        // colMouseY
        // 
        colMouseY.HeaderText = "Y";
        colMouseY.Name = "colMouseY";
        colMouseY.ValueType = typeof(int);
        colMouseY.Width = 50;
        // 
        // colDelay
        // 
        colDelay.HeaderText = "Delay";
        colDelay.Name = "colDelay";
        colDelay.ValueType = typeof(int);
        colDelay.Width = 50;
        // 
        // colDelayUnit
        // 
        colDelayUnit.HeaderText = "Delay Unit";
        colDelayUnit.Items.AddRange(new object[] { "Milliseconds", "Seconds", "Minutes" });
        colDelayUnit.Name = "colDelayUnit";
        colDelayUnit.Width = 90;
        // 
        // colOccurrences
        // 
        colOccurrences.HeaderText = "Occurrences";
        colOccurrences.Name = "colOccurrences";
        colOccurrences.ValueType = typeof(int);
        colOccurrences.Width = 75;
        // 
        // chkMinimizeToTray
        // 
        chkMinimizeToTray.AutoSize = true;
        chkMinimizeToTray.Location = new Point(12, 245);
        chkMinimizeToTray.Name = "chkMinimizeToTray";
        chkMinimizeToTray.Size = new Size(120, 19);
        chkMinimizeToTray.TabIndex = 1;
        chkMinimizeToTray.Text = "Minimize to Tray";
        chkMinimizeToTray.UseVisualStyleBackColor = true;
        // 
        // chkRepeatClicks
        // 
        chkRepeatClicks.AutoSize = true;
        chkRepeatClicks.Location = new Point(150, 245);
        chkRepeatClicks.Name = "chkRepeatClicks";
        chkRepeatClicks.Size = new Size(100, 19);
        chkRepeatClicks.TabIndex = 2;
        chkRepeatClicks.Text = "Repeat Clicks";
        chkRepeatClicks.UseVisualStyleBackColor = true;
        // 
        // chkEnableLogs
        // 
        chkEnableLogs.AutoSize = true;
        chkEnableLogs.Location = new Point(270, 245);
        chkEnableLogs.Name = "chkEnableLogs";
        chkEnableLogs.Size = new Size(90, 19);
        chkEnableLogs.TabIndex = 3;
        chkEnableLogs.Text = "Enable Logs";
        chkEnableLogs.UseVisualStyleBackColor = true;
        // 
        // chkSkipIfUserActive
        // 
        chkSkipIfUserActive.AutoSize = true;
        chkSkipIfUserActive.Location = new Point(380, 245);
        chkSkipIfUserActive.Name = "chkSkipIfUserActive";
        chkSkipIfUserActive.Size = new Size(125, 19);
        chkSkipIfUserActive.TabIndex = 4;
        chkSkipIfUserActive.Text = "Skip if User Active";
        chkSkipIfUserActive.UseVisualStyleBackColor = true;
        // 
        // lblIdleSeconds
        // 
        lblIdleSeconds.AutoSize = true;
        lblIdleSeconds.Location = new Point(530, 247);
        lblIdleSeconds.Name = "lblIdleSeconds";
        lblIdleSeconds.Size = new Size(75, 15);
        lblIdleSeconds.TabIndex = 5;
        lblIdleSeconds.Text = "Idle Seconds";
        // 
        // numIdleSeconds
        // 
        numIdleSeconds.Location = new Point(615, 244);
        numIdleSeconds.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
        numIdleSeconds.Name = "numIdleSeconds";
        numIdleSeconds.Size = new Size(70, 23);
        numIdleSeconds.TabIndex = 6;
        // 
        // btnStart
        // 
        btnStart.Location = new Point(12, 280);
        btnStart.Name = "btnStart";
        btnStart.Size = new Size(90, 30);
        btnStart.TabIndex = 7;
        btnStart.Text = "Start";
        btnStart.UseVisualStyleBackColor = true;
        btnStart.Click += btnStart_Click;
        // 
        // btnStop
        // 
        btnStop.Enabled = false;
        btnStop.Location = new Point(108, 280);
        btnStop.Name = "btnStop";
        btnStop.Size = new Size(90, 30);
        btnStop.TabIndex = 8;
        btnStop.Text = "Stop";
        btnStop.UseVisualStyleBackColor = true;
        btnStop.Click += btnStop_Click;
        // 
        // btnSave
        // 
        btnSave.Location = new Point(204, 280);
        btnSave.Name = "btnSave";
        btnSave.Size = new Size(90, 30);
        btnSave.TabIndex = 9;
        btnSave.Text = "Save";
        btnSave.UseVisualStyleBackColor = true;
        btnSave.Click += btnSave_Click;
        // 
        // btnRegister
        // 
        btnRegister.Location = new Point(686, 280);
        btnRegister.Name = "btnRegister";
        btnRegister.Size = new Size(90, 30);
        btnRegister.TabIndex = 10;
        btnRegister.Text = "Register";
        btnRegister.UseVisualStyleBackColor = true;
        btnRegister.Click += btnRegister_Click;
        // 
        // btnAbout
        // 
        btnAbout.Location = new Point(782, 280);
        btnAbout.Name = "btnAbout";
        btnAbout.Size = new Size(90, 30);
        btnAbout.TabIndex = 11;
        btnAbout.Text = "About";
        btnAbout.UseVisualStyleBackColor = true;
        btnAbout.Click += btnAbout_Click;
        // 
        // lblTrial
        // 
        lblTrial.AutoSize = true;
        lblTrial.Location = new Point(310, 288);
        lblTrial.Name = "lblTrial";
        lblTrial.Size = new Size(0, 15);
        lblTrial.TabIndex = 12;
        // 
        // lbLogs
        // 
        lbLogs.Location = new Point(12, 320);
        lbLogs.Name = "lbLogs";
        lbLogs.Size = new Size(860, 169);
        lbLogs.TabIndex = 13;
        // 
        // notifyIcon
        // 
        notifyIcon.Icon = SystemIcons.Application;
        notifyIcon.Text = "ClickOn.App";
        notifyIcon.DoubleClick += notifyIcon_DoubleClick;
        // 
        // ClickOnForm
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(884, 501);
        Controls.Add(lbLogs);
        Controls.Add(lblTrial);
        Controls.Add(btnAbout);
        Controls.Add(btnRegister);
        Controls.Add(btnSave);
        Controls.Add(btnStop);
        Controls.Add(btnStart);
        Controls.Add(numIdleSeconds);
        Controls.Add(lblIdleSeconds);
        Controls.Add(chkSkipIfUserActive);
        Controls.Add(chkEnableLogs);
        Controls.Add(chkRepeatClicks);
        Controls.Add(chkMinimizeToTray);
        Controls.Add(dgvActions);
        Name = "ClickOnForm";
        Text = "ClickOn.App";
        FormClosing += ClickOnForm_FormClosing;
        Load += ClickOnForm_Load;
        Resize += ClickOnForm_Resize;
        ((ISupportInitialize)dgvActions).EndInit();
        ((ISupportInitialize)numIdleSeconds).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
