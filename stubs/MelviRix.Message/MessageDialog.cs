// Stand-in for the host program's MelviRix.Message library, which can't be had here.
using System.Windows;

namespace MelviRix.Message
{
    /// <summary>
    /// Message dialogs
    /// </summary>
    public static class MessageDialog
    {
        /// <summary>
        /// Show an error message
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="message">Message</param>
        /// <param name="caption">Caption</param>
        public static void ShowError(Window owner, string message, string caption)
        {
            MessageBox.Show(owner, message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
