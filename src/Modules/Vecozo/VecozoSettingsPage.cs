/*
 * A settings page that reads a COV on/off flag, a service address and a stored PKCS#12 certificate
 * from Preferences, shows them, and writes them back on save. Initialize fills the controls and
 * shows the stored certificate's subject and expiry. An import replaces the certificate in memory
 * once it opens with the typed password. OnSave persists the flag and address every time, but the
 * certificate only after an import made on this page.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;


namespace Dalritor.Modules.Vecozo
{
	[ToolboxItem(false)]
	public class VecozoSettingsPage : SettingsPage
	{
		/// <summary>
		/// Certificate shown on the page, loaded by Initialize or by an import; it is used only to
		/// fill the subject and expiry boxes.
		/// </summary>
		private X509Certificate2 _certificate;
		/// <summary>
		/// Stays null until an import succeeds, and OnSave reads null as "keep the stored
		/// certificate".
		/// </summary>
		private byte[]           _certificateData;
		private string           _certificatePassword;
		private IContainer components;
		private Label labelCertificateExpiryDate;
		private TextBox textBoxCertificateExpiryDate;
		private Button buttonImport;
		private TextBox textBoxCertificateSubject;
		private Label labelCertificate;
		private PictureBox pictureBoxLogo;
		private Label labelInfo;
		private Label labelCovServiceUrl;
		private TextBox textBoxCovServiceUrl;
		private CheckBox checkBoxCovIsEnabled;

		public VecozoSettingsPage()
		{
			InitializeComponent();
			SetTitle("Vecozo");
		}

		public override void Initialize()
		{
			checkBoxCovIsEnabled.Checked = Preferences.GetBool("vecozo.cov.enabled", false);
			textBoxCovServiceUrl.Text    = Preferences.GetString("vecozo.cov.url", "https://covwebservice.vecozo.nl/v1/VZ801802.svc");
			// Certificaat laden voor weergave
			var certData = Preferences.GetString("vecozo.certificate", "");
			// With no stored certificate, the subject and expiry boxes stay empty.
			if (string.IsNullOrEmpty(certData))
			{
				return;
			}
			// A stored value that is not valid Base64, or a certificate that will not open with
			// the stored password, ends Initialize here with nothing shown.
			try
			{
				var bytes      = Convert.FromBase64String(certData);
				var password   = Preferences.GetString("vecozo.certificate.password", "");
				_certificate   = new X509Certificate2(bytes, password);
				textBoxCertificateSubject.Text    = _certificate.Subject;
				// The expiry box turns red once local time reaches NotAfter, and is green before
				// that.
				textBoxCertificateExpiryDate.Text = _certificate.GetExpirationDateString();
				// Rood als het certificaat verlopen is
				textBoxCertificateExpiryDate.ForeColor =
					DateTime.Now >= _certificate.NotAfter ? Color.Red : Color.Green;
			}
			catch { }
		}

		/// <summary>
		/// Reads a PKCS#12 file and its password. The certificate is kept only when it opens with
		/// that password, and it is stored when the page is saved.
		/// </summary>
		private void ButtonImport_Click(object sender, EventArgs e)
		{
			using (var dialog = new OpenFileDialog { Filter = "Certificaat (*.p12;*.pfx)|*.p12;*.pfx|Alle bestanden (*.*)|*.*" })
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				// Cancelling the password prompt leaves everything unchanged, while an empty
				// password is still tried.
				var password = AskPassword();
				if (password == null)
				{
					return;
				}
				try
				{
					// The three fields are assigned only after the certificate opens, so a failed
					// import keeps the earlier certificate and anything it would save.
					var data    = File.ReadAllBytes(dialog.FileName);
					_certificate = new X509Certificate2(data, password);
					_certificateData     = data;
					_certificatePassword = password;
				}
				catch (Exception)
				{
					MessageBox.Show("Het certificaat kan niet worden geopend. Controleer het bestand en het wachtwoord.", "Vecozo", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				textBoxCertificateSubject.Text         = _certificate.Subject;
				textBoxCertificateExpiryDate.Text      = _certificate.GetExpirationDateString();
				textBoxCertificateExpiryDate.ForeColor = DateTime.Now >= _certificate.NotAfter ? Color.Red : Color.Green;
			}
		}

		/// <returns>The password typed, or null when cancelled.</returns>
		private string AskPassword()
		{
			using (var form     = new Form { Text = "Wachtwoord certificaat", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(300, 80), MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
			using (var textBox  = new TextBox { Location = new Point(10, 10), Size = new Size(280, 25), UseSystemPasswordChar = true })
			using (var buttonOk = new Button { Text = "OK", Location = new Point(210, 45), Size = new Size(80, 28), DialogResult = DialogResult.OK })
			{
				form.Controls.Add(textBox);
				form.Controls.Add(buttonOk);
				form.AcceptButton = buttonOk;
				// Only OK or Enter returns the text; closing the window any other way gives null.
				return form.ShowDialog(this) == DialogResult.OK ? textBox.Text : null;
			}
		}

		protected override void OnSave()
		{
			Preferences.Set("vecozo.cov.enabled", checkBoxCovIsEnabled.Checked);
			Preferences.Set("vecozo.cov.url", textBoxCovServiceUrl.Text);
			// Alleen opslaan als er een nieuw certificaat is geïmporteerd
			if (_certificateData != null)
			{
				Preferences.Set("vecozo.certificate", Convert.ToBase64String(_certificateData));
				// The stored data and password are replaced together, so the password always
				// belongs to the stored certificate.
				Preferences.Set("vecozo.certificate.password", _certificatePassword ?? string.Empty);
			}
			// Save runs after every Set call, so all values are written together.
			Preferences.Save();
		}

		protected override void Dispose(bool disposing)
		{
		   if (disposing && (components != null))
		   {
			  components.Dispose();
		   }
		   base.Dispose(disposing);
		}

		/// <summary>
		/// The address text set here is overwritten by Initialize with the stored value or its
		/// default.
		/// </summary>
		private void InitializeComponent()
		{
			var resources               = new ComponentResourceManager(typeof(VecozoSettingsPage));
			pictureBoxLogo              = new PictureBox();
			labelInfo                   = new Label();
			labelCovServiceUrl          = new Label();
			textBoxCovServiceUrl        = new TextBox();
			checkBoxCovIsEnabled        = new CheckBox();
			textBoxCertificateSubject   = new TextBox();
			labelCertificate            = new Label();
			buttonImport                = new Button();
			textBoxCertificateExpiryDate = new TextBox();
			labelCertificateExpiryDate  = new Label();
			((ISupportInitialize)pictureBoxLogo).BeginInit();
			SuspendLayout();
			// 
			// pictureBoxLogo
			// 
			pictureBoxLogo.Image    = (Image)resources.GetObject("pictureBoxLogo.Image");
			pictureBoxLogo.Location = new Point(3, 4);
			pictureBoxLogo.Margin   = new Padding(3, 4, 3, 4);
			pictureBoxLogo.Name     = "pictureBoxLogo";
			pictureBoxLogo.Size     = new Size(373, 63);
			pictureBoxLogo.SizeMode = PictureBoxSizeMode.Zoom;
			pictureBoxLogo.TabIndex = 0;
			pictureBoxLogo.TabStop  = false;
			// 
			// labelInfo
			// 
			labelInfo.Location  = new Point(3, 88);
			labelInfo.Name      = "labelInfo";
			labelInfo.Size      = new Size(544, 90);
			labelInfo.TabIndex  = 0;
			labelInfo.Text      = resources.GetString("labelInfo.Text");
			// 
			// labelCovServiceUrl
			// 
			labelCovServiceUrl.AutoSize  = true;
			labelCovServiceUrl.Font      = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			labelCovServiceUrl.Location  = new Point(3, 234);
			labelCovServiceUrl.Name      = "labelCovServiceUrl";
			labelCovServiceUrl.Size      = new Size(191, 17);
			labelCovServiceUrl.TabIndex  = 2;
			labelCovServiceUrl.Text      = "Vecozo COV webservice adres";
			// 
			// textBoxCovServiceUrl
			// 
			textBoxCovServiceUrl.Anchor                        = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxCovServiceUrl.Location                      = new Point(3, 254);
			textBoxCovServiceUrl.Margin                        = new Padding(3, 3, 3, 26);
			textBoxCovServiceUrl.Name                          = "textBoxCovServiceUrl";
			textBoxCovServiceUrl.Size                          = new Size(544, 25);
			textBoxCovServiceUrl.TabIndex                      = 3;
			textBoxCovServiceUrl.Text                          = "https://tstcovwebservice.vecozo.nl/v1/VZ801802.svc";
			// 
			// checkBoxCovIsEnabled
			// 
			checkBoxCovIsEnabled.AutoSize                      = true;
			checkBoxCovIsEnabled.Location                      = new Point(3, 181);
			checkBoxCovIsEnabled.Margin                        = new Padding(3, 3, 3, 30);
			checkBoxCovIsEnabled.Name                          = "checkBoxCovIsEnabled";
			checkBoxCovIsEnabled.Size                          = new Size(355, 23);
			checkBoxCovIsEnabled.TabIndex                      = 1;
			checkBoxCovIsEnabled.Text                          = "Controle op Verzekeringsgegevens (COV) inschakelen";
			checkBoxCovIsEnabled.UseVisualStyleBackColor       = true;
			// 
			// textBoxCertificateSubject
			// 
			textBoxCertificateSubject.Anchor                   = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textBoxCertificateSubject.Location                 = new Point(3, 325);
			textBoxCertificateSubject.Name                     = "textBoxCertificateSubject";
			textBoxCertificateSubject.ReadOnly                 = true;
			textBoxCertificateSubject.Size                     = new Size(418, 25);
			textBoxCertificateSubject.TabIndex                 = 4;
			// 
			// labelCertificate
			// 
			labelCertificate.AutoSize                          = true;
			labelCertificate.Font                              = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			labelCertificate.Location                          = new Point(3, 305);
			labelCertificate.Name                              = "labelCertificate";
			labelCertificate.Size                              = new Size(116, 17);
			labelCertificate.TabIndex                          = 5;
			labelCertificate.Text                              = "Praktijkcertificaat";
			// 
			// buttonImport
			// 
			buttonImport.Location                              = new Point(427, 356);
			buttonImport.Name                                  = "buttonImport";
			buttonImport.Size                                  = new Size(120, 30);
			buttonImport.TabIndex                              = 6;
			buttonImport.Text                                  = "&Importeren";
			buttonImport.UseVisualStyleBackColor               = true;
			buttonImport.Click                                += ButtonImport_Click;
			// 
			// textBoxCertificateExpiryDate
			// 
			textBoxCertificateExpiryDate.Anchor                = AnchorStyles.Top | AnchorStyles.Right;
			textBoxCertificateExpiryDate.Location              = new Point(427, 325);
			textBoxCertificateExpiryDate.Name                  = "textBoxCertificateExpiryDate";
			textBoxCertificateExpiryDate.ReadOnly              = true;
			textBoxCertificateExpiryDate.Size                  = new Size(120, 25);
			textBoxCertificateExpiryDate.TabIndex              = 4;
			// 
			// labelCertificateExpiryDate
			// 
			labelCertificateExpiryDate.AutoSize                = true;
			labelCertificateExpiryDate.Font                    = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			labelCertificateExpiryDate.Location                = new Point(427, 305);
			labelCertificateExpiryDate.Name                    = "labelCertificateExpiryDate";
			labelCertificateExpiryDate.Size                    = new Size(70, 17);
			labelCertificateExpiryDate.TabIndex                = 7;
			labelCertificateExpiryDate.Text                    = "Geldig tot";
			// 
			// VecozoSettingsPage
			// 
			AutoScaleMode   = AutoScaleMode.None;
			BackColor       = Color.White;
			Controls.Add(labelCertificateExpiryDate);
			Controls.Add(buttonImport);
			Controls.Add(labelCertificate);
			Controls.Add(textBoxCertificateExpiryDate);
			Controls.Add(textBoxCertificateSubject);
			Controls.Add(checkBoxCovIsEnabled);
			Controls.Add(textBoxCovServiceUrl);
			Controls.Add(labelCovServiceUrl);
			Controls.Add(labelInfo);
			Controls.Add(pictureBoxLogo);
			Name            = "VecozoSettingsPage";
			Size            = new Size(550, 500);
			((ISupportInitialize)pictureBoxLogo).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
