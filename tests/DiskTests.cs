/*
 * Checks how the main form shows and changes the device's disks. Files under the device folder's 0
 * and 1 subfolders appear under the ROOT_0 and ROOT_1 nodes of the directory tree, each tagged
 * with a MyNodeAttribute holding its device path and size. Handlers are called directly, and
 * dialogs are answered in advance with the button to press and, optionally, a callback that reads
 * or sets the dialog first.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MyKManager.Tests
{
    public class DiskTests
    {
        private static TreeNode Child(TreeNode node, string text)
        {
            // Single throws when the text matches no child or more than one, so a missing or
            // duplicated tree entry fails the test here.
            return node.Nodes.Cast<TreeNode>().Single(child => child.Text == text);
        }

        [Fact]
        public void StartFindsAndConnectsTheDeviceAndShowsTheExpertGroup()
        {
            using (TestDevice device = new TestDevice())
            {
                device.AddFile("0/A.TXT", "hello");
                Directory.CreateDirectory(Path.Combine(device.Folder, "0", "LOG"));
                frmFirst form = TestDevice.Connected(true);
                TreeNode root = TestDevice.Get<TreeView>(form, "treeViewDir").Nodes["ROOT_0"];
                // The names are sorted because the order of the disk folder's listing is not
                // fixed.
                Assert.Equal(new[] { "A.TXT", "LOG" }, root.Nodes.Cast<TreeNode>().Select(node => node.Text).OrderBy(text => text));
                Assert.Contains("1.00", TestDevice.Get<Label>(form, "labelVersion").Text);
                TestDevice.Get<TabControl>(form, "tabControlMain").SelectedIndex = 1;
                // Visible reports false until the form holding the selected tab is shown, so the
                // form is shown before the check and closed after it.
                form.Show();
                Assert.True(TestDevice.Get<GroupBox>(form, "groupBoxExpert").Visible);
                form.Close();
            }
        }

        [Fact]
        public void ConnectShowsNestedFoldersSizesAndTheCardThenDisconnectClearsTheTree()
        {
            using (TestDevice device = new TestDevice(true))
            {
                device.AddFile("0/A.TXT", "12345");
                device.AddFile("0/LOG/SUB/B.TXT", "1234567");
                // The card's one byte rounds up to a whole used KB, (1 + 1023) / 1024 = 1, leaving
                // 8,388,607 of 8,388,608 KB free, which is 8,589,933,568 bytes.
                device.AddFile("1/C.TXT", "1");
                frmFirst form = TestDevice.Connected();
                TreeView tree = TestDevice.Get<TreeView>(form, "treeViewDir");
                TreeNode file = Child(Child(Child(tree.Nodes["ROOT_0"], "LOG"), "SUB"), "B.TXT");
                // The path carries the disk prefix and forward slashes at any folder depth, and
                // the size is B.TXT's 7 bytes.
                Assert.Equal("0:/LOG/SUB/B.TXT", ((MyNodeAttribute)file.Tag).Path);
                Assert.Equal(7, ((MyNodeAttribute)file.Tag).Size);
                // 12 is the 5 + 7 bytes of disk 0's two files, formatted with the culture's group
                // separator; the card's file is not counted.
                Assert.Equal(12.ToString("#,###") + " byte", TestDevice.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelKbytes").Text);
                // 8 GB card less 1 KB used: past 4,194,304 KB the bytes must not wrap
                Assert.Equal("Disk 1:  " + (8388607UL * 1024).ToString("#,###") + " free byte", tree.Nodes["ROOT_1"].ToolTipText);
                Assert.True(TestDevice.Get<ToolStripMenuItem>(form, "formatDisK1ToolStripMenuItem").Enabled);

                // Clicking Connect again while connected disconnects: the tree is emptied and the
                // button reads Connect again.
                TestDevice.Click(form, "btnOpen_Click");
                Assert.Empty(tree.Nodes);
                Assert.Equal("Connect", TestDevice.Get<Button>(form, "btnOpen").Text);
            }
        }

        [Fact]
        public void WithoutDeviceFindSaysNoneAndConnectSaysNotPresent()
        {
            // Clearing MYK_DEVICE leaves no device to find.
            Environment.SetEnvironmentVariable("MYK_DEVICE", null);
            frmFirst form = new frmFirst(false);
            TestDevice.Click(form, "btnFind_Click");
            Assert.Equal("No MyK is present!", TestDevice.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelErr").Text);
            bool isBoxShown = false;
            // The box shown on Connect is answered with OK, and the callback only records that it
            // appeared.
            TestDevice.Answer("OK", box => isBoxShown = true);
            TestDevice.Click(form, "btnOpen_Click");
            Assert.True(isBoxShown);
            Assert.Equal("Connect", TestDevice.Get<Button>(form, "btnOpen").Text);
        }

        [Fact]
        public void ExpandComboExpandsAllAndCollapsesAll()
        {
            using (TestDevice device = new TestDevice())
            {
                device.AddFile("0/LOG/A.TXT", "a");
                frmFirst form = TestDevice.Connected();
                TreeNode root = TestDevice.Get<TreeView>(form, "treeViewDir").Nodes["ROOT_0"];
                ToolStripComboBox expand = TestDevice.Get<ToolStripComboBox>(form, "toolStripComboBoxExpand");
                expand.SelectedIndex = 1;
                Assert.True(root.Nodes[0].IsExpanded);
                expand.SelectedIndex = 2;
                Assert.False(root.IsExpanded);
                // After collapsing, index 0 expands only the root, so LOG stays closed; collapsing
                // first is what makes that visible.
                expand.SelectedIndex = 0;
                Assert.True(root.IsExpanded);
                Assert.False(root.Nodes[0].IsExpanded);
            }
        }

        [Fact]
        public void FormatDisk0EmptiesTheDiskAndTheTree()
        {
            using (TestDevice device = new TestDevice())
            {
                device.AddFile("0/LOG/A.TXT", "abc");
                frmFirst form = TestDevice.Connected();
                // Yes answers the question the format handler asks before erasing.
                TestDevice.Answer("Yes");
                TestDevice.Click(form, "formatDisk0ToolStripMenuItem_Click");
                Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(device.Folder, "0")));
                Assert.Empty(TestDevice.Get<TreeView>(form, "treeViewDir").Nodes["ROOT_0"].Nodes);
            }
        }

        [Fact]
        public void SettingsAreWrittenToTheDeviceAndShownAtTheNextOpening()
        {
            using (new TestDevice())
            {
                frmFirst form = TestDevice.Connected();
                // The first opening sets node 9 and bit rate index 4, which is 125 kbit/s, and
                // presses OK so the form takes them.
                TestDevice.Answer("OK", dialog =>
                {
                    ((frmSettings)dialog).MyK_NodeID = 9;
                    ((frmSettings)dialog).MyK_Baudrate = 4;
                });
                TestDevice.Click(form, "toolStripMenuSettings_Click");
                byte nodeID = 0, baudrate = 0;
                // The second opening reads the values the dialog was loaded with and presses
                // Cancel, so nothing is written again.
                TestDevice.Answer("Cancel", dialog =>
                {
                    nodeID = ((frmSettings)dialog).MyK_NodeID;
                    baudrate = ((frmSettings)dialog).MyK_Baudrate;
                });
                TestDevice.Click(form, "toolStripMenuSettings_Click");
                Assert.Equal(9, nodeID);
                Assert.Equal(4, baudrate);
            }
        }

        [Fact]
        public void ResizeSizesFromTheFormWhenItIsNotActive()
        {
            frmFirst form = new frmFirst(false);
            // The tab control follows the form's size even though the form was never shown: 200
            // less in width and 170 less in height.
            form.Size = new System.Drawing.Size(1200, 800);
            Assert.Equal(1000, TestDevice.Get<TabControl>(form, "tabControlMain").Width);
            Assert.Equal(630, TestDevice.Get<TabControl>(form, "tabControlMain").Height);
        }
    }
}
