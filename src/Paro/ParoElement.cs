/*
 * Draws and edits a grid of cells for one numbered element. The grid has a title, a mobility cell,
 * two groups of furcation, bleeding, plaque, gingiva and pocket-depth cells (three sites per row
 * in each group, six sites in all) and a comment area between the groups. OnPaint derives row and
 * column sizes from the client size, rebuilds the segment list through SegmentGenerate and draws
 * each segment. OnMouseDown hit-tests that same list, so clicks only reach cells laid out by an
 * earlier paint. SegmentClick changes the per-site arrays directly or through dialogs that write
 * back when they close, and Serialize and Deserialize must keep the same field order.
 */
using System;
using System.IO;

using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;

namespace Dalritor.Paro
{
    /// <summary>
    /// The per-site arrays hold six entries. Indexes 0..2 belong to the group next to the title and
    /// 3..5 to the opposite group, whichever way Flip places them.
    /// </summary>
    public class ParoElement : Control
    {
        #region Public properties

        /// <summary>
        /// Number drawn in the title cell, 18 by default. The setter repaints only when the value
        /// actually changes.
        /// </summary>
        private int mElement = 18;
        public int Element
        {
            get { return mElement; }
            set
            {
                if (mElement != value)
                {
                    mElement = value;
                    Invalidate();
                }
            }
        }

        private bool mFlip = false;
        /// <summary>
        /// When true, the layout is mirrored vertically so the title and mobility rows sit at the
        /// bottom. Because segments are rebuilt on every paint, the Invalidate here also moves the
        /// click targets.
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

        /// <summary>
        /// Count of the six plaque sites currently set, 0..6. It is recomputed on a click, by Clear
        /// and by Deserialize.
        /// </summary>
        public int Plaque { get; private set; }
        /// <summary>
        /// Count of the six bleeding sites currently set, 0..6, kept in step with mBleeding in the
        /// same places as Plaque.
        /// </summary>
        public int Bleeding { get; private set; }

        public int PlaqueIndex { get; private set; }
        public int BleedingIndex { get; private set; }

        #endregion

        #region Public events and delegates

        /// <summary>
        /// Raised after the matching count is updated by a click. Clear and Deserialize raise both
        /// events even when the count did not change.
        /// </summary>
        public event EventHandler<EventArgs> PlaqueChanged;
        public event EventHandler<EventArgs> BleedingChanged;

        #endregion

        #region Private fields

        /// <summary>
        /// Indexed by a furcation value 0..3, so 2 shows "II". Value 0 is never drawn because
        /// SegmentDraw skips it.
        /// </summary>
        string[] mFurcationText = { "", "I", "II", "III" };

        /// <summary>
        /// The layout gives furcation only indexes 0 and 1, one per group, yet Serialize and
        /// Deserialize still write and read all six values.
        /// </summary>
        int[] mFurcation = new int[6];

        /// <summary>
        /// One flag per site, flipped by a click. The public Bleeding and Plaque counts are
        /// recounted from these arrays.
        /// </summary>
        bool[] mBleeding = new bool[6];
        bool[] mPlaque = new bool[6];

        /// <summary>
        /// Set from the dialog's Depth when it closes. A value of 0 leaves the cell blank.
        /// </summary>
        int[] mGingiva = new int[6];
        int[] mPocketDepth = new int[6];

        /// <summary>
        /// Written by Serialize and restored by Deserialize; Clear does not reset it.
        /// </summary>
        int mState = 0;

        /// <summary>
        /// Centres single values in their cells. The comment area uses its own default format
        /// instead.
        /// </summary>
        StringFormat mFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

        int mW21 = 0; // Segment width of 1/2 of control
        int mW22 = 0; // Segment width of 1/2 of control
        int mW31 = 0; // Segment width of 1/3 of control
        int mW32 = 0; // Segment width of 1/3 of control
        int mW33 = 0; // Segment width of 1/3 of control

        /// <summary>
        /// Cycles 0..3 on each click; 0 leaves the cell blank.
        /// </summary>
        int mMobility = 0;

