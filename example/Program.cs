using System;
using System.Windows;

namespace DriveList {
    /// <summary>
    /// A host's part: shows the drive list in a window.
    /// </summary>
    public class Program {
        [STAThread]
        public static void Main() {
            Application application = new Application();
            DriveList driveList = new DriveList();
            Window window = new Window();
            window.Title = "Drives";
            window.Width = 250;
            window.SizeToContent = SizeToContent.Height;
            window.Content = driveList;

            // Subscribe before Load(): the control reports its height while it builds the list.
            driveList.HeightChangedEvent += delegate(double height) { driveList.Height = height; };
            driveList.Load();
            window.Closed += delegate(object sender, EventArgs e) { driveList.Unload(); };

            application.Run(window);
        }
    }
}
