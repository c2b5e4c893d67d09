using System;
using System.Drawing;

namespace Dalritor.Medical
{
    /// <summary>
    /// One clickable zone of the body figure: a polygon in the 2000x2000 figure space of BodyMap,
    /// on one view and one layer.
    /// </summary>
    public sealed class BodyRegion
    {
        public string Key { get; }
        public string Name { get; }
        public BodyView View { get; }
        public RegionLayer Layer { get; }
        public Point[] Polygon { get; }
        /// <summary>Area centroid of the polygon; badges and hover labels are anchored here.</summary>
        public Point Centroid { get; }
        /// <summary>Unsigned area in figure units; HitTest prefers the smaller of two overlapping regions.</summary>
        public double Area { get; }

        public bool IsOrgan => Layer == RegionLayer.Organ;
        public bool IsBone => Layer == RegionLayer.Bone;

        public BodyRegion(string key, string name, BodyView view, Point[] poly, RegionLayer layer)
        {
            Key = key;
            Name = name;
            View = view;
            Polygon = poly;
            Layer = layer;

            // Shoelace sums; the centroid falls back to the vertex mean for a degenerate polygon.
            double a = 0, cx = 0, cy = 0;
            for (int i = 0; i < poly.Length; i++)
            {
                Point p = poly[i], q = poly[(i + 1) % poly.Length];
                double cross = (double)p.X * q.Y - (double)q.X * p.Y;
                a += cross;
                cx += (p.X + q.X) * cross;
                cy += (p.Y + q.Y) * cross;
            }
            a /= 2;
            Area = Math.Abs(a);
            if (Math.Abs(a) > 0.5)
            {
                Centroid = new Point((int)Math.Round(cx / (6 * a)), (int)Math.Round(cy / (6 * a)));
            }
            else
            {
                double mx = 0, my = 0;
                foreach (Point p in poly) { mx += p.X; my += p.Y; }
                Centroid = poly.Length == 0 ? Point.Empty : new Point((int)(mx / poly.Length), (int)(my / poly.Length));
            }
        }

        /// <summary>Even-odd ray cast: true when the figure point lies inside the polygon.</summary>
        public bool Contains(Point p)
        {
            bool inside = false;
            for (int i = 0, j = Polygon.Length - 1; i < Polygon.Length; j = i++)
            {
                Point a = Polygon[i], b = Polygon[j];
                if ((a.Y > p.Y) != (b.Y > p.Y) &&
                    p.X < (double)(b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
