/*
 * Builds a SQLite file holding an EMPLOYEES table and fills a DataSourceProperties set with one
 * image row, three name rows for it and two label rules. It then opens the image dialog and the
 * padding dialog in turn on those rows. Both dialogs get the same settings and the same set, so
 * the padding dialog sees whatever the image dialog saved. Each printed value is read back from
 * the set after its dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using Common.Enums;
using static Common.DataSourceProperties;

namespace PropertiesDialogs.Example
{
    /// <summary>
    /// Opens both dialogs as the designer program does, on a SQLite file made here, and prints what
    /// each one saved. The optional argument is the file's path.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms dialogs need a single-threaded apartment on the main thread.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Without an argument the file sits in the temp folder under a fixed name, so later
            // runs reuse the same file.
            var settings = new ProjectConnectionSettings
            {
                ProviderName = "Mono.Data.Sqlite",
                ConnectionString = "Data Source=" + (args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "properties-dialogs-example.db"))
            };
            settings.QueryStrings.Add("SELECT * FROM EMPLOYEES");
            // The factory is looked up by the provider's invariant name, which must be registered.
            // The connection only creates the table and is disposed before any dialog opens.
            using (DbConnection conn = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection())
            {
                conn.ConnectionString = settings.ConnectionString;
                conn.Open();
                DbCommand cmd = conn.CreateCommand();
                // IF NOT EXISTS lets a second run on the same file pass. Its columns are the ones
                // that the image row and the name rows below refer to.
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS EMPLOYEES (ID INTEGER PRIMARY KEY, PHOTO BLOB, FIRST_NAME VARCHAR(20), LAST_NAME VARCHAR(30), BADGE CHAR(6))";
                cmd.ExecuteNonQuery();
            }

            var properties = new DataSourceProperties();
            string folder = Path.Combine(Path.GetTempPath(), "photos");
            var image = (TBL_ImagePropertiesRow)properties.TBL_ImageProperties.NewRow();
            image.id = 1;
            image.DATA_SOURCE = 0;
            image.DS_COLUMN_NAME = "PHOTO";
            // The enum is stored as its int, here 1, and the print after the dialog casts it back
            // to the name Path.
            image.DS_COLUMN_TYPE = (int)ImageColumnType.Path;
            image.DS_INIT_PATH = folder;
            image.ED_IMAGE_EXTENSION = "PNG";
            image.ED_SAVE_FULL_PATH = false;
            image.ED_PREFIX = "EMP";
            properties.TBL_ImageProperties.Rows.Add(image);
            string[] nameColumns = { "LAST_NAME", "FIRST_NAME", "BADGE" };
            for (int i = 0; i < nameColumns.Length; i++)
            {
                var name = properties.ImageColumnNames.NewImageColumnNamesRow();
                // Setting the parent through the relation copies image.id into IMAGE_PROPERTY_ID.
                // Each name row therefore holds 1, and the filter on that id below finds all
                // three.
                name.TBL_ImagePropertiesRow = image;
                name.COLUMN_NAME = nameColumns[i];
                // LAST_NAME at position 0 and FIRST_NAME at 1 are checked; BADGE at 2 is not.
                name.IS_CHECKED = i < 2;
                name.POSITION = i;
                properties.ImageColumnNames.AddImageColumnNamesRow(name);
            }
            // A rule for FIRST_NAME with length 20, a space as padding character, and an empty
            // prefix and suffix.
            AddRule(properties, 20, "FIRST_NAME", "Pad Right", " ", "Right", "", "");
            AddRule(properties, 6, "BADGE", "Pad Left", "0", "None", "#", "");
            // Every row added so far becomes Unchanged, so any later change is one that a dialog
            // made.
            properties.AcceptChanges();

            var imageDialog = new ImageDataSourceDialog(true)
            {
                ConnectionSettings = settings,
                DataSourceProperties = properties,
                DataSourcePropertyRow = image,
                ImagePanel = PanelTypes.Card,
                OldImageColumnName = "PHOTO",
                CardImagesSourceWithPath = new Dictionary<string, KeyValuePair<string, int>>
                {
                    { "PHOTO", new KeyValuePair<string, int>(folder, 2) }
                }
            };
            Console.WriteLine("Image dialog: " + imageDialog.ShowDialog());
            Console.WriteLine("  column {0}, type {1}, folder {2}, file type {3}, full path {4}, prefix \"{5}\", new location for all: {6}",
                image.DS_COLUMN_NAME, (ImageColumnType)image.DS_COLUMN_TYPE, image.DS_INIT_PATH, image.ED_IMAGE_EXTENSION,
                image.ED_SAVE_FULL_PATH, image.ED_PREFIX, imageDialog.NewLocationSet);
            // Select keeps the names of image 1 and sorts them by POSITION. The Cast works because
            // the table builds typed rows.
            foreach (var name in properties.ImageColumnNames.Select("IMAGE_PROPERTY_ID=1", "POSITION").Cast<ImageColumnNamesRow>())
            {
                Console.WriteLine("  name {0}: {1}{2}", name.POSITION, name.COLUMN_NAME, name.IS_CHECKED ? " (checked)" : "");
            }

            // RelatedId 1 matches the RelatedID that AddRule gives both rules.
            var paddingDialog = new PaddingSettingsDialog { ConnectionSettings = settings, DataSourceProperties = properties, RelatedId = 1 };
            Console.WriteLine("Padding dialog: " + paddingDialog.ShowDialog());
            foreach (var rule in properties.TBL_LabelProperties.Select("RelatedID=1").Cast<TBL_LabelPropertiesRow>())
            {
                Console.WriteLine("  {0} from {1}, {2} with \"{3}\", cut {4}, prefix \"{5}\", suffix \"{6}\", revert {7}",
                    rule.DATA_LENGHT, rule.DATA_COLUMN_NAME, rule.PADDING_DIRECTION, rule.PADDING_CHAR, rule.CUT_DIRECTION,
                    rule.PREFIX_VALUE, rule.SUFFIX_VALUE, rule.IS_REVERT_DATA);
            }
        }

        /// <summary>
        /// Fills every column of a rule for image 1, so the typed getters in the print loop meet no
        /// null and do not throw.
        /// </summary>
        private static void AddRule(DataSourceProperties properties, int length, string column, string padding, string padChar, string cut, string prefix, string suffix)
        {
            var rule = properties.TBL_LabelProperties.NewTBL_LabelPropertiesRow();
            rule.RelatedID = 1;
            rule.DATA_LENGHT = length;
            rule.DATA_COLUMN_NAME = column;
            rule.PADDING_DIRECTION = padding;
            rule.PADDING_CHAR = padChar;
            rule.CUT_DIRECTION = cut;
            rule.PREFIX_VALUE = prefix;
            rule.SUFFIX_VALUE = suffix;
            rule.IS_REVERT_DATA = false;
            properties.TBL_LabelProperties.AddTBL_LabelPropertiesRow(rule);
        }
    }
}
