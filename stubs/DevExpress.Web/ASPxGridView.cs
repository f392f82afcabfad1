// Stand-in for DevExpress's ASPxGridView: a GridView with a check box at the head of each data row.
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxGridView
{
    public class ASPxGridView : GridView
    {
        public ASPxGridView()
        {
            Selection = new GridViewSelection(this);
            SettingsPager = new GridViewPagerSettings(this);
        }

        public GridViewSelection Selection { get; private set; }

        public GridViewPagerSettings SettingsPager { get; private set; }

        /// <summary>
        /// The ticked data rows.
        /// </summary>
        internal List<GridViewRow> SelectedRows
        {
            get
            {
                List<GridViewRow> rows = new List<GridViewRow>();
                foreach (GridViewRow row in Rows)
                {
                    if (((CheckBox)row.Cells[0].Controls[0]).Checked)
                    {
                        rows.Add(row);
                    }
                }
                return rows;
            }
        }

        /// <summary>
        /// One object[] of the given fields' key values for each ticked row, found by their place in
        /// DataKeyNames, since the data's own column names may differ in case.
        /// </summary>
        public List<object> GetSelectedFieldValues(String[] fields)
        {
            int[] keys = Array.ConvertAll(fields, field => Array.FindIndex(DataKeyNames, name => String.Equals(name, field, StringComparison.OrdinalIgnoreCase)));
            List<object> values = new List<object>();
            foreach (GridViewRow row in SelectedRows)
            {
                values.Add(Array.ConvertAll(keys, key => DataKeys[row.RowIndex].Values[key]));
            }
            return values;
        }

        /// <summary>
        /// A check box cell is put before the fields of each header and data row, on binding and on
        /// postback alike, so the ticks come back.
        /// </summary>
        protected override void InitializeRow(GridViewRow row, DataControlField[] fields)
        {
            base.InitializeRow(row, fields);
            TableCell cell = new TableCell();
            if (row.RowType == DataControlRowType.DataRow)
            {
                cell.Controls.Add(new CheckBox { ID = "chkSelect" });
            }
            row.Cells.AddAt(0, cell);
        }

        protected override void InitializePager(GridViewRow row, int columnSpan, PagedDataSource pagedDataSource)
        {
            base.InitializePager(row, columnSpan + 1, pagedDataSource);
        }

        /// <summary>
        /// A grid bound through DataSource moves its page itself, then raises PageIndexChanged.
        /// </summary>
        protected override void OnPageIndexChanging(GridViewPageEventArgs e)
        {
            PageIndex = e.NewPageIndex;
            OnPageIndexChanged(EventArgs.Empty);
        }
    }

    public class GridViewSelection
    {
        private readonly ASPxGridView grid;

        public GridViewSelection(ASPxGridView grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return grid.SelectedRows.Count; }
        }

        public void CancelSelection()
        {
            foreach (GridViewRow row in grid.SelectedRows)
            {
                ((CheckBox)row.Cells[0].Controls[0]).Checked = false;
            }
        }
    }

    /// <summary>
    /// The page size is the grid's own, which refuses a size below 1.
    /// </summary>
    public class GridViewPagerSettings
    {
        private readonly ASPxGridView grid;

        public GridViewPagerSettings(ASPxGridView grid)
        {
            this.grid = grid;
        }

        public int PageSize
        {
            get { return grid.PageSize; }
            set { grid.PageSize = value; }
        }
    }
}
