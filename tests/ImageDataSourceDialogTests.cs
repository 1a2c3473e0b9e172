/*
 * Checks the image properties dialog by showing it on a fresh SQLite file through Harness.Run and
 * setting its controls from inside the run. StoredRow builds image 7 with two name rows and image
 * 8 with one, then accepts the changes, so each test compares the set after the dialog with that
 * stored state. The helpers find controls by name and pick and click as a user would. They flatten
 * the list and the stored name rows into strings such as "CODE+" and "0CODE+", so whole orders can
 * be compared at once. Message boxes are recorded in boxes, which tests assert on after the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common;
using Common.Enums;
using Xunit;
using static Common.DataSourceProperties;

namespace PropertiesDialogs.Tests
{
    public class ImageDataSourceDialogTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test starts with an empty list.
        /// </summary>
        private readonly List<string> boxes = new List<string>();

        /// <summary>
        /// Image 7 reads PHOTO as a path into /photos, named from CODE then ID; image 8 has a name
        /// row of its own.
        /// </summary>
        private static TBL_ImagePropertiesRow StoredRow(DataSourceProperties properties)
        {
            var row = (TBL_ImagePropertiesRow)properties.TBL_ImageProperties.NewRow();
            row.id = 7;
            row.DATA_SOURCE = 0;
            row.DS_COLUMN_NAME = "PHOTO";
            row.DS_COLUMN_TYPE = (int)ImageColumnType.Path;
            row.DS_INIT_PATH = "/photos";
            row.ED_IMAGE_EXTENSION = "PNG";
            row.ED_SAVE_FULL_PATH = true;
            row.ED_PREFIX = "emp";
            properties.TBL_ImageProperties.Rows.Add(row);
            // Image 8 has only id set, because the key can't be null; its other columns stay null.
            // It lets the OK test show that saving image 7 leaves image 8's name row as it was.
            var other = (TBL_ImagePropertiesRow)properties.TBL_ImageProperties.NewRow();
            other.id = 8;
            properties.TBL_ImageProperties.Rows.Add(other);
            AddName(properties, 7, "CODE", 0, true);
            AddName(properties, 7, "ID", 1, false);
            AddName(properties, 8, "NAME", 0, true);
            properties.AcceptChanges();
            return row;
        }

        /// <summary>
        /// Sets IMAGE_PROPERTY_ID directly rather than through the parent property. The relation
        /// still finds the parent by that value.
        /// </summary>
        private static void AddName(DataSourceProperties properties, int imageId, string column, int position, bool isChecked)
        {
            var name = properties.ImageColumnNames.NewImageColumnNamesRow();
            name.IMAGE_PROPERTY_ID = imageId;
            name.COLUMN_NAME = column;
            name.POSITION = position;
            name.IS_CHECKED = isChecked;
            properties.ImageColumnNames.AddImageColumnNamesRow(name);
        }

        /// <summary>
        /// Without settings, each dialog gets its own new database holding the PEOPLE table.
        /// </summary>
        private static ImageDataSourceDialog Dialog(DataSourceProperties properties, TBL_ImagePropertiesRow row, bool editable = true, ProjectConnectionSettings settings = null)
        {
            return new ImageDataSourceDialog(editable)
            {
                ConnectionSettings = settings ?? Harness.Database(),
                DataSourceProperties = properties,
                DataSourcePropertyRow = row
            };
        }

        /// <summary>The name list as "COLUMN+" for a checked item and "COLUMN-" otherwise.</summary>
        private static string[] Names(Control dialog)
        {
            return Harness.Find<ListView>(dialog, "columnsListView").Items.Cast<ListViewItem>().Select(i => i.Text + (i.Checked ? "+" : "-")).ToArray();
        }

        /// <summary>
        /// One string per stored name of the image, in POSITION order. For example, position 0,
        /// CODE, checked gives "0CODE+".
        /// </summary>
        private static string[] StoredNames(DataSourceProperties properties, int imageId)
        {
            return properties.ImageColumnNames.Select("IMAGE_PROPERTY_ID=" + imageId, "POSITION").Cast<ImageColumnNamesRow>()
                .Select(n => n.POSITION + n.COLUMN_NAME + (n.IS_CHECKED ? "+" : "-")).ToArray();
        }

        private static void Pick(Control dialog, string column)
        {
            var list = Harness.Find<ListView>(dialog, "columnsListView");
            // Selecting the item makes it the one the up and down buttons act on in these tests.
            list.Items.Cast<ListViewItem>().Single(i => i.Text == column).Selected = true;
        }

        private static void Click(Control dialog, string button)
        {
            Harness.Find<Button>(dialog, button).PerformClick();
        }

        [Fact]
        public void Open_ShowsTheStoredRowBesideTheQueryColumns()
        {
            var properties = new DataSourceProperties();
            var row = StoredRow(properties);
            // Changing the row after AcceptChanges shows that the dialog reads the row's current
            // values, here NAME as a Binary column.
            row.DS_COLUMN_NAME = "NAME";
            row.DS_COLUMN_TYPE = (int)ImageColumnType.Binary;
            var dialog = Dialog(properties, row);

            Harness.Run(dialog, () =>
            {
                var columns = Harness.Find<ComboBox>(dialog, "cmbDSColumns");
                // The column list follows SELECT * on PEOPLE, in the table's column order.
                Assert.Equal(new[] { "ID", "PHOTO", "NAME", "CODE" }, columns.Items.Cast<string>());
                Assert.Equal("NAME", columns.SelectedItem);
                var types = Harness.Find<ComboBox>(dialog, "cmbColumnTypes");
                Assert.Equal(Enum.GetNames(typeof(ImageColumnType)), types.Items.Cast<string>());
                Assert.Equal("Binary", types.SelectedItem);
                Assert.Equal("/photos", Harness.Find<TextBox>(dialog, "txtInitPath").Text);
                Assert.Equal("PNG", Harness.Find<ComboBox>(dialog, "cmbFileExtension").Text);
                Assert.True(Harness.Find<CheckBox>(dialog, "chSaveFullPath").Checked);
                Assert.Equal("emp", Harness.Find<TextBox>(dialog, "txtPrefix").Text);
                // Stored columns first in POSITION order, a stored IS_CHECKED over the key.
                Assert.Equal(new[] { "CODE+", "ID-", "PHOTO-", "NAME-" }, Names(dialog));
            }, boxes);

            Assert.Empty(boxes);
        }

        [Fact]
        public void Open_WithoutStoredValues_PreselectsPhotoAndTakesTheDefaults()
        {
            var settings = Harness.Database("CREATE TABLE CARDS (CARD_NO INTEGER PRIMARY KEY, HOLDER TEXT, Photo BLOB)", "SELECT * FROM CARDS");
            // With no row at all, the test expects the Photo column and the Path type to be
            // chosen.
            var noRow = Dialog(new DataSourceProperties(), null, settings: settings);
            Harness.Run(noRow, () =>
            {
                Assert.Equal("Photo", Harness.Find<ComboBox>(noRow, "cmbDSColumns").SelectedItem);
                Assert.Equal("Path", Harness.Find<ComboBox>(noRow, "cmbColumnTypes").SelectedItem);
            }, boxes);

            // A row whose ED_ values are null opens with JPG, no full path and no prefix.
            var properties = new DataSourceProperties();
            var row = (TBL_ImagePropertiesRow)properties.TBL_ImageProperties.NewRow();
            row.id = 1;
            row.DS_COLUMN_NAME = "Photo";
            row.DS_COLUMN_TYPE = (int)ImageColumnType.Path;
            // The ED_ columns are left null. The test expects JPG, an unchecked box and an empty
            // prefix, and, with no stored names, only the key CARD_NO checked.
            row.DS_INIT_PATH = "";
            properties.TBL_ImageProperties.Rows.Add(row);
            var dialog = Dialog(properties, row, settings: settings);
            Harness.Run(dialog, () =>
            {
                Assert.Equal("JPG", Harness.Find<ComboBox>(dialog, "cmbFileExtension").Text);
                Assert.False(Harness.Find<CheckBox>(dialog, "chSaveFullPath").Checked);
                Assert.Equal("", Harness.Find<TextBox>(dialog, "txtPrefix").Text);
                Assert.Equal(new[] { "CARD_NO+", "HOLDER-", "Photo-" }, Names(dialog));
            }, boxes);

            Assert.Empty(boxes);
        }

        [Fact]
        public void Ok_WritesTheRowAndTheNameListInItsOrder()
        {
            var properties = new DataSourceProperties();
            var row = StoredRow(properties);
            var dialog = Dialog(properties, row);

            // The list starts as CODE+, ID-, PHOTO-, NAME-. Moving NAME up gives CODE, ID, NAME,
            // PHOTO; moving CODE down gives ID, CODE, NAME, PHOTO; checking NAME then yields the
            // stored order asserted below.
            var result = Harness.Run(dialog, () =>
            {
                Harness.Find<ComboBox>(dialog, "cmbDSColumns").SelectedItem = "CODE";
                Harness.Find<TextBox>(dialog, "txtInitPath").Text = "/cards";
                Harness.Find<ComboBox>(dialog, "cmbFileExtension").Text = "GIF";
                Harness.Find<CheckBox>(dialog, "chSaveFullPath").Checked = false;
                Harness.Find<TextBox>(dialog, "txtPrefix").Text = "  card ";
                Pick(dialog, "NAME");
                Click(dialog, "upButton");
                Pick(dialog, "CODE");
                Click(dialog, "downButton");
                Harness.Find<ListView>(dialog, "columnsListView").Items.Cast<ListViewItem>().Single(i => i.Text == "NAME").Checked = true;
                Click(dialog, "butOk");
            }, boxes);

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("CODE", row.DS_COLUMN_NAME);
            Assert.Equal((int)ImageColumnType.Path, row.DS_COLUMN_TYPE);
            Assert.Equal("/cards", row.DS_INIT_PATH);
            Assert.Equal("GIF", row.ED_IMAGE_EXTENSION);
            Assert.False(row.ED_SAVE_FULL_PATH);
            // The prefix was typed with spaces around it and is stored trimmed.
            Assert.Equal("card", row.ED_PREFIX);
            Assert.Equal(new[] { "0ID-", "1CODE+", "2NAME+", "3PHOTO-" }, StoredNames(properties, 7));
            Assert.Equal(new[] { "0NAME+" }, StoredNames(properties, 8));
            // No pending changes remain after the save, so the dialog accepts what it writes into
            // the set.
            Assert.False(properties.HasChanges());
        }

        [Fact]
        public void Cancel_ClosesAndChangesNothing()
        {
            var properties = new DataSourceProperties();
            var row = StoredRow(properties);
            var dialog = Dialog(properties, row);

            var result = Harness.Run(dialog, () =>
            {
                Harness.Find<TextBox>(dialog, "txtInitPath").Text = "/cards";
                Pick(dialog, "ID");
                Click(dialog, "upButton");
                Click(dialog, "butCancel");
            }, boxes);

            // The typed path and the moved ID are both dropped, and the row and its names stay as
            // StoredRow made them.
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal("/photos", row.DS_INIT_PATH);
            Assert.Equal(new[] { "0CODE+", "1ID-" }, StoredNames(properties, 7));
        }

        [Fact]
        public void Ok_WithNoNameColumnChecked_ShowsTheErrorAndStaysOpen()
        {
            var properties = new DataSourceProperties();
            var row = StoredRow(properties);
            var dialog = Dialog(properties, row);

            var result = Harness.Run(dialog, () =>
            {
                // Item 0 is CODE, the only checked name, so no name is left checked.
                Harness.Find<ListView>(dialog, "columnsListView").Items[0].Checked = false;
                Click(dialog, "butOk");
            }, boxes);

            // None means the dialog was still open after the click, and Harness then closed it.
            Assert.Equal(DialogResult.None, result);
            Assert.Equal(new[] { "Error: Atleast one column for name must be selected." }, boxes);
            Assert.Equal(new[] { "0CODE+", "1ID-" }, StoredNames(properties, 7));
        }

        [Fact]
        public void Binary_NeedsNoNameColumnAndDisablesThePathControls()
        {
            var properties = new DataSourceProperties();
            var row = StoredRow(properties);
            var dialog = Dialog(properties, row);

            var result = Harness.Run(dialog, () =>
            {
                Harness.Find<ComboBox>(dialog, "cmbColumnTypes").SelectedItem = "Binary";
                foreach (var name in new[] { "txtInitPath", "butBrowse", "cmbFileExtension", "chSaveFullPath", "columnsListView", "txtPrefix", "upButton", "downButton" })
                {
                    Assert.False(Harness.Find<Control>(dialog, name).Enabled, name);
                }
                // With Binary, OK succeeds even though no name is checked, and no box appears.
                Harness.Find<ListView>(dialog, "columnsListView").Items[0].Checked = false;
                Click(dialog, "butOk");
            }, boxes);

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal((int)ImageColumnType.Binary, row.DS_COLUMN_TYPE);
            Assert.Empty(boxes);
        }

        [Fact]
        public void FailingConnection_ShowsTheConnectionErrorAndCancels()
        {
            var properties = new DataSourceProperties();
            var row = StoredRow(properties);
            var settings = Harness.Database();
            // A file in a folder that doesn't exist can't be opened. The dialog reports this and
            // closes with Cancel on its own while act does nothing.
            settings.ConnectionString = "Data Source=/no/such/folder/x.db";
            var dialog = Dialog(properties, row, settings: settings);

            var result = Harness.Run(dialog, () => { }, boxes);

            Assert.Equal(DialogResult.Cancel, result);
            Assert.StartsWith("connection error: ", Assert.Single(boxes));
        }

        [Fact]
        public void ReadOnlyDialog_OnlyCancels()
        {
            var properties = new DataSourceProperties();
            var row = StoredRow(properties);
            var dialog = Dialog(properties, row, editable: false);

            Harness.Run(dialog, () =>
            {
                foreach (var name in new[] { "butOk", "gbDataSource", "columnsListView", "txtPrefix", "upButton", "downButton" })
                {
                    Assert.False(Harness.Find<Control>(dialog, name).Enabled, name);
                }
            }, boxes);
        }

        /// <summary>
        /// In each case the map gives PHOTO the folder /shared instead of the row's /photos, and
        /// the one box is answered with the given button. Yes keeps the row's folder and sets
        /// NewLocationSet. No takes /shared. Cancel keeps the dialog open and saves nothing, so the
        /// extension stays PNG.
        /// </summary>
        [Theory]
        [InlineData(PanelTypes.Card, DialogResult.Yes, "other Card Images", "/photos")]
        [InlineData(PanelTypes.Form, DialogResult.No, "Card Images", "/shared")]
        [InlineData(PanelTypes.Card, DialogResult.Cancel, "other Card Images", null)]
        public void FolderConflict_AsksWhichFolderToKeep(PanelTypes panel, DialogResult answer, string message, string savedFolder)
        {
            var properties = new DataSourceProperties();
            var row = StoredRow(properties);
            var dialog = Dialog(properties, row);
            dialog.ImagePanel = panel;
            dialog.OldImageColumnName = "PHOTO";
            dialog.CardImagesSourceWithPath = new Dictionary<string, KeyValuePair<string, int>>
            {
                { "PHOTO", new KeyValuePair<string, int>("/shared", 2) }
            };

            var result = Harness.Run(dialog, () =>
            {
                Harness.Find<ComboBox>(dialog, "cmbFileExtension").Text = "GIF";
                Click(dialog, "butOk");
            }, boxes, answer);

            Assert.StartsWith("Initial Path conflict: Defined path differs from used in " + message + " with the same Source \"PHOTO\".", Assert.Single(boxes));
            Assert.Equal(savedFolder == null ? DialogResult.None : DialogResult.OK, result);
            Assert.Equal(savedFolder ?? "/photos", row.DS_INIT_PATH);
            Assert.Equal(savedFolder == null ? "PNG" : "GIF", row.ED_IMAGE_EXTENSION);
            Assert.Equal(answer == DialogResult.Yes, dialog.NewLocationSet);
        }

        [Fact]
        public void FolderCheck_PassesForTheOneImageBeingEditedAndNeedsThePanel()
        {
            var properties = new DataSourceProperties();
            var row = StoredRow(properties);
            var sources = new Dictionary<string, KeyValuePair<string, int>> { { "PHOTO", new KeyValuePair<string, int>("/shared", 1) } };
            var dialog = Dialog(properties, row);
            dialog.ImagePanel = PanelTypes.Form;
            dialog.OldImageColumnName = "PHOTO";
            dialog.CardImagesSourceWithPath = sources;

            // The one image using PHOTO is the one being edited, under the same old column name. A
            // different folder therefore raises no box, and /photos is kept.
            Assert.Equal(DialogResult.OK, Harness.Run(dialog, () => Click(dialog, "butOk"), boxes));
            Assert.Equal("/photos", row.DS_INIT_PATH);

            // Typing in the column combo clears its selection; the typed name is checked and saved.
            var typed = Dialog(properties, row);
            // IMAGE_FILE has no entry in the map, so OK saves the typed name without asking
            // anything.
            typed.ImagePanel = PanelTypes.Form;
            typed.CardImagesSourceWithPath = sources;
            Assert.Equal(DialogResult.OK, Harness.Run(typed, () =>
            {
                var columns = Harness.Find<ComboBox>(typed, "cmbDSColumns");
                columns.SelectedIndex = -1;
                columns.Text = "IMAGE_FILE";
                Click(typed, "butOk");
            }, boxes));
            Assert.Equal("IMAGE_FILE", row.DS_COLUMN_NAME);
            Assert.Empty(boxes);

            // ImagePanel is left unset, so OK throws instead of showing a box. The throw happens
            // inside act, where Assert.Throws catches it.
            var unset = Dialog(properties, row);
            unset.CardImagesSourceWithPath = sources;
            Harness.Run(unset, () =>
                Assert.Equal("Image location (Panel) not set", Assert.Throws<ArgumentException>(() => Click(unset, "butOk")).Message), boxes);
        }
    }
}
