using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriveList {
    /// <summary>
    /// Interaction logic for Item.xaml
    /// </summary>
    public partial class Item : UserControl {
        /// <summary>
        /// Holds the drive root such as "C:\", compared with DriveInfo.RootDirectory.Name.
        /// </summary>
        private string path;

        public string Path {
            get { return path; }
            set { this.path = value; }
        }

        public Item() {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every left button press and opens Path in the file explorer.
        /// </summary>
        private void DockPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            ShellExecute(IntPtr.Zero, "explore", this.path, null, null, 1);
        }

        [DllImport("shell32.dll", EntryPoint = "ShellExecute")]
        private static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
    }
}
