/*
 * Writes log text to two kinds of output. The static methods send it to the debug output with a
 * fixed prefix, or to the console, and each instance sends it to a TraceSource named after it at a
 * chosen severity.
 */
using System;
using System.Diagnostics;

namespace eLibrary
{
    class Logger
    {
        const string PREFIX = "=> ";

        #region static

        public static void Log(object arg)
        {
            if (arg is Exception)
                System.Diagnostics.Debug.WriteLine(PREFIX + ((Exception)arg).Message + "\n" + ((Exception)arg).StackTrace);
            else
                System.Diagnostics.Debug.WriteLine(PREFIX + arg);
        }

        /// <summary>
        /// A single string argument binds here rather than to Log(object), since string matches
        /// exactly, and with no args the message is written unchanged. A format mismatch falls back
        /// to the raw text: Log("{0} of {1}", 3) throws FormatException for index 1 and logs "{0}
        /// of {1}".
        /// </summary>
        public static void Log(string message, params object[] args)
        {
            string log;
            if (args.Length > 0)
            {
                try
                {
                    log = string.Format(message, args);
                }
                catch (FormatException)
                {
                    log = message;
                }
            }
            else
            {
                log = message;
            }
            System.Diagnostics.Debug.WriteLine(PREFIX + log);

        }


        public static void Write(object arg)
        {
            Console.WriteLine(arg);
        }
        #endregion

        #region Instance

        private TraceSource traceSource;

        public string Name { get; private set; }

        /// <summary>
        /// Each call builds a new Logger and TraceSource, and nothing is cached by name.
        /// </summary>
        public static Logger GetLogger(string name)
        {
            return new Logger(name);
        }

        protected Logger(string name)
        {
            this.Name        = name;
            this.traceSource = new TraceSource(name);
        }

        public void Debug(string message, params object[] args)
        {
            TraceEvent(TraceEventType.Verbose, message, args);
        }

        public void Info(string message, params object[] args)
        {
            TraceEvent(TraceEventType.Information, message, args);
        }

        public void Warn(string message, params object[] args)
        {
            TraceEvent(TraceEventType.Warning, message, args);
        }

        public void Error(string message, params object[] args)
        {
            TraceEvent(TraceEventType.Error, message, args);
        }

        public void Fatal(string message, params object[] args)
        {
            TraceEvent(TraceEventType.Critical, message, args);
        }

        public void Dispose()
        {
            traceSource.Close();
        }

        private void TraceEvent(TraceEventType eventType, string message, params object[] args)
        {
            string log;
            if (args.Length > 0)
            {
                try
                {
                    log = string.Format(message, args);
                }
                catch (FormatException)
                {
                    log = message;
                }
            }
            else
            {
                log = message;
            }
            // The logger's name goes in brackets before the text. Each event is flushed at once,
            // so it reaches the listeners without waiting for a later flush.
            traceSource.TraceEvent(eventType, 0, "[" + Name + "] " + log);
            traceSource.Flush();
        }

        #endregion
    }
}
