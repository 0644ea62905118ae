/*
 * Covers the main form's ways out: Help, Exit while the monitor runs, and About. Each test calls a
 * private handler and checks an effect outside the form: a file made by the opened manual, a
 * disposed form with a quiet bus, or the text of a dialog answered in advance.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MyKManager.Tests
{
    public class CloseTests
    {
        [Fact]
        public void HelpOpensTheManualFromTheProgramFolderWhateverTheCurrentFolder()
        {
            // Mono's shell runs only executables: here the manual is a script that tells it ran
            string programFolder = Path.Combine(Path.GetTempPath(), "myk-program-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(programFolder);
            string manual = Path.Combine(programFolder, "MyKManagerManual.Pdf");
            string opened = Path.Combine(programFolder, "opened");
            // The script touches the opened file when it runs, which is the test's only sign that
            // the manual was opened.
            File.WriteAllText(manual, "#!/bin/sh\ntouch " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + manual).WaitForExit();
            frmFirst form = new frmFirst(false);
            // Setting the program folder apart from the current folder shows that the manual's
            // path is built from it.
            typeof(frmFirst).GetField("m_WorkDirectory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, programFolder);

            TestDevice.Click(form, "toolStripButtonHelp_Click");
            // The manual opens in another process, so the check polls up to 50 times 100 ms, five
            // seconds in all.
            for (int i = 0; i < 50 && !File.Exists(opened); i++) Thread.Sleep(100);
            Assert.True(File.Exists(opened));
            Directory.Delete(programFolder, true);
        }

        [Fact]
        public void ExitWhileTheMonitorRunsPutsTheDeviceBackToConfigMode()
        {
            using (new TestDevice())
            {
                frmFirst form = TestDevice.Connected();
                form.Show();
                TestDevice.Click(form, "btnStartStop_Click");
                TestDevice.Click(form, "exitToolStripMenuItem_Click");
                Assert.True(form.IsDisposed);
                // Nothing is answered on the bus afterwards, so Exit left the monitor before the
                // form was disposed.
                Assert.Equal(0u, TestDevice.BytesAnsweredOnTheBus(form));
            }
        }

        [Fact]
        public void AboutShowsTheProgramName()
        {
            string name = null;
            TestDevice.Answer("OK", dialog => name = dialog.Controls[0].Text);
            TestDevice.Click(new frmFirst(false), "toolStripButtonAbout_Click");
            Assert.Equal("MyK Manager", name);
        }
    }
}
