/*
 * Tests ticket formatting and weight rules against a container built by Virtui. Ticket templates
 * are filled from sample snapshots while the consecutive number advances and is saved. A snapshot
 * with no tare derives its other weight from the displayed one. RegulatoryHelper's PT and
 * in-motion printing choices are checked for each regulatory mode.
 */
using System;
using EVTADOR.Settings;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Formatters;
using EVTADOR.VIRTUi.Scale;
using EVTADOR.VIRTUi.Settings;
using Xunit;

namespace VirtuiConfiguration.Tests
{
	public sealed class TicketTests : IDisposable
	{
		readonly Virtui m_virtui = new Virtui();

		public void Dispose()
		{
			m_virtui.Dispose();
		}

		[Fact]
		public void Parse_FillsTheTemplates_AndAdvancesAndSavesTheConsecutiveNumber()
		{
			var settings = m_virtui.Resolve<ISettingsManager>();
			// Canada is a mode whose PrintPT is Yes in the theory below, and the net template is
			// expected to show the PT mark after the tare.
			settings.ScaleSettings[0].RegulatoryAgency = RegulatoryModes.Canada;
			var formatter = new TicketFormatter(settings);
			var ticket = settings.TicketSettings;
			// Read before any Parse: gross, net and preview print number, number + 1 and number +
			// 2 in turn, so the preview call (last argument true) also uses up a number.
			int number = ticket.ConsecutiveNumber;

			string gross = formatter.Parse(WeightSnapshot.GetGrossSnapShotWithSampleData(), ticket.GrossFormat, "\r\n");
			string net = formatter.Parse(WeightSnapshot.GetNetSnapShotWithSampleData(), ticket.NetFormat, "\r\n");
			string preview = formatter.Parse(WeightSnapshot.GetNetSnapShotWithSampleData(), ticket.NetFormat, "\r\n", true);

			Assert.Contains("Gross 500 \r\n", gross);
			Assert.Contains("No. " + number + "\r\n", gross);
			Assert.Contains("Gross 550 \r\nTare 50  PT\r\nNet 500 \r\n", net);
			Assert.Contains("No. " + (number + 1) + "\r\n", net);
			Assert.Contains("No. " + (number + 2) + "\r\n", preview);
			// A fresh TicketSettings read from the settings file shows the counter was written to
			// disk, and that it holds the number printed last.
			Assert.Equal(number + 2, new TicketSettings(new XmlSettings("Virtui", m_virtui.SettingsFile)).ConsecutiveNumber);
		}

		[Fact]
		public void Weights_OfAReadingWithNoTare_CountTheTareAsZero()
		{
			var gross = new WeightSnapshot { DisplayWeight = "12.5", WeighMode = WeighMode.Gross };
			var net = new WeightSnapshot { DisplayWeight = "-12.5", WeighMode = WeighMode.Net };

			Assert.Equal(12.5m, gross.NetWeight);
			Assert.Equal(-12.5m, net.GrossWeight);
		}

		[Theory]
		[InlineData(RegulatoryModes.None, YesNo.No, YesNo.Yes)]
		[InlineData(RegulatoryModes.NTEP, YesNo.No, YesNo.No)]
		[InlineData(RegulatoryModes.Canada, YesNo.Yes, YesNo.No)]
		[InlineData(RegulatoryModes.OIML, YesNo.Yes, YesNo.No)]
		public void RegulatoryHelper_DecidesPtAndInMotionPrintingByMode(RegulatoryModes mode, YesNo printPT, YesNo printInMotion)
		{
			Assert.Equal(printPT, RegulatoryHelper.PrintPT(mode));
			Assert.Equal(printInMotion, RegulatoryHelper.PrintInMotion(mode));
		}
	}
}
