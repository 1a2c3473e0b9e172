/*
 * Holds image and label settings in three DataTables whose rows are read and written through typed
 * properties. The constructor builds each table's columns, adds the three tables to the set, and
 * links image rows to their name rows by a relation from id to IMAGE_PROPERTY_ID. Label rows have
 * no relation and point at an image only by the value in RelatedID. Each table overrides row
 * creation so that NewRow yields its typed row class, and each typed row keeps its table to reach
 * the column objects. A typed getter throws when its column holds DBNull, except ED_PREFIX, which
 * reads DBNull as empty.
 */
using System;
using System.Data;

namespace Common
{
    /// <summary>
    /// Typed DataSet of the data-source properties that the dialogs edit, in the style of a
    /// generated one. A typed getter throws StrongTypingException on a stored null.
    /// </summary>
    public partial class DataSourceProperties : DataSet
    {
        /// <summary>
        /// The same object that base.Tables holds, kept so the property can hand it out typed and
        /// rows can reach its columns.
        /// </summary>
        private TBL_ImagePropertiesDataTable tableTBL_ImageProperties;

        private ImageColumnNamesDataTable tableImageColumnNames;

        private TBL_LabelPropertiesDataTable tableTBL_LabelProperties;

        /// <summary>
        /// Kept alongside the entry in Relations. The name row's parent property finds the relation
        /// again by its name.
        /// </summary>
        private DataRelation relationTBL_ImageProperties_ImageColumnNames;

        public DataSourceProperties()
        {
            this.DataSetName = "DataSourceProperties";
            this.tableTBL_ImageProperties = new TBL_ImagePropertiesDataTable();
            base.Tables.Add(this.tableTBL_ImageProperties);
            this.tableImageColumnNames = new ImageColumnNamesDataTable();
            base.Tables.Add(this.tableImageColumnNames);
            this.tableTBL_LabelProperties = new TBL_LabelPropertiesDataTable();
            base.Tables.Add(this.tableTBL_LabelProperties);
            // The name must match the string the name row's parent property looks up. The false
            // argument adds no constraints: a name row may carry an IMAGE_PROPERTY_ID with no
            // image row, and removing an image row leaves its name rows in place. Relations.Add
            // needs both tables already in the set, which the lines above ensure.
            this.relationTBL_ImageProperties_ImageColumnNames = new DataRelation("TBL_ImageProperties_ImageColumnNames",
                new DataColumn[] { this.tableTBL_ImageProperties.idColumn },
                new DataColumn[] { this.tableImageColumnNames.IMAGE_PROPERTY_IDColumn }, false);
            this.Relations.Add(this.relationTBL_ImageProperties_ImageColumnNames);
        }

        public TBL_ImagePropertiesDataTable TBL_ImageProperties
        {
            get { return this.tableTBL_ImageProperties; }
        }

        public ImageColumnNamesDataTable ImageColumnNames
        {
            get { return this.tableImageColumnNames; }
        }

        public TBL_LabelPropertiesDataTable TBL_LabelProperties
        {
            get { return this.tableTBL_LabelProperties; }
        }

        /// <summary>
        /// Every typed getter except ED_PREFIX reads through here. For example, reading DATA_SOURCE
        /// of a row that only had id set throws StrongTypingException naming that column and table.
        /// Otherwise the value comes back boxed in the column's DataType, so the getter's unboxing
        /// cast matches.
        /// </summary>
        private static object GetTypedValue(DataRow row, DataColumn column)
        {
            object value = row[column];
            // DBNull.Value is a single shared instance, so a reference comparison is enough.
            if (value == DBNull.Value)
            {
                throw new StrongTypingException("The value for column '" + column.ColumnName + "' in table '" + column.Table.TableName + "' is DBNull.", null);
            }
            return value;
        }

        /// <summary>
        /// Creates a column with no expression, mapped as an XML element, adds it to the table and
        /// returns it so the constructor can keep it in the matching property.
        /// </summary>
        private static DataColumn AddColumn(DataTable table, string columnName, Type dataType)
        {
            DataColumn column = new DataColumn(columnName, dataType, null, MappingType.Element);
            table.Columns.Add(column);
            return column;
        }

