/*
 * Defines the outline of a human figure in a fixed 2000 by 2000 coordinate space, plus the
 * clickable body regions drawn on it. Figure outlines, briefs and the chest band are stored as
 * right halves and completed by mirroring across x = 1000. Arms and left/right regions are
 * mirrored whole with their point order reversed. Outlines, arms, clothing, hair and face anchors
 * vary by BodyFigure, but one region list serves every figure. BuildRegions fills that list once
 * during static initialization. Regions filters it by view and layer, Get and NameOf look entries
 * up by key, and HitTest picks one region under a point by layer priority and then Area.
 */
namespace Dalritor.Medical
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// All members are static. The point arrays and the region list are built once by static field
    /// initializers, which run in the order the fields are declared.
    /// </summary>
    public static class BodyMap
    {
        /// <summary>
        /// Selects which set of outline, arm, clothing, hair and face data a method returns. Every
        /// switch here sends any value other than Child or Female to the male data.
        /// </summary>
        public enum BodyFigure
        {
            Male,
            Female,
            Child
        }

        /// <summary>
        /// Every point in this class lies in this square, with Y growing downward from the head.
        /// HitTest expects its point in the same coordinates.
        /// </summary>
        public const int SpaceWidth = 2000;
        public const int SpaceHeight = 2000;
        /// <summary>
        /// Vertical axis of symmetry at x = 1000. Mir reflects about it, so a point with X equal to
        /// CenterX maps to itself.
        /// </summary>
        public const int CenterX = SpaceWidth / 2;
        /// <summary>
        /// No region in the list has this key. NameOf answers it with fixed text before doing any
        /// lookup.
        /// </summary>
        public const string SkinGeneralKey = "skin_general";

        private static Point Pt(int x, int y)
        {
            return new Point(x, y);
        }

        /// <summary>
        /// Reflects across CenterX and keeps Y, so (1150, 404) becomes (850, 404).
        /// </summary>
        private static Point Mir(Point p)
        {
            return new Point(SpaceWidth - p.X, p.Y);
        }

        /// <summary>
        /// A reflection alone would flip the polygon's winding direction, so reversing afterwards
        /// restores it. Example: Box(1060,120,1104,178) becomes (940,178), (896,178), (896,120),
        /// (940,120).
        /// </summary>
        private static Point[] MirrorPoly(Point[] poly)
        {
            return poly.Select(Mir).Reverse().ToArray();
        }

        /// <summary>
        /// For x1 &lt; x2 and y1 &lt; y2, the corners run top-left, top-right, bottom-right,
        /// bottom-left.
        /// </summary>
        private static Point[] Box(int x1, int y1, int x2, int y2)
        {
            return new[]
            {
                Pt(x1, y1),
                Pt(x2, y1),
                Pt(x2, y2),
                Pt(x1, y2)
            };
        }

        /// <summary>
        /// Expects a half outline whose first and last points lie on CenterX. It appends the
        /// mirrored interior points in reverse, skipping both ends because their mirror images
        /// would repeat them. A 9-point briefs half therefore gives 9 + 7 = 16 points, and the last
        /// added point sits next to the first.
        /// </summary>
        private static Point[] Whole(Point[] rightHalf)
        {
            List<Point> whole = new List<Point>(rightHalf);
            // The loop starts at Length - 2 and stops at 1, so a half with fewer than three points
            // comes back unchanged.
            for (int i = rightHalf.Length - 2; i >= 1; i--)
            {
                whole.Add(Mir(rightHalf[i]));
            }

            return whole.ToArray();
        }

        /// <summary>
        /// Returns the stored static array itself, so every caller shares the same instance.
        /// </summary>
        private static Point[] Half(BodyFigure f)
        {
            switch (f)
            {
                case BodyFigure.Child: return HalfChild;
                case BodyFigure.Female: return HalfFemale;
                default: return HalfMale;
            }
        }

        /// <summary>
        /// Returns the stored arm array itself, not a copy.
        /// </summary>
        private static Point[] ArmRight(BodyFigure f)
        {
            switch (f)
            {
                case BodyFigure.Child: return ArmChildRight;
                case BodyFigure.Female: return ArmFemaleRight;
                default: return ArmMaleRight;
            }
        }

        /// <summary>
        /// Builds a new array on each call from the selected half outline.
        /// </summary>
        public static Point[] SilhouetteFor(BodyFigure figure)
        {
            return Whole(Half(figure));
        }

        /// <summary>
        /// Gives the same result as SilhouetteFor.
        /// </summary>
        public static Point[] BodyOutline(BodyFigure figure)
        {
            return SilhouetteFor(figure);
        }

        /// <summary>
        /// Returns the stored arm array unmirrored, with its points right of CenterX. Because this
        /// is the shared instance, changing its elements changes what later calls return.
        /// </summary>
        public static Point[] ArmLeftPoly(BodyFigure figure)
        {
            return ArmRight(figure);
        }

        /// <summary>
        /// Returns a new mirrored array of the same arm, lying left of CenterX, with its winding
        /// kept by MirrorPoly.
        /// </summary>
        public static Point[] ArmRightPoly(BodyFigure figure)
        {
            return MirrorPoly(ArmRight(figure));
        }

        /// <summary>
        /// Each case lists a half that runs from the centre top out along the side and back to the
        /// centre bottom, and Whole completes it. The Female and Male halves differ by only a few
        /// units. The Child half sits higher, spanning y 996 to 1126.
        /// </summary>
        public static Point[] Briefs(BodyFigure figure)
        {
            switch (figure)
            {
                case BodyFigure.Female:
                    return Whole(new[]
                    {
                        Pt(CenterX, 1006), Pt(1090, 1012), Pt(1150, 1032), Pt(1156, 1082),
                        Pt(1150, 1122), Pt(1096, 1150), Pt(1050, 1150), Pt(1030, 1114),
                        Pt(CenterX, 1110)
                    });
                case BodyFigure.Child:
                    return Whole(new[]
                    {
                        Pt(CenterX, 996), Pt(1082, 1002), Pt(1132, 1020), Pt(1138, 1064),
                        Pt(1132, 1100), Pt(1086, 1126), Pt(1044, 1126), Pt(1026, 1092),
                        Pt(CenterX, 1088)
                    });
                default:
                    return Whole(new[]
                    {
                        Pt(CenterX, 1004), Pt(1092, 1010), Pt(1150, 1030), Pt(1156, 1080),
                        Pt(1150, 1120), Pt(1096, 1150), Pt(1050, 1150), Pt(1030, 1112),
                        Pt(CenterX, 1108)
                    });
            }
        }

        /// <summary>
        /// Returns null for Male, Child and any other value, so callers must check before drawing.
        /// For Female, the 6-point half becomes a 10-point band between y 556 and 672.
        /// </summary>
        public static Point[] ChestBand(BodyFigure figure)
        {
            if (figure != BodyFigure.Female)
            {
                return null;
            }

            return Whole(new[]
            {
                Pt(CenterX, 556), Pt(1092, 556), Pt(1128, 584), Pt(1130, 648),
                Pt(1096, 672), Pt(CenterX, 672)
            });
        }

        /// <summary>
        /// Unlike the body shapes, these are full polygons listed point by point rather than
        /// mirrored halves. The Female polygon climbs the outer edge from (902,300), passes over
        /// the top to (1098,320), and returns along an inner edge. The area between the two edges
        /// is therefore not part of the shape. Male and Child follow the same outer-then-inner
        /// order but end higher, at y 178 and 196.
        /// </summary>
        public static Point[] HairFront(BodyFigure figure)
        {
            switch (figure)
            {
                case BodyFigure.Female:
                    return new[]
                    {
                        Pt(902, 300), Pt(904, 180), Pt(936, 96), Pt(CenterX, 60),
                        Pt(1064, 96), Pt(1096, 180), Pt(1098, 320), Pt(1082, 300),
                        Pt(1078, 196), Pt(1050, 120), Pt(CenterX, 104), Pt(950, 120),
                        Pt(922, 196), Pt(918, 300)
                    };
                case BodyFigure.Child:
                    return new[]
                    {
                        Pt(898, 196), Pt(914, 102), Pt(CenterX, 62), Pt(1086, 102),
                        Pt(1102, 196), Pt(1074, 148), Pt(1030, 112), Pt(CenterX, 108),
                        Pt(970, 112), Pt(926, 148)
                    };
                default:
                    return new[]
                    {
                        Pt(908, 178), Pt(922, 96), Pt(CenterX, 58), Pt(1078, 96),
                        Pt(1092, 178), Pt(1066, 120), Pt(1030, 100), Pt(CenterX, 98),
                        Pt(970, 100), Pt(934, 120)
                    };
            }
        }

        /// <summary>
        /// Each case is a single outline with no inner edge. The Female shape reaches down to y
        /// 364, Male to 240 and Child to 256.
        /// </summary>
        public static Point[] HairBack(BodyFigure figure)
        {
            switch (figure)
            {
                case BodyFigure.Female:
                    return new[]
                    {
                        Pt(902, 300), Pt(904, 170), Pt(936, 90), Pt(CenterX, 56),
                        Pt(1064, 90), Pt(1096, 170), Pt(1098, 340), Pt(1060, 360),
                        Pt(CenterX, 364), Pt(940, 360), Pt(902, 340)
                    };
                case BodyFigure.Child:
                    return new[]
                    {
                        Pt(898, 220), Pt(914, 100), Pt(CenterX, 60), Pt(1086, 100),
                        Pt(1102, 220), Pt(1060, 250), Pt(CenterX, 256), Pt(940, 250)
                    };
                default:
                    return new[]
                    {
                        Pt(906, 210), Pt(922, 92), Pt(CenterX, 56), Pt(1078, 92),
                        Pt(1094, 210), Pt(1050, 236), Pt(CenterX, 240), Pt(950, 236)
                    };
            }
        }

        /// <summary>
        /// Holds per-figure face numbers. The fields are set once through the constructor and
        /// cannot change afterwards.
        /// </summary>
        public readonly struct FaceAnchor
        {
            public readonly int EyeY;
            public readonly int EyeDx;
            public readonly float Scale;
            public FaceAnchor(int eyeY, int eyeDx, float scale)
            {
                EyeY = eyeY;
                EyeDx = eyeDx;
                Scale = scale;
            }
        }

        /// <summary>
        /// Child gets a lower eye line (238 against 196) and the smallest scale, 0.86. Any figure
        /// other than Child or Female gets the male values with scale 1.
        /// </summary>
        public static FaceAnchor Face(BodyFigure figure)
        {
            switch (figure)
            {
                case BodyFigure.Child: return new FaceAnchor(238, 30, 0.86f);
                case BodyFigure.Female: return new FaceAnchor(196, 33, 0.94f);
                default: return new FaceAnchor(196, 34, 1.00f);
            }
        }

        /// <summary>
        /// RectangleF takes x, y, width, height, so this spans x 660 to 1340 and y 14 to 1970. It
        /// is centred on CenterX, since 660 + 680 / 2 = 1000.
        /// </summary>
        public static readonly RectangleF WholeBodyWindow = new RectangleF(660, 14, 680, 1956);
        /// <summary>
        /// Spans x 858 to 1142 and y 10 to 412, again centred on CenterX (858 + 142 = 1000). The
        /// hair shapes above fall inside it.
        /// </summary>
        public static readonly RectangleF HeadZoomWindow = new RectangleF(858, 10, 284, 402);

        /// <summary>
        /// Right half of the male outline in the form Whole needs. It starts at (1000,48) on the
        /// centre line, runs down the outer edge to the foot, comes back up the inner leg, and ends
        /// at (1000,1052) on the centre line.
        /// </summary>
        private static readonly Point[] HalfMale =
        {
            Pt(1000,48), Pt(1050,54), Pt(1090,90), Pt(1104,148), Pt(1102,204), Pt(1088,252),
            Pt(1072,294), Pt(1054,326), Pt(1032,352), Pt(1042,366), Pt(1060,386), Pt(1112,398),
            Pt(1156,406), Pt(1182,420), Pt(1156,470), Pt(1118,536), Pt(1100,566), Pt(1106,626),
            Pt(1104,704), Pt(1094,784), Pt(1104,858), Pt(1130,944), Pt(1140,1006), Pt(1136,1078),
            Pt(1150,1186), Pt(1146,1294), Pt(1112,1362), Pt(1132,1442), Pt(1142,1520), Pt(1118,1622),
            Pt(1102,1712), Pt(1096,1792), Pt(1100,1838), Pt(1120,1886), Pt(1150,1920), Pt(1104,1940),
            Pt(1030,1932), Pt(1024,1872), Pt(1028,1762), Pt(1034,1602), Pt(1030,1462), Pt(1040,1332),
            Pt(1050,1202), Pt(1052,1092), Pt(1030,1052), Pt(1000,1052)
        };

        /// <summary>
        /// Female half in the same form, starting at (1000,46) and ending at (1000,1052).
        /// </summary>
        private static readonly Point[] HalfFemale =
        {
            Pt(1000,46), Pt(1044,54), Pt(1078,88), Pt(1092,144), Pt(1088,198), Pt(1074,242),
            Pt(1058,282), Pt(1040,312), Pt(1020,338), Pt(1028,350), Pt(1046,372), Pt(1050,392),
            Pt(1096,402), Pt(1136,412), Pt(1156,424), Pt(1134,470), Pt(1106,520), Pt(1086,556),
            Pt(1116,608), Pt(1122,660), Pt(1090,712), Pt(1066,782), Pt(1078,844), Pt(1130,918),
            Pt(1158,984), Pt(1150,1064), Pt(1156,1176), Pt(1148,1288), Pt(1112,1360), Pt(1130,1440),
            Pt(1140,1520), Pt(1116,1622), Pt(1100,1712), Pt(1093,1792), Pt(1098,1838), Pt(1118,1884),
            Pt(1146,1918), Pt(1100,1940), Pt(1030,1932), Pt(1024,1872), Pt(1028,1762), Pt(1034,1602),
            Pt(1030,1462), Pt(1040,1332), Pt(1050,1202), Pt(1052,1092), Pt(1030,1052), Pt(1000,1052)
        };

        /// <summary>
        /// Child half in the same form, ending higher at (1000,1040), with the lowest point at y
        /// 1832.
        /// </summary>
        private static readonly Point[] HalfChild =
        {
            Pt(1000,56), Pt(1070,62), Pt(1122,100), Pt(1142,156), Pt(1136,216), Pt(1110,282),
            Pt(1078,330), Pt(1048,356), Pt(1020,374), Pt(1030,386), Pt(1050,404), Pt(1090,414),
            Pt(1126,428), Pt(1146,446), Pt(1128,496), Pt(1104,556), Pt(1090,598), Pt(1096,660),
            Pt(1102,732), Pt(1112,802), Pt(1128,866), Pt(1142,924), Pt(1148,980), Pt(1144,1058),
            Pt(1152,1152), Pt(1144,1248), Pt(1108,1312), Pt(1126,1384), Pt(1134,1454), Pt(1114,1548),
            Pt(1098,1628), Pt(1090,1700), Pt(1096,1742), Pt(1116,1784), Pt(1140,1814), Pt(1096,1832),
            Pt(1024,1826), Pt(1018,1772), Pt(1022,1668), Pt(1028,1528), Pt(1024,1398), Pt(1036,1284),
            Pt(1048,1168), Pt(1050,1072), Pt(1028,1040), Pt(1000,1040)
        };

        /// <summary>
        /// Each arm outline is a complete polygon right of CenterX, not a half. It therefore goes
        /// through MirrorPoly rather than Whole.
        /// </summary>
        private static readonly Point[] ArmMaleRight =
        {
            Pt(1150,404), Pt(1236,466), Pt(1246,556), Pt(1232,690), Pt(1248,880), Pt(1236,1080),
            Pt(1244,1130), Pt(1238,1176), Pt(1226,1190), Pt(1214,1186), Pt(1206,1180), Pt(1198,1120),
            Pt(1188,1000), Pt(1180,880), Pt(1174,720), Pt(1166,600), Pt(1150,558), Pt(1136,512),
            Pt(1140,452)
        };

        private static readonly Point[] ArmFemaleRight =
        {
            Pt(1128,406), Pt(1204,466), Pt(1212,556), Pt(1200,690), Pt(1214,872), Pt(1204,1064),
            Pt(1210,1112), Pt(1204,1156), Pt(1194,1168), Pt(1184,1164), Pt(1176,1158), Pt(1170,1096),
            Pt(1162,980), Pt(1156,864), Pt(1150,712), Pt(1142,600), Pt(1128,558), Pt(1116,514),
            Pt(1122,452)
        };

        private static readonly Point[] ArmChildRight =
        {
            Pt(1120,432), Pt(1176,478), Pt(1188,566), Pt(1178,676), Pt(1192,808), Pt(1184,952),
            Pt(1190,992), Pt(1184,1030), Pt(1172,1042), Pt(1162,1038), Pt(1154,1032), Pt(1148,984),
            Pt(1140,872), Pt(1134,758), Pt(1128,648), Pt(1120,556), Pt(1106,516), Pt(1096,478),
            Pt(1102,438)
        };

        /// <summary>
        /// Computed during static initialization. It must stay below HalfMale: field initializers
        /// run in textual order, so Half would otherwise return a null array and Whole would throw.
        /// </summary>
        public static readonly Point[] Silhouette = SilhouetteFor(BodyFigure.Male);

        /// <summary>
        /// Builds every region once, covering front and back surfaces, organs and bones, using
        /// coordinates shared by all figures. Keys are not unique across views: shoulder_left and
        /// bone_skull, for example, exist in both Front and Back. This is why the Get overloads
        /// must choose among matches.
        /// </summary>
        private static List<BodyRegion> BuildRegions()
        {
            List<BodyRegion> list = new List<BodyRegion>();

            // F and B each add one surface region, to the front or back view respectively.
            void F(string key, string name, Point[] poly)
            {
                list.Add(new BodyRegion(key, name, BodyView.Front, poly, RegionLayer.Surface));
            }

            void B(string key, string name, Point[] poly)
            {
                list.Add(new BodyRegion(key, name, BodyView.Back, poly, RegionLayer.Surface));
            }

            // The given polygon becomes the _left entry and its mirror the _right entry. In the
            // front calls below the left boxes lie right of CenterX, while in the back calls they
            // lie left of it.
            void FLR(string keyBase, string nameBase, Point[] leftPoly)
            {
                F(keyBase + "_left", "Left " + nameBase, leftPoly);
                F(keyBase + "_right", "Right " + nameBase, MirrorPoly(leftPoly));
            }

            void BLR(string keyBase, string nameBase, Point[] leftPoly)
            {
                B(keyBase + "_left", "Left " + nameBase, leftPoly);
                B(keyBase + "_right", "Right " + nameBase, MirrorPoly(leftPoly));
            }

            // Organ and Bone take an explicit view, unlike F and B.
            void Organ(string key, string name, BodyView view, Point[] poly)
            {
                list.Add(new BodyRegion(key, name, view, poly, RegionLayer.Organ));
            }

            void Bone(string key, string name, BodyView view, Point[] poly)
            {
                list.Add(new BodyRegion(key, name, view, poly, RegionLayer.Bone));
            }

            // Adds the given polygon as the _left bone and its mirror as the _right bone, in
            // whichever view is passed.
            void BoneLR(string keyBase, string nameBase, BodyView view, Point[] leftPoly)
            {
                Point[] right = MirrorPoly(leftPoly);
                if (view == BodyView.Front)
                {
                    Bone(keyBase + "_left", "Left " + nameBase, view, leftPoly);
                    Bone(keyBase + "_right", "Right " + nameBase, view, right);
                }
                else
                {
                    Bone(keyBase + "_left", "Left " + nameBase, view, leftPoly);
                    Bone(keyBase + "_right", "Right " + nameBase, view, right);
                }
            }

            // Surface boxes overlap freely, such as eye and nose inside face. HitTest resolves
            // which one a point selects.
            F("head_scalp", "Scalp / crown", Box(908, 24, 1092, 100));
            F("forehead", "Forehead", Box(920, 96, 1080, 150));
            F("face", "Face", Box(912, 140, 1088, 340));
            FLR("temple", "temple", Box(1060, 120, 1104, 178));
            FLR("eye", "eye", Box(1010, 176, 1064, 216));
            FLR("ear", "ear", Box(1078, 178, 1112, 250));
            F("nose", "Nose", Box(976, 176, 1024, 250));
            FLR("cheek", "cheek", Box(1030, 214, 1088, 268));
            FLR("jaw", "jaw", Box(1030, 268, 1092, 326));
            F("mouth", "Mouth / lips", Box(966, 256, 1034, 288));
            F("chin", "Chin", Box(972, 300, 1028, 348));
            F("throat", "Throat / pharynx", Box(972, 346, 1028, 392));
            F("neck_front", "Neck (front)", Box(954, 340, 1046, 398));
            FLR("shoulder", "shoulder", Box(1088, 390, 1200, 470));
            FLR("chest", "chest", Box(1000, 430, 1120, 640));
            F("sternum", "Sternum / central chest", Box(956, 430, 1044, 640));
            FLR("upper_arm", "upper arm", Box(1096, 398, 1266, 700));
            FLR("elbow", "elbow", Box(1150, 700, 1278, 882));
            FLR("forearm", "forearm", Box(1156, 882, 1290, 1096));
            FLR("wrist_hand", "wrist / hand", Box(1176, 1096, 1298, 1214));
            F("abdomen_epigastric", "Epigastric region", Box(940, 646, 1060, 772));
            F("abdomen_luq", "Left upper abdomen", Box(1060, 646, 1122, 826));
            F("abdomen_ruq", "Right upper abdomen", Box(878, 646, 940, 826));
            F("abdomen_umbilical", "Umbilical region", Box(940, 772, 1060, 892));
            F("abdomen_llq", "Left lower abdomen", Box(1060, 826, 1142, 1000));
            F("abdomen_rlq", "Right lower abdomen", Box(858, 826, 940, 1000));
            F("pelvis_groin", "Pelvis / groin", Box(900, 1000, 1100, 1108));
            FLR("hip", "hip", Box(1108, 892, 1200, 1064));
            FLR("thigh", "thigh", Box(1000, 1064, 1170, 1300));
            FLR("knee", "knee", Box(1008, 1300, 1132, 1400));
            FLR("lower_leg", "lower leg", Box(1000, 1400, 1152, 1710));
            FLR("ankle_foot", "ankle / foot", Box(1000, 1710, 1162, 1946));

            // Back-view regions reuse front keys such as shoulder_left, but their left boxes sit
            // on the opposite side of CenterX.
            B("head_back", "Back of head", Box(908, 24, 1092, 250));
            B("neck_back", "Neck (back)", Box(954, 250, 1046, 398));
            B("spine_cervical", "Cervical spine", Box(968, 300, 1032, 430));
            B("spine_thoracic", "Thoracic spine", Box(962, 430, 1038, 770));
            B("spine_lumbar", "Lumbar spine", Box(958, 770, 1042, 972));
            B("sacrum", "Sacrum / coccyx", Box(956, 972, 1044, 1082));
            BLR("upper_back", "upper back", Box(824, 398, 956, 700));
            BLR("flank", "flank / loin", Box(846, 700, 940, 940));
            BLR("buttock", "buttock", Box(872, 986, 1000, 1200));
            BLR("shoulder", "shoulder", Box(800, 390, 912, 470));
            BLR("upper_arm", "upper arm", Box(734, 398, 904, 700));
            BLR("elbow", "elbow", Box(722, 700, 850, 882));
            BLR("forearm", "forearm", Box(710, 882, 844, 1096));
            BLR("wrist_hand", "wrist / hand", Box(702, 1096, 824, 1214));
            BLR("thigh", "thigh", Box(830, 1064, 1000, 1300));
            BLR("knee", "knee (back)", Box(868, 1300, 992, 1400));
            BLR("lower_leg", "calf", Box(848, 1400, 1000, 1710));
            BLR("ankle_foot", "heel / foot", Box(838, 1710, 1000, 1946));

            // Organs
            Organ("organ_brain", "Brain", BodyView.Front, Box(920, 60, 1080, 150));
            Organ("organ_sinuses", "Paranasal sinuses", BodyView.Front, Box(966, 150, 1034, 206));
            // Polygons written point by point are never mirrored, so each lung below is listed
            // separately.
            Organ("organ_thyroid", "Thyroid", BodyView.Front, new[]
            {
                Pt(984, 352), Pt(1000, 346), Pt(1016, 352), Pt(1014, 378), Pt(1000, 384), Pt(986, 378)
            });
            Organ("organ_heart", "Heart", BodyView.Front, new[]
            {
                Pt(986, 486), Pt(1042, 478), Pt(1074, 528), Pt(1058, 606), Pt(1004, 624), Pt(976, 566), Pt(972, 516)
            });
            Organ("organ_lung_left", "Left lung", BodyView.Front, new[]
            {
                Pt(1042, 452), Pt(1098, 486), Pt(1116, 590), Pt(1098, 672), Pt(1042, 650), Pt(1034, 540)
            });
            Organ("organ_lung_right", "Right lung", BodyView.Front, new[]
            {
                Pt(958, 452), Pt(902, 486), Pt(884, 590), Pt(902, 672), Pt(958, 650), Pt(966, 540)
            });
            Organ("organ_liver", "Liver", BodyView.Front, new[]
            {
                Pt(898, 660), Pt(1004, 652), Pt(1000, 712), Pt(946, 752), Pt(892, 724)
            });
            Organ("organ_stomach", "Stomach", BodyView.Front, new[]
            {
                Pt(1006, 660), Pt(1070, 672), Pt(1092, 724), Pt(1054, 772), Pt(1006, 748), Pt(1000, 700)
            });
            Organ("organ_spleen", "Spleen", BodyView.Front, new[]
            {
                Pt(1092, 690), Pt(1120, 704), Pt(1120, 758), Pt(1092, 766), Pt(1080, 724)
            });
            Organ("organ_pancreas", "Pancreas", BodyView.Front, new[]
            {
                Pt(956, 760), Pt(1040, 752), Pt(1088, 772), Pt(1040, 792), Pt(956, 786)
            });
            Organ("organ_intestines", "Intestines", BodyView.Front, new[]
            {
                Pt(918, 812), Pt(1082, 812), Pt(1096, 900), Pt(1056, 972), Pt(944, 972), Pt(904, 900)
            });
            Organ("organ_bladder", "Bladder", BodyView.Front, new[]
            {
                Pt(972, 1006), Pt(1028, 1006), Pt(1040, 1044), Pt(1000, 1066), Pt(960, 1044)
            });
            // The kidneys are the only back-view organs, so they appear only when the view is Back
            // and organsLayer is true.
            Organ("organ_kidney_left", "Left kidney", BodyView.Back, Box(884, 760, 952, 872));
            Organ("organ_kidney_right", "Right kidney", BodyView.Back, Box(1048, 760, 1116, 872));

            // Bones — front
            Bone("bone_skull", "Skull", BodyView.Front, Box(912, 60, 1088, 258));
            // Mandible exists only in the front view, so Get with Back preferred still falls back
            // to it.
            Bone("bone_mandible", "Mandible", BodyView.Front, Box(962, 250, 1038, 308));
            Bone("bone_spine", "Spine (vertebral column)", BodyView.Front, Box(982, 300, 1018, 980));
            Bone("bone_sternum", "Sternum", BodyView.Front, Box(980, 434, 1020, 586));
            Bone("bone_ribcage", "Rib cage", BodyView.Front, Box(878, 452, 1122, 720));
            Bone("bone_pelvis", "Pelvis", BodyView.Front, Box(888, 898, 1112, 1100));
            // The clavicle box starts at CenterX, so the left and right clavicles meet at x =
            // 1000.
            BoneLR("bone_clavicle", "clavicle", BodyView.Front, Box(1000, 396, 1124, 432));
            BoneLR("bone_humerus", "humerus", BodyView.Front, Box(1134, 408, 1258, 732));
            BoneLR("bone_forearm", "forearm bones", BodyView.Front, Box(1226, 726, 1292, 1152));
            BoneLR("bone_hand", "hand", BodyView.Front, Box(1226, 1150, 1300, 1262));
            BoneLR("bone_femur", "femur", BodyView.Front, Box(1028, 1006, 1112, 1362));
            BoneLR("bone_patella", "patella", BodyView.Front, Box(1060, 1336, 1106, 1390));
            BoneLR("bone_tibia", "tibia / fibula", BodyView.Front, Box(1044, 1372, 1114, 1800));
            BoneLR("bone_foot", "foot", BodyView.Front, Box(1038, 1800, 1172, 1946));

            // Bones — back
            Bone("bone_skull", "Skull", BodyView.Back, Box(912, 60, 1088, 258));
            // The back spine and pelvis reuse the front keys with taller boxes: the spine reaches
            // y 1080 against 980, and the pelvis reaches 1140 against 1100.
            Bone("bone_spine", "Spine (vertebral column)", BodyView.Back, Box(982, 300, 1018, 1080));
            Bone("bone_pelvis", "Pelvis", BodyView.Back, Box(888, 898, 1112, 1140));
            // Scapula and the back bones below have no counterpart of the same key in the front
            // list, apart from humerus, forearm, femur and tibia.
            BoneLR("bone_scapula", "scapula", BodyView.Back, Box(902, 452, 984, 640));
            BoneLR("bone_humerus", "humerus", BodyView.Back, Box(742, 408, 866, 732));
            BoneLR("bone_forearm", "forearm bones", BodyView.Back, Box(708, 726, 774, 1152));
            BoneLR("bone_femur", "femur", BodyView.Back, Box(888, 1006, 972, 1362));
            BoneLR("bone_tibia", "tibia / fibula", BodyView.Back, Box(886, 1372, 956, 1800));

            return list;
        }

        /// <summary>
        /// Built once. Its order is the order Regions yields and the tie-break order used by
        /// HitTest and Get.
        /// </summary>
        private static readonly List<BodyRegion> AllRegions = BuildRegions();

        /// <summary>
        /// Lazily filters the shared list, re-evaluated on each enumeration. A region must match
        /// the view, and organ or bone regions pass only when their flag is set. Surface regions
        /// pass whenever the view matches.
        /// </summary>
        public static IEnumerable<BodyRegion> Regions(BodyView view, bool organsLayer, bool skeletonLayer)
        {
            foreach (BodyRegion r in AllRegions)
            {
                if (r.View != view)
                {
                    continue;
                }

                if (r.Layer == RegionLayer.Organ && !organsLayer)
                {
                    continue;
                }

                if (r.Layer == RegionLayer.Bone && !skeletonLayer)
                {
                    continue;
                }

                yield return r;
            }
        }

        /// <summary>
        /// Yields every region of both views and all layers, in build order.
        /// </summary>
        public static IEnumerable<BodyRegion> All
        {
            get { return AllRegions; }
        }

        /// <summary>
        /// Sorts the full list by View on each call. Because LINQ OrderBy is stable, this returns
        /// the match whose View has the lowest underlying value, and within that view the earliest
        /// added. Returns null when no region has the key.
        /// </summary>
        public static BodyRegion Get(string key)
        {
            return AllRegions.OrderBy(r => r.View).FirstOrDefault(r => r.Key == key);
        }

        /// <summary>
        /// Prefers a region in preferView. If the key exists only in the other view, that region is
        /// returned instead. Example: Get("organ_kidney_left", BodyView.Front) returns the Back
        /// kidney, since no Front entry exists.
        /// </summary>
        public static BodyRegion Get(string key, BodyView preferView)
        {
            return AllRegions.Where(r => r.Key == key)
                .OrderBy(r => r.View == preferView ? 0 : 1)
                .FirstOrDefault();
        }

        /// <summary>
        /// An unknown key is echoed back as the name, and a null key gives an empty string.
        /// </summary>
        public static string NameOf(string key)
        {
            if (key == SkinGeneralKey)
            {
                return "Skin — general / diffuse";
            }

            BodyRegion r = Get(key);
            return r == null ? (key ?? "") : r.Name;
        }

        /// <summary>
        /// Checks only the regions Regions yields for the same view and flags, and keeps the best
        /// one containing the point. Higher Priority wins first, then smaller Area. On a full tie
        /// the earlier region stays, since only a strict improvement replaces best. Example: with
        /// organsLayer true, a point inside both the heart and the sternum surface box returns the
        /// heart; with it false, the sternum. Returns null if nothing contains the point.
        /// </summary>
        public static BodyRegion HitTest(BodyView view, bool organsLayer, bool skeletonLayer, Point figurePoint)
        {
            BodyRegion best = null;
            foreach (BodyRegion r in Regions(view, organsLayer, skeletonLayer))
            {
                if (!r.Contains(figurePoint))
                {
                    continue;
                }

                if (best == null ||
                    Priority(r) > Priority(best) ||
                    (Priority(r) == Priority(best) && r.Area < best.Area))
                {
                    best = r;
                }
            }

            return best;
        }

        /// <summary>
        /// Bone scores 2 and Organ 1. Any other layer scores 0, so a shown skeleton takes the click
        /// over organs and surface beneath it.
        /// </summary>
        private static int Priority(BodyRegion r)
        {
            if (r.Layer == RegionLayer.Bone)
            {
                return 2;
            }

            if (r.Layer == RegionLayer.Organ)
            {
                return 1;
            }

            return 0;
        }
    }
}
