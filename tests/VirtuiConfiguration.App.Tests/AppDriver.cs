using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.UI;
using EVTADOR.VIRTUi.UI.Configuration;
using EVTADOR.Windows.Forms.Security;

namespace VirtuiConfiguration.App.Tests
{
	/// <summary>
	/// Test driver: starts VirtuiConfiguration as Main does after its signature check (new App()) and, once the
	/// main window shows, works it as a user would through its menu, tree and buttons, printing what it sees.
	/// "open-close" only opens and closes the window; "commands" runs every step below; "run" leaves the window to
	/// a person (a start by hand behind the signature check). The second argument is
	/// the config file the App reads (VirtuiConfiguration's own, with the settings file moved by the test).
	/// </summary>
	public static class AppDriver
	{
		private static readonly Queue<Action> s_steps = new Queue<Action>();
		private static bool s_busy;

		[STAThread]
		public static void Main(string[] args)
		{
			AppDomain domain = AppDomain.CreateDomain("VirtuiConfiguration", null,
				new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = args[1] });
			domain.SetData("steps", args[0]);
			domain.DoCallBack(Run);
		}

		private static void Run()
		{
			log4net.Config.XmlConfigurator.Configure();
			if ((string)AppDomain.CurrentDomain.GetData("steps") == "commands")
			{
				s_steps.Enqueue(() => Click("Log On..."));
				s_steps.Enqueue(() => Say("logged on: " + Field<ISecurityManager>(Window, "m_securityManager").CurrentPrincipal.Identity.Name));
				s_steps.Enqueue(() => Select("Scales"));
				s_steps.Enqueue(() => EditScaleName("APPTEST"));
				s_steps.Enqueue(() => Click("Save Settings"));
				s_steps.Enqueue(() => Click("Send Configuration"));
				s_steps.Enqueue(() => Say("box has: " + Window.Communications.GetTerminatedData(Window.Communications.PrepareOutgoingCommand("SC1.NAME"))));
				s_steps.Enqueue(() => Window.Communications.SendImmediateCommand(Window.Communications.PrepareOutgoingCommand("SC1.NAME=FROMBOX")));
				s_steps.Enqueue(() => Click("Get Configuration"));
				s_steps.Enqueue(() => Say("scale name shown: " + Field<TextBox>(View, "txtPlatformName").Text));
				s_steps.Enqueue(() => ((IButtonControl)Field<Button>(View, "calibrateButton")).PerformClick());
				foreach (string command in new[] { "Cell Monitor", "Diagnostics Monitor", "Cell Emulation", "Communications...",
					"Error Notification...", "Next Calibration...", "Users...", "Permissions...", "Audit Trail...", "Export Settings..." })
				{
					s_steps.Enqueue(() => Click(command));
				}
			}
			if ((string)AppDomain.CurrentDomain.GetData("steps") != "run")
			{
				s_steps.Enqueue(() => Window.Close());
				Timer timer = new Timer { Interval = 100 };
				timer.Tick += OnTick;
				timer.Start();
			}
			Console.WriteLine("starting");
			new EVTADOR.VIRTUi.App();
		}

		private static MainForm Window
		{
			get { return Application.OpenForms.OfType<MainForm>().FirstOrDefault(); }
		}

		private static Control View
		{
			get { return Field<Panel>(Window, "childPanel").Controls[0]; }
		}

		private static void OnTick(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
			{
				if (form.Visible && !(form is MainForm || form is UploadProgress || form is EVTADOR.Windows.Forms.SplashForm) && form.Tag == null)
				{
					form.Tag = "answered";
					Answer(form);
				}
			}
			if (s_busy || Window == null || !Window.Visible || s_steps.Count == 0)
			{
				return;
			}
			if (Window.Tag == null)
			{
				Window.Tag = "reported";
				Say("main window: " + Window.Text + "; " + Field<ToolStripStatusLabel>(Window, "linkStatus").Text);
				Say("service stopped: " + EVTADOR.VIRTUi.App.ServiceStoppedSuccessfully);
			}
			// A step that opens a modal dialog runs outside this tick: Mono does not raise a timer's Tick again
			// while its handler is still running, and the tick must go on answering the dialog.
			s_busy = true;
			Action step = s_steps.Dequeue();
			Window.BeginInvoke(new MethodInvoker(delegate
			{
				try
				{
					step();
				}
				finally
				{
					s_busy = false;
				}
			}));
		}

		/// <summary>Answers a dialog the step opened: logs on, reports and closes the rest.</summary>
		private static void Answer(Form form)
		{
			// A message box keeps its text in a field of its own.
			string text = string.Join(" ", form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
				.Where(f => f.FieldType == typeof(string) && f.DeclaringType == form.GetType()).Select(f => f.GetValue(form)));
			Say("dialog: " + form.GetType().Name + " \"" + form.Text + "\" " + text);
			LogonForm logon = form as LogonForm;
			if (logon != null)
			{
				Field<TextBox>(logon, "userNameTextBox").Text = "Administrator";
				Field<TextBox>(logon, "passwordTextBox").Text = "admin";
				Field<Button>(logon, "okButton").PerformClick();
				return;
			}
			Button button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == (form.Text == "Confirm Cancel" ? "Yes" : "No"))
				?? form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "OK");
			if (button != null)
			{
				button.PerformClick();
			}
			else
			{
				form.BeginInvoke(new MethodInvoker(form.Close));
			}
		}

		private static void Click(string command)
		{
			ToolStripMenuItem item = Window.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
				.SelectMany(menu => menu.DropDownItems.OfType<ToolStripMenuItem>())
				.First(i => i.Text.Replace("&", "") == command);
			Say("command: " + command + (item.Enabled ? "" : " (disabled)"));
			item.PerformClick();
		}

		private static void Select(string view)
		{
			TreeView tree = Field<TreeView>(Window, "navigationTree");
			tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == view);
			Say("view: " + View.GetType().Name);
		}

		private static void EditScaleName(string name)
		{
			TextBox box = Field<TextBox>(View, "txtPlatformName");
			box.Text = name;
			View.GetType().GetMethod("txtPlatformName_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(View, new object[] { box, EventArgs.Empty });
		}

		private static void Say(string line)
		{
			Console.WriteLine(line);
			Console.Out.Flush();
		}

		private static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (field != null)
				{
					return (T)field.GetValue(owner);
				}
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}
	}
}
