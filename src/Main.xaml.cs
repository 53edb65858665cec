/*
 * Lists each ready fixed or removable drive other than A: and B: as an Item in RootPanel, and
 * keeps that list in step with the machine on a three-second timer. Each tick first removes items
 * whose drive no longer passes the filter, then refreshes the caption and free space of the
 * remaining items and adds any drive that now passes. Both passes are keyed on Item.Path, which
 * holds the drive's root name. After changes, the control reports its height (30 per item) through
 * HeightChangedEvent. Load creates the timer, so it must run before Unload.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Shapes;
using System.Drawing.Design;
using System.Windows;

namespace DriveList {
    /// <summary>
    /// Interaction logic for Main.xaml
    /// </summary>

    public partial class DriveList : UserControl {
        public delegate void HeightChangedEventHandler(double height);

        public event HeightChangedEventHandler HeightChangedEvent;
        private DispatcherTimer timer;

        public DriveList() {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the list once, then starts the timer so later drive changes are picked up.
        /// </summary>
        public void Load() {
            this.timer = new DispatcherTimer();
            this.timer.Tick += new EventHandler(timer_Tick);
            this.timer.Interval = TimeSpan.FromSeconds(3);

            foreach (DriveInfo drive in DriveInfo.GetDrives()) {
                // Only ready fixed or removable drives are listed; A: and B: are skipped.
                if ((drive.DriveType == DriveType.Fixed || (drive.DriveType == DriveType.Removable && drive.RootDirectory.Name != "A:\\" && drive.RootDirectory.Name != "B:\\")) && drive.IsReady) {
                    AddItem(drive);
                }
            }
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e) {
            bool foundDrive = false;

            try {
                // A copy, as items are removed from RootPanel.Children inside the loop.
                foreach (Item item in RootPanel.Children.Cast<Item>().ToList()) {
                    foundDrive = false;

                    foreach (DriveInfo drive in DriveInfo.GetDrives()) {
                        if ((drive.DriveType == DriveType.Fixed || (drive.DriveType == DriveType.Removable && drive.RootDirectory.Name != "A:\\" && drive.RootDirectory.Name != "B:\\")) && drive.IsReady) {
                            // A drive matches only if its root name, such as "C:\\", equals the
                            // Path stored when the item was added.
                            if (item.Path == drive.RootDirectory.Name) {
                                foundDrive = true;
                                break;
                            }
                        }
                    }
                    if(!foundDrive)this.RootPanel.Children.Remove(item);
                }
            } catch { }
            
            try {
                foreach (DriveInfo drive in DriveInfo.GetDrives()) {
                    foundDrive = false;
                    // Only refreshes an existing item; new drives are added after this loop
                    // finishes.
                    foreach (Item item in RootPanel.Children) {
                        if (drive.RootDirectory.Name == item.Path) {
                            // An empty label becomes "Local Disk"; Substring(0, 2) turns "C:\\"
                            // into "C:", giving for example "Local Disk (C:)".
                            if (drive.VolumeLabel == "") item.CaptionTextBlock.Text = "Local Disk (" + drive.RootDirectory.Name.Substring(0, 2) + ")"; else item.CaptionTextBlock.Text = drive.VolumeLabel + " (" + drive.RootDirectory.Name.Substring(0, 2) + ")";

                            // Converts bytes to gigabytes: 5368709120 bytes / 1024 / 1024 / 1024 =
                            // 5, shown as "5 Gb free".
                            float size = ((drive.TotalFreeSpace / 1024f) / 1024f) / 1024f;
                            item.SizeTextBlock.Text = Math.Round(size, 2) + " Gb free";
                            foundDrive = true;
                            break;
                        }
                    }
                    if (!(foundDrive) && drive.IsReady && (drive.DriveType == DriveType.Fixed || (drive.DriveType == DriveType.Removable && drive.RootDirectory.Name != "A:\\" && drive.RootDirectory.Name != "B:\\"))) {
                        AddItem(drive);
                    }
                }
            } catch { }
            // Recomputed from the final count, so both removals and additions are reflected, e.g.
            // 3 items give 90.
            SetHeight((RootPanel.Children.Count) * 30);
        }

        public void Unload() {
            timer.Stop();
        }

        private void AddItem(DriveInfo drive) {
            // Raised before the add, so the count is taken plus one for the new item.
            SetHeight((RootPanel.Children.Count + 1) * 30);
            Item item = new Item();

            if (drive.VolumeLabel == "") item.CaptionTextBlock.Text = "Local Disk (" + drive.RootDirectory.Name.Substring(0, 2) + ")"; else item.CaptionTextBlock.Text = drive.VolumeLabel + " (" + drive.RootDirectory.Name.Substring(0, 2) + ")";

            float size = ((drive.TotalFreeSpace / 1024f) / 1024f) / 1024f;
            item.SizeTextBlock.Text = Math.Round(size, 2) + " Gb free";

            // This Path is the key that timer_Tick uses to match the item to its drive.
            item.Path = drive.RootDirectory.Name;

            RootPanel.Children.Add(item);
        }
        private void SetHeight(double height) {
           this.HeightChangedEvent(height);
        }
    }
}
