/*
 * Shows the body figure for the current view, figure, layers and zoom, and repaints whenever one
 * of them changes. Mouse positions are mapped back into figure space and hit-tested against the
 * same source rectangle that painting uses, so hover and click match what is drawn.
 * HoverRegionChanged fires once per change of hovered region, and a left click on a region raises
 * RegionClicked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor.Medical
{
    /// <summary>
    /// The clickable body figure: paints through BodyRenderer, hit-tests the mouse through
    /// BodyMap, and reports the region under the pointer and the region clicked.
    /// </summary>
    public class BodyChartControl : Control
    {
        private BodyView view = BodyView.Front;
        private BodyMap.BodyFigure figure = BodyMap.BodyFigure.Male;
        private bool organsLayer, skeletonLayer, zoomed;
        private string selectedRegionKey;
        private BodyRegion hover;
        private List<BodyRenderer.RegionBadge> badges = new List<BodyRenderer.RegionBadge>();

        public event EventHandler<BodyRegion> RegionClicked;
        public event EventHandler<BodyRegion> HoverRegionChanged;

        public BodyChartControl()
        {
            // Double buffering with all painting done in WM_PAINT avoids flicker, and ResizeRedraw
            // repaints the whole figure after a resize so the scaling follows.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// A different view or layer changes which regions exist, so the hover is cleared rather
        /// than left on a region that may be gone; the layer setters below do the same.
        /// </summary>
        public BodyView View { get { return view; } set { view = value; SetHover(null); Invalidate(); } }
        public BodyMap.BodyFigure Figure { get { return figure; } set { figure = value; Invalidate(); } }
        public bool OrgansLayer { get { return organsLayer; } set { organsLayer = value; SetHover(null); Invalidate(); } }
        public bool SkeletonLayer { get { return skeletonLayer; } set { skeletonLayer = value; SetHover(null); Invalidate(); } }
        public bool IsZoomed => zoomed;
        public string SelectedRegionKey { get { return selectedRegionKey; } set { selectedRegionKey = value; Invalidate(); } }

        public void ZoomToHead() { zoomed = true; Invalidate(); }
        public void ZoomToWholeBody() { zoomed = false; Invalidate(); }

        public void SetBadges(List<BodyRenderer.RegionBadge> list)
        {
            // A null list is replaced by an empty one, so painting never receives null.
            badges = list ?? new List<BodyRenderer.RegionBadge>();
            Invalidate();
        }

        /// <summary>
        /// Zoom only swaps the figure-space rectangle that is fitted into the control, and both
        /// painting and hit-testing read it.
        /// </summary>
        private RectangleF Source => zoomed ? BodyRenderer.HeadSource : BodyRenderer.WholeBodySource;

        private BodyRegion RegionAt(Point client)
        {
            // Maps the client point back through the same layout that painting uses, so a click
            // lands on the region drawn under it.
            Point fp = BodyRenderer.Compute(ClientRectangle, Source).Unmap(client);
            return BodyMap.HitTest(view, organsLayer, skeletonLayer, fp);
        }

        private void SetHover(BodyRegion region)
        {
            // Compares references, so moving within one region raises no event and causes no
            // repaint.
            if (region == hover) return;
            hover = region;
            Invalidate();
            HoverRegionChanged?.Invoke(this, region);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A control smaller than 20 pixels in either direction is left blank.
            if (ClientRectangle.Width < 20 || ClientRectangle.Height < 20) return;
            BodyRenderer.Paint(e.Graphics, ClientRectangle, Source, figure, view, organsLayer, skeletonLayer, hover, selectedRegionKey, badges);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            BodyRegion r = RegionAt(e.Location);
            Cursor = r != null ? Cursors.Hand : Cursors.Default;
            SetHover(r);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetHover(null);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left) return;
            BodyRegion r = RegionAt(e.Location);
            if (r != null) RegionClicked?.Invoke(this, r);
        }
    }
}
