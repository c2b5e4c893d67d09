/*
 * Hosts 32 ParoElement controls in two rows and combines their per-element plaque and bleeding
 * values into two control-wide percentages. The constructor collects the elements into a
 * fixed-order array and subscribes to each element's change events. Every change re-sums all 32
 * elements and raises the matching event on this control. Serialize and Deserialize walk the same
 * array, so element order is the storage format.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Dalritor.Paro
{
    public class ParoControl : UserControl
    {
        public ParoControl()
        {
            InitializeComponent();

            // Order here fixes both the summing order and the serialized layout. Reordering it
            // makes previously saved strings load into the wrong elements.
            mElements = new ParoElement[]
            {
                paroElement11,
                paroElement12,
                paroElement13,
                paroElement14,
                paroElement15,
                paroElement16,
                paroElement17,
                paroElement18,
                paroElement21,
                paroElement22,
                paroElement23,
                paroElement24,
                paroElement25,
                paroElement26,
                paroElement27,
                paroElement28,
                paroElement31,
                paroElement32,
                paroElement33,
                paroElement34,
                paroElement35,
                paroElement36,
                paroElement37,
                paroElement38,
                paroElement41,
                paroElement42,
                paroElement43,
                paroElement44,
                paroElement45,
                paroElement46,
                paroElement47,
                paroElement48,
            };

            foreach (var item in mElements)
            {
                // The whole array is re-summed on each change, so the result never depends on
                // which element fired.
                item.PlaqueChanged += (a, b) =>
                {
                    // 32 elements times 6 gives 192 as the divisor. For example, a total of 48
                    // gives (100 / 192) * 48 = 25.0.
                    int count = 32 * 6;
                    int total = 0;
                    foreach (var p in mElements)
                        total += p.Plaque;
                    mPlaque = (100.0 / count) * total;

                    if (PlaqueChanged != null)
                        PlaqueChanged(this, EventArgs.Empty);
                };
                // Same computation as above, applied to Bleeding instead of Plaque.
                item.BleedingChanged += (a, b) =>
                {
                    int count = 32 * 6;
                    int total = 0;
                    foreach (var p in mElements)
                        total += p.Bleeding;
                    mBleeding = (100.0 / count) * total;

                    if (BleedingChanged != null)
                        BleedingChanged(this, EventArgs.Empty);
                };
            }
        }

        public event EventHandler<EventArgs> BleedingChanged;
        public event EventHandler<EventArgs> PlaqueChanged;

        private ParoElement[] mElements;

        /// <summary>
        /// Holds the last value computed by a BleedingChanged handler. It stays 0 until some
        /// element raises that event.
        /// </summary>
        public double Bleeding
        {
            get { return mBleeding; }
        }

        public double Plaque
        {
            get { return mPlaque; }
        }

        /// <summary>
        /// Resets each element. The two percentages change only if the elements raise their change
        /// events while clearing.
        /// </summary>
        public void Clear()
        {
            foreach (var item in mElements)
            {
                item.Clear();
            }
        }

        /// <summary>
        /// Each element writes its own binary record in array order, and the bytes are returned as
        /// Base64 text.
        /// </summary>
        public string Serialize()
        {
            using (var ms = new MemoryStream())
            {
                using (var sw = new BinaryWriter(ms))
                {
                    foreach (var item in mElements)
                    {
                        item.Serialize(sw);
                    }
                }
                // The inner using has already disposed the BinaryWriter, which flushes it.
                // MemoryStream.ToArray still returns the bytes after the stream is closed.
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Expects text produced by Serialize, read back in the same element order. Invalid Base64
        /// makes Convert.FromBase64String throw before any element changes.
        /// </summary>
        public void Deserialize(string data)
        {
            using (var ms = new MemoryStream(Convert.FromBase64String(data)))
            {
                using (var sr = new BinaryReader(ms))
                {
                    foreach (var item in mElements)
                    {
                        item.Deserialize(sr);
                    }
                }
            }
        }

        double mPlaque;
        double mBleeding;

        private IContainer components = null;

        /// <summary>
        /// Standard designer dispose pattern. Child controls are disposed through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the two ledgers at the left, with the 1x/2x elements in the top row at y 3 and
        /// the flipped 3x/4x elements in the bottom row at y 317. Element columns are 39 pixels
        /// apart.
        /// </summary>
        private void InitializeComponent()
        {
            this.plTop = new ParoLedger();
            this.paroElement38 = new ParoElement();
            this.paroElement37 = new ParoElement();
            this.paroElement36 = new ParoElement();
            this.paroElement35 = new ParoElement();
            this.paroElement34 = new ParoElement();
            this.paroElement33 = new ParoElement();
            this.paroElement32 = new ParoElement();
            this.paroElement31 = new ParoElement();
            this.paroElement41 = new ParoElement();
            this.paroElement42 = new ParoElement();
            this.paroElement43 = new ParoElement();
            this.paroElement44 = new ParoElement();
            this.paroElement45 = new ParoElement();
            this.paroElement46 = new ParoElement();
            this.paroElement47 = new ParoElement();
            this.paroElement28 = new ParoElement();
            this.paroElement27 = new ParoElement();
            this.paroElement26 = new ParoElement();
            this.paroElement25 = new ParoElement();
            this.paroElement24 = new ParoElement();
            this.paroElement23 = new ParoElement();
            this.paroElement22 = new ParoElement();
            this.paroElement21 = new ParoElement();
            this.paroElement11 = new ParoElement();
            this.paroElement12 = new ParoElement();
            this.paroElement13 = new ParoElement();
            this.paroElement14 = new ParoElement();
            this.paroElement15 = new ParoElement();
            this.paroElement16 = new ParoElement();
            this.paroElement17 = new ParoElement();
            this.plBottom = new ParoLedger();
            this.paroElement48 = new ParoElement();
            this.paroElement18 = new ParoElement();
            this.SuspendLayout();
            // 
            // plTop
            // 
            this.plTop.Alignment = ParoLedgerAlignment.Right;
            this.plTop.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.plTop.BackColor = SystemColors.Window;
            this.plTop.Flip = false;
            this.plTop.Location = new Point(3, 3);
            this.plTop.Name = "plTop";
            this.plTop.Size = new Size(283, 244);
            this.plTop.TabIndex = 0;
            // 
            // paroElement38
            // 
            this.paroElement38.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement38.Element = 38;
            this.paroElement38.Flip = true;
            this.paroElement38.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement38.Location = new Point(890, 317);
            this.paroElement38.Name = "paroElement38";
            this.paroElement38.Size = new Size(40, 244);
            this.paroElement38.TabIndex = 33;
            this.paroElement38.Text = "paroElement25";
            // 
            // paroElement37
            // 
            this.paroElement37.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement37.Element = 37;
            this.paroElement37.Flip = true;
            this.paroElement37.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement37.Location = new Point(851, 317);
            this.paroElement37.Name = "paroElement37";
            this.paroElement37.Size = new Size(40, 244);
            this.paroElement37.TabIndex = 32;
            this.paroElement37.Text = "paroElement26";
            // 
            // paroElement36
            // 
            this.paroElement36.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement36.Element = 36;
            this.paroElement36.Flip = true;
            this.paroElement36.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement36.Location = new Point(812, 317);
            this.paroElement36.Name = "paroElement36";
            this.paroElement36.Size = new Size(40, 244);
            this.paroElement36.TabIndex = 31;
            this.paroElement36.Text = "paroElement27";
            // 
            // paroElement35
            // 
            this.paroElement35.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement35.Element = 35;
            this.paroElement35.Flip = true;
            this.paroElement35.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement35.Location = new Point(773, 317);
            this.paroElement35.Name = "paroElement35";
            this.paroElement35.Size = new Size(40, 244);
            this.paroElement35.TabIndex = 30;
            this.paroElement35.Text = "paroElement28";
            // 
            // paroElement34
            // 
            this.paroElement34.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement34.Element = 34;
            this.paroElement34.Flip = true;
            this.paroElement34.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement34.Location = new Point(734, 317);
            this.paroElement34.Name = "paroElement34";
            this.paroElement34.Size = new Size(40, 244);
            this.paroElement34.TabIndex = 29;
            this.paroElement34.Text = "paroElement29";
            // 
            // paroElement33
            // 
            this.paroElement33.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement33.Element = 33;
            this.paroElement33.Flip = true;
            this.paroElement33.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement33.Location = new Point(695, 317);
            this.paroElement33.Name = "paroElement33";
            this.paroElement33.Size = new Size(40, 244);
            this.paroElement33.TabIndex = 28;
            this.paroElement33.Text = "paroElement30";
            // 
            // paroElement32
            // 
            this.paroElement32.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement32.Element = 32;
            this.paroElement32.Flip = true;
            this.paroElement32.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement32.Location = new Point(656, 317);
            this.paroElement32.Name = "paroElement32";
            this.paroElement32.Size = new Size(40, 244);
            this.paroElement32.TabIndex = 27;
            this.paroElement32.Text = "paroElement31";
            // 
            // paroElement31
            // 
            this.paroElement31.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement31.Element = 31;
            this.paroElement31.Flip = true;
            this.paroElement31.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement31.Location = new Point(617, 317);
            this.paroElement31.Name = "paroElement31";
            this.paroElement31.Size = new Size(40, 244);
            this.paroElement31.TabIndex = 26;
            this.paroElement31.Text = "paroElement32";
            // 
            // paroElement41
            // 
            this.paroElement41.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement41.Element = 41;
            this.paroElement41.Flip = true;
            this.paroElement41.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement41.Location = new Point(565, 317);
            this.paroElement41.Name = "paroElement41";
            this.paroElement41.Size = new Size(40, 244);
            this.paroElement41.TabIndex = 25;
            this.paroElement41.Text = "paroElement21";
            // 
            // paroElement42
            // 
            this.paroElement42.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement42.Element = 42;
            this.paroElement42.Flip = true;
            this.paroElement42.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement42.Location = new Point(526, 317);
            this.paroElement42.Name = "paroElement42";
            this.paroElement42.Size = new Size(40, 244);
            this.paroElement42.TabIndex = 24;
            this.paroElement42.Text = "paroElement22";
            // 
            // paroElement43
            // 
            this.paroElement43.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement43.Element = 43;
            this.paroElement43.Flip = true;
            this.paroElement43.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement43.Location = new Point(487, 317);
            this.paroElement43.Name = "paroElement43";
            this.paroElement43.Size = new Size(40, 244);
            this.paroElement43.TabIndex = 23;
            this.paroElement43.Text = "paroElement23";
            // 
            // paroElement44
            // 
            this.paroElement44.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement44.Element = 44;
            this.paroElement44.Flip = true;
            this.paroElement44.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement44.Location = new Point(448, 317);
            this.paroElement44.Name = "paroElement44";
            this.paroElement44.Size = new Size(40, 244);
            this.paroElement44.TabIndex = 22;
            this.paroElement44.Text = "paroElement24";
            // 
            // paroElement45
            // 
            this.paroElement45.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement45.Element = 45;
            this.paroElement45.Flip = true;
            this.paroElement45.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement45.Location = new Point(409, 317);
            this.paroElement45.Name = "paroElement45";
            this.paroElement45.Size = new Size(40, 244);
            this.paroElement45.TabIndex = 21;
            this.paroElement45.Text = "paroElement20";
            // 
            // paroElement46
            // 
            this.paroElement46.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement46.Element = 46;
            this.paroElement46.Flip = true;
            this.paroElement46.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement46.Location = new Point(370, 317);
            this.paroElement46.Name = "paroElement46";
            this.paroElement46.Size = new Size(40, 244);
            this.paroElement46.TabIndex = 20;
            this.paroElement46.Text = "paroElement19";
            // 
            // paroElement47
            // 
            this.paroElement47.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement47.Element = 47;
            this.paroElement47.Flip = true;
            this.paroElement47.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement47.Location = new Point(331, 317);
            this.paroElement47.Name = "paroElement47";
            this.paroElement47.Size = new Size(40, 244);
            this.paroElement47.TabIndex = 19;
            this.paroElement47.Text = "paroElement18";
            // 
            // paroElement28
            // 
            this.paroElement28.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement28.Element = 28;
            this.paroElement28.Flip = false;
            this.paroElement28.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement28.Location = new Point(890, 3);
            this.paroElement28.Name = "paroElement28";
            this.paroElement28.Size = new Size(40, 244);
            this.paroElement28.TabIndex = 16;
            this.paroElement28.Text = "paroElement10";
            // 
            // paroElement27
            // 
            this.paroElement27.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement27.Element = 27;
            this.paroElement27.Flip = false;
            this.paroElement27.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement27.Location = new Point(851, 3);
            this.paroElement27.Name = "paroElement27";
            this.paroElement27.Size = new Size(40, 244);
            this.paroElement27.TabIndex = 15;
            this.paroElement27.Text = "paroElement11";
            // 
            // paroElement26
            // 
            this.paroElement26.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement26.Element = 26;
            this.paroElement26.Flip = false;
            this.paroElement26.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement26.Location = new Point(812, 3);
            this.paroElement26.Name = "paroElement26";
            this.paroElement26.Size = new Size(40, 244);
            this.paroElement26.TabIndex = 14;
            this.paroElement26.Text = "paroElement12";
            // 
            // paroElement25
            // 
            this.paroElement25.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement25.Element = 25;
            this.paroElement25.Flip = false;
            this.paroElement25.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement25.Location = new Point(773, 3);
            this.paroElement25.Name = "paroElement25";
            this.paroElement25.Size = new Size(40, 244);
            this.paroElement25.TabIndex = 13;
            this.paroElement25.Text = "paroElement13";
            // 
            // paroElement24
            // 
            this.paroElement24.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement24.Element = 24;
            this.paroElement24.Flip = false;
            this.paroElement24.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement24.Location = new Point(734, 3);
            this.paroElement24.Name = "paroElement24";
            this.paroElement24.Size = new Size(40, 244);
            this.paroElement24.TabIndex = 12;
            this.paroElement24.Text = "paroElement14";
            // 
            // paroElement23
            // 
            this.paroElement23.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement23.Element = 23;
            this.paroElement23.Flip = false;
            this.paroElement23.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement23.Location = new Point(695, 3);
            this.paroElement23.Name = "paroElement23";
            this.paroElement23.Size = new Size(40, 244);
            this.paroElement23.TabIndex = 11;
            this.paroElement23.Text = "paroElement15";
            // 
            // paroElement22
            // 
            this.paroElement22.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement22.Element = 22;
            this.paroElement22.Flip = false;
            this.paroElement22.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement22.Location = new Point(656, 3);
            this.paroElement22.Name = "paroElement22";
            this.paroElement22.Size = new Size(40, 244);
            this.paroElement22.TabIndex = 10;
            this.paroElement22.Text = "22";
            // 
            // paroElement21
            // 
            this.paroElement21.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement21.Element = 21;
            this.paroElement21.Flip = false;
            this.paroElement21.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement21.Location = new Point(617, 3);
            this.paroElement21.Name = "paroElement21";
            this.paroElement21.Size = new Size(40, 244);
            this.paroElement21.TabIndex = 9;
            this.paroElement21.Text = "21";
            // 
            // paroElement11
            // 
            this.paroElement11.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement11.Element = 11;
            this.paroElement11.Flip = false;
            this.paroElement11.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement11.Location = new Point(565, 3);
            this.paroElement11.Name = "paroElement11";
            this.paroElement11.Size = new Size(40, 244);
            this.paroElement11.TabIndex = 8;
            this.paroElement11.Text = "paroElement9";
            // 
            // paroElement12
            // 
            this.paroElement12.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement12.Element = 12;
            this.paroElement12.Flip = false;
            this.paroElement12.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement12.Location = new Point(526, 3);
            this.paroElement12.Name = "paroElement12";
            this.paroElement12.Size = new Size(40, 244);
            this.paroElement12.TabIndex = 7;
            this.paroElement12.Text = "paroElement8";
            // 
            // paroElement13
            // 
            this.paroElement13.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement13.Element = 13;
            this.paroElement13.Flip = false;
            this.paroElement13.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement13.Location = new Point(487, 3);
            this.paroElement13.Name = "paroElement13";
            this.paroElement13.Size = new Size(40, 244);
            this.paroElement13.TabIndex = 6;
            this.paroElement13.Text = "paroElement7";
            // 
            // paroElement14
            // 
            this.paroElement14.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement14.Element = 14;
            this.paroElement14.Flip = false;
            this.paroElement14.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement14.Location = new Point(448, 3);
            this.paroElement14.Name = "paroElement14";
            this.paroElement14.Size = new Size(40, 244);
            this.paroElement14.TabIndex = 5;
            this.paroElement14.Text = "paroElement6";
            // 
            // paroElement15
            // 
            this.paroElement15.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement15.Element = 15;
            this.paroElement15.Flip = false;
            this.paroElement15.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement15.Location = new Point(409, 3);
            this.paroElement15.Name = "paroElement15";
            this.paroElement15.Size = new Size(40, 244);
            this.paroElement15.TabIndex = 4;
            this.paroElement15.Text = "paroElement5";
            // 
            // paroElement16
            // 
            this.paroElement16.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement16.Element = 16;
            this.paroElement16.Flip = false;
            this.paroElement16.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement16.Location = new Point(370, 3);
            this.paroElement16.Name = "paroElement16";
            this.paroElement16.Size = new Size(40, 244);
            this.paroElement16.TabIndex = 3;
            this.paroElement16.Text = "paroElement4";
            // 
            // paroElement17
            // 
            this.paroElement17.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement17.Element = 17;
            this.paroElement17.Flip = false;
            this.paroElement17.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement17.Location = new Point(331, 3);
            this.paroElement17.Name = "paroElement17";
            this.paroElement17.Size = new Size(40, 244);
            this.paroElement17.TabIndex = 2;
            this.paroElement17.Text = "paroElement3";
            // 
            // plBottom
            // 
            this.plBottom.Alignment = ParoLedgerAlignment.Right;
            this.plBottom.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.plBottom.BackColor = SystemColors.Window;
            this.plBottom.Flip = true;
            this.plBottom.Location = new Point(3, 317);
            this.plBottom.Name = "plBottom";
            this.plBottom.Size = new Size(283, 244);
            this.plBottom.TabIndex = 17;
            // 
            // paroElement48
            // 
            this.paroElement48.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.paroElement48.Element = 48;
            this.paroElement48.Flip = true;
            this.paroElement48.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement48.Location = new Point(292, 317);
            this.paroElement48.Name = "paroElement48";
            this.paroElement48.Size = new Size(40, 244);
            this.paroElement48.TabIndex = 18;
            this.paroElement48.Text = "paroElement2";
            // 
            // paroElement18
            // 
            this.paroElement18.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.paroElement18.Element = 18;
            this.paroElement18.Flip = false;
            this.paroElement18.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.paroElement18.Location = new Point(292, 3);
            this.paroElement18.Name = "paroElement18";
            this.paroElement18.Size = new Size(40, 244);
            this.paroElement18.TabIndex = 1;
            this.paroElement18.Text = "paroElement1";
            // 
            // ParoControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.plTop);
            this.Controls.Add(this.paroElement38);
            this.Controls.Add(this.paroElement37);
            this.Controls.Add(this.paroElement36);
            this.Controls.Add(this.paroElement35);
            this.Controls.Add(this.paroElement34);
            this.Controls.Add(this.paroElement33);
            this.Controls.Add(this.paroElement32);
            this.Controls.Add(this.paroElement31);
            this.Controls.Add(this.paroElement41);
            this.Controls.Add(this.paroElement42);
            this.Controls.Add(this.paroElement43);
            this.Controls.Add(this.paroElement44);
            this.Controls.Add(this.paroElement45);
            this.Controls.Add(this.paroElement46);
            this.Controls.Add(this.paroElement47);
            this.Controls.Add(this.paroElement28);
            this.Controls.Add(this.paroElement27);
            this.Controls.Add(this.paroElement26);
            this.Controls.Add(this.paroElement25);
            this.Controls.Add(this.paroElement24);
            this.Controls.Add(this.paroElement23);
            this.Controls.Add(this.paroElement22);
            this.Controls.Add(this.paroElement21);
            this.Controls.Add(this.paroElement11);
            this.Controls.Add(this.paroElement12);
            this.Controls.Add(this.paroElement13);
            this.Controls.Add(this.paroElement14);
            this.Controls.Add(this.paroElement15);
            this.Controls.Add(this.paroElement16);
            this.Controls.Add(this.paroElement17);
            this.Controls.Add(this.plBottom);
            this.Controls.Add(this.paroElement48);
            this.Controls.Add(this.paroElement18);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ParoControl";
            this.Size = new Size(933, 564);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Designer-created child controls. Only the elements listed in the constructor's array
        /// take part in summing and serialization.
        /// </summary>
        private ParoLedger plTop;
        private ParoElement paroElement18;
        private ParoLedger plBottom;
        private ParoElement paroElement48;
        private ParoElement paroElement17;
        private ParoElement paroElement16;
        private ParoElement paroElement15;
        private ParoElement paroElement14;
        private ParoElement paroElement13;
        private ParoElement paroElement12;
        private ParoElement paroElement11;
        private ParoElement paroElement28;
        private ParoElement paroElement27;
        private ParoElement paroElement26;
        private ParoElement paroElement25;
        private ParoElement paroElement24;
        private ParoElement paroElement23;
        private ParoElement paroElement22;
        private ParoElement paroElement21;
        private ParoElement paroElement47;
        private ParoElement paroElement46;
        private ParoElement paroElement45;
        private ParoElement paroElement41;
        private ParoElement paroElement42;
        private ParoElement paroElement43;
        private ParoElement paroElement44;
        private ParoElement paroElement38;
        private ParoElement paroElement37;
        private ParoElement paroElement36;
        private ParoElement paroElement35;
        private ParoElement paroElement34;
        private ParoElement paroElement33;
        private ParoElement paroElement32;
        private ParoElement paroElement31;
    }
}
