using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Dalritor.Medical
{
    /// <summary>
    /// Projection and paint for the clinical body figure. Holds no state of its own: the caller passes the
    /// BodyFigure in each paint.
    /// </summary>
    public static class BodyRenderer
    {
        /// <summary>
        /// Uniform scale + centring that maps a source-coordinate window onto the bounds, padded by 2 % (at least 10)
        /// so outlines are not shaved at the edges.
        /// </summary>
        public static Projection Compute(Rectangle bounds, RectangleF src) {
            // The margin is 2 % of the shorter side, but never under 10 px. For 800×600 bounds it
            // is 12; for 300×300 bounds, 2 % is 6, so it becomes 10.
            float pad = Math.Max(10, Math.Min(bounds.Width, bounds.Height) * 0.02f);
            // One scale is used for both axes, taken from the tighter axis, so the figure is never
            // stretched. For 800×600 bounds and a 400×1000 window: min(776/400, 576/1000) = 0.576.
            float scale = Math.Min((bounds.Width - 2 * pad) / src.Width, (bounds.Height - 2 * pad) / src.Height);
            // This centres the scaled window, then subtracts src.X·scale so the window's left
            // edge, not source zero, lands at the centred position. Continuing the example: (800 −
            // 230.4)/2 = 284.8.
            float ox = bounds.X + (bounds.Width - src.Width * scale) / 2f - src.X * scale;
            float oy = bounds.Y + (bounds.Height - src.Height * scale) / 2f - src.Y * scale;
            return new Projection(scale, ox, oy);
        }

        /// <summary>The whole-body source window.</summary>
        public static readonly RectangleF WholeBodySource = BodyMap.WholeBodyWindow;

        /// <summary>A findings badge at a region's anchor: how many findings sit at it, and the colour to draw it in.</summary>
        public readonly struct RegionBadge
        {
            public readonly string RegionKey;
            public readonly int Count;
            public readonly Color Color;
            public RegionBadge(string regionKey, int count, Color color) { RegionKey = regionKey; Count = count; Color = color; }
        }

        /// <summary>Draws the figure, the optional organ and skeleton layers, region highlights, findings badges, the hover label and the view caption.</summary>
        public static void Paint(Graphics g, Rectangle bounds, RectangleF source, BodyMap.BodyFigure figure, BodyView view,
                                 bool organs, bool skeleton, BodyRegion hover, string selectedKey, IReadOnlyList<RegionBadge> badges) {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            ClinicalCanvas.PaintBackground(g, bounds);

            var pr = Compute(bounds, source);
            Func<PointF, PointF> M = pr.Map;

            // The paths are disposed when this block ends, so they are only used for the fills
            // inside it.
            using (var skin = ClosedPath(pr, BodyMap.BodyOutline(figure)))
            using (var armL = ClosedPath(pr, BodyMap.ArmLeftPoly(figure)))
            using (var armR = ClosedPath(pr, BodyMap.ArmRightPoly(figure))) {
                ClinicalCanvas.PaintBody(g, skin, skeleton);
                ClinicalCanvas.PaintBody(g, armL, skeleton);
                ClinicalCanvas.PaintBody(g, armR, skeleton);
                // Landmarks, face, hair and garments are surface detail, drawn only when the
                // skeleton layer is off.
                if (!skeleton) {
                    ClinicalCanvas.PaintLandmarks(g, M, figure, view);
                    if (view == BodyView.Front) ClinicalCanvas.PaintFace(g, M, figure);

                    var hairPts = view == BodyView.Front ? BodyMap.HairFront(figure) : BodyMap.HairBack(figure);
                    ClinicalCanvas.PaintHair(g, M, hairPts, figure);
                    var band = BodyMap.ChestBand(figure);
                    // A null band means this figure has no chest garment, and the band is only
                    // drawn on the anterior view.
                    if (band != null && view == BodyView.Front) using (var p = ClosedPath(pr, band, 0.4f)) ClinicalCanvas.PaintGarment(g, p);
                    using (var p = ClosedPath(pr, BodyMap.Briefs(figure), 0.4f)) ClinicalCanvas.PaintGarment(g, p);
                }
            }

            void paintLayer(bool withOrgans, bool withSkeleton) {
                if (withOrgans) foreach (var o in BodyMap.Regions(view, true, false).Where(r => r.IsOrgan)) ClinicalCanvas.PaintOrgan(g, M, o);   // viscera first, beneath the cage
                if (withSkeleton) ClinicalCanvas.PaintSkeleton(g, M, figure, view);
            }
            // Organ and skeleton layers go over the skin but under the highlights, so selection
            // and hover tints stay visible on them.
            paintLayer(organs, skeleton);
            foreach (var r in BodyMap.Regions(view, organs, skeleton)) {
                // Selection matches by key, while hover compares the region itself with ==. A
                // region can be both selected and hovered; the sel flag then decides the tint.
                bool sel = r.Key == selectedKey, hot = r == hover;
                if (sel || hot) using (var p = ClosedPath(pr, r.Polygon, 0.2f)) ClinicalCanvas.TintRegion(g, p, sel);
            }

            // Findings badges last, so counts stay legible over the body, organ and bone fills.
            if (badges != null) {
                // A badge whose key matches no region in the current view and layers draws
                // nothing. A key shared by several regions draws one badge at each of them.
                foreach (var b in badges)
                    foreach (var r in BodyMap.Regions(view, organs, skeleton).Where(x => x.Key == b.RegionKey))
                        ClinicalCanvas.PaintFindingBadge(g, pr.Map(r.Centroid), b.Count, b.Color);
            }

            if (hover != null) using (var font = ClinicalCanvas.LabelFont(10.5f)) {
                var anchor = pr.Map(hover.Centroid);
                // The label tip sits 44 px right of and 38 px above the anchor. It is kept at
                // least 170 px from the right edge and 14 px below the top.
                var tip = new PointF(Math.Min(bounds.Right - 170, anchor.X + 44), Math.Max(bounds.Top + 14, anchor.Y - 38));
                ClinicalCanvas.PaintAnnotation(g, hover.Name, anchor, tip, font);
            }
            string mode = view == BodyView.Front ? "anterior" : "posterior";
            string layer = skeleton ? " · skeleton" : organs ? " · viscera" : " · surface";
            using (var cap = ClinicalCanvas.LabelFont(11f))
            using (var capBrush = new SolidBrush(ClinicalCanvas.InkSoft))
                g.DrawString(mode + layer, cap, capBrush, bounds.X + 14, bounds.Bottom - 30);
        }

        /// <summary>Maps a figure path into client space and closes it as a filled loop.</summary>
        private static GraphicsPath ClosedPath(Projection pr, Point[] fig, float tension = 0.3f) {
            var pts = new PointF[fig.Length];
            for (int i = 0; i < fig.Length; i++) pts[i] = pr.Map(fig[i]);
            var p = new GraphicsPath();
            // Tension 0 gives straight edges; higher values round the corners. Garments use 0.4,
            // and highlights use 0.2 to follow the region outline closely.
            p.AddClosedCurve(pts, tension);
            return p;
        }

        /// <summary>The head zoom source window.</summary>
        public static readonly RectangleF HeadSource = BodyMap.HeadZoomWindow;

        /// <summary>Source↔client mapping: f * Scale + (Offset..). Invert with (p - Offset) / Scale.</summary>
        public readonly struct Projection
        {
            public readonly float Scale, OffsetX, OffsetY;
            public Projection(float scale, float ox, float oy) { Scale = scale; OffsetX = ox; OffsetY = oy; }
            public PointF Map(PointF f) => new PointF(f.X * Scale + OffsetX, f.Y * Scale + OffsetY);
            public PointF Map(Point f) => new PointF(f.X * Scale + OffsetX, f.Y * Scale + OffsetY);
            /// <summary>
            /// The int casts truncate toward zero, so sub-unit positions collapse. A non-positive
            /// scale returns (-1, -1) instead of dividing by it.
            /// </summary>
            public Point Unmap(Point client) => Scale > 0
                ? new Point((int)((client.X - OffsetX) / Scale), (int)((client.Y - OffsetY) / Scale)) : new Point(-1, -1);
        }
    }
}
