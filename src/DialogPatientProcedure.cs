/*
 * Edits one patient procedure row through a dialog whose typed properties read and write its
 * controls. The constructor fills the user, material, anesthesia and specialization lists first,
 * so setting PatientProcedureId later can load the row and match stored ids against those lists.
 * LoadPatientProcedure sets each property, and the row's status decides whether
 * SetProcedureReadOnly locks the fields. Validating handlers normalise the number boxes and call
 * UpdateTotals to refresh the total label. The accept button requires a selected provider, moves
 * focus so any pending validation runs, then Save writes the values back with one UPDATE.
 */
using System;
using System.ComponentModel;
using MySql.Data.MySqlClient;
using Dalritor.Data;

namespace Dalritor {
	public partial class DialogPatientProcedure : FormBase {
		/// <summary>
		/// Makes sure Theme.Modern2A.SweepDialog runs only on the first OnLoad, even if the load
		/// event fires again.
		/// </summary>
		private bool modernSwept2A;
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			if (!modernSwept2A) {
				modernSwept2A = true;
				Theme.Modern2A.SweepDialog(this);
			}
		}

		/// <summary>
		/// Only priceTextBox_Validating reads this; while it stays 0 or below, no upper price limit
		/// is checked.
		/// </summary>
		private decimal maxPrice = 0;
		private int patientProcedureId = 0;
		/// <summary>
		/// The setter only acts when the id changes, so setting the starting value 0 loads nothing.
		/// The title pads the id to eight digits, so 42 shows as 00000042.
		/// </summary>
		public int PatientProcedureId {
			get { return patientProcedureId; }
			set {
				if (value != patientProcedureId) {
					patientProcedureId = value;
					this.Text = string.Format(Strings.procedure_description, patientProcedureId.ToString().PadLeft(8, '0'));
					LoadPatientProcedure(patientProcedureId);
				}
			}
		}

		public DateTime DateAdded {
			get { return dateAddedDateTimePicker.Value; }
			set { dateAddedDateTimePicker.Value = value; }
		}

		/// <summary>
		/// The picker's Enabled state doubles as the null flag. Anything that disables it, such as
		/// the null setter, SetProcedureReadOnly(true) or status 0 in LoadPatientProcedure, makes
		/// the getter return null even if a date is shown.
		/// </summary>
		public DateTime? DatePerformed {
			get { return datePerformedDateTimePicker.Enabled ? (DateTime?) datePerformedDateTimePicker.Value : null; }
			set {
				datePerformedDateTimePicker.Enabled = value != null;
				if (datePerformedDateTimePicker.Enabled) datePerformedDateTimePicker.Value = (DateTime) value;
			}
		}

		/// <summary>
		/// The getter returns 0 when nothing is selected. If no listed user has the id, the setter
		/// leaves the current selection unchanged.
		/// </summary>
		public int UserId {
			get { return userComboBox.SelectedItem is User selectedUser ? selectedUser.Id : 0; }
			set {
				foreach (User user in userComboBox.Items)
					if (user.Id == value) {
						userComboBox.SelectedItem = user;
						return;
					}
			}
		}

		public string UserName {
			get { return userComboBox.SelectedItem is User selectedUser ? selectedUser.Name : string.Empty; }
		}

		public string Code {
			get { return codeTextBox.Text; }
		}

		/// <summary>
		/// The setter clears the box for null or for numbers outside IsValidElement's ranges, so 19
		/// becomes an empty box and reads back as null.
		/// </summary>
		public int? Element {
			get { return int.TryParse(elementTextBox.Text, out int element) ? (int?) element : null; }
			set { elementTextBox.Text = value != null && IsValidElement((int) value) ? value.ToString() : ""; }
		}

		/// <summary>
		/// The value is the index in the three-item jaw list. Out-of-range values such as -1 or 3
		/// fall back to index 0.
		/// </summary>
		public int Jaw {
			get { return jawComboBox.SelectedIndex; }
			set { if (value >= 0 && value < jawComboBox.Items.Count) jawComboBox.SelectedIndex = value; else jawComboBox.SelectedIndex = 0; }
		}

		public string Description {
			get { return descriptionTextBox.Text; }
			set { descriptionTextBox.Text = value; }
		}

