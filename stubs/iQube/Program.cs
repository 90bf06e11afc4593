// Stands in for the iQube junction box (the "indicator" VirtuiConfiguration and VirtuiService command): a plain TCP device on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace iQubeStandIn
{
    /// <summary>
    /// Usage: iQubeStandIn.exe [port] [COMMAND ...]. Port 0 picks a free one; the first line printed names it.
    /// Each further argument is run as a command at start, e.g. LC1.LOAD=25 (kg on cell 1) or SYSMODE=SETUP.
    /// Lines typed on stdin are run the same way while it runs; LCn.LOAD=kg on the wire also changes a load.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var box = new Box();
            int port = 10001;
            foreach (var arg in args)
            {
                if (Regex.IsMatch(arg, @"^\d+$")) port = int.Parse(arg);
                else box.Execute(arg);
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("iQube stand-in listening on 127.0.0.1:{0}", ((IPEndPoint)listener.LocalEndpoint).Port);
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    var reply = box.Execute(line);
                    if (reply != null) Console.WriteLine(reply.Replace("\r", "").TrimEnd('\n'));
                }
            }) { IsBackground = true }.Start();
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(box, client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>One command per CR-ended line (LF dropped); each answer goes back in one write.</summary>
        static void Serve(Box box, TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var line = new StringBuilder();
                var buffer = new byte[1024];
                int n;
                try
                {
                    while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        foreach (char c in Encoding.ASCII.GetString(buffer, 0, n))
                        {
                            if (c == '\n') continue;
                            if (c != '\r') { line.Append(c); continue; }
                            var reply = box.Execute(line.ToString());
                            line.Clear();
                            if (reply == null) continue;
                            var bytes = Encoding.ASCII.GetBytes(reply);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
                catch (Exception) { }
            }
        }
    }

    /// <summary>The box's state: a key store for what is set and dumped, cell loads, and per scale zero, tare, mode and units.</summary>
    public class Box
    {
        const double CountsPerMvV = 100000;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly Dictionary<string, double> KgPerUnit = new Dictionary<string, double>
            { { "KG", 1 }, { "LB", 0.45359237 }, { "OZ", 0.028349523125 }, { "TN", 907.18474 }, { "T", 1000 }, { "G", 0.001 } };
        static readonly Dictionary<string, char> UnitLetter = new Dictionary<string, char>
            { { "KG", 'K' }, { "LB", 'L' }, { "OZ", 'O' }, { "TN", 'T' }, { "T", 'M' }, { "G", 'G' } };

        class Scale { public double Zero, Tare, LastCd; public bool Net, Secondary; public Dictionary<int, double> Corners = new Dictionary<int, double>(); public double[] CornerZero; }

        readonly object m_lock = new object();
        readonly Dictionary<string, string> m_keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<int, double> m_loads = new Dictionary<int, double>();
        readonly Scale[] m_scales = Enumerable.Range(0, 6).Select(i => new Scale()).ToArray();

        public Box()
        {
            Set("SYSMODE", "WEIGH"); Set("VERSION", "iQube stand-in 1.0"); Set("SERIAL_NUMBER", "000001");
            Set("SMPRAT", "10HZ"); Set("WARMUP", "0"); Set("DIA.NOISE.TIME", "10"); Set("DIA.NOISE.THRESH", "10");
            Set("FMT3", "<SC><POL><W7.><T7.><UNIT><G/N><S><D>"); Set("COM1.BAUD", "115200"); Set("COM1.ECHO", "OFF");
            for (int c = 1; c <= 4; c++)
            {
                m_loads[c] = 0;
                Set("LC" + c + ".CAPACITY", "1000"); Set("LC" + c + ".SENS", "2"); Set("LC" + c + ".TRIM", "1");
            }
            for (int s = 1; s <= 5; s++)
            {
                var p = "SC" + s + ".";
                if (s < 5) Set(p + "NCELLS", s == 1 ? "1,2,3,4" : "NONE");
                Set(p + "PRI.UNITS", "KG"); Set(p + "SEC.UNITS", "LB"); Set(p + "PRI.DECPNT", "88888.8"); Set(p + "SEC.DECPNT", "88888.8");
                Set(p + "PRI.DSPDIV", "1D"); Set(p + "SEC.DSPDIV", "1D"); Set(p + "GRADS", "10000"); Set(p + "SIM", "NONE");
                Set(p + "CD", "0"); Set(p + "CW", (1000 / (2 * CountsPerMvV)).ToString("R", Inv)); Set(p + "T.CZ", "0");
            }
            Set("SC5.NSCALES", "NONE");
        }

        void Set(string key, string value) { m_keys[key] = value; }
        string Get(string key) { string v; return m_keys.TryGetValue(key, out v) ? v : ""; }
        double Num(string key, double fallback = 0)
        {
            double d;
            return double.TryParse(Get(key), NumberStyles.Float, Inv, out d) ? d : fallback;
        }
        static string F(double d, int decimals) { return d.ToString("F" + decimals, Inv); }

        /// <summary>Runs one command line; returns the reply with its terminator, or null for an empty line.</summary>
        public string Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0) return null;
            lock (m_lock)
            {
                try { return Run(line); }
                catch (Exception) { return "? Bad Parameter\r"; }
            }
        }

        string Run(string line)
        {
            Match m;
            if ((m = Regex.Match(line, @"^DUMP\.(\w+)$", RegexOptions.IgnoreCase)).Success) return Dump(m.Groups[1].Value.ToUpperInvariant());
            if ((m = Regex.Match(line, @"^MS(\d+)\s+(\S+)\s+(\S+)$", RegexOptions.IgnoreCase)).Success)
            {
                Set("MS" + m.Groups[1].Value + ".ID", m.Groups[2].Value); Set("MS" + m.Groups[1].Value + ".ADDR", m.Groups[3].Value);
                return "OK\r";
            }
            int eq = line.IndexOf('=');
            if (eq > 0) return Assign(line.Substring(0, eq).Trim().ToUpperInvariant(), line.Substring(eq + 1).Trim());
            var key = line.ToUpperInvariant();
            if ((m = Regex.Match(key, @"^SC([1-5])\.(.+)$")).Success && Action(int.Parse(m.Groups[1].Value), m.Groups[2].Value)) return "OK\r";
            if (key == "KNIX" || key == "MS.RESCAN") return "OK\r";
            var value = Query(key);
            return value == null ? "??\r" : key + "=" + value + "\r";
        }

        string Assign(string key, string value)
        {
            Match m;
            if ((m = Regex.Match(key, @"^LC(\d+)\.LOAD$")).Success) { m_loads[int.Parse(m.Groups[1].Value)] = double.Parse(value, Inv); return "OK\r"; }
            if ((m = Regex.Match(key, @"^SC([1-5])\.SETTARE$")).Success)
            {
                var s = m_scales[int.Parse(m.Groups[1].Value)];
                s.Tare = double.Parse(value, Inv) / UnitFactor(int.Parse(m.Groups[1].Value));
                s.Net = true;
                return "OK\r";
            }
            Set(key, value);
            return "OK\r";
        }

        /// <summary>Key and calibration commands on scale n; false when the suffix is no action.</summary>
        bool Action(int n, string action)
        {
            var s = m_scales[n];
            var p = "SC" + n + ".";
            double raw = Raw(n);
            Match m;
            switch (action)
            {
                case "ZERO": s.Zero = Calibrated(n); return true;
                case "TARE": s.Tare = Calibrated(n) - s.Zero; s.Net = true; return true;
                case "CLRTARE": s.Tare = 0; s.Net = false; return true;
                case "GROSS": s.Net = false; return true;
                case "NET": s.Net = true; return true;
                case "GROSSNET": s.Net = !s.Net; return true;
                case "UNITS": s.Secondary = !s.Secondary; return true;
                case "PRI": s.Secondary = false; return true;
                case "SEC": s.Secondary = true; return true;
                case "CLEARCN": Set(p + "CN", "0"); return true;
                case "WZERO": case "REZERO":
                    s.LastCd = Num(p + "CD"); Set(p + "CD", raw.ToString("R", Inv)); return true;
                case "CAL0":
                    s.LastCd = Num(p + "CD"); Set(p + "CD", raw.ToString("R", Inv));
                    s.Corners.Clear(); s.CornerZero = Enumerable.Range(0, 17).Select(c => Counts(c)).ToArray(); return true;
                case "LASTZERO": Set(p + "CD", s.LastCd.ToString("R", Inv)); return true;
                case "WSPAN": case "CALSPAN": return Span(n, p + "CD", Num(p + "WVAL"), 0);
                case "T.WZERO": case "T.ZERO": Set(p + "T.CZ", (raw - Num(p + "CD")).ToString("R", Inv)); return true;
                case "T.WSPAN": return Span(n, p + "CD", Num(p + "T.WVAL"), Num(p + "T.CZ"));
                case "NORM":
                    if (s.Corners.Count == 0) return false;
                    double mean = s.Corners.Values.Average();
                    foreach (var corner in s.Corners)
                        Set("LC" + corner.Key + ".TRIM", (Num("LC" + corner.Key + ".TRIM", 1) * mean / corner.Value).ToString("R", Inv));
                    return true;
            }
            if ((m = Regex.Match(action, @"^WLIN\.C([0-5])$")).Success)
            {
                int k = int.Parse(m.Groups[1].Value);
                if (k == 0) for (int i = 1; i <= 5; i++) { m_keys.Remove(p + "WLIN.V" + i); m_keys.Remove(p + "WLIN.W" + i); }
                else Set(p + "WLIN.W" + k, raw.ToString("R", Inv));
                return true;
            }
            if ((m = Regex.Match(action, @"^CAL(\d+)$")).Success && s.CornerZero != null)
            {
                // The cell that gained most since CAL0 is the corner under the test weight.
                var gains = Cells(n).ToDictionary(c => c, c => Counts(c) - s.CornerZero[c]);
                if (gains.Count == 0) return false;
                var cell = gains.OrderByDescending(g => g.Value).First().Key;
                s.Corners[cell] = raw - Num(p + "CD");
                return true;
            }
            return false;
        }

        bool Span(int n, string cdKey, double weight, double offset)
        {
            double delta = Raw(n) - Num(cdKey) - offset;
            if (delta == 0 || weight == 0) return false;
            Set("SC" + n + ".CW", (weight / delta).ToString("R", Inv));
            return true;
        }

        string Query(string key)
        {
            Match m;
            if ((m = Regex.Match(key, @"^SC([1-5])\.CAPACITY$")).Success)
            {
                int n = int.Parse(m.Groups[1].Value);
                return F(Capacity(n), Decimals(n)) + "|" + Division(n).ToString(Inv) + "|" + Units(n).ToLowerInvariant();
            }
            if (key == "SY1.P") return "\x02" + string.Concat(Enumerable.Range(1, 5).Where(Active).Select(Frame)) + "\x03";
            if ((m = Regex.Match(key, @"^LC(\d+)\.(RMV|CMV|COUNTS|WEIGHT)$")).Success)
            {
                int c = int.Parse(m.Groups[1].Value);
                if (!m_loads.ContainsKey(c)) return null;
                switch (m.Groups[2].Value)
                {
                    case "RMV": return F(Rmv(c), 5);
                    case "CMV": return F(Rmv(c) * Num("LC" + c + ".TRIM", 1), 5);
                    case "COUNTS": return F(Counts(c), 0);
                    default: return F(Counts(c) / CountsPerMvV / Num("LC" + c + ".SENS", 2) * Num("LC" + c + ".CAPACITY", 1000), 2);
                }
            }
            if ((m = Regex.Match(key, @"^SY[1-4]\.(VOLTSEXC|VOLTSPS)$")).Success) return m.Groups[1].Value == "VOLTSEXC" ? "10.00" : "24.00";
            if (key == "DIA.OVERLOAD") return CellDiagnostic(c => m_loads[c] > Num("LC" + c + ".CAPACITY", 1000));
            if (key == "DIA.UNDERLOAD") return CellDiagnostic(c => m_loads[c] < 0);
            if (!m_keys.ContainsKey(key) && Regex.IsMatch(key, @"^DIA\.(ZREF|UNBAL|DRIFT|NOISE|MSCONNECT|CELLCONNECT|PS|PSEXC)$")) return "OK";
            return m_keys.ContainsKey(key) ? Get(key) : null;
        }

        /// <summary>"OK", or per scale "s threshold cell:mV x ..." for the cells that meet the test.</summary>
        string CellDiagnostic(Func<int, bool> bad)
        {
            var scales = Enumerable.Range(1, 4).Where(n => Cells(n).Any(bad)).ToList();
            if (scales.Count == 0) return "OK";
            return string.Join(";", scales.Select(n => n + " " + F(Num("LC" + Cells(n).First() + ".SENS", 2), 2) + " " +
                string.Join(" ", Cells(n).Where(bad).Select(c => c + ":" + F(Rmv(c), 3) + " x"))));
        }

        string Dump(string group)
        {
            Func<string, bool> isGroup = k => k.StartsWith("FMT") || k.StartsWith("LC") || k.StartsWith("SP") || Regex.IsMatch(k, @"^SC\d\.") || k.StartsWith("COM") || k.StartsWith("MS");
            Func<string, bool> inGroup;
            if (group == "SY") inGroup = k => !isGroup(k);
            else if (group == "COM") inGroup = k => k.StartsWith("COM") || k.StartsWith("MS");
            else if (Regex.IsMatch(group, @"^SC\d$")) inGroup = k => k.StartsWith(group + ".");
            else inGroup = k => k.StartsWith(group);
            var lines = m_keys.Keys.Where(inGroup).OrderBy(k => k, StringComparer.Ordinal).Select(k => k + "=" + m_keys[k] + "\r\n").ToList();
            return lines.Count == 0 ? "OK\r\n" : string.Concat(lines);
        }

        IEnumerable<int> Cells(int n)
        {
            var list = Get("SC" + n + ".NCELLS");
            if (n == 5 || list.ToUpperInvariant() == "NONE") return Enumerable.Empty<int>();
            return list.Split(',').Select(x => { int c; return int.TryParse(x.Trim(), out c) ? c : 0; }).Where(m_loads.ContainsKey);
        }

        IEnumerable<int> Members(int n)
        {
            var list = Get("SC5.NSCALES");
            if (n != 5 || list.ToUpperInvariant() == "NONE") return Enumerable.Empty<int>();
            return list.Split(',').Select(x => { int s; return int.TryParse(x.Trim(), out s) ? s : 0; }).Where(s => s >= 1 && s <= 4);
        }

        bool Active(int n) { return n == 5 ? Members(5).Any() : Cells(n).Any(); }

        double Rmv(int c) { return m_loads[c] / Num("LC" + c + ".CAPACITY", 1000) * Num("LC" + c + ".SENS", 2); }
        double Counts(int c) { return m_loads.ContainsKey(c) ? Math.Round(Rmv(c) * Num("LC" + c + ".TRIM", 1) * CountsPerMvV) : 0; }
        double Raw(int n) { return Cells(n).Sum(c => Counts(c)); }

        /// <summary>Weight in primary units from the zero/span coefficients, or piecewise through the WLIN points once captured.</summary>
        double Calibrated(int n)
        {
            var p = "SC" + n + ".";
            if (n == 5) return Members(5).Sum(s => Calibrated(s) - m_scales[s].Zero);
            double counts = Raw(n) - Num(p + "CD") - Num(p + "T.CZ");
            var points = new List<KeyValuePair<double, double>> { new KeyValuePair<double, double>(0, 0) };
            for (int k = 1; k <= 5; k++)
                if (m_keys.ContainsKey(p + "WLIN.W" + k) && m_keys.ContainsKey(p + "WLIN.V" + k))
                    points.Add(new KeyValuePair<double, double>(Num(p + "WLIN.W" + k) - Num(p + "CD"), Num(p + "WLIN.V" + k)));
            if (points.Count == 1) return counts * Num(p + "CW");
            points = points.OrderBy(x => x.Key).ToList();
            int i = 1;
            while (i < points.Count - 1 && counts > points[i].Key) i++;
            var a = points[i - 1]; var b = points[i];
            return b.Key == a.Key ? b.Value : a.Value + (counts - a.Key) * (b.Value - a.Value) / (b.Key - a.Key);
        }

        string Units(int n) { return Get("SC" + n + (m_scales[n].Secondary ? ".SEC.UNITS" : ".PRI.UNITS")).ToUpperInvariant(); }
        double UnitFactor(int n)
        {
            double pri, cur;
            if (!KgPerUnit.TryGetValue(Get("SC" + n + ".PRI.UNITS").ToUpperInvariant(), out pri) || !KgPerUnit.TryGetValue(Units(n), out cur)) return 1;
            return pri / cur;
        }
        string Side(int n) { return "SC" + n + (m_scales[n].Secondary ? ".SEC." : ".PRI."); }
        int Decimals(int n) { var f = Get(Side(n) + "DECPNT"); int dot = f.IndexOf('.'); return dot < 0 ? 0 : f.Length - dot - 1; }
        double Division(int n)
        {
            int d; int.TryParse(Get(Side(n) + "DSPDIV").TrimEnd('D', 'd'), out d);
            return Math.Max(d, 1) * Math.Pow(10, -Decimals(n));
        }
        double Capacity(int n) { return Num("SC" + n + ".GRADS", 10000) * Division(n); }

        /// <summary>One 20-character FMT3 group: scale, sign, weight 7, tare 7, unit, mode, status, diagnostic.</summary>
        string Frame(int n)
        {
            var s = m_scales[n];
            double factor = UnitFactor(n), div = Division(n);
            double gross = (Calibrated(n) - s.Zero) * factor, tare = s.Tare * factor;
            double shown = Math.Round((s.Net ? gross - tare : gross) / div) * div;
            char unit; if (!UnitLetter.TryGetValue(Units(n), out unit)) unit = ' ';
            char mode = s.Net ? 'N' : 'G';
            var sim = Get("SC" + n + ".SIM").ToUpperInvariant();
            if (sim != "" && sim != "NONE") mode = char.ToLowerInvariant(mode);
            char status = gross > Capacity(n) ? 'O' : Math.Abs(gross) < div / 4 ? 'Z' : ' ';
            char diag = Cells(n).Any(c => m_loads[c] > Num("LC" + c + ".CAPACITY", 1000)) ? 'V' : Cells(n).Any(c => m_loads[c] < 0) ? 'U' : ' ';
            int dec = Decimals(n);
            return n + (shown < 0 ? "-" : " ") + F(Math.Abs(shown), dec).PadLeft(7) + F(Math.Abs(tare), dec).PadLeft(7) + unit + mode + status + diag;
        }
    }
}
