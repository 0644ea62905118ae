/*
 * Drives a connected form's drag-and-drop handlers on its directory tree with two files and a
 * folder, then waits for the background upload to finish by watching the global progress bar. It
 * then checks the copied bytes, the child nodes of the drop target and the size the form computes
 * for that node. One TestDevice folder holds both the PC-side sources under "pc" and the device's
 * "0/LOG" folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MyKManager.Tests
{
    public class DropTests
    {
        [Fact]
        public void DroppedFilesAndFoldersAreUploadedIntoTheSelectedFolder()
        {
            using (TestDevice device = new TestDevice())
            {
                // LOG is created before Connected so it exists when the form reads the device, and
                // it is the only folder under "0", so Nodes[0] of ROOT_0 is taken as LOG.
                Directory.CreateDirectory(Path.Combine(device.Folder, "0", "LOG"));
                string first = device.AddFile("pc/A.TXT", "first file");
                string second = device.AddFile("pc/B.BIN", new string('b', 3000));
                device.AddFile("pc/DIR/SUB/C.TXT", "deep");
                frmFirst form = TestDevice.Connected();
                TreeView tree = TestDevice.Get<TreeView>(form, "treeViewDir");
                tree.SelectedNode = tree.Nodes["ROOT_0"].Nodes[0];

                // Two plain files plus a folder whose nested SUB/C.TXT must be copied recursively.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { first, second, Path.Combine(device.Folder, "pc", "DIR") });
                DragEventArgs drag = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                TestDevice.Call(form, "treeViewDir_DragEnter", tree, drag);
                // A FileDrop payload must be accepted as Copy, not as the offered All.
                Assert.Equal(DragDropEffects.Copy, drag.Effect);
                // the worker reports to the UI thread, as in the program's message loop
                System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                TestDevice.Call(form, "treeViewDir_DragDrop", tree, drag);
                ToolStripProgressBar progress = TestDevice.Get<ToolStripProgressBar>(form, "toolStripProgressGlobal");
                // Polls at most 500 times at 10 ms, about five seconds, pumping messages so the
                // worker's posted reports run, and stops as soon as the bar is hidden.
                for (int i = 0; i < 500 && progress.Available; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }

                Assert.False(progress.Available);
                Assert.Equal(100, progress.Value);
                string log = Path.Combine(device.Folder, "0", "LOG");
                Assert.Equal(File.ReadAllBytes(second), File.ReadAllBytes(Path.Combine(log, "B.BIN")));
                Assert.Equal("deep", File.ReadAllText(Path.Combine(log, "DIR", "SUB", "C.TXT")));
                TreeNode logNode = tree.Nodes["ROOT_0"].Nodes[0];
                // Sorted because node order is not part of the check.
                Assert.Equal(new[] { "A.TXT", "B.BIN", "DIR" }, logNode.Nodes.Cast<TreeNode>().Select(node => node.Text).OrderBy(text => text));
                // Sum of every file beneath the node, nested ones included: 3000 bytes of B.BIN,
                // 10 of "first file" and 4 of "deep".
                Assert.Equal(3000 + 10 + 4, (long)TestDevice.Call(form, "CalculateNodeSize", logNode));
            }
        }
    }
}
