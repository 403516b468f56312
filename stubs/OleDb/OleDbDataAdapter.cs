// Stand-in for System.Data.OleDb.OleDbDataAdapter: Fill loads the select's rows into a DataTable
// (in a DataSet under the name "Table"), opening and closing the connection when it was closed.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace System.Data.OleDb {
	public sealed class OleDbDataAdapter : Component {
		public OleDbDataAdapter() { }

		public OleDbDataAdapter(OleDbCommand selectCommand) {
			SelectCommand = selectCommand;
		}

		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) {
			SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
		}

		public OleDbCommand SelectCommand { get; set; }

		/// <summary>Whether Fill accepts the rows it adds (true, as the real adapter's default).</summary>
		public bool AcceptChangesDuringFill { get; set; } = true;

		public int Fill(DataSet dataSet) {
			return Fill(dataSet, "Table");
		}

		public int Fill(DataSet dataSet, string srcTable) {
			DataTable ldt = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
			return Fill(ldt);
		}

		public int Fill(DataTable dataTable) {
			OleDbConnection lconn = SelectCommand.Connection;
			bool lb_open = lconn.State == ConnectionState.Closed;
			if (lb_open) lconn.Open();
			try {
				using (OleDbDataReader lr = SelectCommand.ExecuteReader()) {
					int n = lr.FieldCount;
					List<object[]> llist = new List<object[]>();
					while (lr.Read()) {
						object[] lo = new object[n];
						lr.GetValues(lo);
						llist.Add(lo);
					}
					int[] li_col = new int[n];
					for (int i = 0; i < n; i++) {
						string ls_name = lr.GetName(i);
						// A name the result repeats gets a number, as the real adapter gives it.
						for (int k = 1; dataTable.Columns.Contains(ls_name) && Array.IndexOf(li_col, dataTable.Columns[ls_name].Ordinal, 0, i) >= 0; k++) ls_name = lr.GetName(i) + k;
						if (dataTable.Columns.Contains(ls_name)) {
							li_col[i] = dataTable.Columns[ls_name].Ordinal;
							continue;
						}
						// An expression column takes the type its values share.
						Type lt = OleDbDataReader.DeclaredType(lr.GetDataTypeName(i));
						if (lt == null) {
							foreach (object[] lo in llist) {
								if (lo[i] is DBNull) continue;
								if (lt == null) lt = lo[i].GetType();
								else if (lt != lo[i].GetType()) { lt = typeof(object); break; }
							}
						}
						li_col[i] = dataTable.Columns.Add(ls_name, lt ?? typeof(object)).Ordinal;
					}
					dataTable.BeginLoadData();
					foreach (object[] lo in llist) {
						DataRow lrow = dataTable.NewRow();
						for (int i = 0; i < n; i++) lrow[li_col[i]] = lo[i];
						dataTable.Rows.Add(lrow);
					}
					dataTable.EndLoadData();
					if (AcceptChangesDuringFill) dataTable.AcceptChanges();
					return llist.Count;
				}
			} finally {
				if (lb_open) lconn.Close();
			}
		}
	}
}