		/// <summary>
		/// The value is read from Text, not SelectedItem, so a colour typed by hand is kept even if
		/// the list does not contain it.
		/// </summary>
		public string Color {
			get { return colorComboBox.Text; }
			set { colorComboBox.Text = value; }
		}

		/// <summary>
		/// Index 0 holds the not-applicable string, which is not a Material, so selecting it reads
		/// as null. The setter falls back to index 0 when the value is null or no Material has that
		/// id.
		/// </summary>
		private int? MaterialId {
			get { return materialComboBox.SelectedItem is Material selectedMaterial ? (int?) selectedMaterial.Id : null; }
			set {
				if (value != null)
					foreach (object item in materialComboBox.Items)
						if (item is Material material && material.Id == (int) value) {
							materialComboBox.SelectedItem = material;
							return;
						}
				materialComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Same scheme as MaterialId: the string placeholder at index 0 reads as null and is also
		/// the fallback.
		/// </summary>
		public int? AnesthesiaId {
			get { return anesthesiaComboBox.SelectedItem is Anesthesia selectedAnesthesia ? (int?) selectedAnesthesia.Id : null; }
			set {
				if (value != null)
					foreach (object item in anesthesiaComboBox.Items)
						if (item is Anesthesia anesthesia && anesthesia.Id == (int) value) {
							anesthesiaComboBox.SelectedItem = anesthesia;
							return;
						}
				anesthesiaComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// There is no placeholder here, so the getter returns "" only when the list is empty. An
		/// unknown code leaves the current selection in place.
		/// </summary>
		public string SpecializationCode {
			get { return specializationComboBox.SelectedItem is Specialization selectedSpecialization ? selectedSpecialization.Code : ""; }
			set {
				foreach (Specialization item in specializationComboBox.Items)
					if (item.Code == value) {
						specializationComboBox.SelectedItem = item;
						return;
					}
			}
		}

		/// <summary>
		/// Unparseable text reads as 0. The setter formats with N2 for the current culture, for
		/// example 1234.5 as "1,234.50" in en-US, and decimal.TryParse's default style accepts
		/// those separators when reading back.
		/// </summary>
		public decimal Price {
			get { return decimal.TryParse(priceTextBox.Text, out decimal price) ? price : 0; }
			set { priceTextBox.Text = value.ToString("N2"); UpdateTotals(); }
		}

		public decimal PriceMaterial {
			get { return decimal.TryParse(priceMaterialTextBox.Text, out decimal priceMaterial) ? priceMaterial : 0; }
			set { priceMaterialTextBox.Text = value.ToString("N2"); UpdateTotals(); }
		}

		public decimal PriceTechnical {
			get { return decimal.TryParse(priceTechnicalTextBox.Text, out decimal priceTechnical) ? priceTechnical : 0; }
			set { priceTechnicalTextBox.Text = value.ToString("N2"); UpdateTotals(); }
		}

		/// <summary>
		/// Empty, unparseable, zero or negative text all read as 1, so the quantity used in totals
		/// is always at least 1.
		/// </summary>
		public int Quantity {
			get { return int.TryParse(quantityTextBox.Text, out int quantity) && quantity > 0 ? quantity : 1; }
			set { if (value > 0) quantityTextBox.Text = value.ToString(); else quantityTextBox.Text = "1"; UpdateTotals(); }
		}

		/// <summary>
		/// For example, price 10, material 2.50, technical 0 and quantity 3 gives 37.50. Free is
		/// not applied here; UpdateTotals handles it.
		/// </summary>
		public decimal Total {
			get { return (Price + PriceMaterial + PriceTechnical) * Quantity; }
		}

		/// <summary>
		/// Checking the box raises CheckedChanged, which recolours it. The totals are refreshed
		/// only when the value actually changes.
		/// </summary>
		public bool Free {
			get { return freeCheckBox.Checked; }
			set {
				if (value != freeCheckBox.Checked) {
					freeCheckBox.Checked = value;
					UpdateTotals();
				}
			}
		}

		/// <summary>
		/// The getter trims the text and the setter stores it as given, so surrounding spaces never
		/// reach Save.
		/// </summary>
		public string AuthorizationNumber {
			get { return authorizationNumberTextBox.Text.Trim(); }
			set { authorizationNumberTextBox.Text = value; }
		}

		public string InvoiceDescription {
			get { return invoiceDescriptionTextBox.Text.Trim(); }
			set { invoiceDescriptionTextBox.Text = value; }
		}

		/// <summary>
		/// Changed only by SetProcedureReadOnly. While it is true, acceptButton_Click closes the
		/// dialog without validating or saving.
		/// </summary>
		public bool ReadOnly { get; private set; }

		public DialogPatientProcedure() {
			InitializeComponent();

			// Make the dialog resizable so users can see long descriptions
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			this.MinimumSize = new System.Drawing.Size(880, 560);

			// Ensure long text doesn't collide with the totals area
			infoLabel.AutoEllipsis = true;

			// Any exception from a loader is swallowed and stops the loaders after it. For
			// example, if LoadMaterials throws, the anesthesia and specialization lists stay empty
			// while the dialog still opens.
			try {

				LoadUsers();
				LoadMaterials();
				LoadAnesthesia();
				LoadSpecializations();

			} catch (Exception) { }

		}

		/// <summary>
		/// Lists only active users flagged as providers, sorted by name. UserId and the provider
		/// check on accept depend on these User items.
		/// </summary>
		private void LoadUsers() {
			using (var connection = Database.Connection) {
				using (var command = connection.CreateCommand()) {
					command.CommandText = "SELECT `id`, `name`, `username` FROM `users` WHERE `active` = 1 AND `provider` = 1 ORDER BY `name`";
					using (var reader = command.ExecuteReader()) {
						while (reader.Read()) userComboBox.Items.Add(new User((int) reader["id"], (string) reader["name"], string.Empty, true, true, false, (string) reader["username"], false));
					}
				}
			}
		}

		/// <summary>
		/// The string placeholder goes in first so it sits at index 0, where MaterialId and its
		/// getter expect it. Rows follow the table's `order` column.
		/// </summary>
		private void LoadMaterials() {
			materialComboBox.Items.Clear();
			materialComboBox.Items.Add(Strings.not_applicable);
			using (var connection = Database.Connection) {
				using (var command = connection.CreateCommand()) {
					command.CommandText = "SELECT `id`, `description` FROM `materials` ORDER BY `order`";
					using (var reader = command.ExecuteReader()) {
						while (reader.Read()) materialComboBox.Items.Add(new Material((int) reader["id"], (string) reader["description"]));
					}
				}
			}
			materialComboBox.SelectedIndex = 0;
		}

		private void LoadAnesthesia() {
			anesthesiaComboBox.Items.Clear();
			anesthesiaComboBox.Items.Add(Strings.not_applicable);
			using (var connection = Database.Connection) {
				using (var command = connection.CreateCommand()) {
					command.CommandText = "SELECT `id`, `description` FROM `anesthesia` ORDER BY `description`";
					using (var reader = command.ExecuteReader()) {
						while (reader.Read()) anesthesiaComboBox.Items.Add(new Anesthesia((int) reader["id"], (string) reader["description"]));
					}
				}
			}
			anesthesiaComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// With no placeholder, the first code is selected by default, so a procedure keeps that
		/// code unless a stored one matches.
		/// </summary>
		private void LoadSpecializations() {
			specializationComboBox.Items.Clear();
			using (var connection = Database.Connection) {
				using (var command = connection.CreateCommand()) {
					command.CommandText = "SELECT `code`, `description` FROM `specializations` ORDER BY `code`";
					using (var reader = command.ExecuteReader()) {
						while (reader.Read()) specializationComboBox.Items.Add(new Specialization((string) reader["code"], (string) reader["description"]));
					}
				}
			}
			if (specializationComboBox.Items.Count > 0) specializationComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Does nothing when the state is unchanged, so the first call with false has no effect
		/// because ReadOnly starts false. The date-added picker is not touched here.
		/// </summary>
		private void SetProcedureReadOnly(bool readOnly) {
			if (ReadOnly != readOnly) {
				datePerformedDateTimePicker.Enabled = !readOnly;
				userComboBox.Enabled = !readOnly;
				elementTextBox.ReadOnly = readOnly;
				jawComboBox.Enabled = !readOnly;
				descriptionTextBox.ReadOnly = readOnly;
				colorComboBox.Enabled = !readOnly;
				materialComboBox.Enabled = !readOnly;
				anesthesiaComboBox.Enabled = !readOnly;
				specializationComboBox.Enabled = !readOnly;
				authorizationNumberTextBox.ReadOnly = readOnly;
				invoiceDescriptionTextBox.ReadOnly = readOnly;
				priceTextBox.ReadOnly = readOnly;
				priceMaterialTextBox.ReadOnly = readOnly;
				priceTechnicalTextBox.ReadOnly = readOnly;
				quantityTextBox.ReadOnly = readOnly;
				freeCheckBox.Enabled = !readOnly;
				ReadOnly = readOnly;
			}
		}

		/// <summary>
		/// Fills the controls from one row. If no row matches the id, the dialog keeps its current
		/// values.
		/// </summary>
		private void LoadPatientProcedure(int patientProcedureId) {
			using (var connection = Database.Connection) {
				using (var command = connection.CreateCommand()) {
					// The LEFT JOIN with COALESCE gives an empty code instead of DBNull when the
					// procedure link is missing; DBNull would make the string cast below throw.
					command.CommandText = "SELECT pp.*, COALESCE(p.`code`, '') AS `code` FROM `patient_procedures` pp LEFT JOIN `procedures` p ON p.`id` = pp.`procedure_id` WHERE pp.`id` = ?patientProcedureId";
					command.Parameters.Add("?patientProcedureId", MySqlDbType.Int32).Value = patientProcedureId;
					using (var reader = command.ExecuteReader()) {
						if (reader.Read()) {
							DateAdded = (DateTime) reader["date_added"];
							// The `as` casts turn DBNull into null, which then goes through the
							// nullable property setters.
							DatePerformed = reader["date_performed"] as DateTime?;
							UserId = (int) reader["user_id"];
							codeTextBox.Text = (string) reader["code"];
							Element = reader["element"] as int?;
							Jaw = (int) reader["jaw"];
							Description = (string) reader["description"];
							Color = (string) reader["color"];
							MaterialId = reader["material_id"] as int?;
							AnesthesiaId = reader["anesthesia_id"] as int?;
							SpecializationCode = (string) reader["special_care"];
							AuthorizationNumber = (string) reader["authorization_number"];
							InvoiceDescription = (string) reader["invoice_description"];
							Price = (decimal) reader["price"];
							PriceMaterial = (decimal) reader["price_material"];
							PriceTechnical = (decimal) reader["price_technical"];
							Quantity = (int) reader["quantity"];
							Free = (bool) reader["free"];
							// Status 0 stays editable but clears the performed date. Status 1 is
							// locked only when the declaration was refused. Status 2 is locked and
							// shows infoLabel. Any other status leaves the lock and the label as
							// they were.
							switch ((int) reader["status"]) {
								case 0:
									SetProcedureReadOnly(false);
									datePerformedDateTimePicker.Enabled = false;
									infoLabel.Visible = false;
									break;
								case 1:
									if ((bool) reader["declaration_refused"]) {
										SetProcedureReadOnly(true);
										infoLabel.Visible = false;
									} else {
										SetProcedureReadOnly(false);
										infoLabel.Visible = false;
									}
									break;
								case 2:
									SetProcedureReadOnly(true);
									infoLabel.Visible = true;
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns false only when the number falls outside all of 11–18, 21–28, 31–38, 41–48,
		/// 51–55, 61–65, 71–75 and 81–85. For example, 36 passes and 56 fails.
		/// </summary>
		private bool IsValidElement(int element) {
			if (element < 11 || element > 18) if (element < 21 || element > 28) if (element < 31 || element > 38) if (element < 41 || element > 48) if (element < 51 || element > 55) if (element < 61 || element > 65) if (element < 71 || element > 75) if (element < 81 || element > 85) return false;
			return true;
		}

		/// <summary>
		/// A free procedure shows 0.00 in the Ember colour. Otherwise the label shows Total with N2
		/// formatting.
		/// </summary>
		private void UpdateTotals() {
			if (Free) {
				totalPriceTextBox.Text = 0.ToString("N2");
				totalPriceTextBox.ForeColor = Theme.ThemeManager.Ember;
			}
			else totalPriceTextBox.Text = Total.ToString("N2");
		}

		/// <summary>
		/// Blocks every typed character that is neither a digit nor a control key, so backspace
		/// still works. Pasted text does not go through KeyPress, which is why Validating still
		/// parses the box.
		/// </summary>
		private void elementTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) e.Handled = true;
		}

		/// <summary>
		/// A valid number is rewritten in plain form, so "018" becomes "18". An out-of-range number
		/// shows an error and cancels, which keeps the focus in the box. Non-numeric text is
		/// cleared, so Element reads as null.
		/// </summary>
		private void elementTextBox_Validating(object sender, CancelEventArgs e) {
			if (int.TryParse(elementTextBox.Text, out int element)) {
				if (!IsValidElement(element)) {
					base.Error(Strings.specified_element_invalid, elementTextBox);
					e.Cancel = true;
				} else elementTextBox.Text = element.ToString();
			} else elementTextBox.Text = string.Empty;
		}

		/// <summary>
		/// A blank box becomes 0.00. Unparseable text cancels with no message, keeping the focus
		/// here until it is corrected.
		/// </summary>
		private void priceTextBox_Validating(object sender, CancelEventArgs e) {
			if (string.IsNullOrWhiteSpace(priceTextBox.Text)) priceTextBox.Text = 0.ToString("N2");
			else if (decimal.TryParse(priceTextBox.Text, out decimal price)) {
				if (maxPrice > 0 && price > maxPrice) {
					Error(string.Format(Strings.procedure_max_price_exceeded, maxPrice), priceTextBox);
					e.Cancel = true;
				} else priceTextBox.Text = price.ToString("N2");
			}
			else e.Cancel = true;
			UpdateTotals();
		}

		private void quantityTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar)) e.Handled = true;
		}

		/// <summary>
		/// A blank box becomes 1, and "0" is raised to 1. A number too large for int fails TryParse
		/// and cancels.
		/// </summary>
		private void quantityTextBox_Validating(object sender, CancelEventArgs e) {
			if (string.IsNullOrWhiteSpace(quantityTextBox.Text)) quantityTextBox.Text = "1";
			else {
				if (int.TryParse(quantityTextBox.Text, out int quantity)) {
					if (quantity < 1) quantity = 1;
					quantityTextBox.Text = quantity.ToString();
				}
				else e.Cancel = true;
			}
			UpdateTotals();
		}

		/// <summary>
		/// Negative amounts are clamped, so "-5" becomes "0.00". The technical cost handler below
		/// follows the same rules.
		/// </summary>
		private void materialCostTextBox_Validating(object sender, CancelEventArgs e) {
			if (string.IsNullOrWhiteSpace(priceMaterialTextBox.Text)) priceMaterialTextBox.Text = 0.ToString("N2");
			else if (decimal.TryParse(priceMaterialTextBox.Text, out decimal cost)) {
				if (cost < 0) cost = 0;
				priceMaterialTextBox.Text = cost.ToString("N2");
			}
			else e.Cancel = true;
			UpdateTotals();
		}

		private void technicalCostTextBox_Validating(object sender, CancelEventArgs e) {
			if (string.IsNullOrWhiteSpace(priceTechnicalTextBox.Text)) priceTechnicalTextBox.Text = 0.ToString("N2");
			else if (decimal.TryParse(priceTechnicalTextBox.Text, out decimal cost)) {
				if (cost < 0) cost = 0;
				priceTechnicalTextBox.Text = cost.ToString("N2");
			}
			else e.Cancel = true;
			UpdateTotals();
		}

		/// <summary>
		/// Only recolours the checkbox; it does not recalculate the total.
		/// </summary>
		private void freeCheckBox_CheckedChanged(object sender, EventArgs e) {
			freeCheckBox.ForeColor = Free ? Theme.ThemeManager.Ember : Theme.ThemeManager.Ink;
		}

		/// <summary>
		/// Focusing the accept button first triggers Validating on whichever box still holds the
		/// focus. In the query, date_performed is overwritten only when the stored status is 1, and
		/// date_added is never written. The database computes price_total as the per-unit sum and
		/// total_price as that sum times quantity, the same figure as Total.
		/// </summary>
		private void Save() {
			acceptButton.Focus();
			using (var connection = Database.Connection) {
				using (var command = connection.CreateCommand()) {
					command.CommandText = "UPDATE `patient_procedures` SET `date_performed` = IF(`status` = 1, ?datePerformed, `date_performed`), `user_id` = ?userId, `element` = ?element, `jaw` = ?jaw, `description` = ?description, `color` = ?color, `material_id` = ?materialId, `anesthesia_id` = ?anesthesiaId, `special_care` = ?specialCare, `authorization_number` = ?authorizationNumber, `invoice_description` = ?invoiceDescription, `price` = ?price, `price_material` = ?priceMaterial, `price_technical` = ?priceTechnical, `quantity` = ?quantity, `free` = ?free,`price_total` = (?price + ?priceMaterial + ?priceTechnical), `total_price` = ((?price + ?priceMaterial + ?priceTechnical) * ?quantity) WHERE `id` = ?patientProcedureId";
					command.Parameters.Add("?datePerformed", MySqlDbType.Date).Value = (DatePerformed != null ? (object) DatePerformed : DBNull.Value);
					command.Parameters.Add("?userId", MySqlDbType.Int32).Value = UserId;
					command.Parameters.Add("?element", MySqlDbType.Int32).Value = (Element != null ? (object) Element : DBNull.Value);
					command.Parameters.Add("?jaw", MySqlDbType.Int32).Value = Jaw;
					command.Parameters.Add("?description", MySqlDbType.VarChar).Value = Description;
					command.Parameters.Add("?color", MySqlDbType.VarChar).Value = Color;
					command.Parameters.Add("?materialId", MySqlDbType.Int32).Value = (MaterialId != null ? (object) MaterialId : DBNull.Value);
					command.Parameters.Add("?anesthesiaId", MySqlDbType.Int32).Value = (AnesthesiaId != null ? (object) AnesthesiaId : DBNull.Value);
					command.Parameters.Add("?specialCare", MySqlDbType.VarChar).Value = SpecializationCode;
					command.Parameters.Add("?authorizationNumber", MySqlDbType.VarChar).Value = AuthorizationNumber;
					command.Parameters.Add("?invoiceDescription", MySqlDbType.Text).Value = InvoiceDescription;
					command.Parameters.Add("?price", MySqlDbType.Decimal).Value = Price;
					command.Parameters.Add("?priceMaterial", MySqlDbType.Decimal).Value = PriceMaterial;
					command.Parameters.Add("?priceTechnical", MySqlDbType.Decimal).Value = PriceTechnical;
					command.Parameters.Add("?quantity", MySqlDbType.Int32).Value = Quantity;
					command.Parameters.Add("?free", MySqlDbType.Bit).Value = Free;
					command.Parameters.Add("?patientProcedureId", MySqlDbType.Int32).Value = patientProcedureId;
					command.ExecuteNonQuery();
				}
			}
		}

		private void acceptButton_Click(object sender, EventArgs e) {
			if (!ReadOnly) {
				// The accept button's DialogResult is None, so returning here keeps the dialog
				// open after the error.
				if (!(userComboBox.SelectedItem is User)) {
					Error(Strings.no_provider_selected, userComboBox);
					return;
				}
				// A rejected value keeps the focus in its box; Save must not write it.
				if (!acceptButton.Focus() && ContainsFocus) return;
				Save();
			}
			// Read-only dialogs also close with OK, even though nothing was saved.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// ToString supplies the text shown in the combo box.
		/// </summary>
		private class Material {
			public int Id { get; }
			public string Description { get; }
			public Material(int id, string description) { Id = id; Description = description; }
			public override string ToString() { return Description; }
		}

		private class Anesthesia {
			public int Id { get; }
			public string Description { get; }
			public Anesthesia(int id, string description) { Id = id; Description = description; }
			public override string ToString() { return Description; }
		}

		/// <summary>
		/// The list shows the code in brackets before the description, so code A1 with description
		/// Foo appears as "[A1] Foo".
		/// </summary>
		private class Specialization {
			public string Code { get; }
			public string Description { get; }
			public Specialization(string code, string description) { Code = code; Description = description; }
			public override string ToString() { return "[" +  Code + "] " + Description; }
		}
	}
}
