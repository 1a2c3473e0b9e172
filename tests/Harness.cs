using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PropertiesDialogs.Tests
{
    /// <summary>
    /// Makes the SQLite file that a dialog reads and drives a dialog as a caller opens it.
    /// </summary>
    internal static class Harness
    {
        public const string People = "CREATE TABLE PEOPLE (ID INTEGER PRIMARY KEY, PHOTO BLOB, NAME VARCHAR(10), CODE CHAR(6))";

        /// <summary>
        /// Makes a new SQLite file with the given table and returns settings whose first query
        /// is the given one.
        /// </summary>
        public static ProjectConnectionSettings Database(string createTable = People, string query = "SELECT * FROM PEOPLE")
        {
            var settings = new ProjectConnectionSettings
            {
                ProviderName = "Mono.Data.Sqlite",
                ConnectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db")
            };
            settings.QueryStrings.Add(query);
            using (DbConnection conn = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection())
            {
                conn.ConnectionString = settings.ConnectionString;
                conn.Open();
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = createTable;
                cmd.ExecuteNonQuery();
            }
            return settings;
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Shows the dialog with ShowDialog and runs act once it is shown. Each message box that
        /// opens meanwhile is recorded in boxes as "caption: text" and answered with the next of
        /// answers (OK when they run out). Returns None when the dialog was still open after act
        /// (it is then closed), else the dialog's result.
        /// </summary>
        public static DialogResult Run(Form dialog, Action act, List<string> boxes, params DialogResult[] answers)
        {
            var pending = new Queue<DialogResult>(answers);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    var text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    boxes.Add(box.Text + ": " + text);
                    box.DialogResult = pending.Count > 0 ? pending.Dequeue() : DialogResult.OK;
                }
            };
            Exception failure = null;
            bool stayedOpen = false;
            dialog.Shown += (s, e) =>
            {
                try
                {
                    act();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                if (dialog.DialogResult == DialogResult.None && dialog.Visible)
                {
                    stayedOpen = true;
                    dialog.Close();
                }
            };
            timer.Start();
            DialogResult result;
            try
            {
                result = dialog.ShowDialog();
            }
            finally
            {
                timer.Dispose();
                dialog.Dispose();
            }
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
            return stayedOpen ? DialogResult.None : result;
        }
    }
}
