/*
 * Builds two one-row printouts in the dw_list grid for the year picked in comboBoxYear, which maps
 * index 0 to 2005. loadReportAll fills a year-end summary: budgeted and actual income and output,
 * plus the remainder. Actual income starts from the net balance carried over from earlier years.
 * loadBudgetAll fills a comparison of this year's budget with last year's, plus two single budget
 * lines. Both methods share oleDbConnection1, replace and dispose oleDbCommand1 for each query,
 * open the connection only if it is closed, and close it at the end; calculRemain needs the
 * connection to be open already. Every note and budget query is limited to noteid equal to
 * FormZalveNixMain.is_password, and its table names end with is_postfix.
 */
namespace zalveNix
{
    public partial class FormPrint : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the net balance of note amounts from all years before ai_year. The result is
        /// (type 1 without minus) minus (type 1 with minus) minus (type 2 without minus) plus (type
        /// 2 with minus). It neither opens nor closes oleDbConnection1, so the caller must already
        /// have it open.
        /// </summary>
        private long calculRemain(int ai_year)
        {
            string sql = "";
            long ll_remain = 0;
            // The four queries differ only in the dataType and minus filters, and each one adds
            // its sum to ll_remain or subtracts it, as traced on each ExecuteScalar line.
            sql = " select ";
            sql = sql + "		sum (noteMoney) ";
            sql = sql + "	from ";
            sql = sql + "		noteData" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            // The year is written as a quoted literal and compared with "<", so noteDateYear is
            // compared as text; with four-digit years '2007' < '2008' still holds.
            sql = sql + "		noteDateYear  < '" + ai_year.ToString() + "' ";
            sql = sql + "		and dataType = '1' ";
            sql = sql + "		and minus = 'N' ";
            sql = sql + "		and noteid = ?";

            // Each step replaces the shared oleDbCommand1 field with a new command on the same
            // connection and disposes it afterwards. No command object lives past its own query.
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            // OleDb binds "?" markers by position, not by name, so "@noteid" is only a label. A
            // null is_password is sent as an empty string instead of a null value.
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                // When no rows match, SUM yields DBNull and Convert.ToInt64 throws. The catch
                // turns that case into 0, and this first result becomes the starting value for the
                // next three steps.
                ll_remain = System.Convert.ToInt64(oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception err)
            {
                string ls_err = err.Message;
                ll_remain = 0;
            }
            this.oleDbCommand1.Dispose();

            sql = " select ";
            sql = sql + "		sum (noteMoney) ";
            sql = sql + "	from ";
            sql = sql + "		noteData" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		noteDateYear < '" + ai_year.ToString() + "' ";
            sql = sql + "		and dataType = '1' ";
            sql = sql + "		and minus = 'Y' ";
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                // On failure or DBNull this subtraction is skipped and ll_remain keeps its value,
                // so a missing group counts as 0.
                ll_remain = ll_remain - System.Convert.ToInt64(oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception erro1)
            {
                string error_01 = erro1.Message;
            }
            this.oleDbCommand1.Dispose();

            sql = " select ";
            sql = sql + "		sum (noteMoney) ";
            sql = sql + "	from ";
            sql = sql + "		noteData" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		noteDateYear < '" + ai_year.ToString() + "' ";
            sql = sql + "		and dataType = '2' ";
            sql = sql + "		and minus = 'N' ";
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                // Type 2 amounts without the minus flag reduce the balance.
                ll_remain = ll_remain - System.Convert.ToInt64(oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception err2)
            {
                string error_02 = err2.Message;
            }
            this.oleDbCommand1.Dispose();

            sql = " select ";
            sql = sql + "		sum (noteMoney) ";
            sql = sql + "	from ";
            sql = sql + "		noteData" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		noteDateYear < '" + ai_year.ToString() + "' ";
            sql = sql + "		and dataType = '2' ";
            sql = sql + "		and minus = 'Y' ";
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                // Type 2 amounts with the minus flag are added back. With sums 1000, 100, 600 and
                // 50 the result is 1000 - 100 - 600 + 50 = 350.
                ll_remain = ll_remain + System.Convert.ToInt64(oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception err3)
            {
                string error_03 = err3.Message;
            }
            this.oleDbCommand1.Dispose();

            return ll_remain;

        }

