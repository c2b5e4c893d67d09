using System;
using System.Drawing;

namespace Dalritor.Medical
{
    /// <summary>One clinical finding on a body region of a patient (table body_findings).</summary>
    public class BodyFinding
    {
        public int Id { get; set; }
        public int PatientId { get; set; }
        /// <summary>A BodyMap region key, or BodyMap.SkinGeneralKey for a finding without one place.</summary>
        public string RegionKey { get; set; } = "";
        /// <summary>A MedicalSpecialities key; "" when no speciality was chosen.</summary>
        public string SpecialityKey { get; set; } = "";
        public string Title { get; set; } = "";
        public FindingStatus Status { get; set; }
        public FindingSeverity Severity { get; set; }
        public int ProviderId { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? ResolvedAt { get; set; }

        public static string SeverityName(FindingSeverity severity)
        {
            switch (severity)
            {
                case FindingSeverity.Mild: return "Mild";
                case FindingSeverity.Moderate: return "Moderate";
                case FindingSeverity.Severe: return "Severe";
                default: return "Info";
            }
        }

        public static string StatusName(FindingStatus status)
        {
            switch (status)
            {
                case FindingStatus.Monitoring: return "Monitoring";
                case FindingStatus.Resolved: return "Resolved";
                default: return "Open";
            }
        }

        /// <summary>Badge colour: blue for info, rising through amber to red.</summary>
        public static Color SeverityColor(FindingSeverity severity)
        {
            switch (severity)
            {
                case FindingSeverity.Mild: return Color.FromArgb(214, 170, 40);
                case FindingSeverity.Moderate: return Color.FromArgb(226, 122, 40);
                case FindingSeverity.Severe: return Color.FromArgb(196, 48, 48);
                default: return Color.FromArgb(52, 120, 190);
            }
        }
    }
}
