/*
 * These xUnit tests drive PaddingSettingsDialog through Harness, which runs a dialog, performs the
 * given actions while it is open, returns its DialogResult and collects the text of any message
 * boxes into boxes. Each test builds fresh rules with Rules(), opens the dialog for one RelatedId,
 * and then checks the grid, the saved rows and the messages. Grid rows (Shown) and stored rows
 * (Saved) are both flattened to pipe-joined strings in the same field order, so one expected
 * string can be checked against either.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common;
using Xunit;
using static Common.DataSourceProperties;

namespace PropertiesDialogs.Tests
{
    public class PaddingSettingsDialogTests
    {
        /// <summary>
        /// This is the row the dialog shows for a label with no rules, and the row addDbFieldButton
        /// appends. Its fields are length 0, the "--- None ---" column, Pad Left, pad char 0, cut
        /// None, empty prefix and suffix, and revert False.
        /// </summary>
        private const string DefaultRule = "0|--- None ---|Pad Left|0|None|||False";

        /// <summary>
        /// xUnit creates a new class instance for each test, so this list starts empty in every
        /// test and collects message boxes from every Harness.Run call within that test.
        /// </summary>
        private readonly List<string> boxes = new List<string>();

        /// <summary>Label 5 has rules A (NAME) and B (CODE); label 9 has one rule of its own.</summary>
        private static DataSourceProperties Rules()
        {
            var properties = new DataSourceProperties();
            AddRule(properties, 5, 4, "NAME", "Pad Left", "0", "None", "A", "", false);
            AddRule(properties, 5, 6, "CODE", "Pad Right", "*", "Left", "B", ">", true);
            AddRule(properties, 9, 3, "ID", "No Padding", "", "Right", "", "", false);
            // Accepting here means the fixture starts with no pending changes, so a later
            // HasChanges() of false shows the dialog left nothing uncommitted.
            properties.AcceptChanges();
            return properties;
        }

        private static void AddRule(DataSourceProperties properties, int relatedId, int length, string column, string padding, string padChar, string cut, string prefix, string suffix, bool revert)
        {
            var rule = properties.TBL_LabelProperties.NewTBL_LabelPropertiesRow();
            rule.RelatedID = relatedId;
            rule.DATA_LENGHT = length;
            rule.DATA_COLUMN_NAME = column;
            rule.PADDING_DIRECTION = padding;
            rule.PADDING_CHAR = padChar;
            rule.CUT_DIRECTION = cut;
            rule.PREFIX_VALUE = prefix;
            rule.SUFFIX_VALUE = suffix;
            rule.IS_REVERT_DATA = revert;
            properties.TBL_LabelProperties.AddTBL_LabelPropertiesRow(rule);
        }

        private static PaddingSettingsDialog Dialog(DataSourceProperties properties, int relatedId, string query = "SELECT * FROM PEOPLE")
        {
            // The default query reads PEOPLE, whose columns the first test expects as ID, PHOTO,
            // NAME, CODE. A query on a missing table, or null properties, makes loading fail.
            return new PaddingSettingsDialog
            {
                ConnectionSettings = Harness.Database(query: query),
                DataSourceProperties = properties,
                RelatedId = relatedId
            };
        }

        private static DataGridView Grid(Control dialog)
        {
            return Harness.Find<DataGridView>(dialog, "dataGridView1");
        }

        private static string[] Shown(Control dialog)
        {
            // This yields one string per grid row, joining cell values in grid column order;
            // string.Join writes null values as empty text, so an empty prefix shows as "||".
            return Grid(dialog).Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
        }

        private static string[] Saved(DataSourceProperties properties, int relatedId)
        {
            // DataTable.Select filters by the RelatedID expression, and the bool field renders as
            // True or False, matching the grid format.
            return properties.TBL_LabelProperties.Select("RelatedID=" + relatedId).Cast<TBL_LabelPropertiesRow>()
                .Select(r => string.Join("|", r.DATA_LENGHT, r.DATA_COLUMN_NAME, r.PADDING_DIRECTION, r.PADDING_CHAR, r.CUT_DIRECTION, r.PREFIX_VALUE, r.SUFFIX_VALUE, r.IS_REVERT_DATA)).ToArray();
        }

        /// <summary>Edits one cell as a user does, so the grid validates and ends the edit.</summary>
        private static void Edit(Control dialog, int row, int column, object value)
        {
            var grid = Grid(dialog);
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(false);
            // A combo cell only takes a value that is one of its column's items, so column names
            // must match the list exactly.
            if (grid.EditingControl is ComboBox combo)
            {
                combo.SelectedItem = value;
            }
            else
            {
                grid.EditingControl.Text = value.ToString();
            }
            // Committing the edit here is what runs the dialog's cell handling, such as length
            // clamping and error marking.
            grid.EndEdit();
        }

        private static void Click(Control dialog, string button)
        {
            // PerformClick raises the button's Click as if the user pressed it, including the
            // dialog's OK and Cancel handling.
            Harness.Find<Button>(dialog, button).PerformClick();
        }

        [Fact]
        public void Open_ListsTheQueryColumnsAndTheRulesOfThatLabel()
        {
            var dialog = Dialog(Rules(), 5);

            Harness.Run(dialog, () =>
            {
                var columns = (DataGridViewComboBoxColumn)Grid(dialog).Columns[1];
                // Column 1 offers "--- None ---" first, followed by the query's columns in their
                // query order.
                Assert.Equal(new[] { "--- None ---", "ID", "PHOTO", "NAME", "CODE" }, columns.Items.Cast<string>());
                Assert.Equal(new[] { "4|NAME|Pad Left|0|None|A||False", "6|CODE|Pad Right|*|Left|B|>|True" }, Shown(dialog));
            }, boxes);

            var empty = Dialog(Rules(), 3);
            // Label 3 has no rules, so the grid holds a single default row instead of being empty.
            Harness.Run(empty, () => Assert.Equal(new[] { DefaultRule }, Shown(empty)), boxes);
            // No message box should appear when either dialog opens.
            Assert.Empty(boxes);
        }

        [Fact]
        public void Edit_AddsRemovesAndMovesRules()
        {
            var dialog = Dialog(Rules(), 5);

            Harness.Run(dialog, () =>
            {
                var grid = Grid(dialog);
                Click(dialog, "addDbFieldButton");
                Assert.Equal(DefaultRule, Shown(dialog)[2]);
                // The new default row is at index 2; after up it sits at index 1 and the selection
                // moves with it.
                grid.CurrentCell = grid.Rows[2].Cells[3];
                Click(dialog, "upButton");
                Assert.Equal(new[] { "4|NAME|Pad Left|0|None|A||False", DefaultRule, "6|CODE|Pad Right|*|Left|B|>|True" }, Shown(dialog));
                Assert.Equal(1, grid.CurrentCell.RowIndex);
                // Removing the current default row leaves NAME, CODE. Moving row 0 down then gives
                // CODE, NAME, with the current cell at row 1.
                Click(dialog, "removeRowButton");
                grid.CurrentCell = grid.Rows[0].Cells[0];
                Click(dialog, "downButton");
                Assert.Equal(1, grid.CurrentCell.RowIndex);
                // A header click leaves the order as it is, which the buttons and OK rest on.
                typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
                Assert.Equal(new[] { "6|CODE|Pad Right|*|Left|B|>|True", "4|NAME|Pad Left|0|None|A||False" }, Shown(dialog));
            }, boxes);

            Assert.Empty(boxes);
        }

        [Fact]
        public void PickingAColumn_ClampsTheLengthToItsSize()
        {
            var dialog = Dialog(Rules(), 5);

            Harness.Run(dialog, () =>
            {
                // The length of 20 is clamped to 10 when NAME is picked. Picking ID then gives 0,
                // and picking "--- None ---" on row 0 also gives 0.
                Edit(dialog, 1, 0, 20);
                Edit(dialog, 1, 1, "NAME");
                Assert.Equal(10, Grid(dialog).Rows[1].Cells[0].Value);
                Edit(dialog, 1, 1, "ID");
                Assert.Equal(0, Grid(dialog).Rows[1].Cells[0].Value);
                Edit(dialog, 0, 1, "--- None ---");
                Assert.Equal(0, Grid(dialog).Rows[0].Cells[0].Value);
            }, boxes);

            Assert.Empty(boxes);
        }

        [Fact]
        public void Ok_ReplacesTheRulesOfThatLabelOnly()
        {
            var properties = Rules();
            var dialog = Dialog(properties, 5);

            var result = Harness.Run(dialog, () =>
            {
                // Moving NAME down and adding a row gives CODE, NAME, default, and OK stores them
                // in that grid order.
                Grid(dialog).CurrentCell = Grid(dialog).Rows[0].Cells[0];
                Click(dialog, "downButton");
                Click(dialog, "addDbFieldButton");
                Click(dialog, "btnOk");
            }, boxes);

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new[] { "6|CODE|Pad Right|*|Left|B|>|True", "4|NAME|Pad Left|0|None|A||False", DefaultRule }, Saved(properties, 5));
            // The rule for label 9 is untouched by editing label 5.
            Assert.Equal(new[] { "3|ID|No Padding||Right|||False" }, Saved(properties, 9));
            Assert.False(properties.HasChanges());
        }

        [Fact]
        public void Cancel_SavesNothing()
        {
            var properties = Rules();
            var dialog = Dialog(properties, 5);

            var result = Harness.Run(dialog, () =>
            {
                Click(dialog, "addDbFieldButton");
                Click(dialog, "cancelButton");
            }, boxes);

            Assert.Equal(DialogResult.Cancel, result);
            // The added row is discarded, so label 5 still has its two original rules.
            Assert.Equal(2, Saved(properties, 5).Length);
            Assert.False(properties.HasChanges());
        }

        [Fact]
        public void BadLength_MarksTheCellAndOkRefusesToSave()
        {
            var properties = Rules();
            var dialog = Dialog(properties, 5);

            var result = Harness.Run(dialog, () =>
            {
                // Both a negative number and non-numeric text mark the length cell with an error.
                Edit(dialog, 0, 0, -1);
                Edit(dialog, 1, 0, "x");
                Assert.NotEmpty(Grid(dialog).Rows[0].Cells[0].ErrorText);
                Assert.NotEmpty(Grid(dialog).Rows[1].Cells[0].ErrorText);
                Click(dialog, "btnOk");
            }, boxes);

            // With errors present, OK keeps the dialog open, shows the message and stores nothing,
            // so the first rule keeps length 4.
            Assert.Equal(DialogResult.None, result);
            Assert.Equal("Error: Please, fix errors!", boxes.Last());
            Assert.Equal("4|NAME|Pad Left|0|None|A||False", Saved(properties, 5)[0]);
        }

        [Fact]
        public void LoadErrors_ShowTheErrorAndClose()
        {
            var failing = Dialog(Rules(), 5, "SELECT * FROM MISSING");
            // A failing query closes the dialog with Cancel after one message box that contains
            // the table name.
            Assert.Equal(DialogResult.Cancel, Harness.Run(failing, () => { }, boxes));
            var missing = Dialog(null, 5);
            // Null properties also close with Cancel, giving the second message with its exact
            // text.
            Assert.Equal(DialogResult.Cancel, Harness.Run(missing, () => { }, boxes));

            Assert.Equal(2, boxes.Count);
            Assert.StartsWith("Connection error: Error while loading data: ", boxes[0]);
            Assert.Contains("MISSING", boxes[0]);
            Assert.Equal("Connection error: Error while loading data: DataSourceProperties cannot be NULL!", boxes[1]);
        }
    }
}
