/*
 * Interfaces for claim processing: a processor supplies a builder for new claims, the actions
 * allowed on a claim or on selected lines, and text for integer status codes, while claims and
 * their lines expose dates, amounts and an integer status.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Dalritor {
	public interface IClaim {
		List<IClaimLine> Lines { get; }
		DateTime Date { get; }
		int Status { get; }
		decimal Total { get; }
		decimal TotalGranted { get; }
	}

	public interface IClaimAction {
		string Description { get; }
		bool Enabled { get; }
		bool Execute();
	}

	public interface IClaimBuilder {
		List<int> Claims { get; }
		void Begin();
		void Add(ClaimPatient claimPatient,ClaimPatientProcedure[] claimPatientProcedures);
		void Build();
	}

	public interface IClaimLine {
		int Id { get; }
		int PatientId { get; }
		int ProcedureId { get; }
		string ProcedureCode { get; }
		string ProcedureDescription { get; }
		string Description { get; }
		int Status { get; }
		decimal Amount { get; }
		decimal AmountGranted { get; }
	}

	public interface IClaimProcessor {
		string Name { get; }
		Image Image { get; }
		string Description { get; }
		IClaimBuilder CreateClaimBuilder();
		/// <summary>
		/// Actions are asked for per claim id, or for several line ids together.
		/// </summary>
		IEnumerable<IClaimAction> GetActionsForClaim(int claimId);
		IEnumerable<IClaimAction> GetActionsForClaimLines(int[] claimLineIds);
		string GetStatus(int statusCode);
		string GetLineStatus(int statusCode);
	}
}
