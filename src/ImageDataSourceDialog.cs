/*
 * Edits one image-properties row whose image comes from a column of the project's data source.
 * When the form loads, it reads the schema of the first configured query to list the columns and
 * primary keys, fills the column-type list, and copies the row's stored values into the controls.
 * It also passes the column and key lists to the embedded ImageNameSelector. The host must set
 * ConnectionSettings, DataSourcePropertyRow, DataSourceProperties and ImagePanel before showing
 * the dialog. OK runs three steps in order: the name-column check, the path-conflict check, then
 * writing the controls into the row. DialogResult becomes OK only if all three pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using Common;
using static Common.DataSourceProperties;
using Common.Enums;
using log4net;

namespace PropertiesDialogs
{
    public class ImageDataSourceDialog : Form, IDataSourcePropertiesDialog
    {
        private ILog log = Logger.Instance;

        /// <summary>
        /// Used when ImagePanel is Form. {0} is the column name, {1} the path typed in the dialog
        /// and {2} the path already recorded for that column.
        /// </summary>
        private const string PathValidationMessageForForm = "Defined path differs from used in Card Images with the same Source \"{0}\".\r\n" +
                                                            "\"Yes\" Keep the different location (\"{1}\").\r\n" +
                                                            "\"No\" Make location the same as in Card (\"{2}\")";

        /// <summary>
        /// Used when ImagePanel is Card. It has the same placeholders as the Form message: column,
        /// typed path, recorded path.
        /// </summary>
        private const string PathValidationMessageForCard = "Defined path differs from used in other Card Images with the same Source \"{0}\".\r\n" +
                                                           "\"Yes\" Set the new location for all(\"{1}\").\r\n" +
                                                           "\"No\" Make location the same as in others(\"{2}\")";

        private FolderBrowserDialog folderBrowserDialog1;
        private Panel panel1;
        private Button butCancel;
        private Button butOk;
        private GroupBox gbDataSource;
        private CheckBox chSaveFullPath;
        private Label label2;
        private ComboBox cmbFileExtension;
        private Label label1;
        private ComboBox cmbColumnTypes;
        private Label label7;
        private Button butBrowse;
        private TextBox txtInitPath;
        private Label lblColumn;
        private ComboBox cmbDSColumns;
        private ImageNameSelector imageNameSelector;

        public TBL_ImagePropertiesRow DataSourcePropertyRow { get; set; }

        public PanelTypes ImagePanel { get; set; } 

        /// <summary>
        /// Read by LoadDataSource before its try block, so it has to be assigned before the form
        /// loads.
        /// </summary>
        private ProjectConnectionSettings connectionSettings = null;

        /// <summary>
        /// Becomes true only when the user answers Yes to a path conflict, keeping a path that
        /// differs from the recorded one.
        /// </summary>
        private bool newLocationSet = false;

        /// <summary>
        /// ValidateInitPathValue skips the conflict prompt when the selected column equals this
        /// name and that column's recorded location count is 1.
        /// </summary>
        public string OldImageColumnName = "";

        public ProjectConnectionSettings ConnectionSettings
        {
            set { connectionSettings = value; }
        }

        /// <summary>
        /// Filled from the query schema by LoadDataSource and then copied into the name selector by
        /// PreloadValues.
        /// </summary>
        private readonly List<string> columnsList = new List<string>();
        private readonly List<string> primaryKeyList = new List<string>();

        private IContainer components = null;

        public DataSourceProperties FilterExpression
        {
            get { return null; }
            set { }
        }

        public string CaptionText
        {
            set { Text = value; }
        }

        public DataSourceProperties DataSourceProperties { get; set; }

        /// <summary>
        /// Maps column name to (recorded location, number of images using it). When this is null,
        /// the path check is skipped.
        /// </summary>
        public Dictionary<string, KeyValuePair<string, int>> CardImagesSourceWithPath { get; set; }

        public bool NewLocationSet => newLocationSet;

        /// <summary>
        /// The first file type in the list is selected by default. A read-only dialog disables all
        /// inputs and OK, leaving only Cancel active.
        /// </summary>
        public ImageDataSourceDialog(bool editable)
        {
            this.InitializeComponent();
            this.cmbFileExtension.SelectedIndex = 0;
            if (!editable)
            {
                gbDataSource.Enabled = false;
                imageNameSelector.Enabled = false;
                butOk.Enabled = false;
            }
        }

        /// <summary>
        /// When loading fails, the dialog has already been cancelled, so the selector is neither
        /// wired nor preloaded.
        /// </summary>
        private void ImageDataSourceDialog_Load(object sender, EventArgs e)
        {
            if (LoadDataSource())
            {
                imageNameSelector.DataSourcePropertyRow = DataSourcePropertyRow;
                imageNameSelector.DataSourceProperties = DataSourceProperties;

                PreloadValues();
            }
        }

        private void PreloadValues()
        {
            if (DataSourcePropertyRow != null)
            {
                // The stored type value is used directly as an index into the list, which holds
                // the enum names in declaration order.
                this.cmbColumnTypes.SelectedIndex = this.DataSourcePropertyRow.DS_COLUMN_TYPE;
                this.txtInitPath.Text = DataSourcePropertyRow.DS_INIT_PATH;
                this.cmbDSColumns.SelectedItem = DataSourcePropertyRow.DS_COLUMN_NAME;
                // If reading either of these values fails, the control keeps its default.
                try
                {
                    this.cmbFileExtension.Text = DataSourcePropertyRow.ED_IMAGE_EXTENSION;
                    this.chSaveFullPath.Checked = DataSourcePropertyRow.ED_SAVE_FULL_PATH;
                }
                catch { }

                // This has to run after LoadDataSource has filled both lists. The selector filters
                // the stored name columns against the column list and pre-checks the key columns.
                imageNameSelector.LoadColumnList(columnsList);
                imageNameSelector.LoadPrimaryKeyList(primaryKeyList);
                imageNameSelector.PreloadValues();
            }
        }

        /// <summary>
        /// FillSchema fetches column metadata and the primary key without reading rows. A column
        /// named PHOTO in any letter case is selected by default; otherwise the first column is.
        /// For example, columns ID, NAME, Photo select index 2. On any error, the method shows the
        /// message, cancels the dialog and returns false.
        /// </summary>
        private bool LoadDataSource()
        {
            columnsList.Clear();

            bool ok = true;
            DbFactoryProvider factory = new DbFactoryProvider(connectionSettings.ProviderName);
            DbConnection conn = factory.GetConnection();
            DbCommand cmd = null;
            DbDataAdapter adapter = null;
            try
            {
                conn.ConnectionString = connectionSettings.ConnectionString;
                conn.Open();

                cmd = conn.CreateCommand();
                //take first command
                cmd.CommandText = connectionSettings.QueryStrings[0];
                cmd.CommandType = System.Data.CommandType.Text;

                adapter = factory.GetDataAdapter();
                adapter.SelectCommand = cmd;

                System.Data.DataSet ds = new System.Data.DataSet();
                adapter.FillSchema(ds, System.Data.SchemaType.Source);

                // With no table or no columns, the image-column list stays empty, but the column
                // types are still listed.
                if (ds.Tables.Count > 0 && ds.Tables[0].Columns.Count > 0)
                {
                    int photoIndex = 0;
                    foreach (System.Data.DataColumn dc in ds.Tables[0].Columns)
                    {
                        columnsList.Add(dc.ColumnName);
                        int index = cmbDSColumns.Items.Add(dc.ColumnName);
                        if (dc.ColumnName.ToUpper() == "PHOTO")
                        {
                            photoIndex = index;
                        }
                    }
                    cmbDSColumns.SelectedIndex = photoIndex;
                    if (ds.Tables[0].PrimaryKey != null)
                    {
                        for (int i = 0; i < ds.Tables[0].PrimaryKey.Length; i++)
                        {
                            primaryKeyList.Add(ds.Tables[0].PrimaryKey[i].ColumnName);
                        }
                    }
                }

                foreach (string name in Enum.GetNames(typeof(ImageColumnType)))
                    cmbColumnTypes.Items.Add(name);

                // This selects the second type name and raises SelectedIndexChanged, which runs
                // SetUpUI. PreloadValues later overrides the selection when a row exists.
                cmbColumnTypes.SelectedIndex = 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "connection error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting DialogResult while the modal dialog is loading closes it.
                btnCancel_Click(null, null);
                ok = false;
            }
            finally
            {
                conn.Dispose();
            }

            return ok;
        }

        /// <summary>
        /// Copies the controls into the row and then replaces the name columns. Errors are logged
        /// and shown, and false keeps the dialog open.
        /// </summary>
        private bool AddExpression()
        {
            try
            {
                // Throwing here routes a missing row into the same logged error box, and false is
                // returned.
                if (DataSourcePropertyRow == null)
                {
                    throw new Exception("Data source filter is not set");
                }

                DataSourcePropertyRow.DATA_SOURCE = 0;
                DataSourcePropertyRow.DS_COLUMN_NAME = cmbDSColumns.Text;
                // Turns the list position into the enum's underlying value at that position. Index
                // 1, for example, stores the value of the second declared member.
                DataSourcePropertyRow.DS_COLUMN_TYPE = Convert.ToInt32(Enum.GetValues(typeof(ImageColumnType)).GetValue(this.cmbColumnTypes.SelectedIndex));
                DataSourcePropertyRow.DS_INIT_PATH = this.txtInitPath.Text;
                DataSourcePropertyRow.ED_IMAGE_EXTENSION = this.cmbFileExtension.Text;
                DataSourcePropertyRow.ED_SAVE_FULL_PATH = this.chSaveFullPath.Checked;
                // Commits the row edits before the selector removes and re-adds the name rows for
                // this row's id.
                DataSourcePropertyRow.AcceptChanges();
                DataSourceProperties.ImageColumnNames.AcceptChanges();

                imageNameSelector.AddExpression();
            }
            catch (Exception ex)
            {
                log.Debug(ex); 
                MessageBox.Show("Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A binary column needs no name columns, so for binary the check always passes. If any
            // of the three steps fails, DialogResult stays unset and the dialog remains open.
            if (imageNameSelector.AtleastOneChecked(((string)cmbColumnTypes.SelectedItem).ToUpper() == "BINARY"))
            {
                if (this.ValidateInitPathValue())
                {
                    if (this.AddExpression())
                    {
                        this.DialogResult = DialogResult.OK;
                    }
                }
            }
            else
            {
                CommonDialogs.ShowErrorBox("Atleast one column for name must be selected.");
            }
        }

        /// <summary>
        /// Returns true when there is no map, no entry matches the selected column, or the path is
        /// unchanged. It also returns true when the entry is used once and the column was not
        /// switched to it. Otherwise it asks the user and returns on the first matching entry.
        /// Example: the map holds PHOTO→("a", 2) and the user typed "b". Yes keeps "b" and sets
        /// newLocationSet, No puts "a" back, and Cancel returns false. A panel that is neither Card
        /// nor Form throws.
        /// </summary>
        private bool ValidateInitPathValue()
        {
            if (CardImagesSourceWithPath != null)
            {
                string message;
                switch (ImagePanel)
                {
                    case PanelTypes.Card: 
                        message = PathValidationMessageForCard;
                        break;
                    case PanelTypes.Form:
                        message = PathValidationMessageForForm;
                        break;
                    default: throw new ArgumentException("Image location (Panel) not set"); 
                }


                foreach (var path in CardImagesSourceWithPath)
                {
                    string columnName = path.Key;
                    string location = path.Value.Key;
                    int locationCount = path.Value.Value;
                    if (cmbDSColumns.Text.Equals(columnName))
                    {
                        if (!txtInitPath.Text.Equals(location))
                        {
                            // A count above 1 means other images share this column's location, and
                            // a different old name means the user switched to this column.
                            if (locationCount > 1 || OldImageColumnName != columnName)
                            {
                                DialogResult result = MessageBox.Show(String.Format(message, columnName, txtInitPath.Text, location),
                                    "Initial Path conflict", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                                if (result == DialogResult.Yes)
                                {
                                    newLocationSet = true;
                                    return true;
                                }
                                else
                                {
                                    if (result == DialogResult.No)
                                    {
                                        // Writing the recorded location into the textbox makes
                                        // AddExpression store that location instead of the typed
                                        // one.
                                        txtInitPath.Text = location;
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void butBrowse_Click(object sender, EventArgs e)
        {
            // The folder browser starts from the path currently typed.
            this.folderBrowserDialog1.SelectedPath = this.txtInitPath.Text;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                this.txtInitPath.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        private void cmbColumnTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetUpUI();
        }

        /// <summary>
        /// Binary images take no file path, extension or name columns, so those controls, including
        /// the selector's, are disabled when the type is BINARY.
        /// </summary>
        private void SetUpUI()
        {
            bool isBinary = ((string)cmbColumnTypes.SelectedItem).ToUpper() == "BINARY";
            imageNameSelector.SetUpUI(isBinary);
            chSaveFullPath.Enabled = !isBinary;
            txtInitPath.Enabled = !isBinary;
            butBrowse.Enabled = !isBinary;
            cmbFileExtension.Enabled = !isBinary;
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
        /// Besides layout, this wires Load, OK, Cancel, Browse and the column-type change to their
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.panel1 = new Panel();
            this.imageNameSelector = new ImageNameSelector();
            this.butCancel = new Button();
            this.butOk = new Button();
            this.gbDataSource = new GroupBox();
            this.chSaveFullPath = new CheckBox();
            this.cmbFileExtension = new ComboBox();
            this.label1 = new Label();
            this.cmbColumnTypes = new ComboBox();
            this.butBrowse = new Button();
            this.txtInitPath = new TextBox();
            this.lblColumn = new Label();
            this.cmbDSColumns = new ComboBox();
            this.label7 = new Label();
            this.label2 = new Label();
            this.panel1.SuspendLayout();
            this.gbDataSource.SuspendLayout();
            this.SuspendLayout();
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.SelectedPath = "folderBrowserDialog1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.imageNameSelector);
            this.panel1.Controls.Add(this.butCancel);
            this.panel1.Controls.Add(this.butOk);
            this.panel1.Controls.Add(this.gbDataSource);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(492, 397);
            this.panel1.TabIndex = 43;
            // 
            // imageNameSelector
            // 
            this.imageNameSelector.DataSourceProperties = null;
            this.imageNameSelector.DataSourcePropertyRow = null;
            this.imageNameSelector.Location = new Point(8, 157);
            this.imageNameSelector.Name = "imageNameSelector";
            this.imageNameSelector.Size = new Size(481, 203);
            this.imageNameSelector.TabIndex = 46;
            // 
            // butCancel
            // 
            this.butCancel.Anchor = AnchorStyles.Bottom;
            this.butCancel.Location = new Point(254, 366);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new Size(75, 23);
            this.butCancel.TabIndex = 45;
            this.butCancel.Text = "Cancel";
            this.butCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // butOk
            // 
            this.butOk.Anchor = AnchorStyles.Bottom;
            this.butOk.Location = new Point(164, 366);
            this.butOk.Name = "butOk";
            this.butOk.Size = new Size(75, 23);
            this.butOk.TabIndex = 44;
            this.butOk.Text = "OK";
            this.butOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // gbDataSource
            // 
            this.gbDataSource.Controls.Add(this.chSaveFullPath);
            this.gbDataSource.Controls.Add(this.cmbFileExtension);
            this.gbDataSource.Controls.Add(this.label1);
            this.gbDataSource.Controls.Add(this.cmbColumnTypes);
            this.gbDataSource.Controls.Add(this.butBrowse);
            this.gbDataSource.Controls.Add(this.txtInitPath);
            this.gbDataSource.Controls.Add(this.lblColumn);
            this.gbDataSource.Controls.Add(this.cmbDSColumns);
            this.gbDataSource.Controls.Add(this.label7);
            this.gbDataSource.Controls.Add(this.label2);
            this.gbDataSource.FlatStyle = FlatStyle.Flat;
            this.gbDataSource.Location = new Point(8, 12);
            this.gbDataSource.Name = "gbDataSource";
            this.gbDataSource.Size = new Size(471, 139);
            this.gbDataSource.TabIndex = 1;
            this.gbDataSource.TabStop = false;
            this.gbDataSource.Text = "Data Source";
            // 
            // chSaveFullPath
            // 
            this.chSaveFullPath.AutoSize = true;
            this.chSaveFullPath.Location = new Point(6, 108);
            this.chSaveFullPath.Name = "chSaveFullPath";
            this.chSaveFullPath.Size = new Size(91, 17);
            this.chSaveFullPath.TabIndex = 44;
            this.chSaveFullPath.Text = "Save full path";
            this.chSaveFullPath.UseVisualStyleBackColor = true;
            // 
            // cmbFileExtension
            // 
            this.cmbFileExtension.Cursor = Cursors.WaitCursor;
            this.cmbFileExtension.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFileExtension.Items.AddRange(new object[] {
            "JPG",
            "GIF",
            "TIFF",
            "BMP",
            "PNG"});
            this.cmbFileExtension.Location = new Point(392, 82);
            this.cmbFileExtension.Name = "cmbFileExtension";
            this.cmbFileExtension.Size = new Size(73, 21);
            this.cmbFileExtension.TabIndex = 42;
            this.cmbFileExtension.UseWaitCursor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(227, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(69, 13);
            this.label1.TabIndex = 23;
            this.label1.Text = "Column Type";
            // 
            // cmbColumnTypes
            // 
            this.cmbColumnTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbColumnTypes.FormattingEnabled = true;
            this.cmbColumnTypes.Location = new Point(228, 35);
            this.cmbColumnTypes.Name = "cmbColumnTypes";
            this.cmbColumnTypes.Size = new Size(121, 21);
            this.cmbColumnTypes.TabIndex = 22;
            this.cmbColumnTypes.SelectedIndexChanged += new EventHandler(this.cmbColumnTypes_SelectedIndexChanged);
            // 
            // butBrowse
            // 
            this.butBrowse.Location = new Point(311, 81);
            this.butBrowse.Name = "butBrowse";
            this.butBrowse.Size = new Size(75, 23);
            this.butBrowse.TabIndex = 20;
            this.butBrowse.Text = "Browse";
            this.butBrowse.Click += new EventHandler(this.butBrowse_Click);
            // 
            // txtInitPath
            // 
            this.txtInitPath.Location = new Point(4, 82);
            this.txtInitPath.Name = "txtInitPath";
            this.txtInitPath.Size = new Size(301, 20);
            this.txtInitPath.TabIndex = 19;
            // 
            // lblColumn
            // 
            this.lblColumn.AutoSize = true;
            this.lblColumn.Location = new Point(3, 16);
            this.lblColumn.Name = "lblColumn";
            this.lblColumn.Size = new Size(73, 13);
            this.lblColumn.TabIndex = 1;
            this.lblColumn.Text = "Image column";
            // 
            // cmbDSColumns
            // 
            this.cmbDSColumns.FormattingEnabled = true;
            this.cmbDSColumns.Location = new Point(6, 35);
            this.cmbDSColumns.Name = "cmbDSColumns";
            this.cmbDSColumns.Size = new Size(167, 21);
            this.cmbDSColumns.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(3, 66);
            this.label7.Name = "label7";
            this.label7.Size = new Size(64, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "Image  Path";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(389, 66);
            this.label2.Name = "label2";
            this.label2.Size = new Size(50, 13);
            this.label2.TabIndex = 43;
            this.label2.Text = "File Type";
            // 
            // ImageDataSourceDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(492, 397);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ImageDataSourceDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Image Data Source";
            this.Load += new EventHandler(this.ImageDataSourceDialog_Load);
            this.panel1.ResumeLayout(false);
            this.gbDataSource.ResumeLayout(false);
            this.gbDataSource.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
