/*
 * Shows each plugin in Plugin.Plugins as one row of name, author and description in a read-only
 * details list, closed by a single OK button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
	/// <summary>
	/// Lists the registered plugins with their author and description.
	/// </summary>
	public class DialogPlugins : FormBase
	{
		public DialogPlugins()
		{
			Text = "Plugins";
			ClientSize = new Size(640, 320);
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;

			var pluginsListView = new ListView
			{
				Dock = DockStyle.Fill,
				View = View.Details,
				FullRowSelect = true,
				HeaderStyle = ColumnHeaderStyle.Nonclickable
			};
			pluginsListView.Columns.Add("Name", 200);
			pluginsListView.Columns.Add("Author", 200);
			pluginsListView.Columns.Add(Strings.description, 220);
			foreach (Plugin plugin in Plugin.Plugins)
				pluginsListView.Items.Add(new ListViewItem(new[] { plugin.Name, plugin.Author, plugin.Description }));

			var closeButton = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
			// The list is added before the button, so the bottom-docked button is laid out first
			// and the filled list takes only the space left above it.
			Controls.Add(pluginsListView);
			Controls.Add(closeButton);
			// Enter and Esc both close the dialog with OK.
			AcceptButton = CancelButton = closeButton;
		}
	}
}