        string mComment = "";

        /// <summary>
        /// Set in OnPaint just before SegmentGenerate reads them, and 0 until the first paint.
        /// </summary>
        int mRow = 0;
        int mWidth = 0;

        #endregion

        #region Construction

        /// <summary>
        /// ResizeRedraw makes each resize repaint, and every repaint rebuilds the layout. Double
        /// buffering avoids drawing the cells visibly one by one.
        /// </summary>
        public ParoElement()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            DoubleBuffered = true;
        }

        #endregion

        #region Private implementation

        /// <summary>
        /// Rebuilt on every paint. Mouse hit-testing reads whatever this list held after the last
        /// paint, so it is empty before the first one.
        /// </summary>
        List<Segment> mSegments = new List<Segment>();

        /// <summary>
        /// Lays out every cell from mRow, mWidth and the column widths. With a height of 300, mRow
        /// is 20, and without Flip the rows fall as follows: title at 0, mobility 20, furcation 40,
        /// bleeding 60, plaque 80, gingiva 100, pocket 120, comment 140 to 200, then pocket 200,
        /// gingiva 220, plaque 240, bleeding 260 and furcation 280.
        /// </summary>
        void SegmentGenerate()
        {
            int row = 0;

            mSegments.Clear();

            if (!mFlip)
            {
                // Title
                mSegments.Add(new Segment(SegmentType.Title, new Rectangle(0, 0, mWidth, mRow)));

                // Mobility
                mSegments.Add(new Segment(SegmentType.Mobility, new Rectangle(0, mRow, mWidth, mRow)));

                // Diversen
                mSegments.Add(new Segment(SegmentType.Furcation, new Rectangle(0, mRow * 2, mWidth, mRow), 0));

                // The three site columns start at 0, mW31 and mW31 + mW32 with widths mW31, mW32
                // and mW33, so together they span exactly mWidth.
                row = mRow * 3;
                mSegments.Add(new Segment(SegmentType.Bleeding, new Rectangle(0, row, mW31, mRow), 0));
                mSegments.Add(new Segment(SegmentType.Bleeding, new Rectangle(mW31, row, mW32, mRow), 1));
                mSegments.Add(new Segment(SegmentType.Bleeding, new Rectangle(mW31 + mW32, row, mW33, mRow), 2));

                row = mRow * 4;
                mSegments.Add(new Segment(SegmentType.Plaque, new Rectangle(0, row, mW31, mRow), 0));
                mSegments.Add(new Segment(SegmentType.Plaque, new Rectangle(mW31, row, mW32, mRow), 1));
                mSegments.Add(new Segment(SegmentType.Plaque, new Rectangle(mW31 + mW32, row, mW33, mRow), 2));

                row = mRow * 5;
                mSegments.Add(new Segment(SegmentType.Gingiva, new Rectangle(0, row, mW31, mRow), 0));
                mSegments.Add(new Segment(SegmentType.Gingiva, new Rectangle(mW31, row, mW32, mRow), 1));
                mSegments.Add(new Segment(SegmentType.Gingiva, new Rectangle(mW31 + mW32, row, mW33, mRow), 2));

                row = mRow * 6;
                mSegments.Add(new Segment(SegmentType.PocketDepth, new Rectangle(0, row, mW31, mRow), 0));
                mSegments.Add(new Segment(SegmentType.PocketDepth, new Rectangle(mW31, row, mW32, mRow), 1));
                mSegments.Add(new Segment(SegmentType.PocketDepth, new Rectangle(mW31 + mW32, row, mW33, mRow), 2));

                row = mRow * 7;
                // The comment fills the space between the seven top rows and the five bottom rows.
                // Because mRow is at most Height / 15, it is at least three rows tall; a height of
                // 307 gives mRow 20 and a comment of 67.
                mSegments.Add(new Segment(SegmentType.Comment, new Rectangle(0, row, mWidth, ClientSize.Height - 12 * mRow)));

                // The assignment inside the argument sets row to the last row. The next line
                // overwrites it.
                mSegments.Add(new Segment(SegmentType.Furcation, new Rectangle(0, row = ClientSize.Height - mRow, mWidth, mRow), 1));

                // Rows above the bottom furcation row are counted upward from the client height.
                // This keeps the bottom group flush with the lower edge even when the height is
                // not a multiple of 15.
                row = ClientSize.Height - mRow - mRow;
                mSegments.Add(new Segment(SegmentType.Bleeding, new Rectangle(0, row, mW31, mRow), 3));
                mSegments.Add(new Segment(SegmentType.Bleeding, new Rectangle(mW31, row, mW32, mRow), 4));
                mSegments.Add(new Segment(SegmentType.Bleeding, new Rectangle(mW31 + mW32, row, mW33, mRow), 5));

                row = ClientSize.Height - mRow * 3;
                mSegments.Add(new Segment(SegmentType.Plaque, new Rectangle(0, row, mW31, mRow), 3));
                mSegments.Add(new Segment(SegmentType.Plaque, new Rectangle(mW31, row, mW32, mRow), 4));
                mSegments.Add(new Segment(SegmentType.Plaque, new Rectangle(mW31 + mW32, row, mW33, mRow), 5));

                row = ClientSize.Height - mRow * 4;
                mSegments.Add(new Segment(SegmentType.Gingiva, new Rectangle(0, row, mW31, mRow), 3));
                mSegments.Add(new Segment(SegmentType.Gingiva, new Rectangle(mW31, row, mW32, mRow), 4));
                mSegments.Add(new Segment(SegmentType.Gingiva, new Rectangle(mW31 + mW32, row, mW33, mRow), 5));

                row = ClientSize.Height - mRow * 5;
                mSegments.Add(new Segment(SegmentType.PocketDepth, new Rectangle(0, row, mW31, mRow), 3));
                mSegments.Add(new Segment(SegmentType.PocketDepth, new Rectangle(mW31, row, mW32, mRow), 4));
                mSegments.Add(new Segment(SegmentType.PocketDepth, new Rectangle(mW31 + mW32, row, mW33, mRow), 5));
            }
            else
            {
                // Title
                mSegments.Add(new Segment(SegmentType.Title, new Rectangle(0, ClientSize.Height - mRow, mWidth, mRow)));

                // Mobility
                mSegments.Add(new Segment(SegmentType.Mobility, new Rectangle(0, ClientSize.Height - mRow * 2, mWidth, mRow)));

                // Diversen
                mSegments.Add(new Segment(SegmentType.Furcation, new Rectangle(0, ClientSize.Height - mRow * 3, mWidth, mRow), 0));

                row = ClientSize.Height - mRow * 4;
                mSegments.Add(new Segment(SegmentType.Bleeding, new Rectangle(0, row, mW31, mRow), 0));
                mSegments.Add(new Segment(SegmentType.Bleeding, new Rectangle(mW31, row, mW32, mRow), 1));
                mSegments.Add(new Segment(SegmentType.Bleeding, new Rectangle(mW31 + mW32, row, mW33, mRow), 2));

                row = ClientSize.Height - mRow * 5;
                mSegments.Add(new Segment(SegmentType.Plaque, new Rectangle(0, row, mW31, mRow), 0));
                mSegments.Add(new Segment(SegmentType.Plaque, new Rectangle(mW31, row, mW32, mRow), 1));
                mSegments.Add(new Segment(SegmentType.Plaque, new Rectangle(mW31 + mW32, row, mW33, mRow), 2));

                row = ClientSize.Height - mRow * 6;
                mSegments.Add(new Segment(SegmentType.Gingiva, new Rectangle(0, row, mW31, mRow), 0));
                mSegments.Add(new Segment(SegmentType.Gingiva, new Rectangle(mW31, row, mW32, mRow), 1));
                mSegments.Add(new Segment(SegmentType.Gingiva, new Rectangle(mW31 + mW32, row, mW33, mRow), 2));

                row = ClientSize.Height - mRow * 7;
                mSegments.Add(new Segment(SegmentType.PocketDepth, new Rectangle(0, row, mW31, mRow), 0));
                mSegments.Add(new Segment(SegmentType.PocketDepth, new Rectangle(mW31, row, mW32, mRow), 1));
                mSegments.Add(new Segment(SegmentType.PocketDepth, new Rectangle(mW31 + mW32, row, mW33, mRow), 2));

                // Furcation index 1 takes the top row here, where it had the bottom row without
                // Flip.
                mSegments.Add(new Segment(SegmentType.Furcation, new Rectangle(0, 0, mWidth, mRow), 1));

                row = mRow;
                mSegments.Add(new Segment(SegmentType.Bleeding, new Rectangle(0, row, mW31, mRow), 3));
                mSegments.Add(new Segment(SegmentType.Bleeding, new Rectangle(mW31, row, mW32, mRow), 4));
                mSegments.Add(new Segment(SegmentType.Bleeding, new Rectangle(mW31 + mW32, row, mW33, mRow), 5));

                row = mRow * 2;
                mSegments.Add(new Segment(SegmentType.Plaque, new Rectangle(0, row, mW31, mRow), 3));
                mSegments.Add(new Segment(SegmentType.Plaque, new Rectangle(mW31, row, mW32, mRow), 4));
                mSegments.Add(new Segment(SegmentType.Plaque, new Rectangle(mW31 + mW32, row, mW33, mRow), 5));

                row = mRow * 3;
                mSegments.Add(new Segment(SegmentType.Gingiva, new Rectangle(0, row, mW31, mRow), 3));
                mSegments.Add(new Segment(SegmentType.Gingiva, new Rectangle(mW31, row, mW32, mRow), 4));
                mSegments.Add(new Segment(SegmentType.Gingiva, new Rectangle(mW31 + mW32, row, mW33, mRow), 5));

                row = mRow * 4;
                mSegments.Add(new Segment(SegmentType.PocketDepth, new Rectangle(0, row, mW31, mRow), 3));
                mSegments.Add(new Segment(SegmentType.PocketDepth, new Rectangle(mW31, row, mW32, mRow), 4));
                mSegments.Add(new Segment(SegmentType.PocketDepth, new Rectangle(mW31 + mW32, row, mW33, mRow), 5));

                row = mRow * 5;
                // Starts below the five top rows and ends at Height - 7 * mRow, exactly where
                // pocket depth 0..2 begins.
                mSegments.Add(new Segment(SegmentType.Comment, new Rectangle(0, row, mWidth, ClientSize.Height - 12 * mRow)));
            }
        }

