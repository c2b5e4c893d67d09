/*
 * Lets the user choose and configure one bridge to add. The list is filled from the plugin filter
 * get_bridges, starting from an empty list, and shows each bridge by Name. OK or a double-click
 * asks the selected bridge to configure a fresh BridgeSettings. Only when that succeeds are Bridge
 * and Settings set and the dialog closed with OK, so a caller reads them only after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor.Bridges {
	/// <summary>
	/// Picks one of the bridges the plugins offer ("get_bridges") and configures it. On OK,
	/// Bridge is the chosen bridge and Settings its serialized settings.
	/// </summary>
	public class DialogBridge : FormBase {
		private readonly ListBox bridgesListBox = new ListBox();
		private readonly Button acceptButton = new Button();
		private readonly Button cancelButton = new Button();

		public IBridge Bridge { get; private set; }
		public string Settings { get; private set; }

		public DialogBridge() {
			ClientSize = new Size(360, 274);
			Text = Strings.settings_external_applications;
			bridgesListBox.DisplayMember = "Name";
			bridgesListBox.Location = new Point(12, 20);
			bridgesListBox.Size = new Size(336, 200);
			bridgesListBox.IntegralHeight = false;
			bridgesListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// A double-click takes the same path as OK.
			bridgesListBox.DoubleClick += acceptButton_Click;
			foreach (IBridge bridge in Plugin.ApplyFilters("get_bridges", new List<IBridge>()))
				bridgesListBox.Items.Add(bridge);
			acceptButton.Text = "&OK";
			acceptButton.Location = new Point(122, 232);
			// OK has no DialogResult of its own; the dialog closes only when this handler sets
			// one.
			acceptButton.Click += acceptButton_Click;
			cancelButton.Text = "&Cancel";
			cancelButton.Location = new Point(238, 232);
			// Cancel closes the dialog directly, leaving Bridge and Settings null.
			cancelButton.DialogResult = DialogResult.Cancel;
			foreach (Button button in new[] { acceptButton, cancelButton }) {
				button.Size = new Size(110, 30);
				button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				Controls.Add(button);
			}
			Controls.Add(bridgesListBox);
			CancelButton = cancelButton;
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Theme.DialogChrome.Pillify(acceptButton, true);
			Theme.DialogChrome.Pillify(cancelButton, false);
		}

		private void acceptButton_Click(object sender, EventArgs e) {
			IBridge bridge = bridgesListBox.SelectedItem as IBridge;
			if (bridge == null) {
				// With nothing selected the dialog stays open.
				Error("Select a program.", bridgesListBox);
				return;
			}
			// A bridge is added only once its configuration was accepted.
			BridgeSettings settings = new BridgeSettings();
			// A configuration the user cancels keeps the dialog open for another choice.
			if (!bridge.Configure(settings)) return;
			Bridge = bridge;
			Settings = settings.Serialize();
			DialogResult = DialogResult.OK;
		}
	}
}
