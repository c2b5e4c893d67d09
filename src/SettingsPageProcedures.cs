/*
 * Shows one button that opens the procedure list dialog in edit mode. The dialog is created the
 * first time it is needed and reused on later clicks. It is made again only after it has been
 * disposed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dalritor;

namespace Dalritor
{
    [ToolboxItem(false)]
    public class SettingsPageProcedures : SettingsPage
    {
        private DialogProcedureList dialogProcedureList;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button manageProceduresButton;

        /// <summary>The Procedures settings page — opens the procedure list.</summary>
        public SettingsPageProcedures()
        {
            InitializeComponent();
            SetIcon(Resources.text_list_bullets);
            SetTitle(Resources.lang_procedures);
        }

        /// <summary>Handles the Click event of the manageProceduresButton control.</summary>
        private void manageProceduresButton_Click(object sender, System.EventArgs e)
        {
            // Edit mode is set only when a new dialog is created; a reused dialog keeps its state
            // from the previous showing.
            if (dialogProcedureList == null || dialogProcedureList.IsDisposed)
            {
                dialogProcedureList = new Dalritor.DialogProcedureList();
                dialogProcedureList.SetEditMode(true);
            }
            // Blocks until the dialog closes. A form shown this way is hidden rather than disposed
            // when closed, so the same instance can be shown again on the next click.
            dialogProcedureList.ShowDialog(this);
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support.</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsPageProcedures));
            this.manageProceduresButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // manageProceduresButton
            // 
            resources.ApplyResources(this.manageProceduresButton, "manageProceduresButton");
            this.manageProceduresButton.Name = "manageProceduresButton";
            this.manageProceduresButton.UseVisualStyleBackColor = true;
            this.manageProceduresButton.Click += new System.EventHandler(this.manageProceduresButton_Click);
            // 
            // SettingsPageProcedures
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.manageProceduresButton);
            this.Name = "SettingsPageProcedures";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion
    }
}
