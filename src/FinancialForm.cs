/*
 * Sets up the financial module window with its title and sizes, then adds a navigation group named
 * after that title. The group holds the invoices page, plus a claims page.
 */
using Dalritor.Data;
namespace Dalritor
{
    /// <summary>
    /// Financials.
    /// </summary>
    public class FinancialForm : ModuleForm
    {
        #region Init

        public FinancialForm()
        {
            Text = Title = Strings.financial;
            ClientSize = new System.Drawing.Size(1100, 680);
            MinimumSize = new System.Drawing.Size(900, 560);

            FormNavigation navigation = Navigation.Add(Text);
            navigation.Add(Strings.financial_invoices, new FinancialPageInvoices(), Resources.table_money);
            // The claims page is added only when at least one claim processor is registered.
            if (ClaimProcessors.List.Count > 0)
                navigation.Add(Strings.claims, new FinancialPageClaims(), Resources.table_money);
        }
        #endregion
    }
}
