using System;
using System.Diagnostics;

namespace TorroTia.Tracing
{
    /// <summary>
    /// Trace output of one class. Each line names the class and the method and goes to
    /// System.Diagnostics.Trace when the switch's level allows it.
    /// </summary>
    public class STraceInfo
    {
        private TraceSwitch m_Switch;
        private Type m_Type;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="traceSwitch">switch whose level decides what is written</param>
        /// <param name="type">class that traces</param>
        public STraceInfo(TraceSwitch traceSwitch, Type type)
        {
            m_Switch = traceSwitch;
            m_Type = type;
        }

        /// <summary>
        /// Writes at level Verbose.
        /// </summary>
        public void Trace(string method, string format, params object[] args)
        {
            Write(m_Switch.TraceVerbose, "Verbose", method, format, args);
        }

        /// <summary>
        /// Writes at level Info.
        /// </summary>
        public void TraceInfo(string method, string format, params object[] args)
        {
            Write(m_Switch.TraceInfo, "Info", method, format, args);
        }

        /// <summary>
        /// Writes at level Error.
        /// </summary>
        public void TraceError(string method, string format, params object[] args)
        {
            Write(m_Switch.TraceError, "Error", method, format, args);
        }

        private void Write(bool enabled, string level, string method, string format, object[] args)
        {
            if (!enabled) return;
            // Without args the text is taken as it is, so braces in it need no escaping.
            string text = args.Length > 0 ? string.Format(format, args) : format;
            System.Diagnostics.Trace.WriteLine(m_Type.Name + "." + method + ": " + text, level);
        }
    }

    /// <summary>
    /// Trace switches of the modules, set in the application's configuration file.
    /// </summary>
    public static class TraceModules
    {
        public static TraceSwitch DBConfig = new TraceSwitch("DBConfig", "Database configuration");
    }
}
