/*
 * Models one tooth of a dental chart as twenty clickable surface regions, plus status flags and a
 * root-canal overlay. The constructor sorts the tooth number into molar, premolar, canine or
 * incisor, upper or lower jaw, and left or right side. SetBounds then stores the tooth rectangle,
 * sizes the endo overlay and rebuilds every surface path from that rectangle, so it must run
 * before Draw or HitTest give useful geometry. Draw paints in a fixed order: bottom-layer
 * surfaces, then the outline, then top-layer surfaces and flag overlays. HitTest walks the
 * surfaces in reverse to find the one under a point, and surface colors round-trip through the
 * Colors string.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Dalritor.UI
{
    /// <summary>
    /// One tooth on the chart; the host creates it through the internal constructor and positions
    /// it with SetBounds.
    /// </summary>
    public class SlDentalChartElement
    {
        /// <summary>
        /// Tooth rectangle in host coordinates. It stays empty until SetBounds, and all geometry in
        /// PerformLayout, Draw and DrawEndo is derived from it.
        /// </summary>
        private Rectangle bounds;
        /// <summary>
        /// Owning control, used only to request repaints; both the Flags setter and Invalidate
        /// tolerate it being null.
        /// </summary>
        private SlDentalChartElementHost host;
        /// <summary>
        /// Holds 20 entries once constructed. The index is each surface's identity in the Colors
        /// string and sets its priority in HitTest.
        /// </summary>
        private SlDentalChartElementSurface[] surfaces;
        /// <summary>
        /// Tooth number. Below 50 it selects the permanent layout; above 50 it selects the
        /// simplified five-surface layout in PerformLayout and the box outline in Draw.
        /// </summary>
        private int element;
        private bool isMolar;
        private bool isPreMolar;
        private bool isCanine;
        private bool isIncisor;
        private bool isUpper;
        /// <summary>
        /// True only for numbers 11–18 and 41–48; it picks the Left or Right variant of the mesial
        /// and distal surface types.
        /// </summary>
        private bool isLeft;
        private SlDentalChartElementFlags flags;
        private SlDentalChartElementEndo endo;
        /// <summary>
        /// Both border flags are recomputed by every PerformLayout, so the initial true only lasts
        /// until the first SetBounds.
        /// </summary>
        private bool borderTop = true;
        private bool borderBottom = true;

        public SlDentalChartElementEndo Endo { get { return endo; } }

        /// <summary>
        /// Text form of the surface colors. For example, if only surface 2 is non-white, the getter
        /// yields "2:" followed by the HTML form of its color and a trailing comma, and the setter
        /// reads that same format back.
        /// </summary>
        public String Colors
        {
            get { return Serialize(); }
            set { Unserialize(value); }
        }

        public Rectangle Bounds { get { return bounds; } }
        public int Number { get { return element; } }
        public bool IsUpper { get { return isUpper; } }

        /// <summary>
        /// Repaints the whole host, not only this tooth's bounds, and only when the value actually
        /// changes; assigning the current flags again does nothing.
        /// </summary>
        public SlDentalChartElementFlags Flags { get { return flags; } set { if (value != flags) { flags = value; host?.Invalidate(); } } }
        public bool IsHidden { get { return ((flags & SlDentalChartElementFlags.Hidden) == SlDentalChartElementFlags.Hidden); } }
        public bool IsExtracted { get { return ((flags & SlDentalChartElementFlags.Extracted) == SlDentalChartElementFlags.Extracted); } }

        /// <summary>
        /// Writes "index:htmlcolor," for each surface whose color is not white, in index order. A
        /// fully white tooth therefore serialises to an empty string.
        /// </summary>
        private String Serialize()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < surfaces.Length; i++)
            {
                // Color equality compares the stored ARGB value and name, so only surfaces that
                // hold exactly Color.White are skipped.
                if (surfaces[i].Color != Color.White)
                {
                    sb.Append(i);
                    sb.Append(':');
                    sb.Append(ColorTranslator.ToHtml(surfaces[i].Color));
                    sb.Append(',');
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Applies each "index:htmlcolor" pair to the matching surface. Surfaces not named in the
        /// string keep whatever color they already had.
        /// </summary>
        private void Unserialize(String colors)
        {
            // The trailing comma written by Serialize leaves an empty last piece; it splits into a
            // single part and fails the Length == 2 check, so it is ignored.
            String[] surfaceColors = colors.Split(',');
            foreach (String s in surfaceColors)
            {
                String[] parts = s.Split(':');
                int surface;
                // Pieces with a missing colon, a non-numeric index or an index outside 0–19 are
                // skipped silently. The color text itself goes straight to
                // ColorTranslator.FromHtml.
                if ((parts.Length == 2) && (int.TryParse(parts[0], out surface)) && (surface >= 0) && (surface < surfaces.Length))
                    surfaces[surface].Color = ColorTranslator.FromHtml(parts[1]);
            }
        }

        /// <summary>
        /// Classifies the tooth from its number alone. For example, 16 gives molar, upper and left;
        /// 24 gives premolar, upper and not left; 36 gives molar, lower and not left. Numbers from
        /// 51 upward match none of the four type ranges, so all type flags stay false for them.
        /// </summary>
        internal SlDentalChartElement(SlDentalChartElementHost host, int element)
        {
            this.host = host;
            this.element = element;
            isMolar = ((element >= 16 && element <= 18) ||
                 (element >= 26 && element <= 28) ||
                 (element >= 36 && element <= 38) ||
                 (element >= 46 && element <= 48));
            isPreMolar = ((element == 14) || (element == 15) ||
                 (element == 24) || (element == 25) ||
                 (element == 44) || (element == 45) ||
                 (element == 34) || (element == 35));
            isCanine = (element == 13 || element == 23 || element == 33 || element == 43);
            isIncisor =
                (element == 11) || (element == 12) ||
                (element == 21) || (element == 22) ||
                (element == 31) || (element == 32) ||
                (element == 41) || (element == 42);
            isLeft = ((element >= 11 && element <= 18) ||   //Upp left
                    (element >= 41 && element <= 48));      //Bottom left
            // Numbers 29–50 are not upper, so numbers such as 31–48 and any value above 65 count
            // as lower jaw.
            isUpper = ((element >= 11 && element <= 28) ||  // Upper
                    (element >= 51 && element <= 65));      // Upper temparal
            // Surfaces are created before bounds exist; their paths remain empty until SetBounds
            // triggers PerformLayout.
            GenerateSurfaces();

            // The endo overlay takes the jaw and side at construction and receives its rectangle
            // later in SetBounds.
            endo = new SlDentalChartElementEndo(isUpper, isLeft);
        }

        /// <summary>
        /// Resets flags and every surface without asking the host to repaint, unlike the Flags
        /// setter; callers need to invalidate afterwards to see the change.
        /// </summary>
        public void Clear()
        {
            flags = SlDentalChartElementFlags.None;
            for (int i = 0; i < surfaces.Length; i++)
                surfaces[i].Clear();
        }

        /// <summary>
        /// Allocates a fixed 20 surfaces, each pointing back to this tooth. PerformLayout gives
        /// paths to indices 0–15 at most, so 16–19 never receive geometry here.
        /// </summary>
        private void GenerateSurfaces()
        {
            surfaces = new SlDentalChartElementSurface[20];
            for (int i = 0; i < surfaces.Length; i++)
                surfaces[i] = new SlDentalChartElementSurface(this);
        }

        /// <summary>
        /// Rebuilds every surface path from bounds. With a 40x60 box at the origin: dx = 10, dy =
        /// 10, centerx = 20, centery = 30. Note that centerx and centery are offsets from left and
        /// top, not absolute coordinates, which is why every point adds them to left or top.
        /// </summary>
        private void PerformLayout()
        {
            int left = bounds.Left;
            int top = bounds.Top;
            int right = bounds.Right;
            int bottom = bounds.Bottom;
            int dx = bounds.Width / 4;
            int dy = bounds.Height / 6;
            int centerx = bounds.Width / 2;
            int centery = bounds.Height / 2;

            // Reset prevents repeated SetBounds calls from stacking old shapes onto the paths.
            // Only the paths are reset; Type, Layer, Outline, Color and Locked keep whatever was
            // assigned before.
            for (int i = 0; i < surfaces.Length; i++)
                surfaces[i].Path.Reset();

            // Incisors and canines share the taller side pieces and get no separate top and bottom
            // triangles (surfaces 3, 4, 7 and 8).
            bool incisorlike = (isIncisor || isCanine);

            // Numbers above 50 are never incisor-like, so both borders turn off for them as well.
            // The branch that follows lays out only surfaces 0–4 for those teeth: left, right, top
            // and bottom triangles meeting at the center, plus a central rectangle.
            borderTop = (!incisorlike && element < 50);
            borderBottom = (!incisorlike && element < 50);

            // Structure
            if (element > 50)
            {
                // Surface 0, left surface
                surfaces[0].Path.AddLines(new Point[] {
                    new Point(left, top + dy),
                    new Point(left + centerx, top + centery),
                    new Point(left, bottom - dy) });

                // Surface 1, right surface
                surfaces[1].Path.AddLines(new Point[] {
                    new Point(right, top + dy),
                    new Point(right - centerx, top + centery),
                    new Point(right, bottom - dy) });

                // Surface 2, top surface
                surfaces[2].Path.AddLines(new Point[] {
                    new Point(left, top + dy),
                    new Point(right, top + dy),
                    new Point(left + centerx, top + centery) });

                // Surface 3, bottom surface
                surfaces[3].Path.AddLines(new Point[] {
                    new Point(left, bottom - dy),
                    new Point(right, bottom - dy),
                    new Point(left + centerx, bottom - centery) });

                // Surface 4, center surface
                surfaces[4].Path.AddRectangle(Rectangle.FromLTRB(left + dx, top + dy + dy, right - dx, bottom - dy - dy));
                // In the simplified layout only the central rectangle gets an outline; the four
                // triangles rely on the box lines that Draw adds for numbers above 50.
                surfaces[4].Outline = true;
                // Returning early leaves surfaces 5–19 with empty paths and their types unset for
                // numbers above 50.
                return;
            }

            // Surface 0, upper left
            if (!incisorlike)
            {
                // Upper-left quarter of the top band. In the 40x60 example its points are (10,0),
                // (20,0), (20,10), (0,10), back to (10,0): a trapezoid cut by the chamfered
                // corner.
                surfaces[0].Path.AddLines(new Point[] {
                    new Point(left + dx, top),
                    new Point(left + centerx, top),
                    new Point(left + centerx, top + dy),
                    new Point(left, top + dy),
                    new Point(left + dx, top) });
            }
            else if (!isIncisor)
            {
                // For canines the piece reaches down to the vertical middle (top + centery),
                // absorbing the area that surfaces 3 and 2 would otherwise share.
                surfaces[0].Path.AddLines(new Point[] {
                    new Point(left + dx, top),
                    new Point(left + centerx, top),
                    new Point(left + centerx, top + centery),
                    new Point(left, top + centery),
                    new Point(left, top + dy),
                    new Point(left + dx, top) });
            }
            else
            {
                // For incisors the piece stops half a band above the middle. In the example that
                // is 30 − 10/2 = 25, leaving room for the side wedges of surfaces 2 and 5.
                surfaces[0].Path.AddLines(new Point[] {
                    new Point(left + dx, top),
                    new Point(left + centerx, top),
                    new Point(left + centerx, top + centery - dy / 2),
                    new Point(left + dx, top + centery - dy / 2),
                    new Point(left, top + dy),
                    new Point(left + dx, top) });
            }
            // The top pair (0 and 1) is the vestibular side; its jaw variant depends on isUpper.
            // Surfaces 1, 3 and 4 copy this type.
            surfaces[0].Type = isUpper ? SlDentalChartSurfaceType.VestibularJawUpper : SlDentalChartSurfaceType.VestibularJawLower;

            // Surface 1, top right
            if (!incisorlike)
            {
                surfaces[1].Path.AddLines(new Point[] {
                    new Point(left + centerx, top),
                    new Point(right - dx, top),
                    new Point(right, top + dy),
                    new Point(left + centerx, top + dy),
                    new Point(left + centerx, top) });
            }
            else if (!isIncisor)
            {
                surfaces[1].Path.AddLines(new Point[] {
                    new Point(left + centerx, top),
                    new Point(right - dx, top),
                    new Point(right, top + dy),
                    new Point(right, top + centery),
                    new Point(left + centerx, top + centery),
                    new Point(left + centerx, top) });
            }
            else
            {
                // Mirror of the incisor surface 0 shape, slanting inward from (right, top + dy) to
                // (right − dx, top + centery − dy/2).
                surfaces[1].Path.AddLines(new Point[] {
                    new Point(left + centerx, top),
                    new Point(right - dx, top),
                    new Point(right, top + dy),
                    new Point(right - dx, top + centery - dy / 2),
                    new Point(left + centerx, top + centery - dy / 2),
                    new Point(left + centerx, top) });
            }
            surfaces[1].Type = surfaces[0].Type;

            // Surface 2, top left
            if (isIncisor)
            {
                // Incisor left wedge: it fills the strip between the left edge and x = left + dx,
                // down to the vertical middle.
                surfaces[2].Path.AddLines(new Point[] {
                    new Point(left, top + dy),
                    new Point(left + dx, top + centery - dy / 2),
                    new Point(left + dx, top + centery),
                    new Point(left, top + centery),
                    new Point(left, top + dy) });
            }
            else
            {
                // For the other teeth, the left-upper triangle runs from the band edge to the
                // tooth center.
                surfaces[2].Path.AddLines(new Point[] {
                    new Point(left, top + dy),
                    new Point(left + centerx, top + centery),
                    new Point(left, top + centery),
                    new Point(left, top + dy) });
            }
            // The left-hand side pieces (2 and 6) are mesial; the right-hand pieces (5 and 9) are
            // distal. The Left/Right variant follows isLeft, not the drawing side.
            surfaces[2].Type = isLeft ? SlDentalChartSurfaceType.MesialLeft : SlDentalChartSurfaceType.MesialRight;

            // Surface 3, bottom left
            if (!incisorlike)
            {
                // Two triangles under the top band split at the vertical center line: 3 on the
                // left, 4 on the right. Both meet at (left + centerx, top + centery).
                surfaces[3].Path.AddLines(new Point[] { new Point(left, top + dy), new Point(left + centerx, top + dy), new Point(left + centerx, top + centery), new Point(left, top + dy) });
                surfaces[4].Path.AddLines(new Point[] { new Point(right, top + dy), new Point(left + centerx, top + dy), new Point(left + centerx, top + centery), new Point(right, top + dy) });
                surfaces[3].Type = surfaces[0].Type;
                surfaces[4].Type = surfaces[0].Type;
            }

            // Surface 5, top right
            if (isIncisor)
            {
                surfaces[5].Path.AddLines(new Point[] {
                    new Point(right, top + dy),
                    new Point(right - dx, top + centery - dy / 2),
                    new Point(right - dx, top + centery),
                    new Point(right, top + centery),
                    new Point(right, top + dy) });
            }
            else
            {
                surfaces[5].Path.AddLines(new Point[] {
                    new Point(right, top + dy),
                    new Point(left + centerx, top + centery),
                    new Point(right, top + centery),
                    new Point(right, top + dy) });
            }
            // Distal type follows the same isLeft rule as surface 2; surface 9 copies it later.
            surfaces[5].Type = isLeft ? SlDentalChartSurfaceType.DistalLeft : SlDentalChartSurfaceType.DistalRight;

            // Surface 6, bottom left
            if (isIncisor)
            {
                surfaces[6].Path.AddLines(new Point[] {
                    new Point(left, bottom - dy),
                    new Point(left + dx, top + centery + dy / 2),
                    new Point(left + dx, top + centery),
                    new Point(left, top + centery),
                    new Point(left, bottom - dy) });
            }
            else
            {
                surfaces[6].Path.AddLines(new Point[] {
                    new Point(left, bottom - dy),
                    new Point(left + centerx, top + centery),
                    new Point(left, top + centery),
                    new Point(left, bottom - dy) });
            }
            surfaces[6].Type = surfaces[2].Type;

            // Surface 7, bottom left
            if (!incisorlike)
            {
                // The lower counterparts of surfaces 3 and 4, mirrored about the middle. Their
                // types are assigned only after surface 10's type is known.
                surfaces[7].Path.AddLines(new Point[] { new Point(left, bottom - dy), new Point(left + centerx, bottom - dy), new Point(left + centerx, top + centery), new Point(left, bottom - dy) });
                surfaces[8].Path.AddLines(new Point[] { new Point(right, bottom - dy), new Point(left + centerx, bottom - dy), new Point(left + centerx, top + centery), new Point(right, bottom - dy) });
            }

            // Surface 9, bottom right
            if (isIncisor)
            {
                surfaces[9].Path.AddLines(new Point[] {
                    new Point(right, bottom - dy),
                    new Point(right - dx, top + centery + dy / 2),
                    new Point(right - dx, top + centery),
                    new Point(right, top + centery),
                    new Point(right, bottom - dy) });
            }
            else
            {
                surfaces[9].Path.AddLines(new Point[] {
                    new Point(right, bottom - dy),
                    new Point(left + centerx, top + centery),
                    new Point(right, top + centery),
                    new Point(right, bottom - dy) });
            }
            // Copying from surface 5 works because surface 5's type was set just above; moving
            // this line earlier would copy a stale value.
            surfaces[9].Type = surfaces[5].Type;

            // Surface 10, lower left
            if (!incisorlike)
            {
                // The bottom band mirrors surfaces 0 and 1 about the horizontal middle and carries
                // the lingual/palatal type.
                surfaces[10].Path.AddLines(new Point[] {
                    new Point(left + dx, bottom),
                    new Point(left + centerx, bottom),
                    new Point(left + centerx, bottom - dy),
                    new Point(left, bottom - dy),
                    new Point(left + dx, bottom) });
            }
            else if (!isIncisor)
            {
                // This canine shape has five points, one fewer than its top counterpart; it goes
                // straight from the middle to (left, bottom − dy).
                surfaces[10].Path.AddLines(new Point[] {
                    new Point(left + dx, bottom),
                    new Point(left + centerx, bottom),
                    new Point(left + centerx, bottom - centery),
                    new Point(left, bottom - dy),
                    new Point(left + dx, bottom) });
            }
            else
            {
                surfaces[10].Path.AddLines(new Point[] {
                    new Point(left + dx, bottom),
                    new Point(left + centerx, bottom),
                    new Point(left + centerx, bottom - centery + dy / 2),
                    new Point(left + dx, bottom - centery + dy / 2),
                    new Point(left, bottom - dy),
                    new Point(left + dx, bottom) });
            }
            // Bottom-band type depends on the jaw: palatal-named for upper teeth, lingual-named
            // for lower ones.
            surfaces[10].Type = isUpper ? SlDentalChartSurfaceType.LinguealPalatinalUpper : SlDentalChartSurfaceType.LinguealPalatinalLower;

            // Surface 11, lower right
            if (!incisorlike)
            {
                surfaces[11].Path.AddLines(new Point[] {
                    new Point(left + centerx, bottom),
                    new Point(right - dx, bottom),
                    new Point(right, bottom - dy),
                    new Point(left + centerx, bottom - dy),
                    new Point(left + centerx, bottom) });
            }
            else if (!isIncisor)
            {
                surfaces[11].Path.AddLines(new Point[] {
                    new Point(left + centerx, bottom),
                    new Point(right - dx, bottom),
                    new Point(right, bottom - dy),
                    new Point(left + centerx, bottom - centery),
                    new Point(left + centerx, bottom) });
            }
            else
            {
                surfaces[11].Path.AddLines(new Point[] {
                    new Point(left + centerx, bottom),
                    new Point(right - dx, bottom),
                    new Point(right, bottom - dy),
                    new Point(right - dx, bottom - centery + dy / 2),
                    new Point(left + centerx, bottom - centery + dy / 2),
                    new Point(left + centerx, bottom) });
            }
            surfaces[11].Type = surfaces[10].Type;

            // These two run after surface 10's type is set, so the lower triangles 7 and 8 share
            // the bottom-band type.
            surfaces[7].Type = surfaces[10].Type;
            surfaces[8].Type = surfaces[10].Type;

            // Surface 12
            int innerdx = bounds.Width / 4;
            // innerdx and innerdy equal dx and dy, so the inner rectangle coincides with the endo
            // rectangle computed in SetBounds.
            int innerdy = bounds.Height / 6;
            // In the 40x60 example rect is (10,20)–(30,40): 20 wide and 20 tall, centered in the
            // tooth.
            Rectangle rect = Rectangle.FromLTRB(left + innerdx, top + dy + innerdy, right - innerdx, bottom - dy - innerdy);
            // (mx, my) is the rectangle's center, (20,30) in the example. The premolar and canine
            // triangles meet there.
            int mx = rect.Left + rect.Width / 2;
            int my = rect.Top + rect.Height / 2;
            // Incisors add a curved cap on the opposite side to the jaw (lingual at the top for
            // lower teeth, palatal at the bottom for upper teeth) and a half-height occlusal
            // strip.
            if (isIncisor)
            {
                if (!isUpper)
                {
                    // Lingual
                    surfaces[12].Path.AddLines(new Point[] {
                        new Point(right - dx / 2, top + dy / 2 + 1),
                        new Point(right - dx, top),
                        new Point(left + dx, top),
                        new Point(left + dx / 2, top + dy / 2 + 1),
                    });
                    // AddCurve draws a cardinal spline through the three points. It sags from the
                    // top band's corners down to top + dy + dy/2 (15 in the example), closing the
                    // cap's underside.
                    surfaces[12].Path.AddCurve(new Point[] {
                        new Point(left + dx / 2, top + dy / 2 + 1),
                        new Point(left + centerx, top + dy + dy / 2),
                        new Point(right - dx / 2, top + dy / 2 + 1),
                    });
                    surfaces[12].Outline = true;
                    // Top layer means Draw paints it after the outline lines, and its higher index
                    // makes HitTest prefer it over the bands beneath.
                    surfaces[12].Layer = SlDentalChartElementLayer.Top;
                    surfaces[12].Type = SlDentalChartSurfaceType.Lingual;
                }

                if (isUpper)
                {
                    // Palatinal
                    surfaces[13].Path.AddLines(new Point[] {
                        new Point(right - dx / 2, bottom - dy / 2 - 1),
                        new Point(right - dx,  bottom - 1),
                        new Point(left + dx, bottom - 1),
                        new Point(left + dx / 2, bottom - dy / 2 - 1),
                    });
                    // Mirror of the lingual cap: it is anchored one pixel above the bottom edge
                    // and bows upward to bottom − dy − dy/2.
                    surfaces[13].Path.AddCurve(new Point[] {
                        new Point(left + dx / 2, bottom - dy / 2 - 1),
                        new Point(left + centerx, bottom - dy - dy / 2),
                        new Point(right - dx / 2,  bottom - dy / 2 -  1),
                    });
                    surfaces[13].Outline = true;
                    surfaces[13].Layer = SlDentalChartElementLayer.Top;
                    surfaces[13].OutlineStyle = DashStyle.Solid;
                    surfaces[13].OutlineWidth = 1;
                    surfaces[13].Type = SlDentalChartSurfaceType.Palatinal;
                }

                // Half-height strip inside rect, shifted by dy/2 toward the upper half for upper
                // teeth and toward the lower half for lower teeth.
                if (isUpper)
                    surfaces[14].Path.AddRectangle(new Rectangle(rect.Left, rect.Top + dy / 2, rect.Width, rect.Height / 2));
                else
                    surfaces[14].Path.AddRectangle(new Rectangle(rect.Left, rect.Bottom - rect.Height / 2 - dy / 2, rect.Width, rect.Height / 2));
                surfaces[14].Outline = true;
                surfaces[14].Layer = SlDentalChartElementLayer.Top;
                surfaces[14].Type = SlDentalChartSurfaceType.Oclusal;
            }

            // Canines get the whole inner rectangle as occlusal, then a locked, control-colored
            // triangle over the half nearest the jaw edge.
            if (isCanine)
            {
                surfaces[12].Path.AddRectangle(rect);
                surfaces[12].Outline = true;
                surfaces[12].Layer = SlDentalChartElementLayer.Top;
                surfaces[12].Type = SlDentalChartSurfaceType.Oclusal;
                if (isUpper)
                {
                    surfaces[13].Path.AddLines(new Point[] {
                        new Point(rect.Left, rect.Top),
                        new Point(rect.Right, rect.Top),
                        new Point(mx, my),
                        new Point(rect.Left, rect.Top) });
                    // Locked plus a fixed fill makes this triangle a non-editable mask. Because it
                    // has a higher index than surface 12, HitTest meets it first and returns null
                    // for clicks inside it.
                    surfaces[13].Color = SystemColors.Control;
                    surfaces[13].Locked = true;
                    surfaces[13].Layer = SlDentalChartElementLayer.Top;
                }
                else
                {
                    surfaces[13].Path.AddLines(new Point[] {
                        new Point(rect.Left, rect.Bottom),
                        new Point(rect.Right, rect.Bottom),
                        new Point(mx, my),
                        new Point(rect.Left, rect.Bottom) });
                    surfaces[13].Color = SystemColors.Control;
                    surfaces[13].Locked = true;
                    surfaces[13].Layer = SlDentalChartElementLayer.Top;
                }
            }
            // Premolars split rect into four triangles meeting at the center. Top and bottom (12
            // and 13) are locked masks, so only the left and right wedges (14 and 15) are
            // selectable occlusal areas.
            if (isPreMolar)
            {
                surfaces[12].Path.AddLines(new Point[] {
                    new Point(rect.Left, rect.Top),
                    new Point(rect.Right, rect.Top),
                    new Point(mx, my),
                    new Point(rect.Left, rect.Top) });
                surfaces[12].Color = SystemColors.Control;
                surfaces[12].Locked = true;
                surfaces[12].Layer = SlDentalChartElementLayer.Top;
                surfaces[13].Path.AddLines(new Point[] {
                    new Point(rect.Left, rect.Bottom),
                    new Point(rect.Right, rect.Bottom),
                    new Point(mx, my),
                    new Point(rect.Left, rect.Bottom) });
                surfaces[13].Color = SystemColors.Control;
                surfaces[13].Locked = true;
                surfaces[13].Layer = SlDentalChartElementLayer.Top;
                // Left wedge: from the rectangle's left edge to its center. Draw adds the
                // rectangle's outline separately for premolars, because these wedges have no
                // outline.
                surfaces[14].Path.AddLines(new Point[] {
                    new Point(rect.Left, rect.Top),
                    new Point(rect.Left, rect.Bottom),
                    new Point(mx, my),
                    new Point(rect.Left, rect.Top) });
                surfaces[14].Outline = false;
                surfaces[14].Layer = SlDentalChartElementLayer.Top;
                surfaces[14].Type = SlDentalChartSurfaceType.Oclusal;
                surfaces[15].Path.AddLines(new Point[] {
                    new Point(rect.Right, rect.Top),
                    new Point(rect.Right, rect.Bottom),
                    new Point(mx, my),
                    new Point(rect.Right, rect.Top) });
                surfaces[15].Outline = false;
                surfaces[15].Layer = SlDentalChartElementLayer.Top;
                surfaces[15].Type = SlDentalChartSurfaceType.Oclusal;
            }
            // Molars split rect into two outlined occlusal halves. Right and bottom are pulled in
            // by one pixel so the outline strokes stay inside rect.
            if (isMolar)
            {
                surfaces[12].Path.AddRectangle(Rectangle.FromLTRB(rect.Left, rect.Top, rect.Left + rect.Width / 2, rect.Bottom - 1));
                surfaces[12].Outline = true;
                surfaces[12].Layer = SlDentalChartElementLayer.Top;
                surfaces[12].Type = SlDentalChartSurfaceType.Oclusal;
                surfaces[13].Path.AddRectangle(Rectangle.FromLTRB(rect.Left + rect.Width / 2, rect.Top, rect.Right - 1, rect.Bottom - 1));
                surfaces[13].Outline = true;
                surfaces[13].Layer = SlDentalChartElementLayer.Top;
                surfaces[13].Type = SlDentalChartSurfaceType.Oclusal;
                // Surface 14 is marked black, locked and top-layer, but no path is added to it in
                // this method.
                surfaces[14].Color = Color.Black;
                surfaces[14].Locked = true;
                surfaces[14].Layer = SlDentalChartElementLayer.Top;
            }
        }

        /// <summary>
        /// Hands out the live array, not a copy, so changes made by the caller affect this tooth
        /// directly.
        /// </summary>
        internal SlDentalChartElementSurface[] GetSurfaces()
        {
            return surfaces;
        }

        /// <summary>
        /// Must be called before drawing or hit testing; it is the only place the geometry is
        /// rebuilt.
        /// </summary>
        internal void SetBounds(Rectangle bounds)
        {
            this.bounds = bounds;

            int dx = bounds.Width / 4;
            int dy = bounds.Height / 6;

            // Endo rectangle: inset dx horizontally and 2·dy vertically. For a 40x60 tooth that is
            // (10,20)–(30,40), the same inner box used for occlusal surfaces.
            endo.SetBounds(Rectangle.FromLTRB(bounds.Left + dx, bounds.Top + dy + dy, bounds.Right - dx, bounds.Bottom - dy - dy));
            PerformLayout();
        }

        /// <summary>
        /// The ellipse geometry is centred on the tooth, using bounds.Left and bounds.Top as the
        /// origin. Canal markers are placed relative to the tooth.
        /// They are drawn for molars only.
        /// </summary>
        private void DrawEndo(Graphics g)
        {
            // In contrast to Draw, centerx and centery here are absolute coordinates. For a 40x60
            // tooth at the origin: centerx = 20, centery = 30, and edx = edy = 5, so each marker
            // is a 5x5 ellipse.
            int dx = bounds.Width / 4;
            int dy = bounds.Height / 6;
            int centerx = bounds.Left + bounds.Width / 2;
            int centery = bounds.Top + bounds.Height / 2;
            int edx = (dx * 2) / 4;
            int edy = (dy * 2) / 4;
            Rectangle endoElipse = new Rectangle(centerx - dx / 2 - edx / 2, centery - edy / 2, edx, edy);

            // The rectangle is built before this check, but only molars go on to draw any canal
            // marker.
            if (!isMolar)
                return;

            if (flags.HasFlag(SlDentalChartElementFlags.EndoCanal1))
            {
                // Canal 1 sits in the upper-left of the inner box, inset 2px: in the example its
                // location is (12,22).
                endoElipse.Location = new Point(centerx - dx + 2, centery - dy + 2);
                g.FillEllipse(Brushes.Red, endoElipse);
            }
            if (flags.HasFlag(SlDentalChartElementFlags.EndoCanal2))
            {
                // Canal 2 sits on the right at mid-height: (20 + 10 − 5 − 2, 30 − 2) = (23,28) in
                // the example.
                endoElipse.Location = new Point(centerx + dx - edx - 2, centery - edy / 2);
                g.FillEllipse(Brushes.Red, endoElipse);
            }
            if (flags.HasFlag(SlDentalChartElementFlags.EndoCanal3))
            {
                // Canal 3 sits bottom-center: (18,33) in the example.
                endoElipse.Location = new Point(centerx - edx / 2, centery + dy - edy - 2);
                g.FillEllipse(Brushes.Red, endoElipse);
            }
            if (flags.HasFlag(SlDentalChartElementFlags.EndoCanal4))
            {
                endoElipse.Location = new Point(centerx - dx + 2, centery + dy - edy - 2);
                // Canal 4 is drawn hatched with a red rim rather than solid, which sets it apart
                // from the other three markers at (12,33).
                using (HatchBrush hb = new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.Red, Color.White))
                {
                    g.FillEllipse(hb, endoElipse);
                    g.DrawEllipse(Pens.Red, endoElipse);
                }

            }
        }

        /// <summary>
        /// Paints the tooth. The caller's SmoothingMode is saved first and restored at the end, so
        /// the host's graphics state is left as it was found. A hidden tooth returns before
        /// anything is changed.
        /// </summary>
        internal void Draw(Graphics g)
        {
            int left = bounds.Left;
            int top = bounds.Top;
            int right = bounds.Right;
            int bottom = bounds.Bottom;
            int dx = bounds.Width / 4;
            int dy = bounds.Height / 6;
            int centerx = bounds.Width / 2;
            int centery = bounds.Height / 2;

            // The mode is captured before the IsHidden return, so that early exit never touches g.
            SmoothingMode sm = g.SmoothingMode;

            if (IsHidden)
                return;

            // Extracted teeth get a gray X inset 10px from each corner, skip all surfaces and
            // outlines, but still receive the crown, implant, prosthetic and endo overlays below.
            if (IsExtracted)
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.DrawLine(Pens.Gray, Bounds.Left + 10, Bounds.Top + 10, bounds.Right - 10, Bounds.Bottom - 10);
                g.DrawLine(Pens.Gray, Bounds.Right - 10, Bounds.Top + 10, Bounds.Left + 10, Bounds.Bottom - 10);
                g.SmoothingMode = sm;
            }

            g.SmoothingMode = SmoothingMode.HighQuality;

            if (!IsExtracted)
            {
                // First pass: bottom-layer surfaces are painted before the outline, so the outline
                // lines stay visible over their fills.
                for (int i = 0; i < surfaces.Length; i++)
                    if (surfaces[i].Layer == SlDentalChartElementLayer.Bottom)
                        surfaces[i].Draw(g);

                // Octagonal outline for permanent teeth. Right and bottom use −1 because
                // Rectangle.Right and Bottom lie one pixel outside the box.
                if (element < 50)
                {
                    g.DrawLine(Pens.Black, left + dx, top, right - dx, top);
                    g.DrawLine(Pens.Black, left + dx, top, left, top + dy);
                    g.DrawLine(Pens.Black, right - dx, top, right - 1, top + dy);
                    g.DrawLine(Pens.Black, left, top + dy, left, bottom - dy);
                    g.DrawLine(Pens.Black, right - 1, top + dy, right - 1, bottom - dy);
                    g.DrawLine(Pens.Black, left, bottom - dy, left + dx, bottom - 1);
                    g.DrawLine(Pens.Black, right - 1, bottom - dy, right - dx, bottom - 1);
                    g.DrawLine(Pens.Black, left + dx, bottom - 1, right - dx, bottom - 1);
                }
                // Band separators, present only for permanent molars and premolars, as set by
                // PerformLayout.
                if (borderTop)
                    g.DrawLine(Pens.Black, left, top + dy, right - 1, top + dy);
                if (borderBottom)
                    g.DrawLine(Pens.Black, left, bottom - dy, right, bottom - dy);
                // Numbers above 50 get a plain box between the band lines instead of the octagon.
                if (element > 50)
                {
                    g.DrawLine(Pens.Black, left, top + dy, right - 1, top + dy);
                    g.DrawLine(Pens.Black, left, bottom - dy, right, bottom - dy);
                    g.DrawLine(Pens.Black, left, top + dy, left, bottom - dy);
                    g.DrawLine(Pens.Black, right - 1, top + dy, right - 1, bottom - dy);
                }
                // Incisor diagonals run from the band corners to the inner strip, with opposite
                // slopes for upper and lower jaw. For other teeth the diagonals meet the corners
                // of the inner rectangle at top + 2·dy and bottom − 2·dy.
                if (isIncisor)
                {
                    if (isUpper)
                    {
                        g.DrawLine(Pens.Black, left, top + dy, left + dx, top + dy + dy + dy / 2);
                        g.DrawLine(Pens.Black, right, top + dy, right - dx, top + dy + dy + dy / 2);
                        g.DrawLine(Pens.Black, left, bottom - dy, left + dx, top + dy + dy + dy + dy / 2);
                        g.DrawLine(Pens.Black, right, bottom - dy, right - dx, top + dy + dy + dy + dy / 2);
                    }
                    else
                    {
                        g.DrawLine(Pens.Black, left, bottom - dy, left + dx, bottom - dy - dy - dy / 2);
                        g.DrawLine(Pens.Black, right, bottom - dy, right - dx, bottom - dy - dy - dy / 2);
                        g.DrawLine(Pens.Black, left, top + dy, left + dx, bottom - dy - dy - dy - dy / 2);
                        g.DrawLine(Pens.Black, right, top + dy, right - dx, bottom - dy - dy - dy - dy / 2);
                    }
                }
                else
                {
                    g.DrawLine(Pens.Black, left, top + dy, left + dx, top + dy + dy);
                    g.DrawLine(Pens.Black, right, top + dy, right - dx, top + dy + dy);
                    g.DrawLine(Pens.Black, left, bottom - dy, left + dx, bottom - dy - dy);
                    g.DrawLine(Pens.Black, right, bottom - dy, right - dx, bottom - dy - dy);
                }

                // Second pass: top-layer surfaces cover the outline, which lets masks and caps
                // hide the lines beneath them.
                for (int i = 0; i < surfaces.Length; i++)
                    if (surfaces[i].Layer == SlDentalChartElementLayer.Top)
                        surfaces[i].Draw(g);

                // Premolar wedges carry no outline, so the inner rectangle border is drawn here
                // instead.
                if (isPreMolar)
                    g.DrawRectangle(Pens.Black, Rectangle.FromLTRB(left + dx, top + dy + dy, right - dx, bottom - dy - dy));
                if ((flags & SlDentalChartElementFlags.Sealing) == SlDentalChartElementFlags.Sealing)
                {

                    // (dx·2)/2 is just dx, so the seal is a dx by dy ellipse centered in the
                    // tooth. For 40x60 that is 10x10 at (15,25).
                    int sealedx = ((dx * 2) / 2);
                    int sealedy = ((dy * 2) / 2);
                    g.FillEllipse(Brushes.Blue, new Rectangle(left + centerx - sealedx / 2, top + centery - sealedy / 2, sealedx, sealedy));
                }

                // The overlay gets its rectangle from SetBounds; it is drawn after the surfaces so
                // it lies on top of them.
                endo.Draw(g);
            }

            // Crown overlay spans the middle section between the bands, with 1–2px insets, as a
            // yellow hatch with a darker 3px border.
            if ((flags & SlDentalChartElementFlags.Crown) == SlDentalChartElementFlags.Crown)
            {
                Rectangle crownRect = Rectangle.FromLTRB(left + 1, top + dy + 1, right - 2, bottom - dy - 1);
                // When extracted, the crown shrinks 5px at top and bottom so it sits inside the
                // gray X.
                if (IsExtracted)
                    crownRect.Inflate(0, -5);
                using (HatchBrush hb = new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.FromArgb(255, 255, 255), Color.FromArgb(245, 230, 61)))
                {
                    g.FillRectangle(hb, crownRect);
                    using (Pen crownPen = new Pen(Color.FromArgb(195, 184, 57), 3))
                        g.DrawRectangle(crownPen, crownRect);
                }

                if (IsExtracted)
                {
                    // The two bars, each a quarter of the crown's height and set in by a sixth,
                    // stick out 4px on each side to mark an extracted tooth bridged by a crown.
                    int barHeight = crownRect.Height / 4;
                    int iod = crownRect.Height / 6;
                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(195, 184, 57)))
                    {
                        g.FillRectangle(sb, new RectangleF(crownRect.Left - 4, crownRect.Top + iod, crownRect.Width + 8, barHeight));
                        g.FillRectangle(sb, new RectangleF(crownRect.Left - 4, crownRect.Bottom - barHeight - iod, crownRect.Width + 8, barHeight));
                    }
                }
            }
            // Implant is drawn as a hatched blue ellipse filling the same middle rectangle as the
            // crown.
            if ((flags & SlDentalChartElementFlags.Implant) == SlDentalChartElementFlags.Implant)
            {
                Rectangle crownRect = Rectangle.FromLTRB(left + 1, top + dy + 1, right - 2, bottom - dy - 1);
                GraphicsPath gp = new GraphicsPath();
                gp.AddLine(new Point(left + dx, top), new Point(left + dx, top + centery + dy));
                gp.AddCurve(new Point[] { new Point(left + dx, top + centery + dy), new Point(left + centerx, top + centery + dy + 10), new Point(right - dx, top + centery + dy) });
                gp.AddLine(new Point(right - dx, top + dy + centery), new Point(right - dx, top));

                using (HatchBrush hb = new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.FromArgb(255, 255, 255), Color.FromArgb(119, 125, 244)))
                using (Pen pen = new Pen(Color.FromArgb(88, 93, 205), 3))
                {
                    g.FillEllipse(hb, crownRect);
                    g.DrawEllipse(pen, crownRect);
                }
            }
            // Prosthetic follows the crown's logic exactly, including the extracted shrink and
            // bars, but in green.
            if ((flags & SlDentalChartElementFlags.Prosthetic) == SlDentalChartElementFlags.Prosthetic)
            {
                Rectangle crownRect = Rectangle.FromLTRB(left + 1, top + dy + 1, right - 2, bottom - dy - 1);
                if (IsExtracted)
                    crownRect.Inflate(0, -5);
                using (HatchBrush hb = new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.FromArgb(255, 255, 255), Color.FromArgb(115, 255, 100)))
                {
                    g.FillRectangle(hb, crownRect);
                    using (Pen crownPen = new Pen(Color.FromArgb(70, 195, 57), 3))
                        g.DrawRectangle(crownPen, crownRect);
                }
                if (IsExtracted)
                {
                    int barHeight = crownRect.Height / 4;
                    int iod = crownRect.Height / 6;
                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(70, 195, 57)))
                    {
                        g.FillRectangle(sb, new RectangleF(crownRect.Left - 4, crownRect.Top + iod, crownRect.Width + 8, barHeight));
                        g.FillRectangle(sb, new RectangleF(crownRect.Left - 4, crownRect.Bottom - barHeight - iod, crownRect.Width + 8, barHeight));
                    }
                }
            }

            // Canal markers are painted last, above any crown, implant or prosthetic fill. This
            // happens even when the tooth is extracted.
            DrawEndo(g);

            g.SmoothingMode = sm;

        }

        /// <summary>
        /// Returns the live surface; an index outside 0–19 throws IndexOutOfRangeException.
        /// </summary>
        public SlDentalChartElementSurface Surface(int index)
        {
            return surfaces[index];
        }

        /// <summary>
        /// Repaints only this tooth's rectangle, unlike the Flags setter, which invalidates the
        /// whole host.
        /// </summary>
        public void Invalidate()
        {
            if (host != null)
                host.Invalidate(Bounds);
        }

        /// <summary>
        /// Returns the editable surface under pt, or null. Hidden and extracted teeth are never
        /// hit.
        /// </summary>
        public SlDentalChartElementSurface HitTest(Point pt)
        {
            if (IsHidden || IsExtracted)
                return null;

            // Remember the hit test is reversed compared to drawing.

            for (int i = surfaces.Length - 1; i >= 0; i--)
            {
                // The scan runs from index 19 down to 0, so a higher-index surface overlapping a
                // lower one wins. For example, a canine's surface 13 triangle takes precedence
                // over surface 12's rectangle.
                if (surfaces[i].Contains(pt))
                {
                    // A locked hit ends the search with null instead of falling through to
                    // surfaces beneath, so a mask blocks the area it covers.
                    if (surfaces[i].Locked)
                        return null;

                    return surfaces[i];
                }
            }
            return null;
        }

    }
}