        /// <summary>
        /// Applies a left click to the state behind the clicked cell. A title click changes
        /// nothing, but the final Invalidate still repaints.
        /// </summary>
        void SegmentClick(Segment segment, MouseButtons button)
        {
            switch (segment.Type)
            {
                case SegmentType.Mobility:
                    {
                        // Cycles 0, 1, 2, 3, then back to 0.
                        if (++mMobility > 3) { mMobility = 0; }
                        break;
                    }
                case SegmentType.Furcation:
                    {
                        // Uses the same 0..3 cycle as mobility. The value indexes mFurcationText
                        // when drawn.
                        if (++mFurcation[segment.Index] > 3) { mFurcation[segment.Index] = 0; }
                        break;
                    }
                case SegmentType.Bleeding:
                    {
                        mBleeding[segment.Index] = !mBleeding[segment.Index];

                        // The count is rebuilt from all six flags rather than adjusted by one, so
                        // it always matches the array.
                        Bleeding = 0;
                        for (int i = 0; i < 6; i++)
                        {
                            if (mBleeding[i]) { Bleeding++; }
                        }

                        // Raised after the count is updated, so handlers can read the new value.
                        BleedingChanged?.Invoke(this, EventArgs.Empty);

                        break;
                    }
                case SegmentType.Plaque:
                    {
                        mPlaque[segment.Index] = !mPlaque[segment.Index];

                        Plaque = 0;
                        for (int i = 0; i < 6; i++)
                        {
                            if (mPlaque[i]) { Plaque++; }
                        }

                        PlaqueChanged?.Invoke(this, EventArgs.Empty);

                        break;
                    }
                case SegmentType.Gingiva:
                    {
                        // The dialog is non-modal, so Show returns at once and the value is
                        // written only when the dialog closes. Each click opens another dialog,
                        // and whichever closes last sets the value.
                        DialogGingiva dialog = new DialogGingiva(mGingiva[segment.Index]);

                        Rectangle r = RectangleToScreen(segment.Rectangle);

                        dialog.Show();
                        // Places the dialog just right of the cell. RectangleToScreen converts the
                        // cell's client rectangle to screen coordinates for the form location.
                        dialog.Location = new Point(r.Right + 1, r.Top);
                        dialog.FormClosing += (a, b) =>
                        {
                            // The lambda captures this segment, so it writes to the site that was
                            // clicked. It repaints itself because the Invalidate at the end of
                            // SegmentClick has already run.
                            mGingiva[segment.Index] = dialog.Depth;
                            Invalidate();
                        };

                        break;
                    }
                case SegmentType.PocketDepth:
                    {
                        // Pocket depth uses the same dialog type and stores its Depth in
                        // mPocketDepth.
                        DialogGingiva dialog2 = new DialogGingiva(mPocketDepth[segment.Index]);

                        Rectangle r = RectangleToScreen(segment.Rectangle);

                        dialog2.Show();
                        dialog2.Location = new Point(r.Right + 1, r.Top);
                        dialog2.FormClosing += (a, b) =>
                        {
                            mPocketDepth[segment.Index] = dialog2.Depth;
                            Invalidate();
                        };

                        break;
                    }
                case SegmentType.Comment:
                    {
                        // The comment dialog opens with the current text, which is replaced when
                        // the dialog closes.
                        DialogComment dialog3 = new DialogComment(mComment);

                        Rectangle r = RectangleToScreen(segment.Rectangle);

                        dialog3.Show();
                        dialog3.Location = new Point(r.Right + 1, r.Top);
                        dialog3.FormClosing += (a, b) =>
                        {
                            mComment = dialog3.Comment;
                            Invalidate();
                        };

                        break;
                    }
            }

            // Repaints after every click type. Toggles and cycles take effect here at once, while
            // dialog results repaint later from their own handlers.
            Invalidate();
        }

