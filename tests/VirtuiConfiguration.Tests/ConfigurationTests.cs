/*
 * Checks ConfigurationSender and ConfigurationGetter against the StandIn box over a TCP link. Link
 * builds the box from a command string, points the TCP port setting at it, opens the link from the
 * communications factory and keeps both for Dispose. Query then reads a key back over the same
 * link, so the send tests check what the box actually holds.
 */
using System;
using System.Collections.Generic;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.Settings;
using Xunit;

namespace VirtuiConfiguration.Tests
{
	/// <summary>ConfigurationSender and ConfigurationGetter over the TCP link to the iQube stand-in.</summary>
	public sealed class ConfigurationTests : IDisposable
	{
		readonly Virtui m_virtui = new Virtui();
		StandIn m_box;
		IIndicatorCommunications m_link;

		public void Dispose()
		{
			if (m_link != null) m_link.Dispose();
			if (m_box != null) m_box.Dispose();
			m_virtui.Dispose();
		}

		IIndicatorCommunications Link(string boxCommands)
		{
			m_box = new StandIn(boxCommands);
			var communications = m_virtui.Resolve<ICommunicationsSettings>();
			communications.ScaleCommunicationType = ScaleCommunicationTypes.TCPIP;
			communications.ScaleTcpPort = m_box.Port;
			m_link = m_virtui.Resolve<ICommunicationsFactory>().GetCommunications();
			m_link.Open();
			return m_link;
		}

		string Query(string key)
		{
			// Replies come as key=value ended by a carriage return; for example, SC1.GRADS gives
			// SC1.GRADS=4321 followed by \r.
			return m_link.GetTerminatedData(m_link.PrepareOutgoingCommand(key));
		}

		[Fact]
		public void Send_WritesEverySectionToTheBox()
		{
			var settings = m_virtui.Resolve<ISettingsManager>();
			settings.ScaleSettings[0].Grads = 4321;
			settings.LoadCellSettingsList[1].Capacity = 5000;
			settings.SetpointSettingsList[0].Value = 12.5f;
			settings.Diagnostics[0].ScaleOverloadThreshold = 77;
			settings.GlobalSettings.Warmup = 5;
			var link = Link("");

			Assert.True(new ConfigurationSender(link, settings, m_virtui.Resolve<ICommunicationsSettings>()).Send());

			// Lists are 0-based and keys 1-based: ScaleSettings[0] is SC1 and
			// LoadCellSettingsList[1] is LC2.
			Assert.Equal("SC1.GRADS=4321\r", Query("SC1.GRADS"));
			Assert.Equal("LC2.CAPACITY=5000\r", Query("LC2.CAPACITY"));
			Assert.StartsWith("SP1.VALUE=12.5", Query("SP1.VALUE"));
			Assert.Equal("SC1.DIA.OVERLOAD=77\r", Query("SC1.DIA.OVERLOAD"));
			Assert.Equal("WARMUP=5\r", Query("WARMUP"));
		}

		[Fact]
		public void Send_ReportsFailureAndStopsWhenTheBoxRefusesASection()
		{
			var settings = m_virtui.Resolve<ISettingsManager>();
			settings.MasterSlaveSettings.SlaveOneID = "A B";
			settings.ScaleSettings[0].Grads = 4321;
			var link = Link("");

			// The slave ID with a space makes Send return false, and SC1.GRADS still reads 10000,
			// so the scale value set above never reached the box.
			Assert.False(new ConfigurationSender(link, settings, m_virtui.Resolve<ICommunicationsSettings>()).Send());

			Assert.Equal("SC1.GRADS=10000\r", Query("SC1.GRADS"));
		}

		[Fact]
		public void GetFromiQube_ReadsTheBoxDumpsIntoTheSettings()
		{
			var settings = m_virtui.Resolve<ISettingsManager>();
			var link = Link("SC2.GRADS=2500 LC3.CAPACITY=750 SC1.PRI.UNITS=LB COM1.BAUD=19200");
			var getter = new ConfigurationGetter(link, settings, m_virtui.Resolve<ICommunicationsSettings>());
			var progress = new List<string>();
			getter.UploadProgress += (s, e) => progress.Add(e.Message);

			getter.GetFromiQube();

			// The same index shift applies on reading: SC2 fills ScaleSettings[1] and LC3 fills
			// LoadCellSettingsList[2].
			Assert.Equal(2500, settings.ScaleSettings[1].Grads);
			Assert.Equal(750, settings.LoadCellSettingsList[2].Capacity);
			Assert.Equal(UnitsTypes.LB, settings.ScaleSettings[0].PrimaryUnits);
			Assert.Equal(19200, settings.iQubeCommunications.BaudRate);
			Assert.Contains("Processing Scales", progress);
		}
	}
}
