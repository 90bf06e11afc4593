/*
 * Integration tests that drive one running service, shared through an xUnit collection fixture,
 * over its command port, the simulated box's loads, HTTP, the remote, EDP and printer TCP ports,
 * and a DDE request. The fixture starts the run once, so every test sees state left by earlier
 * ones. The constructor resets scale 1 to gross, primary units and no tare, and each test that
 * loads LC3 sets it back to 0 at its end. Box and service react asynchronously, so checks poll
 * with ServiceRun.Eventually or ReadUntil for at most Wait.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using EVTADOR.Settings;
using EVTADOR.VIRTUi.Settings;
using Xunit;

namespace VirtuiService.Tests
{
    /// <summary>One service for the tests of the "service" collection: box loads 10 + 2.5 kg on scale 1, EDP streaming scale 1, printer printing.</summary>
    public sealed class ServiceFixture : IDisposable
    {
        public readonly ServiceRun Run = new ServiceRun("LC1.LOAD=10 LC2.LOAD=2.5", serialPorts: true);

        /// <summary>
        /// xUnit calls this once, after the last test of the collection, which stops the shared
        /// run.
        /// </summary>
        public void Dispose() { Run.Dispose(); }
    }

    /// <summary>
    /// Every class marked [Collection("service")] receives this one ServiceFixture instance, and
    /// xUnit runs the tests of one collection one after another rather than in parallel.
    /// </summary>
    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture> { }

    [Collection("service")]
    public sealed class ServiceTests
    {
        /// <summary>
        /// Upper bound for every poll and read below; a condition not met within 20 s fails its
        /// assertion.
        /// </summary>
        static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
        readonly ServiceRun m_run;

        public ServiceTests(ServiceFixture fixture)
        {
            m_run = fixture.Run;
            // Stops every test at once if the indicator never initialized.
            Assert.True(m_run.Host.IndicatorInitialized);
            // Each test starts from gross weight, primary units, no tare.
            m_run.Command("SC1.GROSS");
            m_run.Command("SC1.PRI");
            m_run.Command("SC1.CLRTAR");
        }

        static decimal Weight(string reply)
        {
            // Accepts only replies such as "12.5" or "-0.3" followed by " kg". A reply in lb, or
            // "??", fails the test and shows the reply.
            var match = Regex.Match(reply, @"^(-?\d+\.\d+) kg$");
            Assert.True(match.Success, "not a weight: " + reply);
            // The invariant culture keeps '.' as the decimal separator whatever the machine's
            // locale.
            return decimal.Parse(match.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ScaleLink_IdentifiesTheBoxAndWeightsFollowItsLoads()
        {
            Assert.Equal("IQUBE.VER=iQube stand-in 1.0\r", m_run.Command("IQUBE.VER"));
            Assert.Equal("IQUBE.SN=000001\r", m_run.Command("IQUBE.SN"));

            // The starting weight is read, not assumed, because an earlier SC1.ZERO may have
            // shifted it. For example, a 12.5 start must read exactly 20.0 once LC3 carries 7.5.
            decimal before = Weight(m_run.Command("SC1.XG"));
            m_run.Box("LC3.LOAD=7.5");
            Assert.True(ServiceRun.Eventually(() => Weight(m_run.Command("SC1.XG")) == before + 7.5m, Wait));
            m_run.Box("LC3.LOAD=0");
            Assert.True(ServiceRun.Eventually(() => Weight(m_run.Command("SC1.XG")) == before, Wait));

            // The highest gross weight seen is kept in the settings file.
            var peak = new PeakWeightSettings(new XmlSettings("Virtui", m_run.SettingsFile));
            // Uses >= because the stored peak keeps the highest gross ever seen, which other
            // tests, such as the 5000 load, may have pushed higher.
            Assert.True(peak.GetPeakWeight(1) >= before + 7.5m, "peak " + peak.GetPeakWeight(1));
        }

        [Fact]
        public void KeyCommands_ActOnTheBox()
        {
            // Zeroing first makes the readings below absolute. A 4 kg load then reads "4.0 kg",
            // TARE takes 4.0 as tare, and net P reads 0.0.
            Assert.Equal("OK", m_run.Command("SC1.ZERO"));
            Assert.True(ServiceRun.Eventually(() => m_run.Command("SC1.XG") == "0.0 kg", Wait));

            m_run.Box("LC3.LOAD=4");
            Assert.True(ServiceRun.Eventually(() => m_run.Command("SC1.XG") == "4.0 kg", Wait));
            Assert.Equal("OK", m_run.Command("SC1.TARE"));
            Assert.True(ServiceRun.Eventually(() => m_run.Command("SC1.XT") == "4.0 kg" && m_run.Command("SC1.P") == "0.0 kg", Wait));

            // The set tare replaces the taken one: gross 4.0 minus tare 1.5 gives net XN 2.5.
            Assert.Equal("OK", m_run.Command("SC1.SETTARE=1.5"));
            Assert.True(ServiceRun.Eventually(() => m_run.Command("SC1.XT") == "1.5 kg" && m_run.Command("SC1.XN") == "2.5 kg", Wait));

            // Only the unit suffix is checked, since the converted number is not fixed here; the
            // next constructor's SC1.PRI restores kg.
            Assert.Equal("OK", m_run.Command("SC1.UNITS"));
            Assert.True(ServiceRun.Eventually(() => m_run.Command("SC1.XG").EndsWith(" lb"), Wait));
            // The 1.5 tare stays until the next constructor's SC1.CLRTAR.
            m_run.Box("LC3.LOAD=0");
        }

        /// <summary>
        /// Assert.Matches searches the whole reply, so unanchored patterns such as HELP's only need
        /// "ZERO" somewhere in the reply.
        /// </summary>
        [Theory]
        [InlineData("SC1.P", @"^-?\d+\.\d kg$")]
        [InlineData("SC1.S", "^\x02.{8}KG.\r$")]
        [InlineData("VERSION", @"^V\d+\.\d+\.\d+\.\d+ VIRTUi$")]
        [InlineData("HELP", "ZERO")]
        [InlineData("CELLSTAT", @"---Cell Status\r\nScale#1\tCell#1\tRaw:")]
        [InlineData("SETCURRENTSCALE=2", "^OK$")]
        [InlineData("SETCURRENTSCALE=9", @"^\?\?$")]
        [InlineData("SX", "^OK$")]
        [InlineData("SC1.BOGUS", @"^\?\?$")]
        public void Commands_Answer(string command, string reply)
        {
            Assert.Matches(reply, m_run.Command(command));
            // Restores the current scale, since one case selects scale 2 and later commands rely
            // on scale 1.
            m_run.Command("SETCURRENTSCALE=1");
        }

        [Fact]
        public void CommandServer_ClosedClientsGiveBackTheirSlots()
        {
            // Five connection slots: seven short sessions in a row are all answered.
            for (int i = 0; i < 7; i++)
                Assert.Equal("OK", m_run.Command("SETCURRENTSCALE=1"));
        }

        [Fact]
        public void CommandServer_AnswersEveryCommandOfOnePacket()
        {
            using (var client = ServiceRun.Connected(m_run.CommandPort))
            {
                // Both commands go in one send, each ending in CR; the read waits for two OKs, so
                // the server must split the packet into separate commands.
                ServiceRun.Send(client, "SETCURRENTSCALE=1\rSETCURRENTSCALE=1\r");
                string replies = ServiceRun.ReadUntil(client, text => Regex.Matches(text, "OK").Count == 2, Wait);
                Assert.Equal(2, Regex.Matches(replies, "OK").Count);
            }
        }

        /// <summary>
        /// Returns the body, status and content type for a success. When the server answers with an
        /// error status, the WebException path returns a null body and a null type. Other failures,
        /// such as a timeout after 10 s, are not caught.
        /// </summary>
        static string Get(int port, string path, out HttpStatusCode status, out string contentType)
        {
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + path);
            request.Timeout = 10000;
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    status = response.StatusCode;
                    contentType = response.ContentType;
                    return reader.ReadToEnd();
                }
            }
            catch (WebException e) when (e.Response != null)
            {
                status = ((HttpWebResponse)e.Response).StatusCode;
                contentType = null;
                return null;
            }
        }

        [Fact]
        public void Web_ServesScaleDataThePageAndFiles()
        {
            HttpStatusCode status;
            string type;

            // The control parameters act on the box; the records follow with the next weights.
            string data = Get(m_run.HttpPort, "/scale.dat?toggleUnits=1", out status, out type);
            Assert.Equal(HttpStatusCode.OK, status);
            // The record is '|'-separated and ends with ';'. It pins scale 1, tare 0.0, kg and
            // Gross, and it allows either True or False in one field.
            Assert.Matches(@"^1\|-?[0-9.]+\|0\.0\|kg\|Gross\|True\|False\|False\|False\|(True|False)\| \|;$", data);
            Assert.True(ServiceRun.Eventually(() => Get(m_run.HttpPort, "/s.dat", out status, out type).Contains("|lb|Gross|"), Wait));

            string page = Get(m_run.HttpPort, "/cellstatus.asp?queryType=Weight_Counts&scaleNumber=1", out status, out type);
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.StartsWith("text/html", type);
            Assert.Contains("<option selected value='Weight_Counts'>", page);
            Assert.Contains("A/D Counts", page);
            Assert.Contains("Scale #1", page);
            // No unexpanded "<%=" markers may remain in the served page.
            Assert.DoesNotContain("<%=", page);

            Assert.Contains("border-collapse", Get(m_run.HttpPort, "/virtui.css", out status, out type));
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Contains("scale.dat", Get(m_run.HttpPort, "/", out status, out type));

            Get(m_run.HttpPort, "/missing.htm", out status, out type);
            // The 404 arrives through Get's WebException path, so the body is null.
            Assert.Equal(HttpStatusCode.NotFound, status);
        }

        [Fact]
        public void RemoteServer_FeedsScalesWeightsCommStateAndTickets()
        {
            using (var client = ServiceRun.Connect(m_run.RemotePort))
            {
                // On connect, the server sends a block of settings before any weights; reading
                // stops once IQUBE.VER has arrived.
                string hello = ServiceRun.ReadUntil(client, text => text.Contains("IQUBE.VER="), Wait);
                Assert.Contains("ENABLED_SCALES=1|", hello);
                Assert.Matches(@"CAPACITY=1\|[^\r]*kg", hello);
                Assert.Contains("IQUBE.SN=000001\r", hello);

                Assert.Matches("\x02" + "1 .{6}[0-9].{7}kG", ServiceRun.ReadUntil(client, text => text.Contains("kG"), Wait));

                // A command from the client is executed.
                ServiceRun.Send(client, "SC1.UNITS\r");
                Assert.Contains("lG", ServiceRun.ReadUntil(client, text => text.Contains("lG"), Wait));
                // Back to kg through the command port, because the checks after the restart expect
                // " kg".
                m_run.Command("SC1.PRI");

                // A ticket printed to the Windows destination goes to the client that asked.
                ServiceRun.Send(client, "KPRINT\r");
                // The ticket arrives as one block from "PRINT_TICKET|" through "|THE_END\r".
                Assert.Contains("PRINT_TICKET|", ServiceRun.ReadUntil(client, text => text.Contains("|THE_END\r"), Wait));

                Assert.Equal("OK", m_run.Command("STOPCOMM"));
                Assert.Contains("SCALE_COMM_STOPPED\r", ServiceRun.ReadUntil(client, text => text.Contains("SCALE_COMM_STOPPED\r"), Wait));
                Assert.Equal("OK", m_run.Command("STARTCOMM"));
                Assert.Contains("SCALE_COMM_STARTED\r", ServiceRun.ReadUntil(client, text => text.Contains("SCALE_COMM_STARTED\r"), Wait));
                // After the restart, the test waits until scale 1 again reports a kg weight.
                Assert.True(ServiceRun.Eventually(() => Regex.IsMatch(m_run.Command("SC1.XG"), " kg$"), Wait));
            }
        }

        [Fact]
        public void EdpPort_AnswersCommandsAndStreamsFrames()
        {
            using (var edp = ServiceRun.Connect(m_run.EdpPort))
            {
                Assert.Matches("\x02.{8}KG.\r", ServiceRun.ReadUntil(edp, text => text.Contains("KG"), Wait));

                ServiceRun.Send(edp, "SC1.XT\r");
                // The reply is framed by CRs. The tare is 0.0 because the constructor cleared it.
                Assert.Contains("\r0.0 kg\r", ServiceRun.ReadUntil(edp, text => text.Contains("\r0.0 kg\r"), Wait));

                // Stop stream (EX) holds the frames back until Start stream (SX).
                ServiceRun.Send(edp, "EX\r");
                ServiceRun.ReadUntil(edp, text => text.Contains("OK"), Wait);
                // With a predicate that never holds, ReadUntil reads for the whole span. This
                // drops frames sent before EX took effect, so the next 2 s window must hold none.
                ServiceRun.ReadUntil(edp, text => false, TimeSpan.FromMilliseconds(500));
                Assert.DoesNotContain("KG", ServiceRun.ReadUntil(edp, text => false, TimeSpan.FromSeconds(2)));
                ServiceRun.Send(edp, "SX\r");
                Assert.Contains("KG", ServiceRun.ReadUntil(edp, text => text.Contains("KG"), Wait));
            }
        }

        [Fact]
        public void PrinterPort_StreamsFramesAndPrintsTicketsUnlessOverloaded()
        {
            using (var printer = ServiceRun.Connect(m_run.PrinterPort))
            {
                // Printer frames end in CR LF, where EDP frames end in CR only.
                Assert.Matches("\x02.{8}KG.\r\n", ServiceRun.ReadUntil(printer, text => text.Contains("KG"), Wait));

                Assert.Equal("OK", m_run.Command("KPRINT"));
                // Reads until "No. " appears in the ticket, then checks its scale and gross lines.
                Assert.Matches("Scale 1\r\nGross +-?[0-9.]+ kg\r\n", ServiceRun.ReadUntil(printer, text => text.Contains("No. "), Wait));

                m_run.Box("LC3.LOAD=5000");
                // 5000 on LC3 is expected to overload the scale; the test waits until the status
                // reply contains an "O".
                Assert.True(ServiceRun.Eventually(() => m_run.Command("SC1.S").Contains("O"), Wait));
                m_run.Command("KPRINT");
                // While overloaded, KPRINT must print nothing: no "Gross" may arrive within 2 s.
                Assert.DoesNotContain("Gross", ServiceRun.ReadUntil(printer, text => false, TimeSpan.FromSeconds(2)));
                m_run.Box("LC3.LOAD=0");
            }
        }

        [Fact]
        public void Dde_RequestReturnsTheCommandReply()
        {
            // With argument 1, the reply is ASCII weight text ending in a NUL byte; with 13, the
            // request returns null.
            Assert.Matches(@"^-?\d+\.\d kg\0$", Encoding.ASCII.GetString(m_run.Host.DdeRequest("weights", "SC1.XG", 1)));
            Assert.Null(m_run.Host.DdeRequest("weights", "SC1.XG", 13));
        }
    }
}
