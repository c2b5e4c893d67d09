using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor.Theme
{
    /// <summary>
    /// Keeps a window inside the working area of its screen.
    /// </summary>
    public static class FitPolicy
    {
        public static void Apply(Form form)
        {
            if (form == null || form.WindowState != FormWindowState.Normal) return;
            Rectangle area = Screen.FromControl(form).WorkingArea;
            int w = Math.Min(form.Width, area.Width);
            int h = Math.Min(form.Height, area.Height);
            int x = Math.Max(area.Left, Math.Min(form.Left, area.Right - w));
            int y = Math.Max(area.Top, Math.Min(form.Top, area.Bottom - h));
            var bounds = new Rectangle(x, y, w, h);
            if (bounds != form.Bounds) form.Bounds = bounds;
        }

        /// <summary>
        /// Fits the window again whenever it is restored from maximised or minimised.
        /// </summary>
        public static void AttachRestoreClamp(Form form)
        {
            if (form == null) return;
            FormWindowState last = form.WindowState;
            form.Resize += (s, e) =>
            {
                if (form.WindowState == FormWindowState.Normal && last != FormWindowState.Normal) Apply(form);
                last = form.WindowState;
            };
        }
    }
}
