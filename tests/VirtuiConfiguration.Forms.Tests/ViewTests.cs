/*
 * Checks the views that edit the container's SettingsManager in place. Each test seeds values in
 * the singleton settings, shows a view, selects an item and reads the view's private fields.
 * Typing into a field writes straight into the settings object, with no Save, so assertions read
 * the settings right after setting Text. The tests also change settings behind the view, and
 * RefreshData must then redisplay them. D turns an enum member into the description text the lists
 * hold.
 */
using System.Linq;
using System.Windows.Forms;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.UI.Configuration;
using EVTADOR.Windows.Forms;
using Xunit;

namespace VirtuiConfiguration.Forms.Tests
{
	/// <summary>
	/// The configuration views MainForm hosts: each opens on the SettingsManager, shows the selected item's values and
	/// writes an edit back into the settings (a refused value leaves the setting and shows the view's message).
	/// </summary>
	public class ViewTests : ScreenTest
	{
		/// <summary>
		/// Gives the description string a view lists for an enum member, so an item can be selected
		/// by the same text the user sees.
		/// </summary>
		static string D(object member)
		{
			return EdpEnumDescriptionAttribute.FromMember(member);
		}

		[Fact]
		public void Cells_ShowTheSelectedCellAndTakeEdits()
		{
			// Index 1 is seeded before the view opens and then selected, so the fields must show
			// the seeded values, not defaults.
			var cell = Settings.LoadCellSettingsList[1];
			cell.Name = "North-east";
			cell.Capacity = 500;
			var view = Show(new CellsControl(Settings));
			var name = Field<TextBox>(view, "cellName");
			var capacity = Field<TextBox>(view, "capacity");

			Field<ListBox>(view, "itemsList").SelectedIndex = 1;
			Assert.Equal("North-east", name.Text);
			Assert.Equal("500", capacity.Text);

			// Text changes reach the cell at once, with no Leave or save needed.
			name.Text = "Dock";
			capacity.Text = "750";
			Assert.Equal("Dock", cell.Name);
			Assert.Equal(750, cell.Capacity);
			// A decimal capacity is refused only on validation, so Leave raises it; the cell keeps
			// 750 and the error provider shows the whole-number message.
			capacity.Text = "7.5";
			Leave(capacity);
			Assert.Equal(750, cell.Capacity);
			Assert.Equal("Enter a whole number.", Error(view, "errorProvider", capacity));

			cell.Name = "Read back";	// as an upload or Load Defaults changes the settings
			// RefreshData rereads the selected item from the settings into the fields.
			view.RefreshData();
			Assert.Equal("Read back", name.Text);
		}

