/*
 * Exercises the screens that query the scale hardware, each against a simulated iQube process that
 * Box starts with initial cell loads and reaches over an open TCP link. Cell assignments are set
 * in the shared SettingsManager before a form is built. Results are read from the form's private
 * list, list box or text box after Refresh or Download is clicked. BoxConsole changes a load in
 * the running process between refreshes. Querying the link directly afterwards shows what the
 * emulation form sent.
 */
using System.Linq;
using System.Windows.Forms;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.UI;
using EVTADOR.VIRTUi.UI.Configuration;
using Xunit;

namespace VirtuiConfiguration.Forms.Tests
{
	/// <summary>The device screens: cell monitor, diagnostic monitor and cell emulation, against the iQube stand-in.</summary>
	public class MonitorTests : ScreenTest
	{
		/// <summary>
		/// Flattens a list row into its subitem texts, first column included, so a whole row
		/// compares in one assertion.
		/// </summary>
		static string[] Row(ListViewItem item)
		{
			return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
		}

		[Fact]
		public void CellMonitor_ShowsLiveCellValuesOfTheAssignedCells()
		{
			Assign(1, 1, 2);
			Assign(2, 7);	// no such cell in the box: its query is refused
			var link = Box("LC1.LOAD=250", "LC2.LOAD=500");
			foreach (var query in new[] { "LC1.RMV", "LC1.CMV", "LC1.WEIGHT", "LC1.COUNTS" })
				link.GetTerminatedData(link.PrepareOutgoingCommand(query));	// the monitor waits only 100 ms for each reply

			var form = Show(new CellMonitorForm(Settings, link));
			var monitor = (MonitorControl)form.Controls["Child"];
			var list = Field<ListView>(monitor, "lvwStatus");
			var refresh = Field<Button>(monitor, "refreshButton");
			// Before the first refresh the value columns are blank, and rows list each scale's
			// assigned cells in order.
			Assert.Equal(new[] { "Scale #1", "Cell #1", "", "" }, Row(list.Items[0]));

			refresh.PerformClick();
			// The default display parameter shows raw and compensated mV, and cell 2's load of 500
			// reads twice cell 1's 250.
			Assert.Equal(new[] { "Scale #1", "Cell #1", "rmv: 0.50000", "cmv: 0.50000" }, Row(list.Items[0]));
			Assert.Equal(new[] { "Scale #1", "Cell #2", "rmv: 1.00000", "cmv: 1.00000" }, Row(list.Items[1]));
			// The refused query for cell 7 leaves its row blank rather than failing the whole
			// refresh.
			Assert.Equal(new[] { "Scale #2", "Cell #7", "", "" }, Row(list.Items[2]));

			// The console command changes cell 1's load in the running process, and display
			// parameter index 1 switches the columns to weight and counts.
			BoxConsole("LC1.LOAD=100");
			Field<ComboBox>(monitor, "cboDisplayParameter").SelectedIndex = 1;
			refresh.PerformClick();
			Assert.Equal(new[] { "Scale #1", "Cell #1", "wgt: 100.00", "cts: 20000" }, Row(list.Items[0]));
		}

		[Fact]
		public void DiagnosticMonitor_ShowsTheStateOfTheChosenDiagnostic()
		{
			// With cell 1 loaded to 1500, the Overloaded Cell report lists it under scale 1 at
			// 3.000 mV against a 2.00 threshold.
			var link = Box("LC1.LOAD=1500");
			var form = Show(new DiagnosticMonitorForm(link));
			var queries = Field<ListBox>(form, "diagnosticQueryList");
			var output = Field<TextBox>(form, "outputTextbox");
			var refresh = Field<Button>(form, "refreshButton");

			queries.SelectedItem = "Overloaded Cell";
			refresh.PerformClick();
			Assert.Contains("Scale:1 Threshold:2.00\r\n----------------------------\r\nCell:1 mV:3.000\r\n", output.Text);

			queries.SelectedItem = "Cell Connection";
			refresh.PerformClick();
			Assert.EndsWith("No cell connection problems.\r\n\r\n", output.Text);

			queries.SelectedItem = "Power Supply";
			refresh.PerformClick();
			// The power report has one entry per board, four here, each followed by a blank line.
			Assert.EndsWith("Board:1 Voltage:24.00\r\n\r\nBoard:2 Voltage:24.00\r\n\r\nBoard:3 Voltage:24.00\r\n\r\nBoard:4 Voltage:24.00\r\n\r\n\r\n", output.Text);
		}

		[Fact]
		public void CellEmulation_SavesTheSimulatedCellsAndSendsThemToEachScale()
		{
			// Scale 1 gets cells 1 and 2 and scale 2 gets cell 3, so the list for the first scale
			// offers None plus 1 and 2.
			Assign(1, 1, 2);
			Assign(2, 3);
			var link = Box();
			var form = Show(new CellEmulationForm(Settings, link));
			var cells = Field<ListBox>(form, "simulatedCellList");

			Field<ListBox>(form, "scalesList").SelectedIndex = 0;
			Assert.Equal(new[] { "None", "1", "2" }, cells.Items.Cast<string>());
			cells.SelectedItem = "2";

			// Download raises one message box, closed by Close; Answering also asserts that
			// exactly one dialog was answered.
			var messages = Answering(Field<Button>(form, "downloadButton").PerformClick, Close);

			Assert.Equal(new[] { "Download Successful" }, messages);
			// The choice is both saved to the file (read back by SavedSettings) and sent to each
			// scale: scale 1 receives 2, and scale 2, never set, receives NONE.
			Assert.Equal(SimulatedCell.TWO, SavedSettings().ScaleSettings[0].SimulatedCell);
			Assert.Equal("SC1.SIM=2\r", link.GetTerminatedData(link.PrepareOutgoingCommand("SC1.SIM")));
			Assert.Equal("SC2.SIM=NONE\r", link.GetTerminatedData(link.PrepareOutgoingCommand("SC2.SIM")));
		}
	}
}
