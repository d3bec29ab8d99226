namespace ClickOnApp;

using System.ComponentModel;

partial class AboutForm
{
    private IContainer components = null;
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label4;
    private Button btnCloseAbout;
    private RichTextBox rtbTermsAndConditions;
    private Button btnReject;
    private LinkLabel llEmail;
    private LinkLabel llWebsite;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        label1 = new Label();
        label2 = new Label();
        label3 = new Label();
        label4 = new Label();
        btnCloseAbout = new Button();
        rtbTermsAndConditions = new RichTextBox();
        btnReject = new Button();
        llEmail = new LinkLabel();
        llWebsite = new LinkLabel();
        SuspendLayout();
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label1.Location = new Point(12, 19);
        label1.Name = "label1";
        label1.Size = new Size(104, 21);
        label1.TabIndex = 0;
        label1.Text = "ClickOn.App";
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        label2.Location = new Point(15, 42);
        label2.Name = "label2";
        label2.Size = new Size(75, 15);
        label2.TabIndex = 1;
        label2.Text = "Version: 1.0.0";
        label2.TextAlign = ContentAlignment.TopCenter;
        label2.Click += label2_Click;
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label3.Location = new Point(439, 19);
        label3.Name = "label3";
        label3.Size = new Size(120, 15);
        label3.TabIndex = 2;
        label3.Text = "© 2025 SydeNex";
        label3.TextAlign = ContentAlignment.TopCenter;
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        label4.Location = new Point(450, 42);
        label4.Name = "label4";
        label4.Size = new Size(10, 15);
        label4.TabIndex = 3;
        label4.Text = "|";
        label4.TextAlign = ContentAlignment.TopCenter;
        // 
        // btnCloseAbout
        // 
        btnCloseAbout.Location = new Point(488, 359);
        btnCloseAbout.Name = "btnCloseAbout";
        btnCloseAbout.Size = new Size(75, 23);
        btnCloseAbout.TabIndex = 6;
        btnCloseAbout.Text = "Close";
        btnCloseAbout.UseVisualStyleBackColor = true;
        btnCloseAbout.Click += btnCloseAbout_Click;
        // 
        // rtbTermsAndConditions
        // 
        rtbTermsAndConditions.BackColor = SystemColors.ButtonHighlight;
        rtbTermsAndConditions.Location = new Point(12, 72);
        rtbTermsAndConditions.Name = "rtbTermsAndConditions";
        rtbTermsAndConditions.ReadOnly = true;
        rtbTermsAndConditions.Size = new Size(547, 281);
        rtbTermsAndConditions.TabIndex = 7;
        rtbTermsAndConditions.Text = "";
        // 
        // btnReject
        // 
        btnReject.Location = new Point(407, 359);
        btnReject.Name = "btnReject";
        btnReject.Size = new Size(75, 23);
        btnReject.TabIndex = 8;
        btnReject.Text = "Reject";
        btnReject.UseVisualStyleBackColor = true;
        btnReject.Visible = false;
        btnReject.Click += btnReject_Click;
        // 
        // llEmail
        // 
        llEmail.AutoSize = true;
        llEmail.Location = new Point(327, 42);
        llEmail.Name = "llEmail";
        llEmail.Size = new Size(120, 15);
        llEmail.TabIndex = 9;
        llEmail.TabStop = true;
        llEmail.Text = "support@mouse-tool.example";
        llEmail.LinkClicked += llEmail_LinkClicked;
        // 
        // llWebsite
        // 
        llWebsite.AutoSize = true;
        llWebsite.Location = new Point(461, 42);
        llWebsite.Name = "llWebsite";
        llWebsite.Size = new Size(98, 15);
        llWebsite.TabIndex = 10;
        llWebsite.TabStop = true;
        llWebsite.Text = "www.mouse-tool.example";
        llWebsite.LinkClicked += llWebsite_LinkClicked;
        // 
        // AboutForm
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(571, 389);
        Controls.Add(llWebsite);
        Controls.Add(llEmail);
        Controls.Add(btnReject);
        Controls.Add(rtbTermsAndConditions);
        Controls.Add(btnCloseAbout);
        Controls.Add(label4);
        Controls.Add(label3);
        Controls.Add(label2);
        Controls.Add(label1);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "AboutForm";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "About ClickOn.App v1.0";
        Load += AboutForm_Load;
        ResumeLayout(false);
        PerformLayout();
    }
}