        public partial class TBL_ImagePropertiesDataTable : DataTable
        {
            public TBL_ImagePropertiesDataTable()
            {
                this.TableName = "TBL_ImageProperties";
                this.idColumn = AddColumn(this, "id", typeof(int));
                this.DATA_SOURCEColumn = AddColumn(this, "DATA_SOURCE", typeof(int));
                this.DS_COLUMN_NAMEColumn = AddColumn(this, "DS_COLUMN_NAME", typeof(string));
                this.DS_COLUMN_TYPEColumn = AddColumn(this, "DS_COLUMN_TYPE", typeof(int));
                this.DS_INIT_PATHColumn = AddColumn(this, "DS_INIT_PATH", typeof(string));
                this.ED_IMAGE_EXTENSIONColumn = AddColumn(this, "ED_IMAGE_EXTENSION", typeof(string));
                this.ED_SAVE_FULL_PATHColumn = AddColumn(this, "ED_SAVE_FULL_PATH", typeof(bool));
                this.ED_PREFIXColumn = AddColumn(this, "ED_PREFIX", typeof(string));
                // The constraint is also the primary key. The id column then rejects null, and
                // adding a second row with an id already present throws ConstraintException.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { this.idColumn }, true));
            }

            /// <summary>
            /// Get-only properties set once in the constructor, used by the rows as indexer keys.
            /// </summary>
            internal DataColumn idColumn { get; }
            internal DataColumn DATA_SOURCEColumn { get; }
            internal DataColumn DS_COLUMN_NAMEColumn { get; }
            internal DataColumn DS_COLUMN_TYPEColumn { get; }
            internal DataColumn DS_INIT_PATHColumn { get; }
            internal DataColumn ED_IMAGE_EXTENSIONColumn { get; }
            internal DataColumn ED_SAVE_FULL_PATHColumn { get; }
            internal DataColumn ED_PREFIXColumn { get; }

            /// <summary>
            /// Makes NewRow return a TBL_ImagePropertiesRow, which the casts callers apply to
            /// NewRow's result rely on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TBL_ImagePropertiesRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(TBL_ImagePropertiesRow);
            }
        }

        public partial class ImageColumnNamesDataTable : DataTable
        {
            /// <summary>
            /// No key or unique constraint here. Two name rows for the same image and column can
            /// coexist, and the order among an image's names comes only from POSITION.
            /// </summary>
            public ImageColumnNamesDataTable()
            {
                this.TableName = "ImageColumnNames";
                this.IMAGE_PROPERTY_IDColumn = AddColumn(this, "IMAGE_PROPERTY_ID", typeof(int));
                this.COLUMN_NAMEColumn = AddColumn(this, "COLUMN_NAME", typeof(string));
                this.IS_CHECKEDColumn = AddColumn(this, "IS_CHECKED", typeof(bool));
                this.POSITIONColumn = AddColumn(this, "POSITION", typeof(int));
            }

            internal DataColumn IMAGE_PROPERTY_IDColumn { get; }
            internal DataColumn COLUMN_NAMEColumn { get; }
            internal DataColumn IS_CHECKEDColumn { get; }
            internal DataColumn POSITIONColumn { get; }

            /// <summary>
            /// NewRow builds through NewRowFromBuilder, so the cast holds. The row stays detached
            /// until it is added.
            /// </summary>
            public ImageColumnNamesRow NewImageColumnNamesRow()
            {
                return (ImageColumnNamesRow)this.NewRow();
            }

            public void AddImageColumnNamesRow(ImageColumnNamesRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Rows.Remove takes the row out at once, like Delete followed by AcceptChanges, so the
            /// removal is not counted by HasChanges.
            /// </summary>
            public void RemoveImageColumnNamesRow(ImageColumnNamesRow row)
            {
                this.Rows.Remove(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ImageColumnNamesRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ImageColumnNamesRow);
            }
        }

        public partial class TBL_LabelPropertiesDataTable : DataTable
        {
            /// <summary>
            /// No key and no relation. Several rules may share a RelatedID, and the link to an
            /// image is by value only.
            /// </summary>
            public TBL_LabelPropertiesDataTable()
            {
                this.TableName = "TBL_LabelProperties";
                this.RelatedIDColumn = AddColumn(this, "RelatedID", typeof(int));
                this.DATA_LENGHTColumn = AddColumn(this, "DATA_LENGHT", typeof(int));
                this.DATA_COLUMN_NAMEColumn = AddColumn(this, "DATA_COLUMN_NAME", typeof(string));
                this.PADDING_DIRECTIONColumn = AddColumn(this, "PADDING_DIRECTION", typeof(string));
                this.PADDING_CHARColumn = AddColumn(this, "PADDING_CHAR", typeof(string));
                this.CUT_DIRECTIONColumn = AddColumn(this, "CUT_DIRECTION", typeof(string));
                this.PREFIX_VALUEColumn = AddColumn(this, "PREFIX_VALUE", typeof(string));
                this.SUFFIX_VALUEColumn = AddColumn(this, "SUFFIX_VALUE", typeof(string));
                this.IS_REVERT_DATAColumn = AddColumn(this, "IS_REVERT_DATA", typeof(bool));
            }

