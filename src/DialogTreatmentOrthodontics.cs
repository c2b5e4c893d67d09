/*
 * A dialog where the user ticks orthodontic procedures on four tabs; on accept, each ticked item
 * is booked for the patient through the base class's CreatePatientProcedure. The CheckedChanged
 * handlers make two groups exclusive: at most one of the six consultation boxes, and at most one
 * of the four treatment boxes. The brace category combo enables the treatment boxes, and its index
 * goes into some codes. The category combo picks the A, B or C suffix added to most codes. Accept
 * checks the input, may ask to confirm a zero technical cost, books items in a fixed order, then
 * sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dalritor.UI;

namespace Dalritor
{

	public class DialogTreatmentOrthodontics : DialogTreatmentBase
	{

		private IContainer components;

		private Label categoryLabel;

		private ComboBox categoryComboBox;

		private TabControl orthodonticsTabControl;

		private TabPage consultationTabPage;

		private CheckBox C90;

		private CheckBox F127;

		private CheckBox F124;

		private CheckBox F123;

		private CheckBox F122;

		private CheckBox F121;

		private TabPage diagnosticsTabPage;

		private CheckBox F160;

		private CheckBox F158;

		private CheckBox F156;

		private CheckBox F126;

		private CheckBox F152;

		private CheckBox F151;

		private CheckBox F159;

		private CheckBox F157;

		private CheckBox F155;

		private CheckBox F125;

		private TabPage treatmentTabPage;

		private CheckBox F531CheckBox;

		private CheckBox F521CheckBox;

		private CheckBox F511CheckBox;

		private TextBox F401TechnicalCostTextBox;

		private Label F401TechnicalCostLabel;

		private CheckBox F401CheckBox;

		private Label braceCategoryLabel;

		private ComboBox braceCategoryComboBox;

		private TabPage miscTabPage;

		private Label lblTechnicalCost;

		private TextBox txtTechnicalCost;

		private TextBox txtF612;

		private CheckBox chkF813;

		private CheckBox chkF812;

		private CheckBox chkF811;

		private CheckBox chkF723;

		private CheckBox chkF716;

		private Label lblF612;

		private CheckBox chkF611;

		private CheckBox chkF724;

		private Label braceCategoryInfoLabel;

		private SlButton acceptButton;

		private SlButton cancelButton;

		private Label F127Label;

		/// <summary>
		/// Ten info texts indexed by braceCategoryComboBox.SelectedIndex. The count must match the
		/// ten combo items added in InitializeComponent, or the lookup in the SelectedIndexChanged
		/// handler goes out of range.
		/// </summary>
		private string[] braceCategories = new string[10]
		{
			Resources.brace_category_none,
			Resources.brace_category_1,
			Resources.brace_category_2,
			Resources.brace_category_3,
			Resources.brace_category_4,
			Resources.brace_category_5,
			Resources.brace_category_6,
			Resources.brace_category_7,
			Resources.brace_category_8,
			Resources.brace_category_9
		};

		public DialogTreatmentOrthodontics(int patientId, int? patientTreatmentPlanId, bool history)
			: base(patientId, patientTreatmentPlanId, null, history)
		{
			// Must run first because it creates every control. It also sets FixedDialog and no
			// maximize box, which the next two lines then override to make the dialog resizable.
			InitializeComponent();
			SetTabContainer(true);
			base.FormBorderStyle = FormBorderStyle.Sizable;
			base.MaximizeBox = true;
            MinimumSize = new Size(760, 560);
            // Setting the brace combo's index below raises SelectedIndexChanged. With index 0 this
            // disables the four treatment boxes and fills the info label before the dialog is
            // shown.
            categoryComboBox.SelectedIndex = 0;
			braceCategoryComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// One of six handlers that keep the consultation boxes exclusive. Unchecking the others
		/// raises their own handlers, which do nothing because those boxes are now unchecked, so
		/// the calls do not recurse.
		/// </summary>
		private void F121_CheckedChanged(object sender, EventArgs e)
		{
			if (F121.Checked)
			{
				F122.Checked = false;
				F123.Checked = false;
				F124.Checked = false;
				F127.Checked = false;
				C90.Checked = false;
			}
		}

		private void F122_CheckedChanged(object sender, EventArgs e)
		{
			if (F122.Checked)
			{
				F121.Checked = false;
				F123.Checked = false;
				F124.Checked = false;
				F127.Checked = false;
				C90.Checked = false;
			}
		}

		private void F123_CheckedChanged(object sender, EventArgs e)
		{
			if (F123.Checked)
			{
				F121.Checked = false;
				F122.Checked = false;
				F124.Checked = false;
				F127.Checked = false;
				C90.Checked = false;
			}
		}

		private void F124_CheckedChanged(object sender, EventArgs e)
		{
			if (F124.Checked)
			{
				F121.Checked = false;
				F122.Checked = false;
				F123.Checked = false;
				F127.Checked = false;
				C90.Checked = false;
			}
		}

		private void F127_CheckedChanged(object sender, EventArgs e)
		{
			if (F127.Checked)
			{
				F121.Checked = false;
				F122.Checked = false;
				F123.Checked = false;
				F124.Checked = false;
				C90.Checked = false;
			}
		}

		private void C90_CheckedChanged(object sender, EventArgs e)
		{
			if (C90.Checked)
			{
				F121.Checked = false;
				F122.Checked = false;
				F123.Checked = false;
				F124.Checked = false;
				F127.Checked = false;
			}
		}

		/// <summary>
		/// Index 0 is the "none" category. Any index above 0 enables F401, F511, F521 and F531, and
		/// index 0 disables them. The info text follows the same index.
		/// </summary>
		private void braceCategoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			F401CheckBox.Enabled = braceCategoryComboBox.SelectedIndex > 0;
			F511CheckBox.Enabled = F401CheckBox.Enabled;
			F521CheckBox.Enabled = F401CheckBox.Enabled;
			F531CheckBox.Enabled = F401CheckBox.Enabled;
			braceCategoryInfoLabel.Text = braceCategories[braceCategoryComboBox.SelectedIndex];
		}

		/// <summary>
		/// The cost label and box are usable only while F401 is ticked. F401 also belongs to the
		/// exclusive group with F511, F521 and F531.
		/// </summary>
		private void chkF401_CheckedChanged(object sender, EventArgs e)
		{
			F401TechnicalCostLabel.Enabled = F401CheckBox.Checked;
			F401TechnicalCostTextBox.Enabled = F401TechnicalCostLabel.Enabled;
			if (F401CheckBox.Checked)
			{
				F511CheckBox.Checked = false;
				F521CheckBox.Checked = false;
				F531CheckBox.Checked = false;
			}
		}

		/// <summary>
		/// A blank or all-space entry passes. Any other text must parse as a decimal in the current
		/// culture. For example, "abc" sets Cancel, which keeps focus in the box.
		/// </summary>
		private void txtTechnicalCostF401_Validating(object sender, CancelEventArgs e)
		{
			decimal result = 0m;
			if (!(F401TechnicalCostTextBox.Text.Trim() == ""))
			{
				if (!decimal.TryParse(F401TechnicalCostTextBox.Text.Trim(), out result))
				{
					e.Cancel = true;
				}
			}
		}

		private void chkF511_CheckedChanged(object sender, EventArgs e)
		{
			if (F511CheckBox.Checked)
			{
				F401CheckBox.Checked = false;
				F521CheckBox.Checked = false;
				F531CheckBox.Checked = false;
			}
		}

		private void chkF521_CheckedChanged(object sender, EventArgs e)
		{
			if (F521CheckBox.Checked)
			{
				F401CheckBox.Checked = false;
				F511CheckBox.Checked = false;
				F531CheckBox.Checked = false;
			}
		}

		private void chkF531_CheckedChanged(object sender, EventArgs e)
		{
			if (F531CheckBox.Checked)
			{
				F401CheckBox.Checked = false;
				F511CheckBox.Checked = false;
				F521CheckBox.Checked = false;
			}
		}

		private void acceptButton_Click(object sender, EventArgs e)
		{
			// A brace category is required for F401, F511 and F531, whose codes depend on it. F521
			// is not checked. Returning here leaves DialogResult unset (acceptButton's is None),
			// so the dialog stays open and nothing is booked.
			if ((F401CheckBox.Checked || F511CheckBox.Checked || F531CheckBox.Checked) && braceCategoryComboBox.SelectedIndex < 1)
			{
				Error(Resources.ortho_no_brace_category_selected, braceCategoryComboBox);
				return;
			}
			// An empty technical cost box counts as zero.
			decimal num = 0m;
			// F401 is booked only if its cost is blank (num stays 0) or parses. This parse does
			// not trim the text. If it fails, createF401 is false and F401 is skipped without a
			// message.
			bool createF401 = F401CheckBox.Checked && (F401TechnicalCostTextBox.Text.Trim() == "" || decimal.TryParse(F401TechnicalCostTextBox.Text, out num));
			// With a zero cost, Cancel leaves without setting DialogResult, so the dialog
			// stays open. No items are saved.
			if (createF401 && num == 0m && MessageBox.Show(Resources.ortho_confirm_no_technical_cost, Resources.ortho, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
			{
				return;
			}
			// Category index 0 gives "A", 1 gives "B" and 2 gives "C". The combo holds three
			// items.
			string categorySuffix = "A";
			if (categoryComboBox.SelectedIndex == 1)
			{
				categorySuffix = "B";
			}
			if (categoryComboBox.SelectedIndex == 2)
			{
				categorySuffix = "C";
			}
			if (F121.Checked)
			{
				CreatePatientProcedure("F121" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F122.Checked)
			{
				CreatePatientProcedure("F122" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F123.Checked)
			{
				CreatePatientProcedure("F123" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F124.Checked)
			{
				CreatePatientProcedure("F124" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F127.Checked)
			{
				CreatePatientProcedure("F127" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (C90.Checked)
			{
				// C90 is the only consultation code booked without the category suffix.
				CreatePatientProcedure("C90", null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F125.Checked)
			{
				CreatePatientProcedure("F125" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F126.Checked)
			{
				CreatePatientProcedure("F126" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F151.Checked)
			{
				CreatePatientProcedure("F151" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F152.Checked)
			{
				CreatePatientProcedure("F152" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F155.Checked)
			{
				CreatePatientProcedure("F155" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F156.Checked)
			{
				CreatePatientProcedure("F156" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F157.Checked)
			{
				CreatePatientProcedure("F157" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F158.Checked)
			{
				CreatePatientProcedure("F158" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F159.Checked)
			{
				CreatePatientProcedure("F159" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F160.Checked)
			{
				CreatePatientProcedure("F160" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (createF401)
			{
                // The brace index sits inside the code. For example, brace index 3 with category B
                // gives "F431B". The parsed cost goes in the same argument slot the misc technical
                // cost uses for F724.
                string code = "F4" + braceCategoryComboBox.SelectedIndex.ToString() + "1" + categorySuffix;
				CreatePatientProcedure(code, null, 1, null, null, 0, "", "", "", "", 0m, num, 0, "", 0);
			}
			if (F511CheckBox.Checked)
            {
                // The brace index is the last digit before the suffix. For example, index 2 with
                // category A gives "F512A".
                string code = "F51" + braceCategoryComboBox.SelectedIndex.ToString() + categorySuffix;
                CreatePatientProcedure(code, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
            }
			if (F521CheckBox.Checked)
			{
				CreatePatientProcedure("F521" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (F531CheckBox.Checked)
            {
				// The brace index picks the code. Indices 1 to 4 give F531, 5 gives F532, and 6 to
				// 9 give F533. Index 0 cannot get here because of the guard at the top.
				if (braceCategoryComboBox.SelectedIndex < 5)
				{
					string code = "F531" + categorySuffix;
					CreatePatientProcedure(code, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
				}
				else if (braceCategoryComboBox.SelectedIndex < 6)
				{
					string code = "F532" + categorySuffix;
					CreatePatientProcedure(code, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
				}
				else
                {
					string code = "F533" + categorySuffix;
					CreatePatientProcedure(code, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
				}
			}
			// The technical cost on the misc tab is booked with F724, as F401's is with F401.
			decimal result;
			// This box has no Validating handler. Blank or unparsable text becomes 0, with no
			// message.
			if (!decimal.TryParse(txtTechnicalCost.Text, out result))
			{
				result = 0m;
			}
			if (chkF724.Checked)
			{
				CreatePatientProcedure("F724" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, result, 0, "", 0);
			}
			if (chkF611.Checked)
			{
				CreatePatientProcedure("F611" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			// This reuses num, because F401 has already been booked. F612 is booked only for a
			// positive amount, such as "35" or more than 0. The price is applied afterwards, and
			// only when the returned id is above 0.
			if (decimal.TryParse(txtF612.Text, out num) && num > 0m)
			{
				int patientProcedureId = CreatePatientProcedure("F612" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
				if (patientProcedureId > 0)
				{
					SetPatientProcedurePrice(patientProcedureId, num);
				}
			}
			if (chkF716.Checked)
			{
				CreatePatientProcedure("F716" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (chkF723.Checked)
			{
				CreatePatientProcedure("F723" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (chkF811.Checked)
			{
				CreatePatientProcedure("F811" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (chkF812.Checked)
			{
				CreatePatientProcedure("F812" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			if (chkF813.Checked)
			{
				CreatePatientProcedure("F813" + categorySuffix, null, 1, null, null, 0, "", "", "", "", 0m, 0m, 0, "", 0);
			}
			// Setting OK here closes the modal dialog. The early returns above skip it, so they
			// keep the dialog open.
			base.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Runs because DrawMode is OwnerDrawFixed. The selected tab gets the Window background and
		/// bold text; the other tabs get the Control background and their own fore color. Text is
		/// centred in the tab's rectangle.
		/// </summary>
		private void orthodonticsTabControl_DrawItem(object sender, DrawItemEventArgs e)
		{
			Graphics graphics = e.Graphics;
			TabPage tabPage = orthodonticsTabControl.TabPages[e.Index];
			Rectangle tabRect = orthodonticsTabControl.GetTabRect(e.Index);
			Brush brush;
			if (e.State == DrawItemState.Selected)
			{
				brush = SystemBrushes.ControlText;
				graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
			}
			else
			{
				brush = new SolidBrush(e.ForeColor);
				graphics.FillRectangle(SystemBrushes.Control, e.Bounds);
			}
			Font font = e.Font;
			if (e.State == DrawItemState.Selected)
			{
				font = new Font(font, FontStyle.Bold);
			}
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;
			graphics.DrawString(tabPage.Text, font, brush, tabRect, new StringFormat(stringFormat));
		}

		
		/// <summary>
		/// Releases the designer's component container, if one was created, before the base Form
		/// cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		
		/// <summary>
		/// Builds every control, applies localized text and layout from the form's resources, and
		/// wires the handlers. Diagnostics and misc checkboxes have no handlers and are read only
		/// on accept. The category combo gets three items and the brace combo ten; the suffix logic
		/// and braceCategories depend on these counts.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(DialogTreatmentOrthodontics));
			categoryLabel = new Label();
			categoryComboBox = new ComboBox();
			orthodonticsTabControl = new TabControl();
			consultationTabPage = new TabPage();
			F127Label = new Label();
			C90 = new CheckBox();
			F127 = new CheckBox();
			F124 = new CheckBox();
			F123 = new CheckBox();
			F122 = new CheckBox();
			F121 = new CheckBox();
			diagnosticsTabPage = new TabPage();
			F160 = new CheckBox();
			F152 = new CheckBox();
			F158 = new CheckBox();
			F156 = new CheckBox();
			F151 = new CheckBox();
			F126 = new CheckBox();
			F159 = new CheckBox();
			F125 = new CheckBox();
			F157 = new CheckBox();
			F155 = new CheckBox();
			treatmentTabPage = new TabPage();
			braceCategoryInfoLabel = new Label();
			F531CheckBox = new CheckBox();
			F521CheckBox = new CheckBox();
			F511CheckBox = new CheckBox();
			F401TechnicalCostTextBox = new TextBox();
			F401TechnicalCostLabel = new Label();
			F401CheckBox = new CheckBox();
			braceCategoryLabel = new Label();
			braceCategoryComboBox = new ComboBox();
			miscTabPage = new TabPage();
			lblTechnicalCost = new Label();
			txtTechnicalCost = new TextBox();
			txtF612 = new TextBox();
			chkF813 = new CheckBox();
			chkF812 = new CheckBox();
			chkF811 = new CheckBox();
			chkF723 = new CheckBox();
			chkF716 = new CheckBox();
			lblF612 = new Label();
			chkF611 = new CheckBox();
			chkF724 = new CheckBox();
			acceptButton = new SlButton();
			cancelButton = new SlButton();
			orthodonticsTabControl.SuspendLayout();
			consultationTabPage.SuspendLayout();
			diagnosticsTabPage.SuspendLayout();
			treatmentTabPage.SuspendLayout();
			miscTabPage.SuspendLayout();
			SuspendLayout();
			componentResourceManager.ApplyResources(categoryLabel, "categoryLabel");
			categoryLabel.Name = "categoryLabel";
			componentResourceManager.ApplyResources(categoryComboBox, "categoryComboBox");
			categoryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			categoryComboBox.FormattingEnabled = true;
			categoryComboBox.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("categoryComboBox.Items"),
				componentResourceManager.GetString("categoryComboBox.Items1"),
				componentResourceManager.GetString("categoryComboBox.Items2")
			});
			categoryComboBox.Name = "categoryComboBox";
			componentResourceManager.ApplyResources(orthodonticsTabControl, "orthodonticsTabControl");
			orthodonticsTabControl.Controls.Add(consultationTabPage);
			orthodonticsTabControl.Controls.Add(diagnosticsTabPage);
			orthodonticsTabControl.Controls.Add(treatmentTabPage);
			orthodonticsTabControl.Controls.Add(miscTabPage);
			orthodonticsTabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
			orthodonticsTabControl.Multiline = true;
			orthodonticsTabControl.Name = "orthodonticsTabControl";
			orthodonticsTabControl.SelectedIndex = 0;
			orthodonticsTabControl.SizeMode = TabSizeMode.Fixed;
			orthodonticsTabControl.DrawItem += orthodonticsTabControl_DrawItem;
			consultationTabPage.Controls.Add(F127Label);
			consultationTabPage.Controls.Add(C90);
			consultationTabPage.Controls.Add(F127);
			consultationTabPage.Controls.Add(F124);
			consultationTabPage.Controls.Add(F123);
			consultationTabPage.Controls.Add(F122);
			consultationTabPage.Controls.Add(F121);
			componentResourceManager.ApplyResources(consultationTabPage, "consultationTabPage");
			consultationTabPage.Name = "consultationTabPage";
			consultationTabPage.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(F127Label, "F127Label");
			F127Label.Name = "F127Label";
			componentResourceManager.ApplyResources(C90, "C90");
			C90.Name = "C90";
			C90.UseVisualStyleBackColor = true;
			C90.CheckedChanged += C90_CheckedChanged;
			componentResourceManager.ApplyResources(F127, "F127");
			F127.Name = "F127";
			F127.UseVisualStyleBackColor = true;
			F127.CheckedChanged += F127_CheckedChanged;
			componentResourceManager.ApplyResources(F124, "F124");
			F124.Name = "F124";
			F124.UseVisualStyleBackColor = true;
			F124.CheckedChanged += F124_CheckedChanged;
			componentResourceManager.ApplyResources(F123, "F123");
			F123.Name = "F123";
			F123.UseVisualStyleBackColor = true;
			F123.CheckedChanged += F123_CheckedChanged;
			componentResourceManager.ApplyResources(F122, "F122");
			F122.Name = "F122";
			F122.UseVisualStyleBackColor = true;
			F122.CheckedChanged += F122_CheckedChanged;
			componentResourceManager.ApplyResources(F121, "F121");
			F121.Name = "F121";
			F121.UseVisualStyleBackColor = true;
			F121.CheckedChanged += F121_CheckedChanged;
			diagnosticsTabPage.Controls.Add(F160);
			diagnosticsTabPage.Controls.Add(F152);
			diagnosticsTabPage.Controls.Add(F158);
			diagnosticsTabPage.Controls.Add(F156);
			diagnosticsTabPage.Controls.Add(F151);
			diagnosticsTabPage.Controls.Add(F126);
			diagnosticsTabPage.Controls.Add(F159);
			diagnosticsTabPage.Controls.Add(F125);
			diagnosticsTabPage.Controls.Add(F157);
			diagnosticsTabPage.Controls.Add(F155);
			componentResourceManager.ApplyResources(diagnosticsTabPage, "diagnosticsTabPage");
			diagnosticsTabPage.Name = "diagnosticsTabPage";
			diagnosticsTabPage.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(F160, "F160");
			F160.Name = "F160";
			F160.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(F152, "F152");
			F152.Name = "F152";
			F152.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(F158, "F158");
			F158.Name = "F158";
			F158.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(F156, "F156");
			F156.Name = "F156";
			F156.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(F151, "F151");
			F151.Name = "F151";
			F151.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(F126, "F126");
			F126.Name = "F126";
			F126.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(F159, "F159");
			F159.Name = "F159";
			F159.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(F125, "F125");
			F125.Name = "F125";
			F125.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(F157, "F157");
			F157.Name = "F157";
			F157.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(F155, "F155");
			F155.Name = "F155";
			F155.UseVisualStyleBackColor = true;
			treatmentTabPage.Controls.Add(braceCategoryInfoLabel);
			treatmentTabPage.Controls.Add(F531CheckBox);
			treatmentTabPage.Controls.Add(F521CheckBox);
			treatmentTabPage.Controls.Add(F511CheckBox);
			treatmentTabPage.Controls.Add(F401TechnicalCostTextBox);
			treatmentTabPage.Controls.Add(F401TechnicalCostLabel);
			treatmentTabPage.Controls.Add(F401CheckBox);
			treatmentTabPage.Controls.Add(braceCategoryLabel);
			treatmentTabPage.Controls.Add(braceCategoryComboBox);
			componentResourceManager.ApplyResources(treatmentTabPage, "treatmentTabPage");
			treatmentTabPage.Name = "treatmentTabPage";
			treatmentTabPage.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(braceCategoryInfoLabel, "braceCategoryInfoLabel");
			braceCategoryInfoLabel.BackColor = SystemColors.Control;
			braceCategoryInfoLabel.BorderStyle = BorderStyle.Fixed3D;
			braceCategoryInfoLabel.ForeColor = Color.Gray;
			braceCategoryInfoLabel.Name = "braceCategoryInfoLabel";
			componentResourceManager.ApplyResources(F531CheckBox, "F531CheckBox");
			F531CheckBox.Name = "F531CheckBox";
			F531CheckBox.UseVisualStyleBackColor = true;
			F531CheckBox.CheckedChanged += chkF531_CheckedChanged;
			componentResourceManager.ApplyResources(F521CheckBox, "F521CheckBox");
			F521CheckBox.Name = "F521CheckBox";
			F521CheckBox.UseVisualStyleBackColor = true;
			F521CheckBox.CheckedChanged += chkF521_CheckedChanged;
			componentResourceManager.ApplyResources(F511CheckBox, "F511CheckBox");
			F511CheckBox.Name = "F511CheckBox";
			F511CheckBox.UseVisualStyleBackColor = true;
			F511CheckBox.CheckedChanged += chkF511_CheckedChanged;
			componentResourceManager.ApplyResources(F401TechnicalCostTextBox, "F401TechnicalCostTextBox");
			F401TechnicalCostTextBox.Name = "F401TechnicalCostTextBox";
			F401TechnicalCostTextBox.Validating += txtTechnicalCostF401_Validating;
			componentResourceManager.ApplyResources(F401TechnicalCostLabel, "F401TechnicalCostLabel");
			F401TechnicalCostLabel.Name = "F401TechnicalCostLabel";
			componentResourceManager.ApplyResources(F401CheckBox, "F401CheckBox");
			F401CheckBox.Name = "F401CheckBox";
			F401CheckBox.UseVisualStyleBackColor = true;
			F401CheckBox.CheckedChanged += chkF401_CheckedChanged;
			componentResourceManager.ApplyResources(braceCategoryLabel, "braceCategoryLabel");
			braceCategoryLabel.Name = "braceCategoryLabel";
			componentResourceManager.ApplyResources(braceCategoryComboBox, "braceCategoryComboBox");
			braceCategoryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			braceCategoryComboBox.FormattingEnabled = true;
			braceCategoryComboBox.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("braceCategoryComboBox.Items"),
				componentResourceManager.GetString("braceCategoryComboBox.Items1"),
				componentResourceManager.GetString("braceCategoryComboBox.Items2"),
				componentResourceManager.GetString("braceCategoryComboBox.Items3"),
				componentResourceManager.GetString("braceCategoryComboBox.Items4"),
				componentResourceManager.GetString("braceCategoryComboBox.Items5"),
				componentResourceManager.GetString("braceCategoryComboBox.Items6"),
				componentResourceManager.GetString("braceCategoryComboBox.Items7"),
				componentResourceManager.GetString("braceCategoryComboBox.Items8"),
				componentResourceManager.GetString("braceCategoryComboBox.Items9")
			});
			braceCategoryComboBox.Name = "braceCategoryComboBox";
			braceCategoryComboBox.SelectedIndexChanged += braceCategoryComboBox_SelectedIndexChanged;
			miscTabPage.Controls.Add(lblTechnicalCost);
			miscTabPage.Controls.Add(txtTechnicalCost);
			miscTabPage.Controls.Add(txtF612);
			miscTabPage.Controls.Add(chkF813);
			miscTabPage.Controls.Add(chkF812);
			miscTabPage.Controls.Add(chkF811);
			miscTabPage.Controls.Add(chkF723);
			miscTabPage.Controls.Add(chkF716);
			miscTabPage.Controls.Add(lblF612);
			miscTabPage.Controls.Add(chkF611);
			miscTabPage.Controls.Add(chkF724);
			componentResourceManager.ApplyResources(miscTabPage, "miscTabPage");
			miscTabPage.Name = "miscTabPage";
			miscTabPage.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(lblTechnicalCost, "lblTechnicalCost");
			lblTechnicalCost.Name = "lblTechnicalCost";
			componentResourceManager.ApplyResources(txtTechnicalCost, "txtTechnicalCost");
			txtTechnicalCost.Name = "txtTechnicalCost";
			componentResourceManager.ApplyResources(txtF612, "txtF612");
			txtF612.Name = "txtF612";
			componentResourceManager.ApplyResources(chkF813, "chkF813");
			chkF813.Name = "chkF813";
			chkF813.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(chkF812, "chkF812");
			chkF812.Name = "chkF812";
			chkF812.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(chkF811, "chkF811");
			chkF811.Name = "chkF811";
			chkF811.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(chkF723, "chkF723");
			chkF723.Name = "chkF723";
			chkF723.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(chkF716, "chkF716");
			chkF716.Name = "chkF716";
			chkF716.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(lblF612, "lblF612");
			lblF612.Name = "lblF612";
			componentResourceManager.ApplyResources(chkF611, "chkF611");
			chkF611.Name = "chkF611";
			chkF611.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(chkF724, "chkF724");
			chkF724.Name = "chkF724";
			chkF724.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(acceptButton, "acceptButton");
			acceptButton.DialogResult = DialogResult.None;
			acceptButton.Image = null;
			acceptButton.Name = "acceptButton";
			acceptButton.Style = SlButtonStyle.Primary;
			acceptButton.Click += acceptButton_Click;
			componentResourceManager.ApplyResources(cancelButton, "cancelButton");
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Image = null;
			cancelButton.Name = "cancelButton";
			cancelButton.Style = SlButtonStyle.Default;
			AcceptButton = acceptButton;
			AutoScaleMode = AutoScaleMode.None;
			CancelButton = cancelButton;
			componentResourceManager.ApplyResources(this, "$this");
			Controls.Add(cancelButton);
			Controls.Add(acceptButton);
			Controls.Add(orthodonticsTabControl);
			Controls.Add(categoryComboBox);
			Controls.Add(categoryLabel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DialogTreatmentOrthodontics";
			ShowIcon = false;
			ShowInTaskbar = false;
			orthodonticsTabControl.ResumeLayout(false);
			consultationTabPage.ResumeLayout(false);
			consultationTabPage.PerformLayout();
			diagnosticsTabPage.ResumeLayout(false);
			diagnosticsTabPage.PerformLayout();
			treatmentTabPage.ResumeLayout(false);
			treatmentTabPage.PerformLayout();
			miscTabPage.ResumeLayout(false);
			miscTabPage.PerformLayout();
			ResumeLayout(false);
		}
	}
}
