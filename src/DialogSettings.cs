/*
 * Hosts the settings pages that plugins return from the "get_setting_pages" filter, with a list on
 * the left and the selected page docked in pagePanel. On Load each page is initialized, listed,
 * and the first one is selected. Selecting a page swaps it into the panel and repaints the form,
 * so OnPaint can draw the header with the selected title. Accept saves every page and then
 * Preferences. Any exception shows an error and leaves the dialog open.
 */
using Dalritor.Theme;
using Dalritor.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor;

/// <summary>
/// Global settings dialog.
/// </summary>
public class DialogSettings : FormBase
{
	/// <summary>
	/// Filled in DialogSettings_Load, never null after Load, and walked again by acceptButton_Click
	/// to save.
	/// </summary>
	private List<SettingsPage> pages;
	private System.ComponentModel.IContainer components;
	private Panel pagePanel;
	private ListBox pagesListBox;
	private Button cancelButton;
	private Button acceptButton;
	private LinkLabel pluginsLinkLabel;

	/// <summary>
	/// Creates a new instance.
	/// </summary>
	public DialogSettings()
	{
		InitializeComponent();
		FormBorderStyle = FormBorderStyle.Sizable;
		// Runs after InitializeComponent, replacing its non-maximizable, fixed setup.
		MaximizeBox = true;
		MinimumSize = new System.Drawing.Size(820, 560);
		SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		SetStyle(ControlStyles.ResizeRedraw, true);
		// Text-only actions.
		acceptButton.Image = null;
		cancelButton.Image = null;
		Theme.DialogChrome.Pillify(acceptButton, true);
		Theme.DialogChrome.Pillify(cancelButton, false);
	}

	/// <summary>
	/// Draws the frame around the navigation list and the page pane,
	/// and the header band for the selected page.
	/// </summary>
	protected override void OnPaint(PaintEventArgs e)
	{
		// The frame spans from one pixel left of pagePanel to one pixel past its right edge, and
		// from the list's top to one pixel below its bottom.
		var frame = System.Drawing.Rectangle.FromLTRB(pagePanel.Left - 1, pagesListBox.Top,
			pagePanel.Right + 1, pagesListBox.Bottom + 1);
		// The header band is the top 34 pixels of that frame.
		var header = System.Drawing.Rectangle.FromLTRB(frame.Left, frame.Top, frame.Right, frame.Top + 34);

		using (var paper = new SolidBrush(ThemeManager.PaperHigh))
			e.Graphics.FillRectangle(paper, frame);
		using (var pen = new Pen(ThemeManager.Line))
		{
			e.Graphics.DrawRectangle(pen, frame);
			var edge = new System.Drawing.Rectangle(
				pagesListBox.Left - 1, pagesListBox.Top - 1, pagesListBox.Width + 1, pagesListBox.Height + 2);
			e.Graphics.DrawRectangle(pen, edge);
		}

		// header band + title for the selected page
		var selected = pagesListBox.SelectedItem as SettingsPage;
		// With no page selected, for example when no plugin supplied one, only the frame is drawn.
		if (selected != null)
		{
			using (var bg = new SolidBrush(ThemeManager.Petrol))
				e.Graphics.FillRectangle(bg, header);
			using (var title = new Font("Segoe UI Semibold", 13.0f, FontStyle.Regular))
				TextRenderer.DrawText(e.Graphics, selected.Title, title,
					new System.Drawing.Point(header.X + 8, header.Y + 4), System.Drawing.Color.White);
		}

		base.OnPaint(e);
	}

	/// <summary>
	/// Draws a list item from the modern token set.
	/// </summary>
	private void pagesListBox_DrawItem(object sender, DrawItemEventArgs e)
	{
		// Index is -1 when the list has no items to draw.
		if (e.Index == -1)
			return;

		bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

		Brush background = new SolidBrush(ThemeManager.PaperHigh);
		if (selected)
		{
			background = new SolidBrush(ThemeManager.PetrolTint);
		}
		else
		{
			// Hover is taken from the cursor position at draw time, so it only changes when the
			// row is redrawn.
			int hover = pagesListBox.IndexFromPoint(pagesListBox.PointToClient(System.Windows.Forms.Cursor.Position));
			if (hover != -1 && hover == e.Index)
				background = new SolidBrush(ThemeManager.Paper);
		}
		e.Graphics.FillRectangle(background, e.Bounds);

		if (selected)
		{
			// petrol indicator strip on the leading edge of the selected row
			using (var accent = new SolidBrush(ThemeManager.Petrol))
				e.Graphics.FillRectangle(accent, new System.Drawing.Rectangle(e.Bounds.X, e.Bounds.Y, 4, e.Bounds.Height));
		}

		if (pagesListBox.Items[e.Index] is SettingsPage page)
		{
			// The selected row gets a bold copy of the list font.
			var font = selected ? new Font(pagesListBox.Font, FontStyle.Bold) : pagesListBox.Font;
			// The text starts 24 pixels in, past the 4-pixel accent strip, and the width shrinks
			// by 34 to leave a right margin.
			TextRenderer.DrawText(e.Graphics, page.Title, font,
				new System.Drawing.Rectangle(e.Bounds.X + 24, e.Bounds.Y, e.Bounds.Width - 34, e.Bounds.Height - 1),
				selected ? ThemeManager.PetrolDark : ThemeManager.Ink,
				TextFormatFlags.VerticalCenter);
		}
	}

