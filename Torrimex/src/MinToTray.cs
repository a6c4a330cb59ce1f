using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

namespace com.gui.effects.minToTray
{
    /// <summary>
    /// Minimises a window to the system tray: a minimised window hides behind a tray icon,
    /// and a click on that icon brings it back.
    /// </summary>
    public static class MinToTray
    {
        public static void Enable(Window window, Icon icon)
        {
            NotifyIcon trayIcon = new NotifyIcon();
            trayIcon.Icon = icon;
            trayIcon.Text = window.Title;
            trayIcon.Click += new EventHandler((sender, e) =>
                {
                    window.Show();
                    window.WindowState = WindowState.Normal;
                    window.Activate();
                });
            window.StateChanged += new EventHandler((sender, e) =>
                {
                    if (window.WindowState == WindowState.Minimized)
                    {
                        window.Hide();
                        trayIcon.Visible = true;
                    }
                    else
                    {
                        trayIcon.Visible = false;
                    }
                });
            // The tray icon goes away with the window.
            window.Closed += new EventHandler((sender, e) => trayIcon.Dispose());
        }
    }
}
