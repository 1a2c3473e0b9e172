/*
 * Lets the user choose and order the data-source columns whose values form an image name, together
 * with a prefix, and stores the choices as name-column rows linked to one image-properties row.
 * The host sets DataSourcePropertyRow and DataSourceProperties, calls LoadColumnList and
 * LoadPrimaryKeyList, and then PreloadValues. That call rebuilds the checked list from the stored
 * rows, with the stored order first and key columns checked by default. AddExpression replaces the
 * stored rows with the list's current order and check states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Common;
using static Common.DataSourceProperties;

namespace PropertiesDialogs
{
    public class ImageNameSelector : UserControl
    {
        private GroupBox groupBox2;
        private Button downButton;
        private Button upButton;
        private ListView columnsListView;
        private TextBox txtPrefix;
        private Label label4;

        /// <summary>
        /// Must be set before PreloadValues or AddExpression. AddExpression dereferences it without
        /// a null check.
        /// </summary>
        public TBL_ImagePropertiesRow DataSourcePropertyRow { get; set; }
        public DataSourceProperties DataSourceProperties { get; set; }

        /// <summary>
        /// Both lists are appended to by the Load methods and never cleared, so calling a loader
        /// twice duplicates its entries.
        /// </summary>
        private readonly List<string> columnsList = new List<string>();
        private readonly List<string> primaryKeyList = new List<string>();

        private IContainer components = null;

        public ImageNameSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Without a row, the list stays empty and the prefix is left untouched.
        /// </summary>
        public void PreloadValues()
        {
            if (DataSourcePropertyRow != null)
            {
                SetAutoNumColumns(DataSourcePropertyRow);
                txtPrefix.Text = DataSourcePropertyRow.ED_PREFIX;
            }
        }

        private void SetAutoNumColumns(TBL_ImagePropertiesRow row)
        {
            columnsListView.Items.Clear();
            // Picks the stored name rows of this property by id. Loading has to come before
            // checking, because the checks are applied to the items just added.
            var columnNames = (ImageColumnNamesRow[])DataSourceProperties.ImageColumnNames.Select(String.Format("IMAGE_PROPERTY_ID='{0}'", row.id));
            LoadAutoColumnNamesByPosition(columnNames);
            CheckAutoColumns(columnNames);
        }

        public void LoadColumnList(List<string> columnsList)
        {
            this.columnsList.AddRange(columnsList);
        }

        public void LoadPrimaryKeyList(List<string> primaryKeyList)
        {
            this.primaryKeyList.AddRange(primaryKeyList);
        }

        /// <summary>
        /// Stored names still present among the current columns come first, in POSITION order. The
        /// remaining columns follow in schema order. Example: stored B at 0 and Z at 1, with
        /// columns A, B, C, gives B, A, C, and Z is dropped. When two rows share a POSITION, the
        /// later one wins, and the other name reappears among the unstored columns.
        /// </summary>
        private void LoadAutoColumnNamesByPosition(IEnumerable<ImageColumnNamesRow> columnNames)
        {
            SortedDictionary<int, String> columns = new SortedDictionary<int, String>();
            foreach (ImageColumnNamesRow autoColumn in columnNames)
            {
                if (columnsList.Contains(autoColumn.COLUMN_NAME))
                {
                    columns[autoColumn.POSITION] = autoColumn.COLUMN_NAME;
                }
            }
            foreach (int key in columns.Keys)
            {
                ListViewItem item = new ListViewItem(columns[key]);
                item.UseItemStyleForSubItems = true;
                columnsListView.Items.Add(item);
            }

            foreach (string column in columnsList)
            {
                if (!columns.ContainsValue(column))
                {
                    ListViewItem item = new ListViewItem(column);
                    item.UseItemStyleForSubItems = true;
                    columnsListView.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// A stored row decides an item's check state by name. A column with no stored row is
        /// checked only if it is a primary key, so a new property with key ID starts with just ID
        /// checked.
        /// </summary>
        private void CheckAutoColumns(IEnumerable<ImageColumnNamesRow> columnNames)
        {
            foreach (ListViewItem item in columnsListView.Items)
            {
                bool isChecked = false;
                bool isStored = false;
                foreach (ImageColumnNamesRow autoColumn in columnNames)
                {
                    if (autoColumn.COLUMN_NAME == item.Text)
                    {
                        isChecked = autoColumn.IS_CHECKED;
                        isStored = true;
                        break;
                    }
                }
                if (!isStored && primaryKeyList.Contains(item.Text))
                {
                    isChecked = true;
                }
                item.Checked = isChecked;
            }
        }

        /// <summary>
        /// Rewrites all name rows for this property. The old rows are removed, and one row is added
        /// per list item, unchecked ones included, with POSITION set to its list index. Positions
        /// therefore run 0..n-1, and reopening the dialog restores both order and checks.
        /// </summary>
        public void AddExpression()
        {
            DataSourcePropertyRow.ED_PREFIX = this.txtPrefix.Text.Trim();

            // Select returns a separate array, so removing rows from the table inside the loop
            // does not disturb the iteration.
            DataRow[] columnNames = DataSourceProperties.ImageColumnNames.Select(String.Format("IMAGE_PROPERTY_ID='{0}'",DataSourcePropertyRow.id));
            foreach (ImageColumnNamesRow row in columnNames)
            {
                DataSourceProperties.ImageColumnNames.RemoveImageColumnNamesRow(row);
                DataSourceProperties.AcceptChanges();
                DataSourceProperties.ImageColumnNames.AcceptChanges();
            }

            int position = 0;
            foreach (ListViewItem item in columnsListView.Items)
            {
                ImageColumnNamesRow row = DataSourceProperties.ImageColumnNames.NewImageColumnNamesRow();
                // Both the parent link and the id column are set, matching the id filter used when
                // reading the rows back.
                row.TBL_ImagePropertiesRow = DataSourcePropertyRow;
                row.COLUMN_NAME = item.Text;
                row.IMAGE_PROPERTY_ID = DataSourcePropertyRow.id;
                row.IS_CHECKED = item.Checked;
                row.POSITION = position;
                DataSourceProperties.ImageColumnNames.AddImageColumnNamesRow(row);
                position++;
            }
            DataSourcePropertyRow.AcceptChanges();
            DataSourceProperties.ImageColumnNames.AcceptChanges();
        }

        /// <summary>
        /// The list allows single selection, so only the first selected item moves. The top item
        /// stays where it is.
        /// </summary>
        private void upButton_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selectedItems = columnsListView.SelectedItems;
            if (selectedItems != null && selectedItems.Count > 0)
            {
                ListViewItem item = selectedItems[0];
                int index = columnsListView.Items.IndexOf(item);
                if (index > 0)
                {
                    columnsListView.Items.RemoveAt(index);
                    columnsListView.Items.Insert(index - 1, item);
                }
            }
        }

        private void downButton_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selectedItems = columnsListView.SelectedItems;
            if (selectedItems != null && selectedItems.Count > 0)
            {
                ListViewItem item = selectedItems[0];
                int index = columnsListView.Items.IndexOf(item);
                // The last item cannot move further down.
                if (index < columnsListView.Items.Count - 1)
                {
                    columnsListView.Items.RemoveAt(index);
                    columnsListView.Items.Insert(index + 1, item);
                }
            }
        }

        /// <summary>
        /// Binary images need no name columns, so this returns true for them. Otherwise it returns
        /// true only when at least one item is checked.
        /// </summary>
        public bool AtleastOneChecked(bool isBinary)
        {
            bool atleastOneChecked = false;
            if (!isBinary)
            {
                foreach (ListViewItem item in columnsListView.Items)
                {
                    if (item.Checked)
                    {
                        atleastOneChecked = true;
                        break;
                    }
                }
            }
            return isBinary ? true : atleastOneChecked;
        }

        public void SetUpUI(bool isBinary)
        {
            columnsListView.Enabled = !isBinary;
            txtPrefix.Enabled = !isBinary;
            upButton.Enabled = !isBinary;
            downButton.Enabled = !isBinary;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column list uses check boxes in List view and allows only one selected item, which
        /// the up and down buttons rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new GroupBox();
            this.columnsListView = new ListView();
            this.txtPrefix = new TextBox();
            this.label4 = new Label();
            this.downButton = new Button();
            this.upButton = new Button();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.downButton);
            this.groupBox2.Controls.Add(this.upButton);
            this.groupBox2.Controls.Add(this.columnsListView);
            this.groupBox2.Controls.Add(this.txtPrefix);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new Point(3, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(471, 196);
            this.groupBox2.TabIndex = 44;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Take name from columns";
            // 
            // columnsListView
            // 
            this.columnsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.columnsListView.CheckBoxes = true;
            this.columnsListView.Location = new Point(6, 19);
            this.columnsListView.MultiSelect = false;
            this.columnsListView.Name = "columnsListView";
            this.columnsListView.Size = new Size(425, 142);
            this.columnsListView.TabIndex = 38;
            this.columnsListView.UseCompatibleStateImageBehavior = false;
            this.columnsListView.View = View.List;
            // 
            // txtPrefix
            // 
            this.txtPrefix.Location = new Point(45, 167);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new Size(216, 20);
            this.txtPrefix.TabIndex = 32;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(6, 170);
            this.label4.Name = "label4";
            this.label4.Size = new Size(33, 13);
            this.label4.TabIndex = 35;
            this.label4.Text = "Prefix";
            // 
            // downButton
            // 
            this.downButton.Image = Properties.Resources.FillDownHS;
            this.downButton.Location = new Point(437, 92);
            this.downButton.Name = "downButton";
            this.downButton.Size = new Size(28, 26);
            this.downButton.TabIndex = 40;
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new EventHandler(this.downButton_Click);
            // 
            // upButton
            // 
            this.upButton.Image = Properties.Resources.FillUpHS;
            this.upButton.Location = new Point(437, 58);
            this.upButton.Name = "upButton";
            this.upButton.Size = new Size(28, 28);
            this.upButton.TabIndex = 39;
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new EventHandler(this.upButton_Click);
            // 
            // ImageNameSelector
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Name = "ImageNameSelector";
            this.Size = new Size(476, 202);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