        /// <summary>
        /// Fills the cell white so an unset value clears old drawing, then adds the type's fill or
        /// text, and finally outlines the cell so neighbouring cells share a visible border.
        /// </summary>
        void SegmentDraw(Segment segment, Graphics g)
        {
            g.FillRectangle(Brushes.White, segment.Rectangle);
            
            switch (segment.Type)
            {
                case SegmentType.Title:
                    {
                        g.FillRectangle(SystemBrushes.ControlDark, segment.Rectangle);

                        g.DrawString(mElement.ToString(), this.Font, Brushes.White, segment.Rectangle, mFormat);

                        break;
                    }
                case SegmentType.Mobility:
                    {
                        if (mMobility > 0)
                        {
                            g.FillRectangle(SystemBrushes.ActiveCaption, segment.Rectangle);

                            g.DrawString(mMobility.ToString(), this.Font, Brushes.Black, segment.Rectangle, mFormat);
                        }

                        break;
                    }
                case SegmentType.Furcation:
                    {
                        // 0 means no furcation, so the cell stays white.
                        if (mFurcation[segment.Index] > 0)
                        {
                            g.FillRectangle(SystemBrushes.ActiveCaption, segment.Rectangle);

                            g.DrawString(mFurcationText[mFurcation[segment.Index]], this.Font, Brushes.Black, segment.Rectangle, mFormat);
                        }

                        break;
                    }
                case SegmentType.Bleeding:
                    {
                        if (mBleeding[segment.Index])
                        {
                            g.FillRectangle(Brushes.Red, segment.Rectangle);
                        }

                        break;
                    }
                case SegmentType.Plaque:
                    {
                        if (mPlaque[segment.Index])
                        {
                            g.FillRectangle(Brushes.Blue, segment.Rectangle);
                        }

                        break;
                    }
                case SegmentType.Gingiva:
                    {
                        if (mGingiva[segment.Index] > 0)
                        {
                            g.FillRectangle(SystemBrushes.ActiveCaption, segment.Rectangle);

                            g.DrawString(mGingiva[segment.Index].ToString(), this.Font, Brushes.Black, segment.Rectangle, mFormat);
                        }

                        break;
                    }
                case SegmentType.PocketDepth:
                    {
                        if (mPocketDepth[segment.Index] > 0)
                        {
                            g.FillRectangle(SystemBrushes.ActiveCaption, segment.Rectangle);

                            g.DrawString(mPocketDepth[segment.Index].ToString(), this.Font, Brushes.Black, segment.Rectangle, mFormat);
                        }

                        break;
                    }
                case SegmentType.Comment:
                    {
                        // A comment of only whitespace is treated as empty and leaves the area
                        // white.
                        if (!String.IsNullOrWhiteSpace(mComment))
                        {
                            g.FillRectangle(SystemBrushes.ActiveCaption, segment.Rectangle);

                            // A default StringFormat draws from the top-left and wraps inside the
                            // rectangle, unlike the centred mFormat.
                            g.DrawString(mComment, this.Font, Brushes.Black, segment.Rectangle, new StringFormat());
                        }

                        break;
                    }
            }

            g.DrawRectangle(Pens.Black, segment.Rectangle);
        }