            internal DataColumn RelatedIDColumn { get; }
            internal DataColumn DATA_LENGHTColumn { get; }
            internal DataColumn DATA_COLUMN_NAMEColumn { get; }
            internal DataColumn PADDING_DIRECTIONColumn { get; }
            internal DataColumn PADDING_CHARColumn { get; }
            internal DataColumn CUT_DIRECTIONColumn { get; }
            internal DataColumn PREFIX_VALUEColumn { get; }
            internal DataColumn SUFFIX_VALUEColumn { get; }
            internal DataColumn IS_REVERT_DATAColumn { get; }

            public TBL_LabelPropertiesRow NewTBL_LabelPropertiesRow()
            {
                return (TBL_LabelPropertiesRow)this.NewRow();
            }

            public void AddTBL_LabelPropertiesRow(TBL_LabelPropertiesRow row)
            {
                this.Rows.Add(row);
            }

            public void RemoveTBL_LabelPropertiesRow(TBL_LabelPropertiesRow row)
            {
                this.Rows.Remove(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TBL_LabelPropertiesRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(TBL_LabelPropertiesRow);
            }
        }

        public partial class TBL_ImagePropertiesRow : DataRow
        {
            /// <summary>
            /// Set in the constructor, which runs when NewRow builds the row. Each property reaches
            /// its column through it without casting Table again.
            /// </summary>
            private TBL_ImagePropertiesDataTable tableTBL_ImageProperties;

            internal TBL_ImagePropertiesRow(DataRowBuilder rb) : base(rb)
            {
                this.tableTBL_ImageProperties = (TBL_ImagePropertiesDataTable)this.Table;
            }

            public int id
            {
                get { return (int)GetTypedValue(this, this.tableTBL_ImageProperties.idColumn); }
                set { this[this.tableTBL_ImageProperties.idColumn] = value; }
            }

            public int DATA_SOURCE
            {
                get { return (int)GetTypedValue(this, this.tableTBL_ImageProperties.DATA_SOURCEColumn); }
                set { this[this.tableTBL_ImageProperties.DATA_SOURCEColumn] = value; }
            }

            public string DS_COLUMN_NAME
            {
                get { return (string)GetTypedValue(this, this.tableTBL_ImageProperties.DS_COLUMN_NAMEColumn); }
                set { this[this.tableTBL_ImageProperties.DS_COLUMN_NAMEColumn] = value; }
            }

            /// <summary>
            /// Holds an ImageColumnType as its int, so the getter gives the raw number, for example
            /// 1 for Path.
            /// </summary>
            public int DS_COLUMN_TYPE
            {
                get { return (int)GetTypedValue(this, this.tableTBL_ImageProperties.DS_COLUMN_TYPEColumn); }
                set { this[this.tableTBL_ImageProperties.DS_COLUMN_TYPEColumn] = value; }
            }

            public string DS_INIT_PATH
            {
                get { return (string)GetTypedValue(this, this.tableTBL_ImageProperties.DS_INIT_PATHColumn); }
                set { this[this.tableTBL_ImageProperties.DS_INIT_PATHColumn] = value; }
            }

            public string ED_IMAGE_EXTENSION
            {
                get { return (string)GetTypedValue(this, this.tableTBL_ImageProperties.ED_IMAGE_EXTENSIONColumn); }
                set { this[this.tableTBL_ImageProperties.ED_IMAGE_EXTENSIONColumn] = value; }
            }

            public bool ED_SAVE_FULL_PATH
            {
                get { return (bool)GetTypedValue(this, this.tableTBL_ImageProperties.ED_SAVE_FULL_PATHColumn); }
                set { this[this.tableTBL_ImageProperties.ED_SAVE_FULL_PATHColumn] = value; }
            }

            /// <summary>
            /// A stored null reads as an empty prefix, as the name list's PreloadValues shows it
            /// outside any guard.
            /// </summary>
            public string ED_PREFIX
            {
                get
                {
                    object value = this[this.tableTBL_ImageProperties.ED_PREFIXColumn];
                    // A stored string is returned as is; only DBNull turns into an empty string.
                    return value == DBNull.Value ? string.Empty : (string)value;
                }
                set { this[this.tableTBL_ImageProperties.ED_PREFIXColumn] = value; }
            }
        }

        public partial class ImageColumnNamesRow : DataRow
        {
            private ImageColumnNamesDataTable tableImageColumnNames;

            internal ImageColumnNamesRow(DataRowBuilder rb) : base(rb)
            {
                this.tableImageColumnNames = (ImageColumnNamesDataTable)this.Table;
            }

