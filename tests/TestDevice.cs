/*
 * Gives each test a fresh temporary device folder published through MYK_DEVICE, plus reflection
 * helpers that read frmFirst's private fields, call its private handlers and click through its
 * modal windows. A test creates a TestDevice before building the form with Connected, adds files
 * with AddFile, and disposes it to clear the variable and delete the folder. Parallel runs are
 * turned off for the assembly, since MYK_DEVICE is one process-wide variable that each test
 * overwrites.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyKManager.Tests
{
    /// <summary>
    /// A device folder for the stand-in (MYK_DEVICE) and the form's private members by reflection
    /// </summary>
    public class TestDevice : IDisposable
    {
        /// <summary>
        /// A new GUID in "N" format (32 hex digits, no hyphens) keeps each instance's folder
        /// separate.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "myk-" + Guid.NewGuid().ToString("N"));

        public TestDevice(bool withCard = false)
        {
            Directory.CreateDirectory(Path.Combine(Folder, "0"));
            // Folder "0" always exists; "1" only when withCard is set.
            if (withCard) Directory.CreateDirectory(Path.Combine(Folder, "1"));
            Environment.SetEnvironmentVariable("MYK_DEVICE", Folder);
        }

        public string AddFile(string relativePath, string content)
        {
            string path = Path.Combine(Folder, relativePath);
            // Creates missing parents, e.g. "pc/DIR/SUB" for "pc/DIR/SUB/C.TXT".
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// A form that has run Find and Connect through its own handlers
        /// </summary>
        public static frmFirst Connected(bool isExpertMode = false)
        {
            frmFirst form = new frmFirst(isExpertMode);
            Click(form, "btnFind_Click");
            Click(form, "btnOpen_Click");
            return form;
        }

        /// <summary>
        /// Bytes that come back from the bus for an SDO read: none in config mode
        /// </summary>
        public static UInt32 BytesAnsweredOnTheBus(frmFirst form)
        {
            MyKLibrary library = Get<MyKLibrary>(form, "m_MykLib");
            library.MyK_CAN_TxMessage(1, 5, 0x2000, 0);
            // Starts at 99 so a returned 0 shows the read actually wrote the count.
            UInt32 byteRead = 99;
            library.MyK_CAN_RxMessage(ref byteRead, new byte[1024]);
            return byteRead;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MYK_DEVICE", null);
            // Recursive delete removes everything AddFile and the form wrote under the folder.
            Directory.Delete(Folder, true);
        }

        public static T Get<T>(object target, string name)
        {
            // Looks only at fields declared on the runtime type; an unknown name gives a null
            // FieldInfo and so a NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                // Unwraps the reflection wrapper so the test sees the handler's own exception
                // type.
                throw ex.InnerException;
            }
        }

        public static void Click(frmFirst form, string handler)
        {
            // Passes the form itself as sender, as a real click would not, but handlers here only
            // need a non-null pair.
            Call(form, handler, form, EventArgs.Empty);
        }

        /// <summary>
        /// Answers the next modal window (message box or dialog) from a timer: look at it, then
        /// press its button with that text
        /// </summary>
        public static Timer Answer(string buttonText, Action<Form> look = null)
        {
            // A Windows Forms timer ticks on the UI thread, so it still fires while a modal loop
            // pumps messages.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    Button button = FindButton(open, buttonText);
                    // Non-modal windows and ones without the button are skipped; the timer keeps
                    // ticking until a match appears.
                    if (!open.Modal || button == null) continue;
                    // Stopped before clicking so the same window is not answered twice.
                    timer.Stop();
                    if (look != null) look(open);
                    button.PerformClick();
                    return;
                }
            };
            timer.Start();
            return timer;
        }

        private static Button FindButton(Control parent, string text)
        {
            foreach (Control child in parent.Controls)
            {
                // Strips "&" so a mnemonic caption like "&Yes" matches "Yes"; the search is
                // depth-first.
                if (child is Button && child.Text.Replace("&", "") == text) return (Button)child;
                Button found = FindButton(child, text);
                if (found != null) return found;
            }
            return null;
        }
    }
}