        enum SegmentType
        {
            Title,
            Mobility,
            Furcation,
            Bleeding,
            Plaque,
            Gingiva,
            PocketDepth,
            Comment,
        }

        /// <summary>
        /// One clickable cell: its type, its rectangle in client coordinates and its site index.
        /// The two-argument constructor leaves Index at 0, which title, mobility and comment never
        /// read.
        /// </summary>
        class Segment
        {
            public SegmentType Type { get; private set; }

            public Rectangle Rectangle { get; set; }

            public int Index { get; set; }

            public Segment(SegmentType type, Rectangle rectangle)
            {
                Type = type;

                Rectangle = rectangle;
            }

            public Segment(SegmentType type, Rectangle rectangle, int index)
                : this(type, rectangle)
            {
                Index = index;
            }
        }

        #endregion

        #region Override

        /// <summary>
        /// Recomputes sizes before laying out. A width of 101 gives mWidth 100, mW31 33, mW32 34
        /// and mW33 33, so the middle column absorbs the rounding remainder.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Initialize
            mRow = ClientSize.Height / 15;
            // One pixel narrower so the right edge of each cell outline falls inside the client
            // area and stays visible.
            mWidth = ClientSize.Width - 1;

            mW21 = mWidth / 2;
            mW22 = mWidth - mW21;

