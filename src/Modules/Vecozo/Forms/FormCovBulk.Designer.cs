using System.ComponentModel;

namespace Dalritor.Modules.Vecozo.Forms;

partial class FormCovBulk
{
    private IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        buttonCancel = new System.Windows.Forms.Button();
        radioButtonFilterByActive = new System.Windows.Forms.RadioButton();
        radioButtonFilterByProcedures = new System.Windows.Forms.RadioButton();
        radioButtonFilterByDate = new System.Windows.Forms.RadioButton();
        buttonAccept = new System.Windows.Forms.Button();
        labelInfo = new System.Windows.Forms.Label();
        dateTimePicker = new System.Windows.Forms.DateTimePicker();
        SuspendLayout();

        #region buttonCancel

        buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        buttonCancel.Location = new System.Drawing.Point(185, 228);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new System.Drawing.Size(110, 30);
        buttonCancel.TabIndex = 6;
        buttonCancel.Text = "&Annuleren";

        #endregion buttonCancel

        #region radioButtonFilterByActive

        radioButtonFilterByActive.Anchor = System.Windows.Forms.AnchorStyles.Top;
        radioButtonFilterByActive.AutoSize = true;
        radioButtonFilterByActive.Checked = true;
        radioButtonFilterByActive.Location = new System.Drawing.Point(74, 167);
        radioButtonFilterByActive.Margin = new System.Windows.Forms.Padding(20, 3, 3, 20);
        radioButtonFilterByActive.Name = "radioButtonFilterByActive";
        radioButtonFilterByActive.Size = new System.Drawing.Size(138, 19);
        radioButtonFilterByActive.TabIndex = 4;
        radioButtonFilterByActive.TabStop = true;
        radioButtonFilterByActive.Text = "Alle actieve patíenten";
        radioButtonFilterByActive.UseVisualStyleBackColor = true;

        #endregion radioButtonFilterByActive

        #region radioButtonFilterByProcedures

        radioButtonFilterByProcedures.Anchor = System.Windows.Forms.AnchorStyles.Top;
        radioButtonFilterByProcedures.AutoSize = true;
        radioButtonFilterByProcedures.Location = new System.Drawing.Point(74, 125);
        radioButtonFilterByProcedures.Margin = new System.Windows.Forms.Padding(20, 3, 3, 20);
        radioButtonFilterByProcedures.Name = "radioButtonFilterByProcedures";
        radioButtonFilterByProcedures.Size = new System.Drawing.Size(244, 19);
        radioButtonFilterByProcedures.TabIndex = 3;
        radioButtonFilterByProcedures.Text = "Patiënten met declarabele behandelingen";
        radioButtonFilterByProcedures.UseVisualStyleBackColor = true;

        #endregion radioButtonFilterByProcedures

        #region radioButtonFilterByDate

        radioButtonFilterByDate.Anchor = System.Windows.Forms.AnchorStyles.Top;
        radioButtonFilterByDate.AutoSize = true;
        radioButtonFilterByDate.Location = new System.Drawing.Point(74, 57);
        radioButtonFilterByDate.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
        radioButtonFilterByDate.Name = "radioButtonFilterByDate";
        radioButtonFilterByDate.Size = new System.Drawing.Size(208, 19);
        radioButtonFilterByDate.TabIndex = 1;
        radioButtonFilterByDate.Text = "Alle patiënten met een afspraak op";
        radioButtonFilterByDate.UseVisualStyleBackColor = true;
        radioButtonFilterByDate.CheckedChanged += new System.EventHandler(RadioButtonFilterByDate_CheckedChanged);

        #endregion radioButtonFilterByDate

        #region buttonAccept

        buttonAccept.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        buttonAccept.Location = new System.Drawing.Point(69, 228);
        buttonAccept.Name = "buttonAccept";
        buttonAccept.Size = new System.Drawing.Size(110, 30);
        buttonAccept.TabIndex = 5;
        buttonAccept.Text = "Start controle";
        buttonAccept.Click += new System.EventHandler(ButtonAccept_Click);

        #endregion buttonAccept

        #region labelInfo

        labelInfo.Anchor = System.Windows.Forms.AnchorStyles.Top;
        labelInfo.AutoSize = true;
        labelInfo.Location = new System.Drawing.Point(47, 27);
        labelInfo.Margin = new System.Windows.Forms.Padding(3, 12, 3, 12);
        labelInfo.Name = "labelInfo";
        labelInfo.Size = new System.Drawing.Size(250, 15);
        labelInfo.TabIndex = 0;
        labelInfo.Text = "Voor welke patiënten wilt u de COV uitvoeren?";

        #endregion labelInfo

        #region dateTimePicker

        dateTimePicker.Anchor = System.Windows.Forms.AnchorStyles.Top;
        dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        dateTimePicker.Location = new System.Drawing.Point(92, 82);
        dateTimePicker.Margin = new System.Windows.Forms.Padding(3, 3, 3, 20);
        dateTimePicker.Name = "dateTimePicker";
        dateTimePicker.Size = new System.Drawing.Size(105, 23);
        dateTimePicker.TabIndex = 2;

        #endregion dateTimePicker

        #region FormCovBulk

        AcceptButton = buttonAccept;
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        CancelButton = buttonCancel;
        ClientSize = new System.Drawing.Size(364, 271);
        Controls.Add(dateTimePicker);
        Controls.Add(labelInfo);
        Controls.Add(radioButtonFilterByActive);
        Controls.Add(buttonAccept);
        Controls.Add(radioButtonFilterByProcedures);
        Controls.Add(radioButtonFilterByDate);
        Controls.Add(buttonCancel);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FormCovBulk";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Controle op verzekeringsgegevens (COV)";
        ResumeLayout(false);
        PerformLayout();

        #endregion FormCovBulk
    }

    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.RadioButton radioButtonFilterByActive;
    private System.Windows.Forms.RadioButton radioButtonFilterByProcedures;
    private System.Windows.Forms.RadioButton radioButtonFilterByDate;
    private System.Windows.Forms.Button buttonAccept;
    private System.Windows.Forms.Label labelInfo;
    private System.Windows.Forms.DateTimePicker dateTimePicker;
}
