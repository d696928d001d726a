namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Settings of the serial port running the ASCII driver. The append and termination characters
    /// are copied in and out, so a caller's array never changes these settings afterwards.
    /// </summary>
    public class AsciiSerialCommSettings : ISerialCommSettings
    {
        private byte[] _appendChars = new byte[0];
        private byte[] _terminationChars = new byte[0];

        public SerialCommDriver Driver
        {
            get { return SerialCommDriver.Ascii; }
        }

        public BaudRate BaudRate { get; set; }

        public Parity Parity { get; set; }

        public DataBits DataBits { get; set; }

        public StopBits StopBits { get; set; }

        public ControlLine ControlLine { get; set; }

        public uint RtsSendDelay { get; set; }

        public uint RtsOffDelay { get; set; }

        public DeletionMode DeletionMode { get; set; }

        public bool IsEchoMode { get; set; }

        public bool EnableXonXoff { get; set; }

        public byte[] GetAppendChars()
        {
            return (byte[])_appendChars.Clone();
        }

        public void SetAppendChars(byte[] chars)
        {
            _appendChars = chars == null ? new byte[0] : (byte[])chars.Clone();
        }

        public byte[] GetTerminationChars()
        {
            return (byte[])_terminationChars.Clone();
        }

        public void SetTerminationChars(byte[] chars)
        {
            _terminationChars = chars == null ? new byte[0] : (byte[])chars.Clone();
        }
    }
}
