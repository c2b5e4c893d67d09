using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// One page of the settings dialog (and of the management module's settings group).
    /// </summary>
    [ToolboxItem(false)]
    public class SettingsPage : UserControl
    {
        public string Title { get; private set; }
        public Image Icon { get; private set; }

        protected void SetTitle(string title)
        {
            Title = title;
        }

        protected void SetIcon(Image icon)
        {
            Icon = icon;
        }

        /// <summary>
        /// Loads the page's values; called before the page is shown.
        /// </summary>
        public virtual void Initialize()
        {
        }

        public void Save()
        {
            OnSave();
        }

        protected virtual void OnSave()
        {
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
