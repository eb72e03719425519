/*
 * Runs a python display process, or with silent a bare pseudo-terminal, and opens MainForm on the
 * port name it prints first. It presses the program's controls and closes every message box and
 * file dialog the program opens, using answers queued beforehand. A WinForms timer does the
 * closing, and it keeps ticking while a modal box waits because the modal loop pumps messages. The
 * process's output lines arrive on another thread and are gathered under a lock. Tests run one at
 * a time because each Ui starts its own process and forms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HP_LCM940;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the display stand-in and the program's main window on its port, presses the
    /// program's own controls, and answers the message boxes and file dialogs it opens, keeping
    /// what they said.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// The python process whose output lines fill log.
        /// </summary>
        readonly Process stand;
        readonly List<string> log = new List<string>();
        /// <summary>
        /// Holds DialogResults for message boxes and paths for file dialogs, taken in order.
        /// </summary>
        readonly Queue<object> answers = new Queue<object>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// The text of each message box closed, in the order they appeared.
        /// </summary>
        public readonly List<string> Said = new List<string>();
        public readonly string Port;
        public readonly MainForm Form;

        /// <param name="silent">a bare pseudo-terminal that never answers, in place of the stand-in</param>
        /// <param name="split">the stand-in sends the first byte of each reply alone, as a slow line does</param>
        public Ui(string firmware = "160000", bool silent = false, bool split = false)
        {
            // The silent branch opens a raw pseudo-terminal, prints its name and sleeps 300
            // seconds without reading or answering.
            string args = silent
                ? "-c \"import os,pty,time,tty;m,s=pty.openpty();tty.setraw(s);print(os.ttyname(s),flush=True);time.sleep(300)\""
                : "\"" + Path.Combine(Root, "stubs", "display.py") + "\" --firmware " + firmware + (split ? " --split" : "");
            stand = Process.Start(new ProcessStartInfo("python3", args) { RedirectStandardOutput = true, UseShellExecute = false });
            stand.OutputDataReceived += (s, e) => { if (e.Data != null) lock (log) log.Add(e.Data); };
            stand.BeginOutputReadLine();
            // The first output line is the port name, so nothing can start until it has arrived.
            Until(() => Log.Length > 0, 5000);
            Port = Log[0];
            Form = new MainForm(new[] { Port });
            // The timer starts before Show so any box the form opens at once is answered.
            timer.Tick += Answer;
            timer.Start();
            Form.Show();
            Application.DoEvents();
        }

        public LCM940 Page => Form.LCM940Page;
        public HP_LCM940BASESet.LCM940BASESet Basic => Page.BasicSetting;
        public HP_LCM940ADVSet.LCM940ADVSet Advanced => Get<HP_LCM940ADVSet.LCM940ADVSet>(Page, "AdvancedSetting");
        public CommonClass.ConnectionSetting Connect => Page.ConnectSet;
        /// <summary>
        /// This takes a copy under the lock, because OutputDataReceived adds lines from another
        /// thread.
        /// </summary>
        public string[] Log { get { lock (log) return log.ToArray(); } }
        public string Screen => Log.LastOrDefault(l => l.StartsWith("screen: "));

        /// <summary>Queues the answer to the next message box (a DialogResult) or file dialog (a path, or null to cancel).</summary>
        public Ui Answer(object answer)
        {
            // A null is kept as "" so the queue can hold it, and the dialog handler reads "" as
            // cancel.
            answers.Enqueue(answer ?? "");
            return this;
        }

        public void OpenAdvanced()
        {
            Answer(DialogResult.Yes);
            Click(Get<PictureBox>(Page, "AdvSet"));
        }

        /// <summary>
        /// The field is looked up on the runtime type. If the name is not found, GetField returns
        /// null and GetValue throws.
        /// </summary>
        public static T Get<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>Raises a control's protected OnX event method, as a mouse or key would.</summary>
        public static void Raise(Control c, string method, EventArgs e) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

        public static void Click(Control c)
        {
            if (c is Button b)
            {
                // PerformClick does nothing on a button that can't be selected, so this makes a
                // disabled button fail the test instead.
                Assert.True(b.CanSelect, b.Name + " can't be pressed");
                b.PerformClick();
            }
            else
                Raise(c, "OnClick", EventArgs.Empty);
            // Pumping after the click lets the handler and any dialog it opens run before the test
            // goes on.
            Application.DoEvents();
        }

        public void Until(Func<bool> done, int ms)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                // On timeout the failure message carries the whole display log.
                Assert.True(watch.ElapsedMilliseconds < ms, "timed out; stand-in said: " + string.Join(" | ", Log));
                Application.DoEvents();
                // The loop pumps messages each 10 ms so the form and the answering timer keep
                // running while it waits.
                Thread.Sleep(10);
            }
        }

        public static string Temp(string name, byte[] data = null)
        {
            // The name is a hyphen-free GUID with name added as its ending. Without data, only the
            // path is made and no file is written.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);
            if (data != null)
                File.WriteAllBytes(path, data);
            return path;
        }

        void Answer(object sender, EventArgs e)
        {
            // The forms are copied to a list first, because closing them changes OpenForms while
            // it is being walked.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || f == Form)
                    continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Said.Add(Get<string>(f, "msgbox_text"));
                    bool asks = Get<MessageBoxButtons>(f, "msgbox_buttons") == MessageBoxButtons.YesNo;
                    // Only a DialogResult at the head of the queue is used here. Otherwise a
                    // Yes/No box gets No and any other box gets OK, and the queue is left as it
                    // is.
                    f.DialogResult = answers.Count > 0 && answers.Peek() is DialogResult ? (DialogResult)answers.Dequeue()
                        : asks ? DialogResult.No : DialogResult.OK;
                }
                else if (f.GetType().Name == "DialogForm")
                {
                    // A DialogResult at the head is taken here too, but as string turns it into
                    // null, so the dialog is cancelled.
                    string path = answers.Count > 0 ? answers.Dequeue() as string : "";
                    if (string.IsNullOrEmpty(path))
                    {
                        ((Button)f.CancelButton).PerformClick();
                        continue;
                    }
                    // The path goes into the first plain editable ComboBox, searched depth-first,
                    // before the accept button is pressed.
                    Controls(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    ((Button)f.AcceptButton).PerformClick();
                }
            }
        }

        static IEnumerable<Control> Controls(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));

        /// <summary>
        /// The base directory ends in a separator, so it is trimmed to make each GetDirectoryName
        /// step go up one level.
        /// </summary>
        static string FindRoot(string dir) =>
            File.Exists(Path.Combine(dir, "ElveRa.csproj")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/', '\\')));

        public void Dispose()
        {
            // The timer stops first so no tick runs against a disposed form.
            timer.Stop();
            timer.Dispose();
            if (!Form.IsDisposed)
                Form.Dispose();
            if (!stand.HasExited)
                stand.Kill();
            stand.Dispose();
        }
    }
}
