/*
 * Shows a borderless picker that returns an integer depth through the Depth property. On load, a
 * starting depth of 1 to 10 is shown in bold on the matching button, which also takes focus, and
 * any other non-zero value fills the text box. Clicking a button stores its parsed tag (button11
 * gives 0), and Enter in the text box stores the typed integer; both then close the form. Losing
 * activation also closes it, leaving Depth at its starting value.
 */
using Dalritor.Theme;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor.Paro
{
    public partial class DialogGingiva : DialogBase
    {
        /// <summary>
        /// Set on the first OnLoad, so the Modern2A sweep runs at most once per instance.
        /// </summary>
        private bool modernSwept2A;

        public int Depth { get; private set; }

        public DialogGingiva(int depth)
        {
            InitializeComponent();
            this.MinimumSize = new Size(275, 139);
            // ResizeRedraw repaints the whole client area on resize, so the border drawn in
            // OnPaint follows the new edges.
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            this.Depth = depth;

            /* Paper tint with a fine line border */
            this.BackColor = ThemeManager.Paper;
            this.Padding = new Padding(6);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Width and height minus one keep the right and bottom lines inside the client area;
            // for example, a 275-wide form draws its right edge at x = 274.
            using (Pen p = new Pen(ThemeManager.Line))
                e.Graphics.DrawRectangle(p, new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1));
        }

        private void DialogGingiva_Load(object sender, EventArgs e)
        {
            Application.DoEvents();

            switch (Depth)
            {
                case 1: btnMM1.Font = new Font(this.Font, FontStyle.Bold); btnMM1.Focus(); break;
                case 2: btnMM2.Font = new Font(this.Font, FontStyle.Bold); btnMM2.Focus(); break;
                case 3: btnMM3.Font = new Font(this.Font, FontStyle.Bold); btnMM3.Focus(); break;
                case 4: btnMM4.Font = new Font(this.Font, FontStyle.Bold); btnMM4.Focus(); break;
                case 5: btnMM5.Font = new Font(this.Font, FontStyle.Bold); btnMM5.Focus(); break;
                case 6: btnMM6.Font = new Font(this.Font, FontStyle.Bold); btnMM6.Focus(); break;
                case 7: btnMM7.Font = new Font(this.Font, FontStyle.Bold); btnMM7.Focus(); break;
                case 8: btnMM8.Font = new Font(this.Font, FontStyle.Bold); btnMM8.Focus(); break;
                case 9: btnMM9.Font = new Font(this.Font, FontStyle.Bold); btnMM9.Focus(); break;
                case 10: btnMM10.Font = new Font(this.Font, FontStyle.Bold); btnMM10.Focus(); break;
                // Depth 0 leaves the text box as the designer set it; Depth 15, for example, shows
                // "15" in ink colour instead of the greyed style.
                default:
                    if (Depth != 0)
                    {
                        this.txtOtherValue.ForeColor = ThemeManager.Ink;
                        this.txtOtherValue.Text = Depth.ToString();
                    }
                    break;
            }
        }

        private void DialogGingiva_Deactivate(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Button_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            int depth;
            // A tag that fails to parse leaves the dialog open and Depth unchanged.
            if (btn != null && int.TryParse((string)btn.Tag, out depth))
            {
                this.Depth = depth;
                this.Close();
            }
        }

        private void txtOtherValue_Enter(object sender, EventArgs e)
        {
            // The placeholder text is cleared on focus and restored on Leave when the box is
            // empty, with InkSoft marking it as hint text.
            if (this.txtOtherValue.Text == "Value in mm")
            {
                /* Clear the default value */
                this.txtOtherValue.Text = "";
                this.txtOtherValue.ForeColor = ThemeManager.Ink;
            }
        }

        private void txtOtherValue_Leave(object sender, EventArgs e)
        {
            if (this.txtOtherValue.Text == "")
            {
                /* Reset the default value */
                this.txtOtherValue.Text = "Value in mm";
                this.txtOtherValue.ForeColor = ThemeManager.InkSoft;
            }
        }

        private void txtOtherValue_KeyDown(object sender, KeyEventArgs e)
        {
            int depth;
            // KeyData must equal Return exactly, so Enter with a modifier is ignored; the
            // placeholder or any other non-numeric text fails TryParse and keeps the dialog open.
            if (e.KeyData == Keys.Return && int.TryParse(this.txtOtherValue.Text, out depth))
            {
                this.Depth = depth;
                this.Close();
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.modernSwept2A)
            {
                this.modernSwept2A = true;
                Dalritor.Theme.Modern2A.SweepDialog(this);
            }
        }

    }
}