            mW31 = mWidth / 3;
            mW32 = mWidth - mW31 - mW31;
            mW33 = mW31;

            SegmentGenerate();

            foreach (Segment segment in mSegments)
            {
                SegmentDraw(segment, e.Graphics);
            }

            // Outer border drawn last so it lies over the cell outlines.
            e.Graphics.DrawRectangle(Pens.Black, new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1));
        }

        /// <summary>
        /// Only the left button is handled, and the first segment containing the point wins.
        /// Rectangle.Contains excludes the right and bottom edges, so a point on a shared border
        /// belongs to the cell to its right or below.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Cursor = Cursors.Hand;

                foreach (Segment segment in mSegments)
                {
                    if (segment.Rectangle.Contains(e.Location))
                    {
                        SegmentClick(segment, e.Button);
                        break;
                    }
                }
            }

            // Base is called after the click is applied, so MouseDown subscribers see the updated
            // state.
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Resets all site data but leaves Element and Flip unchanged. Plaque and Bleeding become 0
        /// and their change events are raised.
        /// </summary>
        public void Clear()
        {
            // mState is left as it is, along with Element and Flip.
            mMobility = 0;

            for (int i = 0; i < 6; i++) { mFurcation[i] = 0; }
            for (int i = 0; i < 6; i++) { mBleeding[i] = false; }
            for (int i = 0; i < 6; i++) { mPlaque[i] = false; }
            for (int i = 0; i < 6; i++) { mGingiva[i] = 0; }
            for (int i = 0; i < 6; i++) { mPocketDepth[i] = 0; }
        
            mComment = "";

            Plaque = 0;
            Bleeding = 0;
            // Raised only after both counts are zeroed, so a handler reading either count sees 0.
            PlaqueChanged?.Invoke(this, EventArgs.Empty);
            BleedingChanged?.Invoke(this, EventArgs.Empty);

            Invalidate();
        }

        /// <summary>
        /// Writes, in this order, Int32 element, Int32 state, Int32 mobility, six Int32 furcation
        /// values, six bleeding booleans, six plaque booleans, six Int32 gingiva values, six Int32
        /// pocket depths and a length-prefixed string. Flip is not stored, and Deserialize must
        /// read in exactly this order.
        /// </summary>
        public void Serialize(
            BinaryWriter writer)
        {
            writer.Write(mElement);
            writer.Write(mState);

            // Mobility
            writer.Write(mMobility);

            // Furcation
            for (int I = 0; I < mFurcation.Length; I++)
            {
                writer.Write(mFurcation[I]);
            }

            // Bleeding
            for (int I = 0; I < mBleeding.Length; I++)
            {
                writer.Write(mBleeding[I]);
            }

            // Plaque
            for (int I = 0; I < mPlaque.Length; I++)
            {
                writer.Write(mPlaque[I]);
            }

            // Gingiva
            for (int I = 0; I < mGingiva.Length; I++)
            {
                writer.Write(mGingiva[I]);
            }

            // PocketDepth
            for (int I = 0; I < mPocketDepth.Length; I++)
            {
                writer.Write(mPocketDepth[I]);
            }

            // A null comment is written as an empty string, so ReadString in Deserialize always
            // finds a string.
            writer.Write(mComment ?? "");
        }

        /// <summary>
        /// Reads the fields in Serialize order. A truncated stream throws EndOfStreamException
        /// partway through, leaving the fields read so far overwritten. The Plaque/Bleeding counts
        /// are recounted from the flags read and their change events are raised.
        /// </summary>
        public void Deserialize(
            BinaryReader reader)
        {
            // Writes the backing field directly, skipping the setter's Invalidate. The Invalidate
            // at the end of this method covers it.
            mElement = reader.ReadInt32();
            mState = reader.ReadInt32();

            // int mMobility
            mMobility = reader.ReadInt32();

            // Furcation
            for (int I = 0; I < mFurcation.Length; I++)
            {
                mFurcation[I] = reader.ReadInt32();
            }

            // bool[] mBleeding
            Bleeding = 0;
            // The count is rebuilt while the flags are read, after being reset to 0 just above.
            for (int I = 0; I < mBleeding.Length; I++)
            {
                mBleeding[I] = reader.ReadBoolean();
                if (mBleeding[I]) { Bleeding++; }
            }

            // bool[] mPlaque
            Plaque = 0;
            for (int I = 0; I < mPlaque.Length; I++)
            {
                mPlaque[I] = reader.ReadBoolean();
                if (mPlaque[I]) { Plaque++; }
            }

            // Gingiva
            for (int I = 0; I < mGingiva.Length; I++)
            {
                mGingiva[I] = reader.ReadInt32();
            }

            // Pocket
            for (int I = 0; I < mPocketDepth.Length; I++)
            {
                mPocketDepth[I] = reader.ReadInt32();
            }

            mComment = reader.ReadString();

            // Raised only after every field has been read, so handlers see a fully loaded state.
            PlaqueChanged?.Invoke(this, EventArgs.Empty);
            BleedingChanged?.Invoke(this, EventArgs.Empty);

            Invalidate();
        }

        #endregion
    }
}
