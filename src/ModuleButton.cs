/*
 * Describes a toolbar button by its text, image, alignment and click action, and creates a single
 * ToolStripButton on first request that mirrors later changes to these properties. Clicking that
 * button invokes Action with the ModuleButton, and Tag links the ToolStripButton back to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    public class ModuleButton
    {
        private string text = "";
        private ToolStripButton toolStripButton;
        private ModuleButtonAlignment alignment;
        private Image image;

        /// <summary>
        /// Set by derived classes; when it is null, clicks do nothing.
        /// </summary>
        public ModuleButtonAction Action { get; protected set; }

        public string Text
        {
            get { return text; }
            set
            {
                if (value != text)
                {
                    text = value;
                    // Before CreateToolStripButton has run, changes are only stored, and they are
                    // copied over when the button is created.
                    if (toolStripButton != null)
                        toolStripButton.Text = text;
                }
            }
        }

        public ModuleButtonAlignment Alignment
        {
            get { return alignment; }
            set
            {
                if (value != alignment)
                {
                    alignment = value;
                    // Any alignment other than Left is shown as right-aligned.
                    if (toolStripButton != null)
                        toolStripButton.Alignment = (alignment == ModuleButtonAlignment.Left)
                            ? ToolStripItemAlignment.Left
                            : ToolStripItemAlignment.Right;
                }
            }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                if (value != image)
                {
                    image = value;
                    if (toolStripButton != null)
                        toolStripButton.Image = image;
                }
            }
        }

        public void Invalidate()
        {
            if (toolStripButton != null)
            {
                // Invalidation is posted to Program.Form.Context, so repainting runs on that
                // context even when this is called from another thread, and the call returns
                // without waiting.
                Program.Form.Context.Post(delegate
                {
                    toolStripButton.Invalidate();
                }, null);
            }
        }

        internal ToolStripButton CreateToolStripButton()
        {
            // Repeated calls return the same instance, so one ModuleButton maps to one toolbar
            // item with one Click handler.
            if (toolStripButton == null)
            {
                toolStripButton = new ToolStripButton();
                // AutoSize is off so the fixed 100 by 64 size holds whatever the text length, with
                // the image above the text at its original size.
                toolStripButton.AutoSize = false;
                toolStripButton.Size = new Size(100, 64);
                toolStripButton.TextImageRelation = TextImageRelation.ImageAboveText;
                toolStripButton.Text = text;
                toolStripButton.Tag = this;
                toolStripButton.ImageScaling = ToolStripItemImageScaling.None;
                toolStripButton.Image = image;
                toolStripButton.Alignment = (alignment == ModuleButtonAlignment.Left)
                    ? ToolStripItemAlignment.Left
                    : ToolStripItemAlignment.Right;
                toolStripButton.Click += (sender, e) => Action?.Invoke(this);
            }

            return toolStripButton;
        }

    }
}
