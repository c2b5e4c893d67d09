/*
 * Draws Dutch row labels using the same Height / 15 row height and row positions as ParoElement's
 * layout, so labels line up with those rows when both controls have equal heights. Flip mirrors
 * the label positions the same way ParoElement mirrors its cells, and Alignment chooses whether
 * text hugs the left or right edge. The control only paints and holds no data besides these two
 * settings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Dalritor.Paro
{
    /// <summary>
    /// Mapped in OnPaint to StringAlignment.Near for Left and Far for Right.
    /// </summary>
    public enum ParoLedgerAlignment
    {
        Left = 0,
        Right = 1
    }

    public class ParoLedger : Control
    {
        #region Properties

        private ParoLedgerAlignment mAlignment = ParoLedgerAlignment.Right;
        /// <summary>
        /// Right by default. The setter repaints only on a real change.
        /// </summary>
        public ParoLedgerAlignment Alignment
        {
            get { return mAlignment; }
            set
            {
                if (mAlignment != value)
                {
                    mAlignment = value;
                    Invalidate();
                }
            }
        }

        private bool mFlip = false;
        /// <summary>
        /// Mirrors the labels vertically, matching ParoElement.Flip.
        /// </summary>
        public bool Flip
        {
            get { return mFlip; }
            set
            {
                if (mFlip != value)
                {
                    mFlip = value;
                    Invalidate();
                }
            }
        }

        #endregion

        #region Construction

        /// <summary>
        /// ResizeRedraw repaints on resize so the label rows follow the new height, and double
        /// buffering avoids flicker.
        /// </summary>
        public ParoLedger()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Draws in the system text colour with the control's font, clipped and wrapped to the
        /// given rectangle.
        /// </summary>
        void DrawText(Graphics g, String text, Rectangle r, StringFormat f)
        {
            g.DrawString(text, this.Font, SystemBrushes.ControlText, r, f);
        }

        #endregion

        #region Override

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            //
            // Initialize
            //

            int row = ClientSize.Height / 15;
            int w = ClientSize.Width - 1;

            // The format is disposed when painting ends, and a new one is built on each paint from
            // the current Alignment.
            using (StringFormat format = new StringFormat
            {
                Alignment = mAlignment == ParoLedgerAlignment.Right ? StringAlignment.Far : StringAlignment.Near,
                LineAlignment = StringAlignment.Center
            })
            {
                // Labels start at row 1 because row 0 holds ParoElement's title, which has no
                // label. The lower five labels are counted up from the bottom edge.
                if (!mFlip)
                {
                    DrawText(e.Graphics, "Mobiliteit", new Rectangle(0, row, w, row), format);
                    DrawText(e.Graphics, "Furcatie", new Rectangle(0, row * 2, w, row), format);
                    DrawText(e.Graphics, "Bloeding bij sonderen", new Rectangle(0, row * 3, w, row), format);
                    DrawText(e.Graphics, "Plaque", new Rectangle(0, row * 4, w, row), format);
                    DrawText(e.Graphics, "Gingivarand", new Rectangle(0, row * 5, w, row), format);
                    DrawText(e.Graphics, "Pocket diepte", new Rectangle(0, row * 6, w, row), format);
                    DrawText(e.Graphics, "Comment", new Rectangle(0, row * 7, w, row), format);

                    DrawText(e.Graphics, "Pocket diepte", new Rectangle(0, ClientSize.Height - row * 5, w, row), format);
                    DrawText(e.Graphics, "Gingivarand", new Rectangle(0, ClientSize.Height - row * 4, w, row), format);
                    DrawText(e.Graphics, "Plaque", new Rectangle(0, ClientSize.Height - row * 3, w, row), format);
                    DrawText(e.Graphics, "Bloeding bij sonderen", new Rectangle(0, ClientSize.Height - row * 2, w, row), format);
                    DrawText(e.Graphics, "Furcatie", new Rectangle(0, ClientSize.Height - row, w, row), format);
                }
                else
                {
                    // In the mirrored layout the top five rows plus the comment label come first.
                    // The lower block runs from Height - 7 * row to Height - 2 * row, leaving the
                    // bottom row for the title.
                    DrawText(e.Graphics, "Furcatie", new Rectangle(0, 0, w, row), format);
                    DrawText(e.Graphics, "Bloeding bij sonderen", new Rectangle(0, row, w, row), format);
                    DrawText(e.Graphics, "Plaque", new Rectangle(0, row * 2, w, row), format);
                    DrawText(e.Graphics, "Gingivarand", new Rectangle(0, row * 3, w, row), format);
                    DrawText(e.Graphics, "Pocket diepte", new Rectangle(0, row * 4, w, row), format);
                    DrawText(e.Graphics, "Comment", new Rectangle(0, row * 5, w, row), format);

                    DrawText(e.Graphics, "Pocket diepte", new Rectangle(0, ClientSize.Height - row * 7, w, row), format);
                    DrawText(e.Graphics, "Gingivarand", new Rectangle(0, ClientSize.Height - row * 6, w, row), format);
                    DrawText(e.Graphics, "Plaque", new Rectangle(0, ClientSize.Height - row * 5, w, row), format);
                    DrawText(e.Graphics, "Bloeding bij sonderen", new Rectangle(0, ClientSize.Height - row * 4, w, row), format);
                    DrawText(e.Graphics, "Furcatie", new Rectangle(0, ClientSize.Height - row * 3, w, row), format);
                    DrawText(e.Graphics, "Mobiliteit", new Rectangle(0, ClientSize.Height - row * 2, w, row), format);
                }
            }
        }

        #endregion
    }
}