	/// <summary>
	/// Shows selected page.
	/// </summary>
	private void pagesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (pagesListBox.SelectedItem != null)
		{
			var page = pagesListBox.SelectedItem as SettingsPage;
			if (page != null)
			{
				page.Dock = DockStyle.Fill;
				// Only swap pages when the selected one is not shown yet.
				if (!pagePanel.Controls.Contains(page))
				{
					pagePanel.Controls.Clear();
					pagePanel.Controls.Add(page);
					// Repaints the form so OnPaint draws the new page's title in the header.
					Invalidate();
				}
			}
		}
	}

	/// <summary>
	/// Accepts input.
	/// </summary>
	private void acceptButton_Click(object sender, System.EventArgs e)
	{
		try
		{
			// Each page saves in list order and then leaves the list. The first exception stops
			// the loop, skips Preferences.Save and keeps the dialog open.
			if (pages != null && pages.Count > 0)
			{
				foreach (var page in pages)
				{
					page.Save();
					pagesListBox.Items.Remove(page);
				}
			}
			Preferences.Save();
		}
		catch (Exception error)
		{
			Error("The settings could not be saved: " + error.Message);
			return;
		}
		DialogResult = DialogResult.OK;
	}

	/// <summary>
	/// Initializes setting pages.
	/// </summary>
	private void DialogSettings_Load(object sender, EventArgs e)
	{
		try
		{
			// Starts the filter with an empty list that plugins can add their pages to.
			pages = Plugin.ApplyFilters("get_setting_pages", new List<SettingsPage>());
		}
		catch
		{
			// No setting pages are registered.
			pages = new List<SettingsPage>();
		}

		if (pages != null && pages.Count > 0)
		{
			foreach (var page in pages)
			{
				// A page failing to initialize must not abort the dialog.
				try { page.Initialize(); }
				catch { }
				pagesListBox.Items.Add(page);
			}
			// Selecting index 0 raises SelectedIndexChanged, which docks the first page into
			// pagePanel.
			pagesListBox.SelectedIndex = 0;
		}
		else
		{
			// Guards against the filter returning null, so acceptButton_Click always finds a list.
			pages = pages ?? new List<SettingsPage>();
		}
	}

	/// <summary>
	/// shows plugins form
	/// </summary>
	private void pluginsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// The plugins dialog is modal to this one and is disposed when it closes.
		using (var dialog = new DialogPlugins())
			dialog.ShowDialog(this);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSettings));
		pagePanel = new Panel();
		pagesListBox = new ListBox();
		cancelButton = new Button();
		acceptButton = new Button();
		pluginsLinkLabel = new LinkLabel();
		SuspendLayout();
		resources.ApplyResources(pagePanel, "pagePanel");
		pagePanel.BackColor = SystemColors.Window;
		pagePanel.Name = "pagePanel";
		resources.ApplyResources(pagesListBox, "pagesListBox");
		pagesListBox.BorderStyle = BorderStyle.None;
		pagesListBox.DrawMode = DrawMode.OwnerDrawFixed;
		pagesListBox.FormattingEnabled = true;
		pagesListBox.Name = "pagesListBox";
		pagesListBox.DrawItem += pagesListBox_DrawItem;
		pagesListBox.SelectedIndexChanged += pagesListBox_SelectedIndexChanged;
		resources.ApplyResources(cancelButton, "cancelButton");
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Name = "cancelButton";
		resources.ApplyResources(acceptButton, "acceptButton");
		acceptButton.Name = "acceptButton";
		acceptButton.Click += acceptButton_Click;
		pluginsLinkLabel.ActiveLinkColor = System.Drawing.Color.DimGray;
		resources.ApplyResources(pluginsLinkLabel, "pluginsLinkLabel");
		pluginsLinkLabel.LinkColor = System.Drawing.Color.DimGray;
		pluginsLinkLabel.Name = "pluginsLinkLabel";
		pluginsLinkLabel.TabStop = true;
		pluginsLinkLabel.VisitedLinkColor = System.Drawing.Color.DimGray;
		pluginsLinkLabel.LinkClicked += pluginsLinkLabel_LinkClicked;
		AcceptButton = acceptButton;
		AutoScaleMode = AutoScaleMode.None;
		CancelButton = cancelButton;
		resources.ApplyResources(this, "$this");
		Controls.Add(pluginsLinkLabel);
		Controls.Add(acceptButton);
		Controls.Add(cancelButton);
		Controls.Add(pagesListBox);
		Controls.Add(pagePanel);
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "DialogSettings";
		ShowIcon = false;
		ShowInTaskbar = false;
		Load += DialogSettings_Load;
		ResumeLayout(false);
		PerformLayout();
	}
}