            public int IMAGE_PROPERTY_ID
            {
                get { return (int)GetTypedValue(this, this.tableImageColumnNames.IMAGE_PROPERTY_IDColumn); }
                set { this[this.tableImageColumnNames.IMAGE_PROPERTY_IDColumn] = value; }
            }

            public string COLUMN_NAME
            {
                get { return (string)GetTypedValue(this, this.tableImageColumnNames.COLUMN_NAMEColumn); }
                set { this[this.tableImageColumnNames.COLUMN_NAMEColumn] = value; }
            }

            public bool IS_CHECKED
            {
                get { return (bool)GetTypedValue(this, this.tableImageColumnNames.IS_CHECKEDColumn); }
                set { this[this.tableImageColumnNames.IS_CHECKEDColumn] = value; }
            }

            public int POSITION
            {
                get { return (int)GetTypedValue(this, this.tableImageColumnNames.POSITIONColumn); }
                set { this[this.tableImageColumnNames.POSITIONColumn] = value; }
            }

            /// <summary>
            /// The getter finds, through the relation looked up by name, the image row whose id
            /// equals this row's IMAGE_PROPERTY_ID. The setter copies the given row's id into
            /// IMAGE_PROPERTY_ID. The name must stay the one given in the set's constructor.
            /// </summary>
            public TBL_ImagePropertiesRow TBL_ImagePropertiesRow
            {
                get { return (TBL_ImagePropertiesRow)this.GetParentRow(this.Table.ParentRelations["TBL_ImageProperties_ImageColumnNames"]); }
                set { this.SetParentRow(value, this.Table.ParentRelations["TBL_ImageProperties_ImageColumnNames"]); }
            }
        }

        public partial class TBL_LabelPropertiesRow : DataRow
        {
            private TBL_LabelPropertiesDataTable tableTBL_LabelProperties;

            internal TBL_LabelPropertiesRow(DataRowBuilder rb) : base(rb)
            {
                this.tableTBL_LabelProperties = (TBL_LabelPropertiesDataTable)this.Table;
            }

            /// <summary>
            /// A plain int matched against an image's id; nothing checks that such an image exists.
            /// </summary>
            public int RelatedID
            {
                get { return (int)GetTypedValue(this, this.tableTBL_LabelProperties.RelatedIDColumn); }
                set { this[this.tableTBL_LabelProperties.RelatedIDColumn] = value; }
            }

            public int DATA_LENGHT
            {
                get { return (int)GetTypedValue(this, this.tableTBL_LabelProperties.DATA_LENGHTColumn); }
                set { this[this.tableTBL_LabelProperties.DATA_LENGHTColumn] = value; }
            }

            public string DATA_COLUMN_NAME
            {
                get { return (string)GetTypedValue(this, this.tableTBL_LabelProperties.DATA_COLUMN_NAMEColumn); }
                set { this[this.tableTBL_LabelProperties.DATA_COLUMN_NAMEColumn] = value; }
            }

            public string PADDING_DIRECTION
            {
                get { return (string)GetTypedValue(this, this.tableTBL_LabelProperties.PADDING_DIRECTIONColumn); }
                set { this[this.tableTBL_LabelProperties.PADDING_DIRECTIONColumn] = value; }
            }

            public string PADDING_CHAR
            {
                get { return (string)GetTypedValue(this, this.tableTBL_LabelProperties.PADDING_CHARColumn); }
                set { this[this.tableTBL_LabelProperties.PADDING_CHARColumn] = value; }
            }

            public string CUT_DIRECTION
            {
                get { return (string)GetTypedValue(this, this.tableTBL_LabelProperties.CUT_DIRECTIONColumn); }
                set { this[this.tableTBL_LabelProperties.CUT_DIRECTIONColumn] = value; }
            }

            public string PREFIX_VALUE
            {
                get { return (string)GetTypedValue(this, this.tableTBL_LabelProperties.PREFIX_VALUEColumn); }
                set { this[this.tableTBL_LabelProperties.PREFIX_VALUEColumn] = value; }
            }

            public string SUFFIX_VALUE
            {
                get { return (string)GetTypedValue(this, this.tableTBL_LabelProperties.SUFFIX_VALUEColumn); }
                set { this[this.tableTBL_LabelProperties.SUFFIX_VALUEColumn] = value; }
            }

            public bool IS_REVERT_DATA
            {
                get { return (bool)GetTypedValue(this, this.tableTBL_LabelProperties.IS_REVERT_DATAColumn); }
                set { this[this.tableTBL_LabelProperties.IS_REVERT_DATAColumn] = value; }
            }
        }
    }
}
