/*
 * Shows a message in a modal box captioned Error, with an OK button.
 */
using System.Windows.Forms;

namespace Common
{
    public static class CommonDialogs
    {
        public static void ShowErrorBox(string message)
        {
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
