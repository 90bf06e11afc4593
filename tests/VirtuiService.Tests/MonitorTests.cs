using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace VirtuiService.Tests
{
    public sealed class MonitorTests
    {
        /// <summary>
        /// A cell put below zero makes the box report an underloaded cell (diagnostic letter U);
        /// the calibration date in the settings is past. Each gives one notification through the
        /// file agent (the calibration check first runs a minute after start).
        /// </summary>
        [Fact]
        public void DiagnosticAndCalibrationDue_AreNotifiedOnceThroughTheFileAgent()
        {
            using (var run = new ServiceRun("LC1.LOAD=10"))
            {
                // The notification file may not exist until the first notification, so a missing
                // file reads as empty.
                Func<string> log = () => File.Exists(run.NotificationFile) ? File.ReadAllText(run.NotificationFile) : "";

                Assert.True(ServiceRun.Eventually(() => run.Command("SC1.XG") == "10.0 kg", TimeSpan.FromSeconds(20)));
                run.Box("LC2.LOAD=-5");
                Assert.True(ServiceRun.Eventually(() => log().Contains("iQube2 Diagnostic Event Detected"), TimeSpan.FromSeconds(30)), log());
                Assert.Contains("New State: Underloaded Cell", log());

                Assert.True(ServiceRun.Eventually(() => log().Contains("calibration due"), TimeSpan.FromSeconds(90)), log());
                // Splitting on the message gives one more piece than it has occurrences, so this
                // asserts the diagnostic was written exactly once, even after waiting for the
                // calibration notice.
                Assert.Equal(1, log().Split(new[] { "iQube2 Diagnostic Event Detected" }, StringSplitOptions.None).Length - 1);
            }
        }

        [Fact]
        public void MonoService_StartsTheServiceAndStopsItOnTerm()
        {
            using (var run = new ServiceRun("LC1.LOAD=10", monoService: true))
            {
                Assert.True(ServiceRun.Eventually(() => run.Command("SC1.XG") == "10.0 kg", TimeSpan.FromSeconds(20)));

                // TERM goes to the process id that mono-service wrote to its lock file; the
                // command port being closed afterwards shows the service shut down.
                using (var kill = Process.Start("kill", "-TERM " + run.ServicePid)) kill.WaitForExit();
                Assert.True(ServiceRun.Eventually(() => !ServiceRun.Running(run.ServicePid), TimeSpan.FromSeconds(20)), "service still running");
                Assert.False(ServiceRun.Listening(run.CommandPort));
            }
        }

        [Fact]
        public void SerialScaleLink_IdentifiesTheBoxAndWeightsFollowItsLoads()
        {
            using (var run = new ServiceRun("LC1.LOAD=10", serialScale: true))
            {
                // Command strips only the CR LF wrapping, so this reply still carries the box's
                // own trailing CR.
                Assert.Equal("IQUBE.SN=000001\r", run.Command("IQUBE.SN"));
                Assert.True(ServiceRun.Eventually(() => run.Command("SC1.XG") == "10.0 kg", TimeSpan.FromSeconds(20)));
                run.Box("LC1.LOAD=21.5");
                Assert.True(ServiceRun.Eventually(() => run.Command("SC1.XG") == "21.5 kg", TimeSpan.FromSeconds(20)));
            }
        }

        [Fact]
        public void ScaleLink_ComesBackAfterTheBoxRestarts()
        {
            // A 3 s watchdog instead of ServiceRun's default of 10 s lets the service retry the
            // lost link well within the 30 s wait below.
            using (var run = new ServiceRun("LC1.LOAD=10", watchdogMs: 3000))
            {
                Assert.True(ServiceRun.Eventually(() => run.Command("SC1.XG") == "10.0 kg", TimeSpan.FromSeconds(20)));

                run.RestartBox(TimeSpan.FromSeconds(2));
                run.Box("LC1.LOAD=33");
                Assert.True(ServiceRun.Eventually(() => run.Command("SC1.XG") == "33.0 kg", TimeSpan.FromSeconds(30)));
            }
        }
    }
}
