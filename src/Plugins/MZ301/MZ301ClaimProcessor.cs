/*
 * Provides the MZ301 claim processor. It names itself, hands out an MZ301ClaimBuilder for creating
 * claims, and offers per-claim and per-claim-line actions that move claims and their lines between
 * the open, accepted and rejected status values. Each action reads its Enabled state from the
 * database on every access. When executed, an action opens its own connection and runs its updates
 * inside one transaction that is committed at the end. Accepting books per-patient transactions
 * from the open lines, while rejecting a claim or some of its lines zeroes granted amounts,
 * detaches the linked patient procedures and marks them refused. GetStatus and GetLineStatus turn
 * the shared status codes into Dutch labels.
 */
using Dalritor.Data;
using Dalritor.Paro;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Dalritor.Plugins.MZ301 {
	public class MZ301ClaimProcessor : IClaimProcessor {
		
		/// <summary>
		/// The same three codes are written to claim_lines.status as well, and the literal 0 used
		/// in the queries below stands for STATUS_OPEN.
		/// </summary>
		private const int STATUS_OPEN = 0; //identical to claims.status
		private const int STATUS_ACCEPTED = 1; //identical to claims.status
		private const int STATUS_REJECTED = 2; //identical to claims.status
		public string Name {
			get { 
				return "MZ301"; 
			}
		}
		public string Description {
			get { 
				return "Maak een MZ301 declaratie bestand t.b.v. factoring via servicebureau."; 
			}
		}
		public System.Drawing.Image Image {
			get { 
				return null; 
			}
		}

		public IClaimBuilder CreateClaimBuilder() {
			return new MZ301ClaimBuilder();
		}
		
		/// <summary>
		/// Returns four entries with a null at index 1, so any consumer of this list has to accept
		/// null items. Only the open-file action is enabled regardless of status; accept and reject
		/// check the claim on every access of Enabled.
		/// </summary>
		public IEnumerable<IClaimAction> GetActionsForClaim(int claimId) {
			var ret = new List<IClaimAction>();
			ret.Add(new ClaimAction_Claim_OpenMZ301(claimId));
			ret.Add(null);
			ret.Add(new ClaimAction_Claim_Accept(claimId));
			ret.Add(new ClaimAction_Claim_Reject(claimId));
			return ret;
		}
		
		/// <summary>
		/// Rejects a whole claim: asks the user for confirmation, then in one transaction marks the
		/// claim rejected, removes its booked transactions, rejects its still-open lines and
		/// releases its patient procedures.
		/// </summary>
		class ClaimAction_Claim_Reject: IClaimAction {
			private readonly int claimId;
			
			public string Description {
				get { return "Afwijzen"; }
			}
			public bool Enabled {
				get { 
					// Queried on each access, so the action turns disabled as soon as the claim is
					// accepted or rejected; an unknown claim id reads as open.
					return GetClaimStatus(this.claimId) == STATUS_OPEN;
				}
			}
			public ClaimAction_Claim_Reject(int claimId) {
				this.claimId = claimId;
			}
			public bool Execute() {
				// Answering No returns false without touching the database.
				if(MessageBox.Show("Weet u zeker dat u deze declaratie wilt afwijzen? Deze actie kan niet ongedaan gemaakt worden.", "Afwijzen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
					return false;
				}
				
				using(var claimConn = Data.Database.Connection) {
					using(var transaction = claimConn.BeginTransaction()) {
						//first set the claim to rejected
						using(var cmd = claimConn.CreateCommand()) {
							cmd.Transaction = transaction;
							cmd.CommandText = "UPDATE `claims` SET `status` = ?status, `total_granted` = 0 WHERE `id` = ?claimId";
							cmd.Parameters.Add("?status", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = STATUS_REJECTED;
							cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = this.claimId;
							cmd.ExecuteNonQuery();
						}
						//then remove the transactions of this claim
						using(var cmd = claimConn.CreateCommand()) {							
							cmd.CommandText = "DELETE FROM `transactions` WHERE `claim_id` = ?claimId";
							cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = this.claimId;
							cmd.ExecuteNonQuery();
						}
						//then update the claim lines too
						using(var cmd = claimConn.CreateCommand()) {
							cmd.Transaction = transaction;
							// Only lines still at status 0 change; lines already accepted or
							// rejected keep their status and granted amount.
							cmd.CommandText = "UPDATE `claim_lines` SET `status` = ?status, `amount_granted` = 0 WHERE `claim_id` = ?claimId AND `status` = 0";
							cmd.Parameters.Add("?status", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = STATUS_REJECTED;
							cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = this.claimId;
							cmd.ExecuteNonQuery();
						}
						//finally fix the procedures as well
						using(var cmd = claimConn.CreateCommand()) {
							cmd.Transaction = transaction;
							// Every procedure still linked to the claim goes back to status 1,
							// loses the claim link and gets a zero total_price, with
							// declaration_refused set so the refusal stays recorded.
							cmd.CommandText = "UPDATE `patient_procedures` " + 
								"SET `status` = 1, " + //set to invoiced
								"`claim_id` = NULL , " + //remove the claim that is being declared by the claim line
								"`declaration_refused` = 1, " + // remember that it was refused 
								"`total_price` = 0 " +// force the cost to 0, for legacy
								"WHERE `claim_id` = ?claimId"; // where we are rejecting this claim entirely
							cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = this.claimId;
							cmd.ExecuteNonQuery();
						}
						// If any command throws, the using blocks dispose the transaction before
						// this Commit is reached, so none of the updates are committed.
						transaction.Commit();
					}
				}
				
				return true;
			}
		}
		/// <summary>
		/// Accepts a whole claim in one transaction: raises total_granted by the open line amounts,
		/// books one transaction row per patient, then marks those lines accepted with
		/// amount_granted equal to amount.
		/// </summary>
		class ClaimAction_Claim_Accept: IClaimAction {
			private readonly int claimId;
			
			public string Description {
				get { return "Accepteren"; }
			}
			public bool Enabled {
				get { 
					return GetClaimStatus(this.claimId) == STATUS_OPEN;
				}
			}
			public ClaimAction_Claim_Accept(int claimId) {
				this.claimId = claimId;
			}
			public bool Execute() {
				//a claim is accepted when all the claim procedures are accepted
				using(var claimConn = Data.Database.Connection) {
					using(var transaction = claimConn.BeginTransaction()) {
						//first update the total assurance claim lines amount and set the claim to accepted
						using(var cmd = claimConn.CreateCommand()) {
							cmd.Transaction = transaction;
							// Example: total_granted 0 and open lines of 100 and 50 give 150. This
							// sum and the insert below both filter on status = 0, so the
							// claim_lines update must stay last or they would find no open lines.
							cmd.CommandText = "UPDATE `claims` SET `status` = ?status, `total_granted` = (`total_granted` + (SELECT SUM(`amount`) FROM `claim_lines` WHERE `claim_id` = ?claimId AND `status` = 0))" + 
																		"WHERE `id` = ?claimId";
							cmd.Parameters.Add("?status", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = STATUS_ACCEPTED;
							cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = this.claimId;
							cmd.ExecuteNonQuery();
						}
						//then write off the debt back to the patients
						using(var cmd = claimConn.CreateCommand()) {
							cmd.Transaction = transaction;
							// Inserts one row per patient holding the sum of that patient's open
							// line amounts, so a patient with lines of 100 and 50 gets a single
							// row of 150. No column list is given, so the SELECT columns must
							// match the transactions table layout in order.
							cmd.CommandText = "INSERT INTO `transactions` (" + 
								"SELECT NULL, `patient_id`, NULL, `claim_id`, NOW(), 'claim', ?description, SUM(`amount`) " + 
								"FROM `claim_lines` WHERE `claim_id` = ?claimId AND `status` = 0 GROUP BY `patient_id`" + 
							");";
							cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = this.claimId;
							cmd.Parameters.Add("?description", MySql.Data.MySqlClient.MySqlDbType.VarChar).Value = "Declaratie geaccepteerd door servicebureau.";
							cmd.ExecuteNonQuery();
						}
						//then update the claim lines too
						using(var cmd = claimConn.CreateCommand()) {
							cmd.Transaction = transaction;
							cmd.CommandText = "UPDATE `claim_lines` SET `status` = ?status, `amount_granted` = `amount` WHERE `claim_id` = ?claimId AND `status` = 0";
							cmd.Parameters.Add("?status", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = STATUS_ACCEPTED;
							cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = this.claimId;
							cmd.ExecuteNonQuery();
						}
						transaction.Commit();
					}
				}
				return true;
			}
		}
			
		/// <summary>
		/// Writes the stored MZ301 text of a claim to a file in the temp folder, named by the
		/// claim's filename column, and opens it in Notepad.
		/// </summary>
		class ClaimAction_Claim_OpenMZ301: IClaimAction {
			private readonly int claimId;
			
			public string Description {
				get { return "Open MZ301 bestand"; }
			}
			public bool Enabled {
				get { 
					return true;
				}
			}
			public ClaimAction_Claim_OpenMZ301(int claimId) {
				this.claimId = claimId;
			}
			public bool Execute() {
				using(var claimConn = Data.Database.Connection) {
					using(var cmd = claimConn.CreateCommand()) {
						cmd.CommandText = "SELECT c.`filename`, `mz301` FROM `claims` c JOIN `claim_mz301` cm ON (cm.`claim_id` = c.`id`) WHERE c.`id` = ?claimId";
						cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = this.claimId;
						using(var reader = cmd.ExecuteReader()) {
							// When the claim has no claim_mz301 row nothing is written or opened,
							// yet Execute still returns true.
							if (reader.Read()) {
								string filename = Path.Combine(Path.GetTempPath(), (string) reader["filename"]);
								File.WriteAllText(filename, (string) reader["mz301"]);
								System.Diagnostics.Process.Start("notepad.exe", filename);
							}
						}
					}
				}
				return true;
			}
		}
		

		/// <summary>
		/// Only a reject action exists for lines.
		/// </summary>
		public IEnumerable<IClaimAction> GetActionsForClaimLines(int[] claimLineIds)  {
			return new List<IClaimAction>{new ClaimAction_ClaimLine_Reject(claimLineIds)};
		}

		/// <summary>
		/// Lines share the claim status codes, so their labels come from the same mapping.
		/// </summary>
		public string GetLineStatus(int statusCode) {
			return GetStatus(statusCode);
		}
		public string GetStatus(int statusCode) {
			switch(statusCode) {
				case STATUS_OPEN: return "Openstaand";
				case STATUS_ACCEPTED: return "Geaccepteerd";
				case STATUS_REJECTED: return "Afgewezen";
				// Any other code is shown with its number, e.g. 5 becomes Onbekend (5).
				default: return "Onbekend ("+statusCode+")";
			}
		}
		
		/// <summary>
		/// Reads claims.status for one claim. ExecuteScalar yields null when no row matches, and
		/// the method then falls back to STATUS_OPEN.
		/// </summary>
		private static int GetClaimStatus(int claimId) {
			//check if the claim is open
			using(var readConn = Dalritor.Data.Database.Connection) {
				using(var cmd = readConn.CreateCommand()) {
					cmd.CommandText = "SELECT `status` FROM `claims` WHERE `id` = ?claimId";
					cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = claimId;
				
					var id = cmd.ExecuteScalar();
					if (id != null) return Convert.ToInt32(id);
				}
			}
			return STATUS_OPEN;
		}
		
		#region ClaimAction_ClaimLine_Reject
		/// <summary>
		/// Rejects a selection of claim lines of one claim. It refunds the patients' booked
		/// transactions, corrects the claim total, zeroes and rejects the lines, and releases their
		/// procedures. Once no line on the claim is left unrejected, it rejects the whole claim.
		/// </summary>
		class ClaimAction_ClaimLine_Reject: IClaimAction {
			private readonly int[] claimLineIds;
			
			public string Description {
				get { return "Afwijzen"; }
			}
			public bool Enabled {
				get { 
					return CheckLinesOpen(this.claimLineIds);
				}
			}
			
			public ClaimAction_ClaimLine_Reject(int[] claimLineIds) {
				this.claimLineIds = claimLineIds;
			}
			
			/// <summary>
			/// Counts the selected lines already at STATUS_REJECTED and returns true only when
			/// there are none. Accepted lines therefore still count as open here, and a selection
			/// containing one rejected line disables the action.
			/// </summary>
			private bool CheckLinesOpen(int[] claimLineIds) {
				//check if the lines are open
				using(var readConn = Dalritor.Data.Database.Connection) {
					using(var cmd = readConn.CreateCommand()) {
						cmd.CommandText = "SELECT COUNT(*) FROM `claim_lines` WHERE `id` IN ("+string.Join(", ", claimLineIds)+") AND `status` = ?status";
						cmd.Parameters.Add("?status", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = STATUS_REJECTED;
						return Convert.ToInt32(cmd.ExecuteScalar()) == 0;//check if any rejected lines are returned
					}
				}
			}
			
			public bool Execute() {
                // An empty selection returns false with no database access.
                if (claimLineIds.Length == 0)
                    return false;
				
				//Since claim lines should obey referential integrity, we should not have
				//a list of claim lines that links to different claims
				var ids = string.Join(", ", claimLineIds);
				
				//a claim is rejected and removed when all the claim procedures are rejected
				if (ids.Length > 0) {
					using(var claimConn = Data.Database.Connection) {
						using(var transaction = claimConn.BeginTransaction()) {
							//get the claim id we need for procedures
							int claimId = 0;
							using(var cmd = claimConn.CreateCommand()) {
								cmd.Transaction = transaction;
								cmd.CommandText = "SELECT `claim_id` FROM `claim_lines` WHERE `id` = ?claimLineId";
								// The claim id is taken from the first line only, relying on all
								// selected lines belonging to that claim; if that line does not
								// exist, the method returns false before any change.
								cmd.Parameters.Add("?claimLineId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = claimLineIds[0];
								var res = cmd.ExecuteScalar();
								if (res == null)
									return false;
								claimId = Convert.ToInt32(res);
							}
							//then collect the claimed amount per patient
							var patientAmounts = new Dictionary<int, decimal>();
							using(var cmd = claimConn.CreateCommand()) {
								cmd.Transaction = transaction;
								// Sums line amounts per patient; the casts below need patient_id
								// to come back as an int and the SUM as a decimal.
								cmd.CommandText = "SELECT `patient_id`, SUM(`amount`) AS `total` FROM `claim_lines` WHERE `id` IN ("+ids+") GROUP BY `patient_id`";
								using(var reader = cmd.ExecuteReader()) {
									while (reader.Read()) {
										patientAmounts.Add((int) reader["patient_id"], (decimal) reader["total"]);
									}
								}
							}
							if (patientAmounts.Count > 0) {
								//then write off the debt back to the patients
								using(var cmd = claimConn.CreateCommand()) {
									cmd.Transaction = transaction;
									// One command is reused, with its parameters refilled for each
									// patient. The patient's rejected total is added to their
									// transaction rows for this claim that have a negative amount:
									// a row of -150 with 50 rejected becomes -100.
									cmd.CommandText = "UPDATE `transactions` SET `amount` = (`amount` + ?amount) WHERE `patient_id` = ?patientId AND `claim_id` = ?claimId AND `amount` < 0";
									cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = claimId;
									var patientIdParameter = cmd.Parameters.Add("?patientId", MySql.Data.MySqlClient.MySqlDbType.Int32);
									var amountParameter = cmd.Parameters.Add("?amount", MySql.Data.MySqlClient.MySqlDbType.Decimal);
									foreach(var kvp in patientAmounts) {
										patientIdParameter.Value = kvp.Key;
										amountParameter.Value = kvp.Value;
										cmd.ExecuteNonQuery();
									}
								}
							}

							//take the granted amounts of the accepted lines off the claim total
							using(var cmd = claimConn.CreateCommand()) {
								cmd.Transaction = transaction;
								// Subtracts only what accepted lines in the selection had granted,
								// and IFNULL makes it 0 when none was accepted. This must run
								// before the claim_lines update below, which zeroes
								// amount_granted. Example: total_granted 150 and one selected
								// accepted line granted 50 leave 100.
								cmd.CommandText = "UPDATE `claims` SET `total_granted` = (`total_granted` - (SELECT IFNULL(SUM(`amount_granted`), 0) FROM `claim_lines` WHERE `id` IN ("+ids+") AND `status` = ?lineStatus)) WHERE `id` = ?claimId";
								cmd.Parameters.Add("?lineStatus", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = STATUS_ACCEPTED;
								cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = claimId;
								cmd.ExecuteNonQuery();
							}

							//Then update the claim lines too
							using(var cmd = claimConn.CreateCommand()) {
								cmd.Transaction = transaction;
								// Unlike the whole-claim reject, every selected line is rejected
								// whatever its current status.
								cmd.CommandText = "UPDATE `claim_lines` SET `status` = ?status, `amount_granted` = 0 WHERE `id` IN ("+ids+")";
								cmd.Parameters.Add("?status", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = STATUS_REJECTED; //rejected
								cmd.ExecuteNonQuery();
							}
							
							//Also fix the procedures as well
							using(var cmd = claimConn.CreateCommand()) {
								cmd.Transaction = transaction;
								// Only the procedures referenced by the selected lines are reset,
								// with the same values used when a whole claim is rejected.
								cmd.CommandText = "UPDATE `patient_procedures` " + 
									"SET `status` = 1, " + //set to invoiced
									"`claim_id` = NULL, " + // remove the claim that is being declared by the claim line
									"`declaration_refused` = 1, " + // remember that it was refused 
									"`total_price` = 0 " +// force the cost to 0, for legacy
									"WHERE `id` IN (SELECT `patient_procedure_id` FROM `claim_lines` WHERE `id` IN ("+ids+"))"; // just this claim line
								cmd.ExecuteNonQuery();
							}
							
							//Finally update the claim
							bool isEntireClaimRejected = false;
							using(var cmd = claimConn.CreateCommand()) {
								cmd.Transaction = transaction;
								// Runs after the lines update inside the same transaction, so it
								// sees the new statuses. Example: a claim with three lines, two
								// rejected earlier, reaches zero when the third is rejected here.
								cmd.CommandText = "SELECT COUNT(*) FROM `claim_lines` WHERE `claim_id` = ?claimId AND `status` != ?status";
								cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = claimId;
								cmd.Parameters.Add("?status", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = STATUS_REJECTED; //rejected
								isEntireClaimRejected = Convert.ToInt32(cmd.ExecuteScalar()) == 0;
							}
							if (isEntireClaimRejected) {
								//then remove the entire claim as well
								using(var cmd = claimConn.CreateCommand()) {
									cmd.Transaction = transaction;
									// Mirrors the whole-claim reject: status rejected, total zero,
									// and all of the claim's transactions deleted, including the
									// rows adjusted above.
									cmd.CommandText = "UPDATE `claims` SET `status` = ?status, `total_granted` = 0 WHERE `id` = ?claimId";
									cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = claimId;
									cmd.Parameters.Add("?status", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = STATUS_REJECTED; //rejected
									cmd.ExecuteNonQuery();
								}
								using(var cmd = claimConn.CreateCommand()) {
									cmd.Transaction = transaction;
									cmd.CommandText = "DELETE FROM `transactions` WHERE `claim_id` = ?claimId";
									cmd.Parameters.Add("?claimId", MySql.Data.MySqlClient.MySqlDbType.Int32).Value = claimId;
									cmd.ExecuteNonQuery();
								}
							}
							transaction.Commit();
						}
					}
				}
				return true;
			}
		}
		#endregion
	}
}
