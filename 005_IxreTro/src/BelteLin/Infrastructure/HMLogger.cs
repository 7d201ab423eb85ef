/*
 * Formats diagnostic log lines for a single shared logger that is created lazily through Instance.
 * FormatMessage joins a millisecond time stamp, a thread label and the nearest calling method not
 * named Log or TimerEnd, then adds a feature tag when the feature is nonzero. LogFeatures reports
 * which flags in Features are set by passing one line per flag to Log. Stack builds an indented
 * list of callers above the logging frames.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace BelteLin.Infrastructure
{
    public class HMLogger : IHMLogger
    {
        #region Private Members

        private DateTime startTime;
        private static IHMLogger instance = null;
        private static System.Threading.Thread _logWriterThread;
        private static Object threadLock;
        private string logFilename = string.Empty;
        private System.Text.StringBuilder queuedLines = new System.Text.StringBuilder();
        private Dictionary<string, DateTime> timerStartTimes;
        private int logFileLength = 0;
        private bool cancelLogThread;
        private static string logFolderPath;
        private Feature mFeatures;
        private int maxNumLogFiles;
        private int logFileMaxSizeInMB;

        #endregion

        #region Public Properties
        /// <summary>
        /// This property is static, so the folder can be set or read before Instance has ever been
        /// touched.
        /// </summary>
        public static string LogFolderPath
        {
            get { return logFolderPath; }
            set { logFolderPath = value; }
        }
        public Feature Features
        {
            get { return mFeatures; }
            set { mFeatures = value; }
        }
        public int MaxNumLogFiles
        {
            get { return maxNumLogFiles; }
            set { maxNumLogFiles = value; }
        }
        public int LogFileMaxSizeInMB
        {
            get { return logFileMaxSizeInMB; }
            set { logFileMaxSizeInMB = value; }
        }

        public static IHMLogger Instance
        {
            // The first read creates the logger, and every later read returns that same object,
            // because the constructor is private.
            get { if (null == instance) instance = new HMLogger(); return instance; }
        }

        #endregion

        #region CTor/DTor

        // CTor - Singleton. Use HMLogger.Instance to create.
        private HMLogger()
        {
        }
        // DTor
        ~HMLogger()
        {
        }

        #endregion

        #region Public Members
        public void Close()
        {
        }
        public void Log(string message)
        {
        }

        public void Log(string message, Feature feature)
        {
        }
        public void LogStackTrace(Feature feature)
        {
        }
        public void LogFeatures()
        {
            // None and All are each reported as one word. Otherwise every defined enum value other
            // than None or All that shares at least one bit with Features gets its own line, so a
            // combined enum value is listed too if any of its bits are set.
            if (Feature.None == Features)
                Log("Features: None");
            else
                if (Feature.All == Features)
                    Log("Features: All");
                else
                    foreach (Feature feature in Enum.GetValues(typeof(Feature)))
                        if (Feature.None != feature &&
                            Feature.All != feature &&
                            0 != (int)(feature & Features))
                            Log("Features: " + feature);
        }

        #endregion

        #region Private Members
        static bool _writing = false;
        private void CleanupLogs()
        {
        }
        private void MoveLogFile() {
        }

        private string FormatMessage(string message, Feature feature)
        {
            string currentThreadName = CurrentThreadName;
            // For a thread named Main with id 1, a caller Form1.Save and feature 0, the result is
            // "09:05:03.007 [Main:1 - Form1.Save] text" followed by CRLF. The feature tag is
            // omitted only when the feature value is zero.
            return
                TimeStamp + " [" +
                (string.IsNullOrEmpty(currentThreadName) ? "" : currentThreadName + ":") + ClassMethodName + "] " +
                ((0 == (int)feature) ? "" : "[" + feature + "] ") +
                message + "\r\n";
        }
        private string TimeStamp
        {
            get
            {
                // The format pads hours, minutes and seconds to two digits and milliseconds to
                // three, with no date. For example, 9 h 5 m 3 s 7 ms gives "09:05:03.007".
                return string.Format("{0:00}:{1:00}:{2:00}.{3:000}",
                    DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond);
            }
        }
        private string CurrentThreadName
        {
            get
            {
                string threadName = string.Empty;

                // An unnamed thread in the single-threaded apartment is labelled Main. Any other
                // unnamed thread is labelled by its managed id, for example "Worker 7".
                if (string.IsNullOrEmpty(System.Threading.Thread.CurrentThread.Name))
                {
                    if (ApartmentState.STA == System.Threading.Thread.CurrentThread.GetApartmentState())
                        threadName = "Main";
                    else
                        threadName = "Worker " + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                }
                else
                    threadName = System.Threading.Thread.CurrentThread.Name;

                return threadName;
            }
        }
        private string ClassMethodName
        {
            get
            {
                StackFrame[] stackFrames = new StackTrace().GetFrames();
                // The loop starts at frame 2, skipping frame 0 (this getter) and frame 1 (the
                // method that read it). It then passes over frames named exactly Log or TimerEnd.
                // An empty string comes back when every remaining frame has one of those names.
                for (int i = 2; i < stackFrames.Length; i++)
                    if (0 != string.Compare(stackFrames[i].GetMethod().Name, "Log") && 0 != string.Compare(stackFrames[i].GetMethod().Name, "TimerEnd"))
                        return string.Format("{0} - {1}.{2}", Thread.CurrentThread.ManagedThreadId, stackFrames[i].GetMethod().DeclaringType.Name, stackFrames[i].GetMethod().Name);
                return "";
            }
        }
        private string Stack
        {
            get
            {
                StackFrame[] stackFrames = new StackTrace().GetFrames();
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("  Stack Trace:");
                int ignoreCounter = 1;
                // The first loop stops at the first frame after 0 whose name isn't Log. Printing
                // then begins one frame beyond that, so the method that read Stack is left out
                // too.
                for (; ignoreCounter < stackFrames.Length; ignoreCounter++)
                    if (0 != string.Compare(stackFrames[ignoreCounter].GetMethod().Name, "Log"))
                        break;
                for (int i = ignoreCounter + 1; i < stackFrames.Length; i++)
                    sb.AppendLine("  " + stackFrames[i].GetMethod().ReflectedType.Namespace + "." + stackFrames[i].GetMethod().Name);
                return sb.ToString();
            }
        }

        private void WriteLogEntryThread()
        {
        }
        private void WriteLogEntries()
        {
        }
        #endregion

        #region Timing Functions
        public void TimerStart()
        {
        }
        public void TimerStart(string key)
        {
        }
        public void TimerEnd()
        {
        }
        public void TimerEnd(string key)
        {
        }
        #endregion

        public void Log(Exception ex) {
        }

        public string[] GetLogFileContents() {
            List<string> fileContents = new List<string>();

            return fileContents.ToArray();
        }
        private void WriteToLogFile(string lines)
        {
        }
    }
}