        /// <summary>
        /// Fills the single row of dw_list with the selected year's budgeted income and output,
        /// actual income (including the carry-over from earlier years), actual output, and the
        /// remainder.
        /// </summary>
        private void loadReportAll()
        {
            string sql = "";
            long ll_budget_income = 0;
            long ll_real_income = 0;
            long ll_budget_output = 0;
            long ll_real_output = 0;
            long ll_remain = 0;
            long ll_addremain = 0;
            long ll_pureremain = 0;

            long ll_year = 0;
            bool b_man = false;

            // SelectedIndex 3 gives 2008. If nothing is selected, the index is -1 and the year
            // becomes 2004.
            ll_year = this.comboBoxYear.SelectedIndex + 2005;

            // Reset followed by InsertRow leaves exactly one row, which every later SetItemDouble
            // call writes to as row 1.
            this.dw_list.Reset();
            this.dw_list.InsertRow(1);
            this.dw_list.Modify("t_title.text = '" + ll_year.ToString() + " 년 세입, 세출결산 총괄 설명'");

            // An open connection is reused as it is. The method closes it at the end in either
            // case.
            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            sql = " select ";
            sql = sql + "		budgetBaseMoney ";
            sql = sql + "	from ";
            sql = sql + "		zalveNixInformation ";

            int li_budget_base_money = 0;
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            try
            {
                // If the information table has no row, ExecuteScalar returns null and ToString
                // throws. That failure, like any text that is not a number, falls back to 1000,
                // which turns on the x1000 scaling below.
                li_budget_base_money = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString().Trim());
            }
            catch (System.Exception)
            {
                li_budget_base_money = 1000;
            }
            this.oleDbCommand1.Dispose();

            // 표시단위가 천원인지 no!
            if (li_budget_base_money == 1000)
            {
                b_man = true;
            }

