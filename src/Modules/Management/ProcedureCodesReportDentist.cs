namespace Dalritor.Modules.Management
{
    /// <summary>
    /// The procedure codes report for one practitioner.
    /// </summary>
    public class ProcedureCodesReportDentist : ProcedureCodesReport
    {
        public ProcedureCodesReportDentist() : base(true)
        {
        }
    }
}
