/*
 * Builds a two-message Lexa conversation: a system message with the instructions and the headings
 * from Sections, followed by a user message holding the raw notes.
 */
using System.Collections.Generic;

namespace Dalritor.Modules.Lexa.Verslag
{
    /// <summary>Builds the Lexa conversation that turns raw dictated notes into a structured verslag.</summary>
    public static class VerslagBuilder
    {
        /// <summary>The verslag headings, each with what belongs under it.</summary>
        public static readonly string[] Sections =
        {
            "Complaint: the reason for the visit, what the patient reports or complains of, pain and since when",
            "Findings: what was seen, found, measured or examined on inspection",
            "Diagnosis: the conclusion, suspected or confirmed condition",
            "Treatment: what was done, given, placed or performed today",
            "Advice: instructions, prescription, medication, referral, next appointment and follow-up",
        };

        /// <summary>
        /// Each Sections entry is written out in full, heading and description together, one per
        /// line, after the instruction text; the language goes in by its English name.
        /// </summary>
        public static List<LexaMessage> BuildMessages(string raw, string languageEnglishName)
        {
            string system =
                "You turn a clinician's dictated or typed notes into a structured clinical report (verslag). " +
                "Write the report in " + languageEnglishName + ". Use only what the notes say and add nothing; " +
                "leave out a heading the notes say nothing about. Use these headings, in this order, each on its own line " +
                "followed by its text:\n" + string.Join("\n", Sections) + "\nReply with the report only.";
            // The instructions come first and the notes second, and the notes are passed on
            // unchanged.
            return new List<LexaMessage>
            {
                new LexaMessage("system", system),
                new LexaMessage("user", raw),
            };
        }
    }
}