            // This finds the latest supplementary step for the year. Its sum replaces the base
            // budget table instead of being added to it.
            sql = " select ";
            sql = sql + "		max(budgetStep) ";
            sql = sql + "	from ";
            sql = sql + "		budgetAddIncomeTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		budgetYear = " + ll_year.ToString();
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            int li_step_max = 0;
            try
            {
                // A year with no supplementary rows returns DBNull from MAX. Convert throws,
                // li_step_max stays 0, and the base table is used.
                li_step_max = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar());
            }
            catch (System.Exception)
            {
                li_step_max = 0;
            }
            this.oleDbCommand1.Dispose();

            // Only the rows of the highest step are summed. If steps 1 and 2 exist, the step 1
            // rows are ignored.
            if (li_step_max > 0)
            {
                sql = " select ";
                sql = sql + "		sum (budget) ";
                sql = sql + "	from ";
                sql = sql + "		budgetAddIncomeTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                sql = sql + " where ";
                sql = sql + "		budgetYear = " + ll_year.ToString();
                sql = sql + "		and budgetStep = " + li_step_max.ToString();
                sql = sql + "		and noteid = ?";

                this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                try
                {
                    ll_budget_income = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
                }
                catch(System.Exception erroraa)
                {
                    string errorMessage = erroraa.Message;
                    ll_budget_income = 0;
                }
                this.oleDbCommand1.Dispose();
            }
            else
            {
                // Without any supplementary step, the budget comes from the base income table for
                // the year.
                sql = " select ";
                sql = sql + "		sum (budget) ";
                sql = sql + "	from ";
                sql = sql + "		budgetIncomeTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                sql = sql + " where ";
                sql = sql + "		budgetYear = " + ll_year.ToString();
                sql = sql + "		and noteid = ?";

                this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                try
                {
                    ll_budget_income = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
                }
                catch(System.Exception errc)
                {
                    string errorMessageC = errc.Message;
                    ll_budget_income = 0;
                }
                this.oleDbCommand1.Dispose();
            }


            if (b_man)
            {
                // Only the budget figures are scaled; noteMoney amounts are used as they are. A
                // stored budget of 45,000 becomes 45,000,000.
                ll_budget_income = ll_budget_income * 1000;
            }

            // Actual income starts from the balance of all earlier years, using the same four
            // queries and signs as calculRemain with ll_year. The current year's income is then
            // added.
            ll_real_income = 0;
            sql = " select ";
            sql = sql + "		sum (noteMoney) ";
            sql = sql + "	from ";
            sql = sql + "		noteData" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		noteDateYear < '" + ll_year.ToString() + "' ";
            sql = sql + "		and dataType = '1' ";
            sql = sql + "		and minus = 'N' ";
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                // A failure here, including DBNull when no rows match, resets the start to 0.
                // Later failures leave the running total unchanged.
                ll_real_income = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception errd)
            {
                string errorMessageD = errd.Message;
                ll_real_income = 0;
            }
            this.oleDbCommand1.Dispose();

            sql = " select ";
            sql = sql + "		sum (noteMoney) ";
            sql = sql + "	from ";
            sql = sql + "		noteData" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		noteDateYear < '" + ll_year.ToString() + "' ";
            sql = sql + "		and dataType = '1' ";
            sql = sql + "		and minus = 'Y' ";
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                ll_real_income = ll_real_income - System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception erre)
            {
                string errorMessageE = erre.Message;
            }
            this.oleDbCommand1.Dispose();

            sql = " select ";
            sql = sql + "		sum (noteMoney) ";
            sql = sql + "	from ";
            sql = sql + "		noteData" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		noteDateYear < '" + ll_year.ToString() + "' ";
            sql = sql + "		and dataType = '2' ";
            sql = sql + "		and minus = 'N' ";
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                ll_real_income = ll_real_income - System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception errf)
            {
                string errorMessageF = errf.Message;
                // This self-assignment keeps the running total, so a failed group counts as 0.
                ll_real_income = ll_real_income;
            }
            this.oleDbCommand1.Dispose();

            sql = " select ";
            sql = sql + "		sum (noteMoney) ";
            sql = sql + "	from ";
            sql = sql + "		noteData" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		noteDateYear < '" + ll_year.ToString() + "' ";
            sql = sql + "		and dataType = '2' ";
            sql = sql + "		and minus = 'Y' ";
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                ll_real_income = ll_real_income + System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception errg)
            {
                string errorMessageG = errg.Message;
            }
            this.oleDbCommand1.Dispose();

            // The next two queries switch from "<" to "=": they add the net type 1 amounts of the
            // selected year itself.
            sql = " select ";
            sql = sql + "		sum (noteMoney) ";
            sql = sql + "	from ";
            sql = sql + "		noteData" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		noteDateYear = '" + ll_year.ToString() + "' ";
            sql = sql + "		and dataType = '1' ";
            sql = sql + "		and minus = 'N' ";
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                // Example: a carry-over of 500, with 1200 unflagged and 200 flagged type 1 notes
                // this year, gives 500 + 1200 - 200 = 1500.
                ll_real_income = ll_real_income + System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception errh)
            {
                string errorMessageH = errh.Message;
                ll_real_income = ll_real_income;
            }
            this.oleDbCommand1.Dispose();

            sql = " select ";
            sql = sql + "		sum (noteMoney) ";
            sql = sql + "	from ";
            sql = sql + "		noteData" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		noteDateYear = '" + ll_year.ToString() + "' ";
            sql = sql + "		and dataType = '1' ";
            sql = sql + "		and minus = 'Y' ";
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                // Type 1 amounts with the minus flag for this year reduce actual income.
                ll_real_income = ll_real_income - System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception erri)
            {
                string errorMessageI = erri.Message;
            }
            this.oleDbCommand1.Dispose();

            // The budgeted output is chosen the same way as the budgeted income: the sum of the
            // latest supplementary step if one exists, otherwise the base output table.
            sql = " select ";
            sql = sql + "		max(budgetStep) ";
            sql = sql + "	from ";
            sql = sql + "		budgetAddOutputTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		budgetYear = " + ll_year.ToString();
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            li_step_max = 0;
            try
            {
                li_step_max = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar());
            }
            catch (System.Exception)
            {
                li_step_max = 0;
            }
            this.oleDbCommand1.Dispose();

            // The fallback happens only when no step exists. A step whose sum is DBNull or fails
            // leaves the output at 0 rather than falling back.
            if (li_step_max > 0)
            {
                sql = " select ";
                sql = sql + "		sum (budget) ";
                sql = sql + "	from ";
                sql = sql + "		budgetAddOutputTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                sql = sql + " where ";
                sql = sql + "		budgetYear = " + ll_year.ToString();
                sql = sql + "		and budgetStep = " + li_step_max.ToString();
                sql = sql + "		and noteid = ?";

                this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                try
                {
                    ll_budget_output = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
                }
                catch(System.Exception errj)
                {
                    string errorMessageJ = errj.Message;
                    ll_budget_output = 0;
                }
                this.oleDbCommand1.Dispose();
            }
            else
            {
                sql = " select ";
                sql = sql + "		sum (budget) ";
                sql = sql + "	from ";
                sql = sql + "		budgetOutputTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                sql = sql + " where ";
                sql = sql + "		budgetYear = " + ll_year.ToString();
                sql = sql + "		and noteid = ?";

                this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                try
                {
                    ll_budget_output = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
                }
                catch(System.Exception err)
                {
                    string errorMessage = err.Message;
                    ll_budget_output = 0;
                }
                this.oleDbCommand1.Dispose();
            }


            // The same base-money unit check scales the output budget.
            if (b_man)
            {
                ll_budget_output = ll_budget_output * 1000;
            }

            // Actual output covers only the selected year: its unflagged type 2 notes minus its
            // flagged ones. No carry-over is included.
            sql = " select ";
            sql = sql + "		sum (noteMoney) ";
            sql = sql + "	from ";
            sql = sql + "		noteData" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		noteDateYear = '" + ll_year.ToString() + "' ";
            sql = sql + "		and dataType = '2' ";
            sql = sql + "		and minus = 'N' ";
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                ll_real_output = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception errk)
            {
                string errorMessageK = errk.Message;
                ll_real_output = 0;
            }
            this.oleDbCommand1.Dispose();

            sql = " select ";
            sql = sql + "		sum (noteMoney) ";
            sql = sql + "	from ";
            sql = sql + "		noteData" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		noteDateYear = '" + ll_year.ToString() + "' ";
            sql = sql + "		and dataType = '2' ";
            sql = sql + "		and minus = 'Y' ";
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                // If the flagged sum fails or is DBNull, the output keeps its unflagged total.
                ll_real_output = ll_real_output - System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception errz)
            {
                string errorMessageZ = errz.Message;
            }
            this.oleDbCommand1.Dispose();

            // With income 1500 and output 800, remained becomes 700.
            ll_remain = ll_real_income - ll_real_output;
            // ll_addremain is never changed from 0 in this method, so pureremained always equals
            // remained.
            ll_pureremain = ll_remain - ll_addremain;

            // The long values are widened to double for the grid cells. The column names must
            // match the columns of the layout loaded into dw_list.
            dw_list.SetItemDouble(1, "budgetIncome", ll_budget_income);
            dw_list.SetItemDouble(1, "realIncome", ll_real_income);
            dw_list.SetItemDouble(1, "budgetOutput", ll_budget_output);
            dw_list.SetItemDouble(1, "realOutput", ll_real_output);
            dw_list.SetItemDouble(1, "remained", ll_remain);
            dw_list.SetItemDouble(1, "addremained", ll_addremain);
            dw_list.SetItemDouble(1, "pureremained", ll_pureremain);

            // The connection is closed even if it was already open when the method started.
            oleDbConnection1.Close();
        }

        /// <summary>
        /// Fills the single row of dw_list with this year's budgeted income and output, the change
        /// from last year's budget, and the single budget lines for codes '612' and '711'.
        /// </summary>
        private void loadBudgetAll()
        {
            string sql = "";
            long ll_budget_base_income = 0;
            long ll_budget_base_output = 0;
            long ll_increase_income = 0;
            long ll_increase_output = 0;
            long ll_income_diff = 0;
            long ll_output_diff = 0;
            long ll_budget_data1 = 0;
            long ll_budget_data2 = 0;

            long ll_year = 0;
            bool b_man = false;

            ll_year = this.comboBoxYear.SelectedIndex + 2005;

            // Both year labels show the selected year. They are set before Reset and InsertRow
            // create the one data row.
            this.dw_list.Modify("t_year1.text = '" + ll_year.ToString() + "'");
            this.dw_list.Modify("t_year2.text = '" + ll_year.ToString() + "'");
            this.dw_list.Reset();
            this.dw_list.InsertRow(1);

            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            sql = " select ";
            sql = sql + "		budgetBaseMoney ";
            sql = sql + "	from ";
            sql = sql + "		zalveNixInformation ";

            int li_budget_base_money = 0;
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            try
            {
                li_budget_base_money = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString().Trim());
            }
            catch (System.Exception)
            {
                li_budget_base_money = 1000;
            }

            this.oleDbCommand1.Dispose();

            // 표시단위가 천원인지 no!
            if (li_budget_base_money == 1000)
            {
                b_man = true;
            }
            // Only column 0, the maximum step, is used. The maximum date is read into the reader
            // but never accessed.
            sql = " select ";
            sql = sql + "		max(budgetStep), max(budgetDate) ";
            sql = sql + "	from ";
            sql = sql + "		budgetAddIncomeTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		budgetYear = " + ll_year.ToString();
            sql = sql + "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            System.Data.OleDb.OleDbDataReader oleDbDataReader;
            // Unlike the scalar queries, this reader call is not inside a try block, so an
            // exception here leaves the method.
            oleDbDataReader = this.oleDbCommand1.ExecuteReader();
            int li_step_max = 0;
            // An aggregate query returns one row. A DBNull maximum means no supplementary rows
            // exist, so the loop stops with li_step_max still 0.
            while (oleDbDataReader.Read())
            {
                if (oleDbDataReader.IsDBNull(0))
                {
                    break;
                }
                else
                {
                    // GetInt32 requires the budgetStep column to come back as a 32-bit integer;
                    // any other type throws here.
                    li_step_max = oleDbDataReader.GetInt32(0);
                }
            }
            oleDbDataReader.Close();
            this.oleDbCommand1.Dispose();

            // Only the rows of the highest supplementary step are summed into the base income.
            if (li_step_max > 0)
            {
                sql = " select ";
                sql = sql + "		sum (budget) ";
                sql = sql + "	from ";
                sql = sql + "		budgetAddIncomeTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                sql = sql + " where ";
                sql = sql + "		budgetYear = " + ll_year.ToString();
                sql = sql + "		and budgetStep = " + li_step_max.ToString();
                sql = sql + "		and noteid = ?";

                this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                try
                {
                    ll_budget_base_income = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
                }
                catch(System.Exception erra)
                {
                    string errorMessage = erra.Message;
                    ll_budget_base_income = 0;
                }
                this.oleDbCommand1.Dispose();
            }

            // Unlike loadReportAll, the fallback runs whenever the result is 0. This covers no
            // step, a failed sum, or a step whose rows really sum to 0.
            if (ll_budget_base_income == 0)
            {
                sql = " select ";
                sql = sql + "		sum (budget) ";
                sql = sql + "	from ";
                sql = sql + "		budgetIncomeTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                sql = sql + " where ";
                sql = sql + "		budgetYear = " + ll_year.ToString();
                sql = sql + "		and noteid = ?";

                this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                try
                {
                    ll_budget_base_income = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
                }
                catch(System.Exception err1)
                {
                    string er2 = err1.Message;
                    ll_budget_base_income = 0;
                }

                this.oleDbCommand1.Dispose();
            }


            // The income figure is scaled only after the fallback has settled its value.
            if (b_man)
            {
                ll_budget_base_income = ll_budget_base_income * 1000;
            }


            // The output side repeats the same step lookup against budgetAddOutputTable.
            sql = " select ";
            sql = sql + "		max(budgetStep), max(budgetDate) ";
            sql = sql + "	from ";
            sql = sql + "		budgetAddOutputTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql + "		budgetYear = " + ll_year.ToString();
            sql = sql + "		and noteid = ?";


            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            // The reader variable is reused. The first reader was closed above, which is needed
            // before the connection can run another command.
            oleDbDataReader = this.oleDbCommand1.ExecuteReader();
            li_step_max = 0;
            while (oleDbDataReader.Read())
            {
                if (oleDbDataReader.IsDBNull(0))
                {
                    break;
                }
                else
                {
                    li_step_max = oleDbDataReader.GetInt32(0);
                }
            }
            oleDbDataReader.Close();
            this.oleDbCommand1.Dispose();

            if (li_step_max > 0)
            {
                sql = " select ";
                sql = sql + "		sum (budget) ";
                sql = sql + "	from ";
                sql = sql + "		budgetAddOutputTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                sql = sql + " where ";
                sql = sql + "		budgetYear = " + ll_year.ToString();
                sql = sql + "		and budgetStep = " + li_step_max.ToString();
                sql = sql + "		and noteid = ?";

                this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                try
                {
                    ll_budget_base_output = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
                }
                catch(System.Exception err)
                {
                    string errorMessage = err.Message;
                    ll_budget_base_output = 0;
                }
                this.oleDbCommand1.Dispose();
            }

            // As for income, a 0 result, for any reason, switches to the base output table.
            if (ll_budget_base_output == 0)
            {
                sql = " select ";
                sql = sql + "		sum (budget) ";
                sql = sql + "	from ";
                sql = sql + "		budgetOutputTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                sql = sql + " where ";
                sql = sql + "		budgetYear = " + ll_year.ToString();
                sql = sql + "		and noteid = ?";

                this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                try
                {
                    ll_budget_base_output = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
                }
                catch(System.Exception erroro)
                {
                    string errorMessageO = erroro.Message;
                    ll_budget_base_output = 0;
                }
                this.oleDbCommand1.Dispose();
            }

            // Output scaling follows the same unit flag.
            if (b_man)
            {
                ll_budget_base_output = ll_budget_base_output * 1000;
            }

            // The next two blocks read last year's budget for comparison. ll_year is restored at
            // the increment further down, before the single-line queries run.
            ll_year = ll_year - 1;

            sql = " select ";
            sql = sql + "		sum (budget) ";
            sql = sql + "	from ";
            // This query sums only the supplementary rows of last year's highest budgetStep.
            sql = sql + "		budgetAddIncomeTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + " where ";
            sql = sql + "		budgetYear = " + ll_year.ToString();
            sql = sql + "		and noteid = ?";
            // Here the year appears both as a literal and as a "?" parameter. The three "?"
            // markers are bound in the order noteid, budgetYear, noteid2, so the AddWithValue
            // calls below must keep that order.
            sql = sql + "		and budgetStep = (select max(budgetStep) from budgetAddIncomeTable" + zalveNix.FormZalveNixMain.is_postfix + " where budgetYear = ? and noteid = ?)";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            // The subquery's year comes from this parameter, which holds the same value as the
            // year literal in the outer query.
            this.oleDbCommand1.Parameters.AddWithValue("@budgetYear", ll_year);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid2", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                ll_increase_income = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception errb)
            {
                string errorMessageB = errb.Message;
                ll_increase_income = 0;
            }
            this.oleDbCommand1.Dispose();

            // If last year had no supplementary rows, or they sum to 0, last year's base income
            // table is used instead.
            if (ll_increase_income == 0)
            {
                sql = " select ";
                sql = sql + "		sum (budget) ";
                sql = sql + "	from ";
                sql = sql + "		budgetIncomeTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                sql = sql + " where ";
                sql = sql + "		budgetYear = " + ll_year.ToString();
                sql = sql + "		and noteid = ?";

                this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                try
                {
                    ll_increase_income = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
                }
                catch(System.Exception err3)
                {
                    string error = err3.Message;
                    ll_increase_income = 0;
                }
                this.oleDbCommand1.Dispose();
            }

            // Last year's figures get the same scaling, so the differences below compare equal
            // units.
            if (b_man)
            {
                ll_increase_income = ll_increase_income * 1000;
            }

            // The output query mirrors the income query, with the same three positional
            // parameters.
            sql = " select ";
            sql = sql + "		sum (budget) ";
            sql = sql + "	from ";
            sql = sql + "		budgetAddOutputTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + " where ";
            sql = sql + "		budgetYear = " + ll_year.ToString();
            sql = sql + "		and noteid = ?";
            sql = sql + "		and budgetStep = (select max(budgetStep) from budgetAddOutputTable" + zalveNix.FormZalveNixMain.is_postfix + " where budgetYear = ? and noteid = ?)";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            this.oleDbCommand1.Parameters.AddWithValue("@budgetYear", ll_year);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid2", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                ll_increase_output = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception errc)
            {
                string errorMC = errc.Message;
                ll_increase_output = 0;
            }

            this.oleDbCommand1.Dispose();

            // Last year's base output table is the fallback when the supplementary sum is 0 or
            // fails.
            if (ll_increase_output == 0)
            {
                sql = " select ";
                sql = sql + "		sum (budget) ";
                sql = sql + "	from ";
                sql = sql + "		budgetOutputTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                sql = sql + " where ";
                sql = sql + "		budgetYear = " + ll_year.ToString();
                sql = sql + "		and noteid = ?";

                this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                try
                {
                    ll_increase_output = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
                }
                catch(System.Exception errD)
                {
                    string errorMessageD = errD.Message;
                    ll_increase_output = 0;
                }
                this.oleDbCommand1.Dispose();

            }

            if (b_man)
            {
                ll_increase_output = ll_increase_output * 1000;
            }



            // Back to the selected year for the single-line queries.
            ll_year = ll_year + 1;

            // This reads one budget cell, not a sum, for code '612'. ExecuteScalar returns the
            // first column of the first row, and the query has no step filter.
            sql = " select ";
            sql = sql + "		budget ";
            sql = sql + "	from ";
            sql = sql + "		budgetAddIncomeTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + " where ";
            sql = sql + "		budgetYear = " + ll_year.ToString();
            sql = sql + "		and noteid = ?";
            sql = sql + "		and scode = '612' ";


            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                // No matching row makes ExecuteScalar return null, and Convert.ToInt64 turns null
                // into 0. A DBNull cell throws instead and is caught as 0. In both cases the base
                // table is tried next.
                ll_budget_data1 = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception err)
            {
                string errorMessage = err.Message;
                ll_budget_data1 = 0;
            }
            this.oleDbCommand1.Dispose();

            // A 0 from the supplementary table, including an actual value of 0, falls through to
            // the base income table.
            if (ll_budget_data1 == 0)
            {
                sql = " select ";
                sql = sql + "		budget ";
                sql = sql + "	from ";
                sql = sql + "		budgetIncomeTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                sql = sql + " where ";
                sql = sql + "		budgetYear = " + ll_year.ToString();
                sql = sql + "		and noteid = ?";
                sql = sql + "		and scode = '612' ";


                this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                try
                {
                    ll_budget_data1 = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
                }
                catch(System.Exception errE)
                {
                    string errorMessageE = errE.Message;
                    ll_budget_data1 = 0;
                }
                this.oleDbCommand1.Dispose();
            }

            // The same lookup for code '711' reads the supplementary output table first.
            sql = " select ";
            sql = sql + "		budget ";
            sql = sql + "	from ";
            sql = sql + "		budgetAddOutputTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
            sql = sql + " where ";
            sql = sql + "		budgetYear = " + ll_year.ToString();
            sql = sql + "		and noteid = ?";
            sql = sql + "		and scode = '711' ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                ll_budget_data2 = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch(System.Exception errF)
            {
                string errorMessageF = errF.Message;
                ll_budget_data2 = 0;
            }
            this.oleDbCommand1.Dispose();

            // A 0 result falls back to the base output table.
            if (ll_budget_data2 == 0)
            {
                sql = " select ";
                sql = sql + "		budget ";
                sql = sql + "	from ";
                sql = sql + "		budgetOutputTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                sql = sql + " where ";
                sql = sql + "		budgetYear = " + ll_year.ToString();
                sql = sql + "		and noteid = ?";
                sql = sql + "		and scode = '711' ";

                this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                try
                {
                    ll_budget_data2 = System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
                }
                catch(System.Exception errG)
                {
                    string errorMessageG = errG.Message;

                    ll_budget_data2 = 0;
                }
                this.oleDbCommand1.Dispose();
            }

            // Both single lines are scaled together, after their fallbacks.
            if (b_man)
            {
                ll_budget_data1 = ll_budget_data1 * 1000;
                ll_budget_data2 = ll_budget_data2 * 1000;
            }

            // The "increase" is this year's budget minus last year's. With raw budgets of 50 and
            // 45 and unit 1000: 50,000 - 45,000 = 5,000. A smaller budget gives a negative value.
            ll_income_diff = ll_budget_base_income - ll_increase_income;
            ll_output_diff = ll_budget_base_output - ll_increase_output;

            // The grid receives the differences, not last year's totals, in the increaseIncome and
            // increaseOutput columns.
            dw_list.SetItemDouble(1, "budgetIncome", ll_budget_base_income);
            dw_list.SetItemDouble(1, "budgetOutput", ll_budget_base_output);
            dw_list.SetItemDouble(1, "increaseIncome", ll_income_diff);
            dw_list.SetItemDouble(1, "increaseOutput", ll_output_diff);
            dw_list.SetItemDouble(1, "data1", ll_budget_data1);
            dw_list.SetItemDouble(1, "data2", ll_budget_data2);

            // The connection is closed here whether or not it was open on entry.
            oleDbConnection1.Close();
        }
    }
}
