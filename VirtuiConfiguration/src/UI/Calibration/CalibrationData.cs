/*
 * Holds one scale's calibration settings as strings and moves them between an indicator connection
 * and serialized storage. ReadCalibration queries the indicator with commands prefixed SC plus the
 * scale number and keeps the text after '=' from each reply through GetRightSide; SendCalibration
 * writes the same fields back as name=value commands. GetObjectData and the protected constructor
 * save and restore the scale number and settings under matching keys, but not the connection, so a
 * restored instance reads and sends nothing until one is assigned through Communications. Both
 * directions use the scale number in effect at the time of the call.
 */
using System;
using System.Runtime.Serialization;
using System.Reflection;
using log4net;
using EVTADOR.VIRTUi.Communications;

namespace EVTADOR.VIRTUi.UI.Calibration
{
    /// <summary>
    /// Serializable together with ISerializable makes the formatter call GetObjectData and the
    /// protected constructor instead of copying fields by itself.
    /// </summary>
    [Serializable]
    public class CalibrationData : ISerializable
    {
        [NonSerialized]
        private static readonly ILog m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Left out of the stream; after deserialization it is null until the Communications setter
        /// is used.
        /// </summary>
        [NonSerialized]
        private IIndicatorCommunications m_communications;

        /// <summary>
        /// Settings are kept as raw text exactly as GetRightSide returned them, with no parsing; an
        /// empty string marks a reply whose value began with '?'.
        /// </summary>
        private string m_LcCd;
        private string m_LcCw;
        private string m_LcCz;

        /// <summary>
        /// Number placed in every command prefix; for example, 3 gives SC3.LC.CD.
        /// </summary>
        private int m_scaleNumber;

        /// <summary>
        /// Five numbered pairs, each held as indicator text like the settings above.
        /// </summary>
        private string m_Wlin1Count;
        private string m_Wlin1Value;
        private string m_Wlin2Count;
        private string m_Wlin2Value;
        private string m_Wlin3Count;
        private string m_Wlin3Value;
        private string m_Wlin4Count;
        private string m_Wlin4Value;
        private string m_Wlin5Count;
        private string m_Wlin5Value;

        private string m_Wval;

        /// <summary>
        /// Constructor for live use; the settings stay null until ReadCalibration or the property
        /// setters fill them.
        /// </summary>
        public CalibrationData(int scaleNumber, IIndicatorCommunications communications)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering CalibrationData");

            try
            {
                m_scaleNumber = scaleNumber;
                m_communications = communications;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting CalibrationData");
            }
        }

        /// <summary>
        /// Leaves no connection, so ReadCalibration and SendCalibration do nothing until
        /// Communications is set; the scale number stays 0 unless ScaleNumber is assigned.
        /// </summary>
        public CalibrationData()
        {
        }

        // Deserialization constructor.
        protected CalibrationData(SerializationInfo info, StreamingContext context)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering CalibrationData");

