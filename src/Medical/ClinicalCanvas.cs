/*
 * Holds the colours and drawing steps for each layer of the body chart, and each method paints one
 * layer onto the Graphics it is given. Shapes passed as GraphicsPath are drawn as they come, while
 * point-based shapes arrive in figure coordinates and go through the projection function M first.
 * Theme colours are read from ThemeManager on each call; the fixed skin, bone and organ colours
 * are defined here. Brushes, pens, fonts and string formats created for a method's own drawing are
 * disposed before it returns.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Dalritor.Theme;

namespace Dalritor.Medical
{
    /// <summary>
    /// The drawing primitives of the body chart: colours and strokes for skin, hair, garments,
    /// organs, bones, highlights, badges and labels. BodyRenderer decides what goes where; figure
    /// coordinates reach these methods through the projection M.
    /// </summary>
    public static class ClinicalCanvas
    {
        public static Color InkSoft => ThemeManager.InkSoft;

        private static readonly Color Skin = Color.FromArgb(240, 218, 200);
        private static readonly Color SkinEdge = Color.FromArgb(176, 138, 116);
        private static readonly Color Bone = Color.FromArgb(236, 230, 212);
        private static readonly Color BoneEdge = Color.FromArgb(150, 140, 116);
        /// <summary>
        /// The leading 170 is the alpha, so organs are partly transparent over the skin.
        /// </summary>
        private static readonly Color Organ = Color.FromArgb(170, 196, 98, 92);

        public static void PaintBackground(Graphics g, Rectangle bounds)
        {
            using (var b = new SolidBrush(ThemeManager.PaperHigh)) g.FillRectangle(b, bounds);
        }

        /// <summary>With the skeleton layer on, the skin is drawn pale so the bones read through it.</summary>
        public static void PaintBody(Graphics g, GraphicsPath path, bool skeleton)
        {
            // The fill drops to alpha 90 and the edge to 120; without the skeleton layer both are
            // opaque.
            using (var b = new SolidBrush(skeleton ? Color.FromArgb(90, Skin) : Skin)) g.FillPath(b, path);
            using (var p = new Pen(skeleton ? Color.FromArgb(120, SkinEdge) : SkinEdge, 1.4f)) g.DrawPath(p, path);
        }

        /// <summary>Collarbones and navel on the front; spine line and shoulder blades on the back.</summary>
        public static void PaintLandmarks(Graphics g, Func<PointF, PointF> M, BodyMap.BodyFigure figure, BodyView view)
        {
            // The child figure's landmarks sit 24 figure units lower, but the lower end of the
            // spine line at 1000 is not shifted.
            int dy = figure == BodyMap.BodyFigure.Child ? 24 : 0;
            using (var p = new Pen(Color.FromArgb(110, SkinEdge), 1.2f))
            {
                if (view == BodyView.Front)
                {
                    // The two collarbone curves mirror each other about x = 1000, starting 12
                    // units from it and running outward.
                    g.DrawCurve(p, new[] { M(new PointF(1012, 412 + dy)), M(new PointF(1070, 410 + dy)), M(new PointF(1120, 424 + dy)) });
                    g.DrawCurve(p, new[] { M(new PointF(988, 412 + dy)), M(new PointF(930, 410 + dy)), M(new PointF(880, 424 + dy)) });
                    PointF n = M(new PointF(BodyMap.CenterX, 880 + dy));
                    g.DrawEllipse(p, n.X - 2, n.Y - 2, 4, 4);
                }
                else
                {
                    // The spine is dotted, and the style is reset first so the shoulder blades are
                    // drawn solid.
                    p.DashStyle = DashStyle.Dot;
                    g.DrawLine(p, M(new PointF(BodyMap.CenterX, 380 + dy)), M(new PointF(BodyMap.CenterX, 1000)));
                    p.DashStyle = DashStyle.Solid;
                    g.DrawCurve(p, new[] { M(new PointF(920, 470 + dy)), M(new PointF(940, 560 + dy)), M(new PointF(968, 620 + dy)) });
                    g.DrawCurve(p, new[] { M(new PointF(1080, 470 + dy)), M(new PointF(1060, 560 + dy)), M(new PointF(1032, 620 + dy)) });
                }
            }
        }

        /// <summary>Eyes, nose and mouth placed from BodyMap.Face.</summary>
        public static void PaintFace(Graphics g, Func<PointF, PointF> M, BodyMap.BodyFigure figure)
        {
            BodyMap.FaceAnchor f = BodyMap.Face(figure);
            // Projects a unit step along x to get pixels per figure unit.
            float s = M(new PointF(1, 0)).X - M(PointF.Empty).X;
            // k turns face measurements into pixels: with f.Scale 0.8 and 0.25 pixels per unit, k
            // is 0.2, an eye becomes 2.8 by 1.6 pixels, and the pen stays at its 1-pixel minimum
            // because 3k is 0.6.
            float k = f.Scale * s;
            using (var ink = new SolidBrush(Color.FromArgb(80, 60, 50)))
            using (var p = new Pen(Color.FromArgb(150, SkinEdge), Math.Max(1f, 3 * k)))
            {
                // Side -1 and side 1 place the two eyes EyeDx units to the left and right of the
                // centre line.
                foreach (int side in new[] { -1, 1 })
                {
                    PointF e = M(new PointF(BodyMap.CenterX + side * f.EyeDx, f.EyeY));
                    g.FillEllipse(ink, e.X - 7 * k, e.Y - 4 * k, 14 * k, 8 * k);
                }
                // The nose is a slanted stroke ending 6 units left of centre; below it, the mouth
                // is the lower part of an ellipse, from 20 to 160 degrees.
                g.DrawLine(p, M(new PointF(BodyMap.CenterX, f.EyeY + 14 * f.Scale)), M(new PointF(BodyMap.CenterX - 6, f.EyeY + 46 * f.Scale)));
                PointF m = M(new PointF(BodyMap.CenterX, f.EyeY + 76 * f.Scale));
                g.DrawArc(p, m.X - 20 * k, m.Y - 10 * k, 40 * k, 16 * k, 20, 140);
            }
        }

        public static void PaintHair(Graphics g, Func<PointF, PointF> M, Point[] hair, BodyMap.BodyFigure figure)
        {
            // Hair points are projected one by one and filled as a closed curve with tension 0.3,
            // which rounds the polygon's corners.
            PointF[] pts = hair.Select(h => M(h)).ToArray();
            Color c = figure == BodyMap.BodyFigure.Child ? Color.FromArgb(150, 110, 60) : Color.FromArgb(92, 64, 44);
            using (var b = new SolidBrush(c)) g.FillClosedCurve(b, pts, FillMode.Alternate, 0.3f);
        }

        public static void PaintGarment(Graphics g, GraphicsPath path)
        {
            using (var b = new SolidBrush(ThemeManager.PetrolTint)) g.FillPath(b, path);
            using (var p = new Pen(Color.FromArgb(140, ThemeManager.Petrol), 1f)) g.DrawPath(p, path);
        }

        public static void PaintOrgan(Graphics g, Func<PointF, PointF> M, BodyRegion organ)
        {
            PointF[] pts = organ.Polygon.Select(h => M(h)).ToArray();
            using (var b = new SolidBrush(Organ)) g.FillClosedCurve(b, pts, FillMode.Alternate, 0.3f);
            using (var p = new Pen(Color.FromArgb(150, 120, 40, 40), 1f)) g.DrawClosedCurve(p, pts, 0.3f, FillMode.Alternate);
        }

        /// <summary>Every bone region of the view, drawn as a rounded ivory shape.</summary>
        public static void PaintSkeleton(Graphics g, Func<PointF, PointF> M, BodyMap.BodyFigure figure, BodyView view)
        {
            using (var b = new SolidBrush(Bone))
            using (var p = new Pen(BoneEdge, 1f))
            {
                // The filter keeps only bone-layer regions from what BodyMap.Regions returns.
                foreach (BodyRegion r in BodyMap.Regions(view, false, true).Where(x => x.IsBone))
                {
                    PointF[] pts = r.Polygon.Select(h => M(h)).ToArray();
                    // Tension 0.25 rounds bones slightly less than organs and hair, which use 0.3.
                    g.FillClosedCurve(b, pts, FillMode.Alternate, 0.25f);
                    g.DrawClosedCurve(p, pts, 0.25f, FillMode.Alternate);
                }
            }
        }

        /// <summary>Selected regions get a stronger tint and an outline; hovered ones a light wash.</summary>
        public static void TintRegion(Graphics g, GraphicsPath path, bool selected)
        {
            // The petrol wash uses alpha 90 for a selected region and 45 for a hovered one.
            using (var b = new SolidBrush(Color.FromArgb(selected ? 90 : 45, ThemeManager.Petrol))) g.FillPath(b, path);
            if (selected) using (var p = new Pen(ThemeManager.PetrolDark, 2f)) g.DrawPath(p, path);
        }

        public static void PaintFindingBadge(Graphics g, PointF at, int count, Color color)
        {
            // Gives a 22-pixel circle centred on the anchor, ringed in white, with the count
            // centred inside it.
            const float r = 11f;
            var box = new RectangleF(at.X - r, at.Y - r, 2 * r, 2 * r);
            using (var b = new SolidBrush(color)) g.FillEllipse(b, box);
            using (var p = new Pen(Color.White, 2f)) g.DrawEllipse(p, box);
            // An 8.5-point font is created and disposed for each badge, since LabelFont leaves
            // disposal to the caller.
            using (var f = LabelFont(8.5f))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(count.ToString(), f, Brushes.White, box, sf);
        }

        /// <summary>The caller owns and disposes the font.</summary>
        public static Font LabelFont(float size)
        {
            return new Font("Segoe UI", size, FontStyle.Regular);
        }

        /// <summary>A leader line from the anchor to a boxed label at the tip.</summary>
        public static void PaintAnnotation(Graphics g, string text, PointF anchor, PointF tip, Font font)
        {
            using (var p = new Pen(ThemeManager.Ink, 1f)) g.DrawLine(p, anchor, tip);
            using (var b = new SolidBrush(ThemeManager.Ink)) g.FillEllipse(b, anchor.X - 3, anchor.Y - 3, 6, 6);
            // The label box starts at the tip, is centred vertically on it, and pads the measured
            // text by 5 pixels left and right and 3 above and below.
            SizeF size = g.MeasureString(text, font);
            var box = new RectangleF(tip.X, tip.Y - size.Height / 2 - 3, size.Width + 10, size.Height + 6);
            using (var b = new SolidBrush(ThemeManager.PaperHigh)) g.FillRectangle(b, box);
            using (var p = new Pen(ThemeManager.Line, 1f)) g.DrawRectangle(p, box.X, box.Y, box.Width, box.Height);
            using (var b = new SolidBrush(ThemeManager.Ink)) g.DrawString(text, font, b, box.X + 5, box.Y + 3);
        }
    }
}
