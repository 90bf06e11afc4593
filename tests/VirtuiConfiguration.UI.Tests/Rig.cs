using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using AuditTrail;
using Castle.MicroKernel;
using EVTADOR.Settings;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.Settings;
using Xunit;

// The forms share one X display and the static App.AuditTrail, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VirtuiConfiguration.UI.Tests
{
    /// <summary>
    /// What the program hands a screen: settings in a private folder, a logged-on user, an open link to the
    /// iQube stand-in (started on a free port) and, in place of the remote audit trail service, a recorder.
    /// </summary>
    public sealed class Rig : IDisposable
    {
        readonly Process m_box;
        readonly TcpClient m_probe;
        readonly List<Form> m_forms = new List<Form>();

        public Rig()
        {
            Dir = Path.Combine(Path.GetTempPath(), "ui-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            m_box = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iQubeStandIn.exe") + "\" 0")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true });
            var firstLine = m_box.StandardOutput.ReadLineAsync();
            Assert.True(firstLine.Wait(TimeSpan.FromSeconds(20)), "stand-in did not start");
            Port = int.Parse(firstLine.Result.Substring(firstLine.Result.LastIndexOf(':') + 1));
            // A second connection of the test's own, used by Ask so that commands to the box do
            // not go through the program's Link.
            m_probe = new TcpClient("127.0.0.1", Port) { ReceiveTimeout = 10000 };

            Persist = new XmlSettings("UITests", Path.Combine(Dir, "VirtuiSettings.xml"));
            CalibrationSettings = new CalibrationSettings(Persist);
            CommunicationsSettings = new CommunicationsSettings(Persist);
            CommunicationsSettings.ScaleCommunicationType = ScaleCommunicationTypes.TCPIP;
            CommunicationsSettings.ScaleTcpPort = Port;
            // An empty container's kernel, handed to SecurityManager; nothing is registered in it
            // here.
            Kernel = new Castle.Windsor.WindsorContainer().Kernel;
            Security = new SecurityManager(Kernel);
            Security.InjectPrincipal(new GenericPrincipal(new GenericIdentity("tester"), new[] { "Administrator" }));
            Settings = new SettingsManager(Persist, Security);
            Audit = new AuditRecorder();
            // Replaces App's private static audit trail for the whole process; Dispose sets it to
            // null again.
            typeof(App).GetField("m_auditTrail", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Audit);
        }

        public string Dir { get; private set; }
        public int Port { get; private set; }
        public IPersistSettings Persist { get; private set; }
        public CalibrationSettings CalibrationSettings { get; private set; }
        public CommunicationsSettings CommunicationsSettings { get; private set; }
        public IKernel Kernel { get; private set; }
        public SecurityManager Security { get; private set; }
        public SettingsManager Settings { get; private set; }
        public AuditRecorder Audit { get; private set; }

        IIndicatorCommunications m_link;
        /// <summary>The program's own link to the box, opened on first use.</summary>
        public IIndicatorCommunications Link
        {
            get
            {
                // Opened lazily so tests that only use Ask never open the program's link; once it
                // has been opened, Dispose disposes it.
                if (m_link == null)
                {
                    m_link = new CommunicationsFactory(CommunicationsSettings).GetCommunications();
                    m_link.Open();
                }
                return m_link;
            }
        }

        /// <summary>Sends one command to the box on a connection of the test's own and returns its reply (CR dropped).</summary>
        public string Ask(string command)
        {
            // Reads byte by byte until a CR or the end of the stream, dropping the CR; the 10 s
            // ReceiveTimeout bounds each read.
            var stream = m_probe.GetStream();
            var bytes = Encoding.ASCII.GetBytes(command + "\r");
            stream.Write(bytes, 0, bytes.Length);
            var reply = new StringBuilder();
            int c;
            while ((c = stream.ReadByte()) >= 0 && c != '\r') reply.Append((char)c);
            return reply.ToString();
        }

        /// <summary>Puts kg on the scale's four cells (scale 1 holds cells 1-4).</summary>
        public void Load(double perCell)
        {
            // Invariant culture keeps the decimal point, so 12.5 sends LC1.LOAD=12.5 whatever the
            // machine's locale.
            for (int cell = 1; cell <= 4; cell++) Ask("LC" + cell + ".LOAD=" + perCell.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public T Show<T>(T form) where T : Form
        {
            m_forms.Add(form);
            form.Show();
            // DoEvents lets the form process its pending Load and paint messages before the test
            // inspects it.
            Application.DoEvents();
            return form;
        }

        public static T Field<T>(object owner, string name)
        {
            // Walks up the base types because GetField with Instance does not return private
            // fields declared on a base class.
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static void Click(Control button)
        {
            // The cast throws InvalidCastException for a control that is not an IButtonControl.
            Assert.True(button.Enabled && button.Visible, button.Name + " cannot be clicked");
            ((IButtonControl)button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Answers the next message box titled so by clicking its button for the answer (within 10 s).</summary>
        public static void AnswerMessageBox(string title, DialogResult answer)
        {
            // Must be called before the action that shows the box. The Windows Forms timer ticks
            // on the UI thread every 50 ms while the modal box's message loop runs, and it stops
            // once it finds the box or after 10 s.
            var timer = new Timer { Interval = 50 };
            var until = DateTime.UtcNow.AddSeconds(10);
            timer.Tick += delegate
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title);
                if (box == null && DateTime.UtcNow < until) return;
                timer.Stop();
                timer.Dispose();
                if (box == null) return;
                // Button texts lose their & mnemonic markers before comparing, so "&Yes" matches
                // DialogResult.Yes; with no such button, the box is closed with the answer set.
                var button = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == answer.ToString());
                if (button != null) button.PerformClick();
                else { box.DialogResult = answer; box.Close(); }
            };
            timer.Start();
        }

        public void Dispose()
        {
            foreach (var form in m_forms) if (!form.IsDisposed) form.Dispose();
            typeof(App).GetField("m_auditTrail", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            if (m_link != null) m_link.Dispose();
            m_probe.Close();
            try { if (!m_box.HasExited) m_box.Kill(); m_box.WaitForExit(5000); } catch (InvalidOperationException) { }
            m_box.Dispose();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    /// <summary>Stands where the AuditTrailService's remote IAuditTrail would be: keeps the entries it is given.</summary>
    public sealed class AuditRecorder : IAuditTrail
    {
        /// <summary>
        /// Each entry is one string, "text | user" for text entries and "name: old -&gt; new |
        /// user" for value changes, so tests can assert on them with Contains.
        /// </summary>
        public readonly List<string> Entries = new List<string>();
        public void AddEntry(AddTextEntryRequest request) { Entries.Add(request.EntryText + " | " + request.UserName); }
        public void AddEntry(AddValueChangedEntryRequest request) { Entries.Add(request.ParameterName + ": " + request.OldValue + " -> " + request.NewValue + " | " + request.UserName); }
        public void ClearAuditTrail() { Entries.Clear(); }
        public void Ping() { }
        /// <summary>
        /// Reading and validating return null; only adding and clearing entries act on Entries.
        /// </summary>
        public ReadAuditTrailResponse ReadAuditTrailContents() { return null; }
        public ValidateAuditTrailResponse ValidateAuditTrail() { return null; }
    }
}
