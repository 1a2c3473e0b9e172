/*
 * Edits the padding, cut, prefix, suffix and revert settings kept in
 * DataSourceProperties.TBL_LabelProperties for the rows whose RelatedID equals RelatedId. On Load
 * it reads only the schema of the first query in ConnectionSettings, which supplies the
 * column-name choices and each column's maximum length. It then builds the grid columns and copies
 * the matching rows into a private DataTable bound to the grid. Add, Remove, Up and Down change
 * only that private table, while the cell handlers check lengths and clamp them to the chosen
 * column's maximum. OK replaces the matching shared rows with the private ones in grid order, and
 * Cancel leaves the shared table unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Common;

namespace PropertiesDialogs
{
    public class PaddingSettingsDialog : Form
    {
        /// <summary>
        /// Private working copy bound to the grid. Code in this class reads its eight columns by
        /// position (0 = length to 7 = revert flag), so their order must match the one built in
        /// LoadData.
        /// </summary>
        private DataTable table;
        private DataGridView dataGridView1;
        private Button btnOk;
        private Panel panel1;
        private Button addDbFieldButton;
        private Button removeRowButton;
        private Button cancelButton;
        private Button upButton;
        private Button downButton;

        /// <summary>
        /// Items of the column-name combo. It is rebuilt on each LoadData, with the placeholder at
        /// index 0 followed by the schema's column names.
        /// </summary>
        private readonly List<string> columnNames = new List<string>();
        /// <summary>
        /// Schema maximum length per column name, read by CellEndEdit to clamp a row's length.
        /// </summary>
        private readonly Dictionary<string, int> columnMaxLengths = new Dictionary<string, int>();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only lays out the controls; the data is read later, in the Load handler.
        /// </summary>
        public PaddingSettingsDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must be set before the form loads: LoadData reads the provider, connection string and
        /// the first query string from it.
        /// </summary>
        public ProjectConnectionSettings ConnectionSettings { get; set; }

        public int RelatedId { get; set; }

        public DataSourceProperties DataSourceProperties { get; set; }

        /// <summary>
        /// Load runs after the caller has set the public properties, so data is read here and not
        /// in the constructor.
        /// </summary>
        private void PaddingSettingsDialog_Load(object sender, EventArgs e)
        {
            this.LoadData();
        }

        /// <summary>
        /// Clears the grid and both lookups first, so calling it again does not add duplicate
        /// columns or names. A failure in either phase shows a message and closes the form with
        /// Cancel.
        /// </summary>
        void LoadData()
        {
            this.dataGridView1.Columns.Clear();
            this.dataGridView1.Rows.Clear();
            this.columnNames.Clear();
            this.columnMaxLengths.Clear();
            // Index 0 is the placeholder that new rows start with. It never enters
            // columnMaxLengths, so choosing it resets the row's length to 0 when the edit ends.
            this.columnNames.Add("--- None ---");
            try
            {
                var factory = new DbFactoryProvider(this.ConnectionSettings.ProviderName);

                using (var conn = factory.GetConnection())
                {
                    conn.ConnectionString = this.ConnectionSettings.ConnectionString;
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // Only the first query is used, and only for its result columns.
                        cmd.CommandText = this.ConnectionSettings.QueryStrings[0];
                        cmd.CommandType = System.Data.CommandType.Text;

                        var da = factory.GetDataAdapter();
                        da.SelectCommand = cmd;

                        using (var dt = new DataTable())
                        {
                            // FillSchema adds the column definitions without fetching any rows.
                            da.FillSchema(dt, SchemaType.Mapped);
                            foreach (DataColumn column in dt.Columns)
                            {
                                this.columnNames.Add(column.ColumnName);
                                // MaxLength is -1 when the provider gives no limit, as for
                                // non-text columns, and such columns are stored as 0. For example,
                                // an int column gets 0, so choosing it sets the row's length to 0.
                                this.columnMaxLengths[column.ColumnName] = column.MaxLength > 0 ? column.MaxLength : 0;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while loading data: " + ex.Message, "Connection error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Cancel;
                Close();
                // The return skips the grid setup below, since the column names are missing.
                return;
            }

            // Built after the schema is read because the column-name combo copies columnNames at
            // this point.
            ConfigureColumns();

            try
            {
                // Checked explicitly so the catch below shows a readable message and not a bare
                // null dereference.
                if (this.DataSourceProperties == null)
                {
                    throw new NullReferenceException("DataSourceProperties cannot be NULL!");
                }

                // The filter is plain text, so RelatedId 7 gives "RelatedID=7".
                var data = (DataSourceProperties.TBL_LabelPropertiesRow[])this.DataSourceProperties.TBL_LabelProperties.Select("RelatedID=" + RelatedId);
                this.table = new DataTable();

                // These names are the DataPropertyName values set in ConfigureColumns, which is
                // how each grid column finds its table column.
                this.table.Columns.Add("DATA_LENGHT", typeof(int));
                this.table.Columns.Add("DATA_COLUMN_NAME", typeof(string));
                this.table.Columns.Add("PADDING_DIRECTION", typeof(string));
                this.table.Columns.Add("PADDING_CHAR", typeof(string));
                this.table.Columns.Add("CUT_DIRECTION", typeof(string));
                this.table.Columns.Add("PREFIX_VALUE", typeof(string));
                this.table.Columns.Add("SUFFIX_VALUE", typeof(string));
                this.table.Columns.Add("IS_REVERT_DATA", typeof(bool));

                foreach (DataSourceProperties.TBL_LabelPropertiesRow row in data)
                {
                    object[] rowValues = new object[8];
                    rowValues[0] = row.DATA_LENGHT;
                    rowValues[1] = row.DATA_COLUMN_NAME;
                    rowValues[2] = row.PADDING_DIRECTION;
                    rowValues[3] = row.PADDING_CHAR;
                    rowValues[4] = row.CUT_DIRECTION;
                    rowValues[5] = row.PREFIX_VALUE;
                    rowValues[6] = row.SUFFIX_VALUE;
                    // When the shared table has no IS_REVERT_DATA column, index 7 stays null and
                    // the new row takes the column's default.
                    if (this.DataSourceProperties.TBL_LabelProperties.Columns.Contains("IS_REVERT_DATA"))
                    {
                        rowValues[7] = row.IS_REVERT_DATA;
                    }
                    table.Rows.Add(rowValues);
                }

                // A row set with nothing stored opens with one default row and not an empty grid.
                if (table.Rows.Count == 0)
                {
                    this.CreateNewItem();
                }

                // None of the grid columns allows sorting, so grid row i is table.Rows[i]. The
                // remove, move and end-edit handlers index the table with grid row numbers.
                this.dataGridView1.DataSource = this.table.DefaultView;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while loading data: " + ex.Message, "Connection error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        private void ConfigureColumns()
        {
            // MaxInputLength 2 limits typed lengths to at most two digits, so 0 to 99. The int
            // ValueType makes a non-numeric entry fail parsing, which raises DataError.
            var lengthColumn = CreateTextColumn("DATA_LENGHT", "Data Lenght");
            lengthColumn.ValueType = typeof(int);
            lengthColumn.MaxInputLength = 2;
            this.dataGridView1.Columns.Add(lengthColumn);
            // A stored name that is not in these items cannot be shown by the combo cell and is
            // reported through DataError.
            this.dataGridView1.Columns.Add(CreateComboBoxColumn("DATA_COLUMN_NAME", "Column Name", this.columnNames.ToArray()));
            // The item texts here must match the texts CreateNewItem writes and the texts kept in
            // the shared table.
            this.dataGridView1.Columns.Add(CreateComboBoxColumn("PADDING_DIRECTION", "Padding Direction", "Pad Left", "Pad Right", "No Padding"));
            var paddingCharColumn = CreateTextColumn("PADDING_CHAR", "Padding Char");
            // Limits the padding character to a single typed character.
            paddingCharColumn.MaxInputLength = 1;
            this.dataGridView1.Columns.Add(paddingCharColumn);
            this.dataGridView1.Columns.Add(CreateComboBoxColumn("CUT_DIRECTION", "Cut Direction", "None", "Left", "Right"));
            this.dataGridView1.Columns.Add(CreateTextColumn("PREFIX_VALUE", "Prefix Value"));
            this.dataGridView1.Columns.Add(CreateTextColumn("SUFFIX_VALUE", "Sufix Value"));
            this.dataGridView1.Columns.Add(CreateCheckBoxColumn("IS_REVERT_DATA", "Rvert data"));
        }

        /// <summary>
        /// Each value becomes one fixed item in the drop-down. The cell binds to the table column
        /// named by dataColumn.
        /// </summary>
        private DataGridViewComboBoxColumn CreateComboBoxColumn(string dataColumn, string caption, params string[] values)
        {
            var comboColumn = new DataGridViewComboBoxColumn();

            comboColumn.HeaderText = caption;
            comboColumn.DataPropertyName = dataColumn;
            foreach (var value in values)
            {
                comboColumn.Items.Add(value);
            }

            return comboColumn;
        }

        private DataGridViewCheckBoxColumn CreateCheckBoxColumn(string columnName, string caption)
        {
            var checkBoxColumn = new DataGridViewCheckBoxColumn();

            checkBoxColumn.HeaderText = caption;
            checkBoxColumn.DataPropertyName = columnName;
            // Two-state only, so the cell toggles between checked and unchecked.
            checkBoxColumn.ThreeState = false;

            return checkBoxColumn;
        }

        private DataGridViewTextBoxColumn CreateTextColumn(string columnName, string caption)
        {
            var textColumn = new DataGridViewTextBoxColumn();

            textColumn.HeaderText = caption;
            textColumn.DataPropertyName = columnName;
            // Grid rows are read and moved by their table index, so the grid keeps the table's order.
            textColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            return textColumn;
        }

        /// <summary>
        /// Cell errors are set only on the length column, by CellValidating or DataError, so any
        /// ErrorText left on a cell blocks saving.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Scans every cell; the first ErrorText found throws, which leaves both loops at
                // once and reaches the shared message.
                for (int i = 0; i < this.dataGridView1.Rows.Count; i++)
                {
                    for (int j = 0; j < this.dataGridView1.Columns.Count; j++)
                    {
                        if (!string.IsNullOrEmpty(this.dataGridView1.Rows[i].Cells[j].ErrorText))
                        {
                            throw new Exception();
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Please, fix errors!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The save replaces rows and does not merge them: all shared rows for RelatedId are
            // removed, then one row is added per private row, in table order.
            try
            {                
                var data = (DataSourceProperties.TBL_LabelPropertiesRow[])this.DataSourceProperties.TBL_LabelProperties.Select("RelatedID=" + RelatedId);

                foreach (DataSourceProperties.TBL_LabelPropertiesRow row in data)
                {
                    this.DataSourceProperties.TBL_LabelProperties.RemoveTBL_LabelPropertiesRow(row);
                }                

                foreach (DataRow row in table.Rows)
                {
                    var newRow = this.DataSourceProperties.TBL_LabelProperties.NewTBL_LabelPropertiesRow();
                    // A DBNull in length, column name, padding direction or cut direction makes
                    // its cast throw; the catch below shows the message and the dialog stays open.
                    newRow.DATA_LENGHT = (int)row[0];
                    newRow.DATA_COLUMN_NAME = (string)row[1];
                    newRow.PADDING_DIRECTION = (string)row[2];
                    // The three free-text fields may be empty in the grid, and their DBNull is
                    // stored as an empty string.
                    newRow.PADDING_CHAR = row[3] != DBNull.Value ? (string)row[3] : "";
                    newRow.CUT_DIRECTION = (string)row[4];
                    newRow.PREFIX_VALUE = row[5] != DBNull.Value ? (string)row[5] : "";
                    newRow.SUFFIX_VALUE = row[6] != DBNull.Value ? (string)row[6] : "";
                    if (this.DataSourceProperties.TBL_LabelProperties.Columns.Contains("IS_REVERT_DATA"))
                    {
                        newRow.IS_REVERT_DATA = (bool)row[7];
                    }
                    // Each new row is tied to this dialog's RelatedId so the next Select finds it.
                    newRow.RelatedID = RelatedId;
                    this.DataSourceProperties.TBL_LabelProperties.AddTBL_LabelPropertiesRow(newRow);
                }

                // AcceptChanges marks the added rows unchanged and drops the removed ones, so the
                // table holds no pending edits.
                this.DataSourceProperties.TBL_LabelProperties.AcceptChanges();

                this.DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void addDbFieldButton_Click(object sender, EventArgs e)
        {
            CreateNewItem();
        }

        /// <summary>
        /// Adds a default row: length 0, the placeholder column name and left padding with "0".
        /// Each text value is an item of its combo column, so the row displays without a DataError.
        /// </summary>
        private void CreateNewItem()
        {
            object[] rowValues = new object[8];
            rowValues[0] = 0;
            rowValues[1] = this.columnNames[0];
            rowValues[2] = "Pad Left";
            rowValues[3] = "0";
            rowValues[4] = "None";
            rowValues[5] = "";
            rowValues[6] = "";
            rowValues[7] = false;
            this.table.Rows.Add(rowValues);
        }

        private void removeRowButton_Click(object sender, EventArgs e)
        {
            // CurrentCell is null when the grid has no rows; otherwise its RowIndex is also the
            // table index.
            var currCell = this.dataGridView1.CurrentCell;
            if (currCell != null)
            {
                // The bound row is deleted from the table, and the view removes its grid row.
                this.table.Rows.RemoveAt(currCell.RowIndex);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Swaps the current row with the one above by copying every ItemArray, clearing the table
        /// and adding the rows back in the new order. For rows A,B,C,D with C current (i = 2): A is
        /// added, then C, then B, then D, giving A,C,B,D.
        /// </summary>
        private void upButton_Click(object sender, EventArgs e)
        {
            // Moving needs at least two rows, and the top row (index 0) cannot move up.
            if (this.dataGridView1.Rows.Count > 1)
            {
                var currCell = this.dataGridView1.CurrentCell;
                if (currCell != null && currCell.RowIndex > 0)
                {
                    int i = currCell.RowIndex;
                    List<object[]> list = new List<object[]>();
                    for (int j = 0; j < this.table.Rows.Count; j++)
                    {
                        list.Add(this.table.Rows[j].ItemArray);
                    }
                    this.table.Rows.Clear();
                    // Copies the rows above the pair unchanged, so indexes 0 to i-2.
                    for (int j = 0; j < i - 1; j++)
                    {
                        this.table.Rows.Add(list[j]);
                    }
                    this.table.Rows.Add(list[i]);
                    this.table.Rows.Add(list[i - 1]);
                    for (int j = i + 1; j < list.Count; j++)
                    {
                        this.table.Rows.Add(list[j]);
                    }
                    // Selection follows the moved row to its new index, i-1.
                    this.dataGridView1.CurrentCell = this.dataGridView1.Rows[i - 1].Cells[0];
                }
            }
        }

        /// <summary>
        /// Mirror of upButton_Click. For rows A,B,C,D with B current (i = 1): A, then C, then B,
        /// then D, giving A,C,B,D, and selection moves to index 2.
        /// </summary>
        private void downButton_Click(object sender, EventArgs e)
        {
            if (this.dataGridView1.Rows.Count > 1)
            {
                var currCell = this.dataGridView1.CurrentCell;
                // The last row cannot move down.
                if (currCell != null && currCell.RowIndex < this.table.Rows.Count - 1)
                {
                    int i = currCell.RowIndex;
                    List<object[]> list = new List<object[]>();
                    for (int j = 0; j < this.table.Rows.Count; j++)
                    {
                        list.Add(this.table.Rows[j].ItemArray);
                    }
                    this.table.Rows.Clear();
                    for (int j = 0; j < i; j++)
                    {
                        this.table.Rows.Add(list[j]);
                    }
                    this.table.Rows.Add(list[i + 1]);
                    this.table.Rows.Add(list[i]);
                    for (int j = i + 2; j < list.Count; j++)
                    {
                        this.table.Rows.Add(list[j]);
                    }
                    this.dataGridView1.CurrentCell = this.dataGridView1.Rows[i + 1].Cells[0];
                }
            }
        }

        /// <summary>
        /// Raised when the grid cannot parse or show a value, such as text in the int length column
        /// or a column name that is not in the combo items.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("Error: " + e.Exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Mono parses the edited value before CellValidating, so an unparsable length comes
            // here instead and is marked as CellValidating marks it.
            if (e.ColumnIndex == 0)
            {
                this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "Value must be number, greater then 0";
            }
            // Cancel asks the grid not to commit the value that failed.
            e.Cancel = true;
        }

        /// <summary>
        /// Checks only the length column. It sets or clears ErrorText but does not cancel, so the
        /// edit can end, and btnOk_Click then refuses to save while the text remains. For example,
        /// "-3" or an empty cell is marked, and "12" clears the mark.
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                int length;
                // The check accepts 0 as well as positive numbers.
                if (!Int32.TryParse(e.FormattedValue.ToString(), out length) || length < 0)
                {
                    this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "Value must be number, greater then 0";
                }
                else
                {
                    this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = String.Empty;
                }
            }
        }

        /// <summary>
        /// After a column name is chosen, clamps the row's length to that column's schema maximum.
        /// With a maximum of 10, a length of 15 becomes 10 and 5 stays 5. The placeholder and
        /// unknown names set the length to 0.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                var columnName = this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].FormattedValue.ToString();

                if (this.columnMaxLengths.ContainsKey(columnName))
                {
                    // This reads the table value, so a length still being typed in column 0 does
                    // not count here. An emptied length, stored as DBNull, counts as 0.
                    var realLength = this.table.Rows[e.RowIndex][0] as int? ?? 0;
                    var maxLength = this.columnMaxLengths[columnName];
                    this.table.Rows[e.RowIndex][0] = realLength <= maxLength ? realLength : maxLength;
                }
                else
                {
                    this.table.Rows[e.RowIndex][0] = 0;
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container when there is one.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the grid and button handlers. AllowUserToAddRows and
        /// AllowUserToDeleteRows are off, so rows are added and removed only through the Add item
        /// and Remove buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.btnOk = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.downButton = new System.Windows.Forms.Button();
            this.upButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.removeRowButton = new System.Windows.Forms.Button();
            this.addDbFieldButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(4, 3);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(654, 299);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(502, 306);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 24);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.downButton);
            this.panel1.Controls.Add(this.upButton);
            this.panel1.Controls.Add(this.cancelButton);
            this.panel1.Controls.Add(this.removeRowButton);
            this.panel1.Controls.Add(this.addDbFieldButton);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.dataGridView1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(661, 336);
            this.panel1.TabIndex = 2;
            // 
            // downButton
            // 
            this.downButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.downButton.Image = global::PropertiesDialogs.Properties.Resources.FillDownHS;
            this.downButton.Location = new System.Drawing.Point(249, 306);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(75, 24);
            this.downButton.TabIndex = 6;
            this.downButton.Text = "Down";
            this.downButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // upButton
            // 
            this.upButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.upButton.Image = global::PropertiesDialogs.Properties.Resources.FillUpHS;
            this.upButton.Location = new System.Drawing.Point(167, 306);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(75, 24);
            this.upButton.TabIndex = 5;
            this.upButton.Text = "Up";
            this.upButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(583, 306);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 24);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // removeRowButton
            // 
            this.removeRowButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeRowButton.Image = global::PropertiesDialogs.Properties.Resources.DeleteHS;
            this.removeRowButton.Location = new System.Drawing.Point(85, 306);
            this.removeRowButton.Name = "removeRowButton";
            this.removeRowButton.Size = new System.Drawing.Size(75, 24);
            this.removeRowButton.TabIndex = 3;
            this.removeRowButton.Text = "Remove";
            this.removeRowButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.removeRowButton.UseVisualStyleBackColor = true;
            this.removeRowButton.Click += new System.EventHandler(this.removeRowButton_Click);
            // 
            // addDbFieldButton
            // 
            this.addDbFieldButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addDbFieldButton.Image = global::PropertiesDialogs.Properties.Resources.NewDocumentHS;
            this.addDbFieldButton.Location = new System.Drawing.Point(4, 306);
            this.addDbFieldButton.Name = "addDbFieldButton";
            this.addDbFieldButton.Size = new System.Drawing.Size(75, 24);
            this.addDbFieldButton.TabIndex = 2;
            this.addDbFieldButton.Text = "Add item";
            this.addDbFieldButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.addDbFieldButton.UseVisualStyleBackColor = true;
            this.addDbFieldButton.Click += new System.EventHandler(this.addDbFieldButton_Click);
            // 
            // PaddingSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(661, 336);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "PaddingSettingsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Data Source Filter Settings";
            this.Load += new System.EventHandler(this.PaddingSettingsDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