            try
            {
                // Keys must match those written in GetObjectData; GetInt32 and GetString throw
                // SerializationException when a key is absent, so a stream that lacks any of these
                // entries cannot be loaded. The connection is not restored.
                m_scaleNumber = info.GetInt32("m_scaleNumber");

                m_LcCd = info.GetString("m_LcCd");
                m_LcCw = info.GetString("m_LcCw");
                m_LcCz = info.GetString("m_LcCz");
                m_Wlin1Count = info.GetString("m_Wlin1Count");
                m_Wlin1Value = info.GetString("m_Wlin1Value");
                m_Wlin2Count = info.GetString("m_Wlin2Count");
                m_Wlin2Value = info.GetString("m_Wlin2Value");
                m_Wlin3Count = info.GetString("m_Wlin3Count");
                m_Wlin3Value = info.GetString("m_Wlin3Value");
                m_Wlin4Count = info.GetString("m_Wlin4Count");
                m_Wlin4Value = info.GetString("m_Wlin4Value");
                m_Wlin5Count = info.GetString("m_Wlin5Count");
                m_Wlin5Value = info.GetString("m_Wlin5Value");
                m_Wval = info.GetString("m_Wval");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting CalibrationData");
            }
        }

        /// <summary>
        /// Extracts the value part of an indicator reply: the text after the first '=' is returned,
        /// so "SC1.LC.CD=12.5" gives "12.5"; if that text starts with '?', an empty string is
        /// returned instead.
        /// </summary>
        private string GetRightSide(string fullResponse)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering GetRightSide");

            try
            {
                int index = fullResponse.IndexOf("=");
                if (index >= 0)
                {
                    // Only the first '=' splits the reply, so a value that itself contains '='
                    // stays whole; "X=a=b" gives "a=b".
                    string rightSide = fullResponse.Substring(index + 1);
                    if (rightSide.StartsWith("?"))
                        return "";		// Not set up yet...Leave blank...
                    else
                        return rightSide;
                }
                else
                {
                    // When no '=' is found, the reply is kept whole rather than discarded.
                    return fullResponse;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting GetRightSide");
            }
        }

        /// <summary>
        /// Writes the scale number and the fourteen string settings under keys named after their
        /// fields, leaving out the connection. Any key added here needs a matching read in the
        /// deserialization constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering GetObjectData");

            try
            {
                info.AddValue("m_scaleNumber", m_scaleNumber);

                info.AddValue("m_LcCd", m_LcCd);
                info.AddValue("m_LcCw", m_LcCw);
                info.AddValue("m_LcCz", m_LcCz);
                info.AddValue("m_Wlin1Count", m_Wlin1Count);
                info.AddValue("m_Wlin1Value", m_Wlin1Value);
                info.AddValue("m_Wlin2Count", m_Wlin2Count);
                info.AddValue("m_Wlin2Value", m_Wlin2Value);
                info.AddValue("m_Wlin3Count", m_Wlin3Count);
                info.AddValue("m_Wlin3Value", m_Wlin3Value);
                info.AddValue("m_Wlin4Count", m_Wlin4Count);
                info.AddValue("m_Wlin4Value", m_Wlin4Value);
                info.AddValue("m_Wlin5Count", m_Wlin5Count);
                info.AddValue("m_Wlin5Value", m_Wlin5Value);
                info.AddValue("m_Wval", m_Wval);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting GetObjectData");
            }
        }

        /// <summary>
        /// Queries thirteen settings one at a time, each sent as SC, the scale number and the
        /// setting name followed by a carriage return, and stores each parsed reply through its
        /// property setter. For scale 2 the first query is SC2.LC.CD. With no connection the method
        /// returns without touching any field.
        /// </summary>
        public void ReadCalibration()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering ReadCalibration");

            try
            {
                // If any query throws, the exception leaves the method after the finally block
                // logs; fields already read keep their new values and the rest keep their old
                // ones.
                if (null != m_communications)
                {
                    LcCd = this.GetRightSide(m_communications.GetTerminatedData(String.Format("SC{0}.LC.CD\r", m_scaleNumber)));
                    LcCw = this.GetRightSide(m_communications.GetTerminatedData(String.Format("SC{0}.LC.CW\r", m_scaleNumber)));
                    Wval = this.GetRightSide(m_communications.GetTerminatedData(String.Format("SC{0}.WVAL\r", m_scaleNumber)));
                    Wlin1Value = this.GetRightSide(m_communications.GetTerminatedData(String.Format("SC{0}.WLIN.V1\r", m_scaleNumber)));
                    Wlin2Value = this.GetRightSide(m_communications.GetTerminatedData(String.Format("SC{0}.WLIN.V2\r", m_scaleNumber)));
                    Wlin3Value = this.GetRightSide(m_communications.GetTerminatedData(String.Format("SC{0}.WLIN.V3\r", m_scaleNumber)));
                    Wlin4Value = this.GetRightSide(m_communications.GetTerminatedData(String.Format("SC{0}.WLIN.V4\r", m_scaleNumber)));
                    Wlin5Value = this.GetRightSide(m_communications.GetTerminatedData(String.Format("SC{0}.WLIN.V5\r", m_scaleNumber)));
                    Wlin1Count = this.GetRightSide(m_communications.GetTerminatedData(string.Format("SC{0}.WLIN.W1\r", m_scaleNumber)));
                    Wlin2Count = this.GetRightSide(m_communications.GetTerminatedData(string.Format("SC{0}.WLIN.W2\r", m_scaleNumber)));
                    Wlin3Count = this.GetRightSide(m_communications.GetTerminatedData(string.Format("SC{0}.WLIN.W3\r", m_scaleNumber)));
                    Wlin4Count = this.GetRightSide(m_communications.GetTerminatedData(string.Format("SC{0}.WLIN.W4\r", m_scaleNumber)));
                    Wlin5Count = this.GetRightSide(m_communications.GetTerminatedData(string.Format("SC{0}.WLIN.W5\r", m_scaleNumber)));
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting ReadCalibration");
            }
        }

        /// <summary>
        /// Writes every setting read by ReadCalibration back to the indicator in the same order,
        /// each command terminated like every other outgoing command. A null setting is formatted
        /// as an empty value.
        /// </summary>
        public void SendCalibration()
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info("Entering SendCalibration");

            try
            {
                // Without a connection nothing is sent.
                if (null != m_communications)
                {
                    // For scale 1 with LcCd "12.5", the text given to PrepareOutgoingCommand is
                    // "SC1.LC.CD=12.5". A value that GetRightSide blanked goes out as
                    // "SC1.LC.CD=".
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.LC.CD={1}", m_scaleNumber, LcCd)));
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.LC.CW={1}", m_scaleNumber, LcCw)));
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WVAL={1}", m_scaleNumber, Wval)));
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.V1={1}", m_scaleNumber, Wlin1Value)));
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.V2={1}", m_scaleNumber, Wlin2Value)));
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.V3={1}", m_scaleNumber, Wlin3Value)));
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.V4={1}", m_scaleNumber, Wlin4Value)));
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.V5={1}", m_scaleNumber, Wlin5Value)));
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.W1={1}", m_scaleNumber, Wlin1Count)));
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.W2={1}", m_scaleNumber, Wlin2Count)));
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.W3={1}", m_scaleNumber, Wlin3Count)));
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.W4={1}", m_scaleNumber, Wlin4Count)));
                    m_communications.SendImmediateCommand(m_communications.PrepareOutgoingCommand(string.Format("SC{0}.WLIN.W5={1}", m_scaleNumber, Wlin5Count)));
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("Exiting SendCalibration");
            }
        }

        /// <summary>
        /// Write-only. Assigning a connection lets a deserialized or parameterless instance read
        /// and send; assigning the same object again returns early with no effect.
        /// </summary>
        public IIndicatorCommunications Communications
        {
            set
            {
                if (m_communications == value)
                    return;

                m_communications = value;
            }
        }

        /// <summary>
        /// Plain accessors with no validation; any string, including null, is accepted and used as
        /// it stands by SendCalibration.
        /// </summary>
        public string LcCd
        {
            get { return m_LcCd; }
            set { m_LcCd = value; }
        }

        public string LcCw
        {
            get { return m_LcCw; }
            set { m_LcCw = value; }
        }

        public string LcCz
        {
            get { return m_LcCz; }
            set { m_LcCz = value; }
        }

        /// <summary>
        /// A new number sends later Read and Send calls to a different SC prefix; values already
        /// held are not reloaded.
        /// </summary>
        public int ScaleNumber
        {
            get { return m_scaleNumber; }
            set
            {
                if (m_scaleNumber == value)
                    return;

                m_scaleNumber = value;
            }
        }

        /// <summary>
        /// The ten Wlin accessors store and return their strings unchanged; Count N goes with the
        /// indicator's WLIN.WN command and Value N with WLIN.VN.
        /// </summary>
        public string Wlin1Count
        {
            get
            {
                return this.m_Wlin1Count;
            }
            set
            {
                this.m_Wlin1Count = value;
            }
        }
        public string Wlin1Value
        {
            get
            {
                return this.m_Wlin1Value;
            }
            set
            {
                this.m_Wlin1Value = value;
            }
        }
        public string Wlin2Count
        {
            get
            {
                return this.m_Wlin2Count;
            }
            set
            {
                this.m_Wlin2Count = value;
            }
        }
        public string Wlin2Value
        {
            get
            {
                return this.m_Wlin2Value;
            }
            set
            {
                this.m_Wlin2Value = value;
            }
        }
        public string Wlin3Count
        {
            get
            {
                return this.m_Wlin3Count;
            }
            set
            {
                this.m_Wlin3Count = value;
            }
        }
        public string Wlin3Value
        {
            get
            {
                return this.m_Wlin3Value;
            }
            set
            {
                this.m_Wlin3Value = value;
            }
        }
        public string Wlin4Count
        {
            get
            {
                return this.m_Wlin4Count;
            }
            set
            {
                this.m_Wlin4Count = value;
            }
        }
        public string Wlin4Value
        {
            get
            {
                return this.m_Wlin4Value;
            }
            set
            {
                this.m_Wlin4Value = value;
            }
        }
        public string Wlin5Count
        {
            get
            {
                return this.m_Wlin5Count;
            }
            set
            {
                this.m_Wlin5Count = value;
            }
        }
        public string Wlin5Value
        {
            get
            {
                return this.m_Wlin5Value;
            }
            set
            {
                this.m_Wlin5Value = value;
            }
        }
        /// <summary>
        /// Filled from, and sent back as, the WVAL setting of this scale.
        /// </summary>
        public string Wval
        {
            get
            {
                return this.m_Wval;
            }
            set
            {
                this.m_Wval = value;
            }
        }
    }
}
