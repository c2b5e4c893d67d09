/*
 * Downloads one file from an absolute address to a local path in the background, filling a
 * progress bar and then closing the dialog with OK on success or Abort on error or cancellation.
 * The constructor parses the address and captures the current synchronization context. Load starts
 * the WebClient download. The WebClient event handlers post their control updates back through
 * that captured context. If the address or file name is unusable, the dialog only shows a message
 * and stays open until the user closes it.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace Dalritor {
	public class DialogDownload : FormBase {
		private SynchronizationContext synchronizationContext = null;
		private Uri uri;
		private string fileName;
		private WebClient webClient = null;
		private System.Windows.Forms.Label descriptionLabel;
		private System.Windows.Forms.ProgressBar downloadProgressBar;
		private IContainer components = null;

		public string Description {
			get {
				return this.descriptionLabel.Text;
			}
			set {
				this.descriptionLabel.Text = value;
			}
		}

		public DialogDownload(string uri, string fileName) {
			this.InitializeComponent();
			// A relative or malformed address leaves uri null, which Load treats as nothing to
			// download.
			if (!Uri.TryCreate(uri, UriKind.Absolute, out this.uri))
				this.uri = null;
			this.fileName = fileName;
			// Captured after InitializeComponent, because creating the controls installs the
			// Windows Forms context on this thread, so posts later run on the thread that owns the
			// controls.
			this.synchronizationContext = SynchronizationContext.Current;
		}

		private void DialogDownload_Load(object sender, EventArgs e) {
			if (this.uri == null || string.IsNullOrWhiteSpace(this.fileName)) {
				this.descriptionLabel.Text = "Nothing to download — no address was provided.";
				return;
			}
			this.webClient = new WebClient();
			this.webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.WebClient_DownloadProgressChanged);
			this.webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(this.WebClient_DownloadFileCompleted);
			this.webClient.DownloadFileAsync(uri, fileName);
		}

		private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e) {
			this.synchronizationContext.Post(delegate(object arg) {
				downloadProgressBar.Value = e.ProgressPercentage;
			}, null);
		}

		private void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e) {
			this.synchronizationContext.Post(delegate(object arg) {
				// Assigning DialogResult closes a modal dialog; failure and cancellation both map
				// to Abort.
				this.DialogResult = (e.Error == null && !e.Cancelled) ? DialogResult.OK : DialogResult.Abort;
			}, null);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogDownload));
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.downloadProgressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
			this.descriptionLabel.Name = "descriptionLabel";
			resources.ApplyResources(this.downloadProgressBar, "downloadProgressBar");
			this.downloadProgressBar.Name = "downloadProgressBar";
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.downloadProgressBar);
			this.Controls.Add(this.descriptionLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogDownload";
			this.Load += new System.EventHandler(this.DialogDownload_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	} //end of class
}
