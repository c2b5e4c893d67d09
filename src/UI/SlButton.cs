/*
 * Draws a flat, theme-colored push button and tracks its own Normal, Hover and Pressed look from
 * mouse events. The mouse handlers only update the state field and call Invalidate. OnPaint then
 * picks one of four drawing routines by Enabled and Style, draws the Image over the result and
 * trims the corners. A click from the mouse, a mnemonic key or PerformClick goes through OnClick,
 * which resets the state, raises Click and passes a non-None DialogResult to the nearest enclosing
 * Form. Colors come from Theme.ThemeManager, apart from a few fixed values in the Primary and
 * Success routines.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Dalritor.Theme;

namespace Dalritor.UI
{
	/// <summary>
	/// The main button control.
	/// </summary>
	public class SlButton : Control, IButtonControl
	{
		#region Button Colors

		Color colorBlue = Color.FromArgb(0x3f, 0x51, 0xb5);
		Color colorBlueHot = Color.FromArgb(0x28, 0x35, 0x93);

		Color colorGreen = Color.FromArgb(0x4c, 0xaf, 0x50);
		Color colorGreenHot = Color.FromArgb(0x2e, 0x7d, 0x32);

		Color colorRed = Color.FromArgb(0xf4, 0x43, 0x36);
		Color colorRedHot = Color.FromArgb(0xc6, 0x28, 0x28);

		#endregion

		#region Properties

		/// <summary>
		/// Gets/Sets the Button State.
		/// </summary>
		SlButtonState state;

		/// <summary>
		/// Buttons' color style.
		/// </summary>
		SlButtonStyle style;

		/// <summary>
		/// The button's dialog result.
		/// </summary>
		public DialogResult DialogResult { get; set; }

		/// <summary>
		/// Buttons' Font.
		/// </summary>
		Font font;

		/// <summary>
		/// Buttons' Font
		/// </summary>
		public Font Font
		{
			// Creates a 10-point Segoe UI font the first time it is read, so reading Font never
			// returns null; assigning null just brings this default back on the next read.
			get
			{
				if (font == null)
				{
					font = new Font("Segoe UI", 10F);
				}
				return font;
			}
			set
			{
				// Compares references, so assigning the same Font object again does not repaint.
				if (value != font)
				{
					font = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets/Sets the Buttons' Color Style.
		/// </summary>
		public SlButtonStyle Style
		{
			get { return style; }
			// Repaints on every assignment, even when the style is unchanged, because OnPaint
			// reads the style field to choose a drawing routine.
			set
			{
				style = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets the Buttons' Image.
		/// </summary>
		public Image Image { get; set; }

		#endregion

		#region Button Mouse Logic

		/// <summary>
		/// Set on a left press and cleared when the pointer is dragged out or the click completes.
		/// OnMouseMove checks it so that re-entering with the button still held restores the
		/// pressed look only once.
		/// </summary>
		bool canClick;

		protected override void OnMouseEnter(EventArgs ea)
		{
			base.OnMouseEnter(ea);
			state = SlButtonState.Hover;
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs mea)
		{
			base.OnMouseMove(mea);

			// While the control holds mouse capture, moves outside the client area still arrive
			// here. Leaving drops the look back to Hover, and re-entering makes it Pressed again.
			if (ClientRectangle.Contains(mea.X, mea.Y))
			{
				if (state == SlButtonState.Hover && this.Capture && canClick == false)
				{
					canClick = true;
					state = SlButtonState.Pressed;
					Invalidate();
				}
			}
			else if (state == SlButtonState.Pressed)
			{
				canClick = false;
				state = SlButtonState.Hover;
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs ea)
		{
			base.OnMouseLeave(ea);
			// Leaving always resets the look to Normal, whatever the pressed state.
			state = SlButtonState.Normal;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs mea)
		{
			base.OnMouseDown(mea);
			// Only the left button gives the pressed look; other buttons still reach the base
			// handlers.
			if (mea.Button == MouseButtons.Left)
			{
				canClick = true;
				this.state = SlButtonState.Pressed;
				Invalidate();
			}
		}

		protected override void OnClick(EventArgs ea)
		{
			// Releases capture and reads the live pointer position, so the button shows Hover if
			// the pointer is still over it and Normal otherwise, for example after a click from
			// the keyboard.
			Capture = false;
			canClick = false;
			this.state = this.ClientRectangle.Contains(this.PointToClient(Control.MousePosition)) ? SlButtonState.Hover : SlButtonState.Normal;
			Invalidate();
			// Click handlers run after the look is reset and before the DialogResult is passed on.
			base.OnClick(ea);

			// Walks up the Parent links from this control and stops at the first Form, setting its
			// DialogResult; without a Form nothing is set. Setting a Form's DialogResult closes it
			// when it was shown modally.
			if (this.DialogResult != DialogResult.None)
			{
				Control parent = this;
				while (parent != null && !(parent is Form))
				{
					parent = parent.Parent;
					var parentForm = parent as Form;
					if (parentForm != null)
						parentForm.DialogResult = DialogResult;
				}
			}
		}

		protected override void OnEnabledChanged(EventArgs ea)
		{
			base.OnEnabledChanged(ea);
			// Resets the state so that a button disabled while hovered or pressed does not come
			// back showing that look.
			state = SlButtonState.Normal;
			Invalidate();
		}

		#endregion

		#region Button Color Style Functions

		/// <summary>
		/// In the Default style, hover and pressed each change the face color, and pressed or
		/// focused turns the outer border Petrol.
		/// </summary>
		private void DrawStyleDefault(Graphics g)
		{
			// Fills the whole client area with Paper first; the face below stops 2 pixels short of
			// the bottom, which leaves a Paper strip under the border.
			Rectangle r = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
			var back = Theme.ThemeManager.Paper;
			using (var brush = new SolidBrush(back))
				g.FillRectangle(brush, r);

			back = Theme.ThemeManager.PaperHigh;

			switch (state)
			{
				case SlButtonState.Hover:
					back = Theme.ThemeManager.PetrolTint;
					break;

				case SlButtonState.Pressed:
					back = Theme.ThemeManager.Field;
					break;
			}

			r = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height - 2);
			using (var brush = new SolidBrush(back))
				g.FillRectangle(brush, r);

			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

				// With an Image, the text box starts at y=16 and ends 2 pixels above the bottom,
				// which pushes the centered text below the image. For example, at height 60 the
				// box spans 16..58, so the text centers at y=37.
				var textDisplayRect = r;
				if (Image != null)
					textDisplayRect = new Rectangle(0, 16, ClientSize.Width, ClientSize.Height - 18);

				using (var textBrush = new SolidBrush(Theme.ThemeManager.Ink))
					g.DrawString(Text, Font, textBrush, textDisplayRect, sf);
			}

			Color borderDarkPenColor = Theme.ThemeManager.Line;
			Color borderPenColor = Theme.ThemeManager.PaperHigh;

			if (state == SlButtonState.Pressed || Focused)
			{
				borderDarkPenColor = Theme.ThemeManager.Petrol;
			}

			// The outer border covers columns 0..Width-1 and rows 0..Height-2. Inflate(-1,-1) then
			// gives a one-pixel inner line just inside it.
			r = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 2);
			using (var darkPen = new Pen(borderDarkPenColor))
				g.DrawRectangle(darkPen, r);
			r.Inflate(-1, -1);
			Pen p = new Pen(borderPenColor);
			try
			{
				g.DrawRectangle(p, r);
			}
			finally
			{
				if (p != null) ((System.IDisposable)p).Dispose();
			}
		}

		/// <summary>
		/// In the Primary style, only pressing changes the face color and focus changes the outer
		/// border. The text is bold in a fixed color, drawn with a temporary bold copy of Font that
		/// is disposed after drawing.
		/// </summary>
		private void DrawStylePrimary(Graphics g)
		{
			Rectangle r = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
			var back = Theme.ThemeManager.Paper;
			using (var brush = new SolidBrush(back))
				g.FillRectangle(brush, r);

			back = Theme.ThemeManager.Petrol;

			if (state == SlButtonState.Pressed)
				back = Theme.ThemeManager.PetrolDark;

			r = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height - 2);
			using (var brush = new SolidBrush(back))
				g.FillRectangle(brush, r);

			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

				var textDisplayRect = r;
				if (Image != null)
					textDisplayRect = new Rectangle(0, 16, ClientSize.Width, ClientSize.Height - 18);

				using (var pbrush = new SolidBrush(Color.FromArgb(5, 13, 26)))
				using (Font f = new Font(this.Font, FontStyle.Bold))
					g.DrawString(this.Text, f, pbrush, textDisplayRect, sf);
			}

			Color borderDarkPenColor = Theme.ThemeManager.PetrolDark;
			Color borderPenColor = Theme.ThemeManager.PetrolTint;

			if (Focused)
			{
				borderDarkPenColor = Theme.ThemeManager.Aurora2;
			}

			r = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 2);
			using (var darkPen = new Pen(borderDarkPenColor))
				g.DrawRectangle(darkPen, r);
			r.Inflate(-1, -1);
			Pen p = new Pen(borderPenColor);
			try
			{
				g.DrawRectangle(p, r);
			}
			finally
			{
				if (p != null) ((System.IDisposable)p).Dispose();
			}
		}

		/// <summary>
		/// The Success style uses fixed face and border colors instead of theme colors; pressing
		/// darkens the face to the same color as the outer border.
		/// </summary>
		private void DrawStyleSuccess(Graphics g)
		{
			Rectangle r = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
			var back = Theme.ThemeManager.Paper;
			using (var brush = new SolidBrush(back))
				g.FillRectangle(brush, r);

			back = Color.FromArgb(0x2e, 0x9e, 0x6b);

			if (state == SlButtonState.Pressed)
				back = Color.FromArgb(0x23, 0x85, 0x5a);

			r = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height - 2);
			using (var brush = new SolidBrush(back))
				g.FillRectangle(brush, r);

			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

				var textDisplayRect = r;
				if (Image != null)
					textDisplayRect = new Rectangle(0, 16, ClientSize.Width, ClientSize.Height - 18);

				using (var textBrush = new SolidBrush(Color.White))
					g.DrawString(Text, Font, textBrush, textDisplayRect, sf);
			}

			Color borderDarkPenColor = Color.FromArgb(0x23, 0x85, 0x5a);
			Color borderPenColor = Theme.ThemeManager.PetrolTint;

			if (Focused)
			{
				borderDarkPenColor = Theme.ThemeManager.Aurora2;
			}

			r = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 2);
			using (var darkPen = new Pen(borderDarkPenColor))
				g.DrawRectangle(darkPen, r);
			r.Inflate(-1, -1);
			Pen p = new Pen(borderPenColor);
			try
			{
				g.DrawRectangle(p, r);
			}
			finally
			{
				if (p != null) ((System.IDisposable)p).Dispose();
			}
		}

		/// <summary>
		/// Used whenever Enabled is false, whatever the Style. It ignores hover and pressed state
		/// but still shows focus on the border, and draws the text in InkSoft.
		/// </summary>
		private void DrawStyleDisabled(Graphics g)
		{
			Rectangle r = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
			var back = Theme.ThemeManager.Paper;
			using (var brush = new SolidBrush(back))
				g.FillRectangle(brush, r);

			back = Theme.ThemeManager.PaperHigh;

			r = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height - 2);
			using (var brush = new SolidBrush(back))
				g.FillRectangle(brush, r);

			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

				var textDisplayRect = r;
				if (Image != null)
					textDisplayRect = new Rectangle(0, 16, ClientSize.Width, ClientSize.Height - 18);

				using (var textBrush = new SolidBrush(Theme.ThemeManager.InkSoft))
					g.DrawString(Text, Font, textBrush, textDisplayRect, sf);
			}

			Color borderDarkPenColor = Theme.ThemeManager.Line;
			Color borderPenColor = Theme.ThemeManager.PaperHigh;

			if (Focused)
				borderDarkPenColor = Theme.ThemeManager.Petrol;

			r = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 2);
			using (var darkPen = new Pen(borderDarkPenColor))
				g.DrawRectangle(darkPen, r);
			r.Inflate(-1, -1);
			Pen p = new Pen(borderPenColor);
			try
			{
				g.DrawRectangle(p, r);
			}
			finally
			{
				if (p != null) ((System.IDisposable)p).Dispose();
			}
		}

		#endregion

		protected override void OnPaint(PaintEventArgs p)
		{
			// All drawing happens here because AllPaintingInWmPaint is set, so the background is
			// painted explicitly first.
			this.OnPaintBackground(p);

			if (Enabled)
			{
				// Any Style other than Primary and Success gets the default look.
				switch (style)
				{
					case SlButtonStyle.Primary:
						DrawStylePrimary(p.Graphics);
						break;
					case SlButtonStyle.Success:
						DrawStyleSuccess(p.Graphics);
						break;
					default:
						DrawStyleDefault(p.Graphics);
						break;
				}
			}
			else
			{
				DrawStyleDisabled(p.Graphics);
			}

			// The image is centered and raised 6 pixels. For example, a 32x32 image on a 100x60
			// button is drawn at (34, 8).
			if (Image != null)
				p.Graphics.DrawImage(Image, new Point(this.ClientSize.Width / 2 - Image.Width / 2, this.ClientSize.Height / 2 - Image.Height / 2 - 6));

			// Repaints corner pixels with Paper to round off the border: one pixel at each top
			// corner, and the two bottom rows (the border row at Height-2 and the strip below it)
			// at each bottom corner.
			using (SolidBrush b = new SolidBrush(Theme.ThemeManager.Paper))
			{
				p.Graphics.FillRectangle(b, 0, 0, 1, 1);
				p.Graphics.FillRectangle(b, ClientSize.Width - 1, 0, 1, 1);
				p.Graphics.FillRectangle(b, ClientSize.Width - 1, ClientSize.Height - 2, 1, 2);
				p.Graphics.FillRectangle(b, 0, ClientSize.Height - 2, 1, 2);
			}
		}

		public void NotifyDefault(Boolean value) { }

		/// <summary>
		/// Handles Alt plus the letter marked with an ampersand in Text, which HotkeyPrefix.Show
		/// draws underlined. The click goes through PerformClick, so it is ignored when the button
		/// cannot be selected.
		/// </summary>
		protected override bool ProcessMnemonic(char charCode)
		{
			if (this.CanSelect && IsMnemonic(charCode, Text))
			{ 
				PerformClick();
				return true;
			}
			return base.ProcessMnemonic(charCode);
		}

		#region IButtonControl Members

		/// <summary>
		/// Calls OnClick directly, so a programmatic click gets the same state reset and
		/// DialogResult handling as a mouse click. Nothing happens when CanSelect is false, for
		/// example when the button is disabled or hidden.
		/// </summary>
		public void PerformClick()
		{
			if (this.CanSelect)
			{
				this.OnClick(EventArgs.Empty);
			}
		}

		public enum SlButtonState
		{
			Normal,
			Hover,
			Pressed,
			Default,
			Disabled
		}

		#endregion

		public SlButton()
		{
			// UserPaint with AllPaintingInWmPaint routes all drawing through OnPaint, and
			// DoubleBuffer draws off-screen to avoid flicker from the frequent Invalidate calls.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}
	}
}