		[Fact]
		public void LoadCellAssignment_AddsOrdersAndRemovesTheCellsOfAScale()
		{
			// Scale 1 keeps cells 1 and 2 and scale 2 starts empty, so the first available cell is
			// 3.
			Assign(1, 1, 2);
			Assign(2);
			var view = Show(new LoadCellAssignmentControl(Settings));
			var assigned = Field<ListView>(view, "lvwAssignedCells");
			var available = Field<MSTreeView>(view, "tvwAvailableCells");
			System.Func<string[]> availableCells = () => available.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
			Assert.Equal(new[] { "Cell #1", "Cell #2" }, assigned.Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Equal("Cell #3", availableCells()[0]);

			Field<ListBox>(view, "itemsList").SelectedIndex = 1;
			Assert.Empty(assigned.Items);
			// Each add appends the selected tree node's cell to the selected scale, in order, and
			// drops that cell from the tree.
			foreach (var number in new[] { "Cell #3", "Cell #4" })
			{
				available.SelectedNode = available.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == number);
				Field<Button>(view, "addButton").PerformClick();
			}
			Assert.Equal(new[] { 3, 4 }, Settings.ScaleSettings[1].AssignedCells);
			Assert.DoesNotContain("Cell #3", availableCells());

			// Moving the second row, cell 4, up gives 4,3; Remove then takes out the
			// still-selected cell 4 and returns it to the tree.
			assigned.Items[1].Selected = true;
			Field<Button>(view, "upButton").PerformClick();
			Assert.Equal(new[] { 4, 3 }, Settings.ScaleSettings[1].AssignedCells);
			Field<Button>(view, "removeButton").PerformClick();
			Assert.Equal(new[] { 3 }, Settings.ScaleSettings[1].AssignedCells);
			Assert.Contains("Cell #4", availableCells());

			// Section type applies only to the selected scale, so scale 1 keeps Paired.
			Field<ListBox>(view, "lstSectionType").SelectedItem = D(SectionTypes.Circular);
			Assert.Equal(SectionTypes.Circular, Settings.ScaleSettings[1].SectionType);
			Assert.Equal(SectionTypes.Paired, Settings.ScaleSettings[0].SectionType);

			// Adding cell 5 behind the view and refreshing shows it as assigned and removes it
			// from the available tree.
			Settings.ScaleSettings[1].AssignedCells.Add(5);
			view.RefreshData();
			Assert.Equal(new[] { "Cell #3", "Cell #5" }, assigned.Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.DoesNotContain("Cell #5", availableCells());
		}

		[Fact]
		public void Scale_ShowsTheScaleAndTakesEdits()
		{
			Assign(1, 1, 2);
			var scale = Settings.ScaleSettings[0];
			scale.Name = "Platform A";
			scale.MotionBand = 3;
			var view = Show(new ScaleControl(Settings));
			var name = Field<TextBox>(view, "txtPlatformName");
			var motionBand = Field<TextBox>(view, "motionBand");
			Assert.Equal("Platform A", name.Text);
			Assert.Equal("3", motionBand.Text);

			name.Text = "Dock scale";
			motionBand.Text = "5";
			Field<ComboBox>(view, "calibrationTypeList").SelectedItem = D(CalibrationType.TwoPoint);
			Assert.Equal("Dock scale", scale.Name);
			Assert.Equal(5, scale.MotionBand);
			Assert.Equal(CalibrationType.TwoPoint, scale.CalType);
			// Neither text nor 1000000 is accepted and the band keeps 5; unlike the cell capacity,
			// the message appears without Leave.
			foreach (var bad in new[] { "five", "1000000" })
			{
				motionBand.Text = bad;
				Assert.Equal(Text("InvalidValue"), Error(view, "errorProvider", motionBand));
				Assert.Equal(5, scale.MotionBand);
			}

			scale.MotionBand = 8;
			view.RefreshData();
			Assert.Equal("8", motionBand.Text);
		}

		[Fact]
		public void Setpoints_ShowTheSelectedSetpointAndTakeEdits()
		{
			var setpoint = Settings.SetpointSettingsList[1];
			setpoint.Value = 125.5f;
			setpoint.Hysteresis = 2f;
			var view = Show(new SetpointsControl(Settings));
			var value = Field<TextBox>(view, "setpointValue");
			var hysteresis = Field<TextBox>(view, "hysteresis");

			Field<ListBox>(view, "itemsList").SelectedIndex = 1;
			// The expected text is 125.5 formatted in the current culture.
			Assert.Equal(125.5f.ToString(), value.Text);

			value.Text = "300";
			Field<ListBox>(view, "setpointTripList").SelectedItem = D(SetpointTripTypes.Inband);
			Assert.Equal(300f, setpoint.Value);
			Assert.Equal(SetpointTripTypes.Inband, setpoint.Trip);
			// Bad setpoint text and a negative hysteresis each leave their value as it was, 300
			// and 2.
			value.Text = "lots";
			Assert.Equal(Text("EnterAValidSetpointValue"), Error(view, "errorProvider", value));
			hysteresis.Text = "-1";
			Assert.Equal(Text("EnterAValidHysteresisValue"), Error(view, "errorProvider", hysteresis));
			Assert.Equal(300f, setpoint.Value);
			Assert.Equal(2f, setpoint.Hysteresis);

			setpoint.Value = 42f;
			view.RefreshData();
			Assert.Equal("42", value.Text);
		}

		[Fact]
		public void DigitalInput_ShowsTheSelectedPointAndTakesEdits()
		{
			// Point index 2 is the third point, which shows as I/O Point #3 once its tree node is
			// selected.
			Settings.DigitalIOSettings.SetIOType(2, DigitalIOPoints.Tare);
			Settings.DigitalIOSettings.SetIOScaleSource(2, DigitalIOSources.Scale2);
			var view = Show(new DigitalInputControl(Settings));
			var function = Field<ComboBox>(view, "cboFunction");
			var source = Field<ComboBox>(view, "scaleSourceList");
			var points = Field<TreeView>(view, "tvwIOPoints");

			points.SelectedNode = points.Nodes[2];
			Assert.Equal("I/O Point #3", Field<CaptionedPanel>(view, "captionedPanel").CaptionText);
			Assert.Equal(D(DigitalIOPoints.Tare), function.Text);
			Assert.Equal(D(DigitalIOSources.Scale2), source.Text);

			// The combo changes write into point 2 only, so point 0 stays Off.
			function.SelectedItem = D(DigitalIOPoints.Zero);
			source.SelectedItem = D(DigitalIOSources.Scale3);
			Assert.Equal(DigitalIOPoints.Zero, Settings.DigitalIOSettings.GetIOType(2));
			Assert.Equal(DigitalIOSources.Scale3, Settings.DigitalIOSettings.GetIOScaleSource(2));
			Assert.Equal(DigitalIOPoints.Off, Settings.DigitalIOSettings.GetIOType(0));

			Settings.DigitalIOSettings.SetIOType(2, DigitalIOPoints.Units);
			view.RefreshData();
			Assert.Equal(D(DigitalIOPoints.Units), function.Text);
		}

		[Fact]
		public void Diagnostics_ShowTheSelectedScaleAndTakeEdits()
		{
			Assign(1, 1, 2);
			Assign(2, 3);
			// Diagnostics index 1 belongs to scale 2, the item the view selects below.
			var diagnostics = Settings.Diagnostics[1];
			diagnostics.ZeroReferenceTime = 60;
			var view = Show(new DiagnosticsControl(Settings));
			var time = Field<TextBox>(view, "zeroReferenceTime");

			Field<ListBox>(view, "itemsList").SelectedIndex = 1;
			Assert.Equal("60", time.Text);

			time.Text = "120";
			// The checkbox is flipped from its default, whatever that is, and the setting must
			// follow the box.
			Field<CheckBox>(view, "cellDriftEnable").Checked = !diagnostics.CellDriftEnable;
			var driftEnabled = Field<CheckBox>(view, "cellDriftEnable").Checked;
			Assert.Equal(120, diagnostics.ZeroReferenceTime);
			Assert.Equal(driftEnabled, diagnostics.CellDriftEnable);
			// 901 is one past the 1–900 range, so the time keeps 120.
			time.Text = "901";
			Assert.Equal("Please enter a value between 1 and 900.", Error(view, "errorProvider", time));
			Assert.Equal(120, diagnostics.ZeroReferenceTime);

			diagnostics.ZeroReferenceTime = 300;
			view.RefreshData();
			Assert.Equal("300", time.Text);
		}

		[Fact]
		public void MasterSlave_ShowsTheSlavesAndTakesEdits()
		{
			var slaves = Settings.MasterSlaveSettings;
			slaves.SlaveOneID = "A1";
			slaves.SlaveOneAddress = 12;
			var view = Show(new MasterSlaveControl(Settings));
			var address = Field<TextBox>(view, "slaveTwoAddress");
			Assert.Equal("A1", Field<TextBox>(view, "slaveOneID").Text);
			Assert.Equal("12", Field<TextBox>(view, "slaveOneAddress").Text);

			Field<TextBox>(view, "slaveTwoID").Text = "B2";
			address.Text = "20";
			Field<ListBox>(view, "sampleRateList").SelectedItem = D(iQubeSampleRates.Fifty);
			// Setting the scroll bar writes the warmup setting and also mirrors the value into the
			// warmup text box.
			Field<HScrollBar>(view, "warmupScrollBar").Value = 7;
			Assert.Equal("B2", slaves.SlaveTwoID);
			Assert.Equal(20, slaves.SlaveTwoAddress);
			Assert.Equal(iQubeSampleRates.Fifty, Settings.GlobalSettings.SampleRate);
			Assert.Equal(7, Settings.GlobalSettings.Warmup);
			Assert.Equal("7", Field<TextBox>(view, "warmupTextBox").Text);
			// 254 and 0 fall outside 1–253 and x is not a number; all three share one message and
			// leave the address at 20.
			foreach (var bad in new[] { "254", "0", "x" })
			{
				address.Text = bad;
				Assert.Equal(Text("EnterAValueBetween1And253"), Error(view, "errorProvider", address));
				Assert.Equal(20, slaves.SlaveTwoAddress);
			}

			slaves.SlaveOneID = "Z9";
			view.RefreshData();
			Assert.Equal("Z9", Field<TextBox>(view, "slaveOneID").Text);
		}
	}
}
