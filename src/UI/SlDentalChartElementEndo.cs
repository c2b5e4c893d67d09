/*
 * Records which root canals of one tooth are present and draws them as filled circles in a 3×3
 * grid, coloured by State. Add puts each canal name into a grid cell chosen by the upper and left
 * flags, and SetBounds splits a rectangle into the nine cells. Draw paints only the present cells,
 * so SetBounds must run before Draw for the circles to have any size.
 */
using System;
using System.Drawing;

namespace Dalritor.UI
{
	public class SlDentalChartElementEndo
	{
		private SlDentalChartElementEndoState state;
		private System.Drawing.Rectangle bounds;
		private int canalCount;
		private bool upper;
		private bool left;
		public SlDentalChartElementEndoState State
		{
			get
			{
				return state;
			}
			set
			{
				state = value;
			}
		}
		public int Canals
		{
			get
			{
				return canalCount;
			}
		}
		private Rectangle[] canalBounds = new Rectangle[9];
		private bool[] canalPresent = new bool[9];
		public SlDentalChartElementEndo(bool upper, bool left)
		{
			this.upper = upper;
			this.left = left;
		}
		/// <summary>
		/// Cells are indexed row * 3 + col, so 0 and 2 are the top corners, 6 and 8 the bottom
		/// corners and 4 the centre. For an upper left tooth, db goes top-left, mb top-right and p
		/// in the centre; the other cases flip this across the grid, and lower teeth use l instead
		/// of p for the centre. Matching ignores case, and Canals counts every call, including
		/// repeated or unrecognised names.
		/// </summary>
		public void Add(string canalName)
		{
			canalName = canalName.ToLower();
			if (upper)
			{
				if (left)
				{
					if (canalName == "db") this.canalPresent[0] = true;
					if (canalName == "mb") this.canalPresent[2] = true;
					if (canalName == "m2") this.canalPresent[6] = true;
					if (canalName == "d2") this.canalPresent[8] = true;
				}
				else
				{
					if (canalName == "db") this.canalPresent[2] = true;
					if (canalName == "mb") this.canalPresent[0] = true;
					if (canalName == "m2") this.canalPresent[8] = true;
					if (canalName == "d2") this.canalPresent[6] = true;
				}
				if (canalName == "p") this.canalPresent[4] = true;
			}
			else
			{
				if (left)
				{
					if (canalName == "db") this.canalPresent[6] = true;
					if (canalName == "mb") this.canalPresent[8] = true;
					if (canalName == "m2") this.canalPresent[2] = true;
					if (canalName == "d2") this.canalPresent[0] = true;
				}
				else
				{
					if (canalName == "db") this.canalPresent[8] = true;
					if (canalName == "mb") this.canalPresent[6] = true;
					if (canalName == "m2") this.canalPresent[0] = true;
					if (canalName == "d2") this.canalPresent[2] = true;
				}
				if (canalName == "l") this.canalPresent[4] = true;
			}
			this.canalCount++;
		}
		public void Clear()
		{
			for (int i = 0; i < 9; i++)
			{
				this.canalPresent[i] = false;
			}
			this.canalCount = 0;
		}
		internal void SetBounds(Rectangle bounds)
		{
			if (bounds == this.bounds)
			{
				return;
			}
			this.bounds = bounds;
			// Integer division drops the remainder: a 100×60 rectangle gives 33×20 cells and
			// leaves one unused pixel column on the right.
			int width = bounds.Width / 3;
			int height = bounds.Height / 3;
			for (int row = 0; row < 3; row++)
			{
				for (int col = 0; col < 3; col++)
				{
					int x = col * width;
					int y = row * height;
					this.canalBounds[row * 3 + col] = new Rectangle(bounds.X + x, bounds.Y + y, width, height);
				}
			}
		}
		internal void Draw(Graphics g)
		{
			if (this.state == SlDentalChartElementEndoState.None)
			{
				return;
			}
			for (int row = 0; row < 3; row++)
			{
				for (int col = 0; col < 3; col++)
				{
					int index = row * 3 + col;
					if (this.canalPresent[index])
					{
						Brush brush = Brushes.Red;
						// Filed draws blue, Filled draws green, and any other state except None
						// draws red.
						switch (this.state)
						{
						case SlDentalChartElementEndoState.Filed:
							brush = Brushes.Blue;
							break;
						case SlDentalChartElementEndoState.Filled:
							brush = Brushes.Green;
							break;
						}
						g.FillEllipse(brush, this.canalBounds[index]);
					}
				}
			}
		}
	}
}
