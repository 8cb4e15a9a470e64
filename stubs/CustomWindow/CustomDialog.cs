// Stand-in for the host program's CustomWindow library, which can't be had here.
using System;
using System.Windows;
using System.Windows.Controls;

namespace CustomWindow
{
    /// <summary>
    /// Dialog that shows a content with OK and Cancel
    /// </summary>
    public class CustomDialog : Window
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">Owner window</param>
        /// <param name="title">Title</param>
        /// <param name="resizable">Whether the dialog can be resized</param>
        /// <param name="content">Content to show</param>
        /// <param name="check">Asked with true on OK; the dialog closes only when it answers true</param>
        public CustomDialog(Window owner, string title, bool resizable, UIElement content, Func<bool, bool> check)
        {
            Owner = owner;
            Title = title;
            ResizeMode = resizable ? ResizeMode.CanResize : ResizeMode.NoResize;

            Button okButton = new Button() { Content = "OK", Width = 80, Margin = new Thickness(5), IsDefault = true };
            okButton.Click += (sender, e) =>
            {
                if (check(true))
                {
                    DialogResult = true;
                }
            };
            Button cancelButton = new Button() { Content = "Cancel", Width = 80, Margin = new Thickness(5), IsCancel = true };
            cancelButton.Click += (sender, e) => DialogResult = false;

            StackPanel buttons = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(okButton);
            buttons.Children.Add(cancelButton);
            DockPanel.SetDock(buttons, Dock.Bottom);

            DockPanel panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(content);
            Content = panel;
        }
    }
}
