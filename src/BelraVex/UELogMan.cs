/*
 * Sends each message to the Unity console and also keeps it in memory, time-stamped and tagged
 * with its level, in one list per LoggerFile. CreateOutLog appends each non-empty list to a file
 * under persistentDataPath named after its LoggerFile in lower case, then empties the list. Keep
 * and CreateOutLog take the same lock, so a message logged from another thread cannot change a
 * list while it is being written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Logs to the engine console and keeps the lines of each log file until CreateOutLog writes
    /// them out under the persistent data path.
    /// </summary>
    public class UELogMan
    {
        /// <summary>
        /// The most lines kept per log file; older lines are dropped first.
        /// </summary>
        private const int MAX_KEPT_LINES = 5000;
        private static readonly object mLocker = new object();
        private static readonly Dictionary<LoggerFile, List<string>> mPending = new Dictionary<LoggerFile, List<string>>();

        public static void LogMsg(string msg, LoggerFile file = LoggerFile.LF_DEFAULT)
        {
            Keep("MSG", msg, file);
            Debug.Log(msg);
        }

        public static void LogWarning(string msg, LoggerFile file = LoggerFile.LF_DEFAULT)
        {
            Keep("WARNING", msg, file);
            Debug.LogWarning(msg);
        }

        public static void LogError(string msg, LoggerFile file = LoggerFile.LF_DEFAULT)
        {
            Keep("ERROR", msg, file);
            Debug.LogError(msg);
        }

        public static void LogException(Exception e, LoggerFile file = LoggerFile.LF_DEFAULT)
        {
            // The exception's full ToString text is logged at error level.
            LogError(e.ToString(), file);
        }

        /// <summary>
        /// Appends the kept lines of every log file to its file and forgets them.
        /// </summary>
        public static void CreateOutLog()
        {
            lock (mLocker)
            {
                foreach (KeyValuePair<LoggerFile, List<string>> pair in mPending)
                {
                    if (pair.Value.Count == 0)
                        continue;
                    try
                    {
                        // LoggerFile LF_DEFAULT, for example, goes to lf_default.log.
                        string path = Path.Combine(Application.persistentDataPath, pair.Key.ToString().ToLower() + ".log");
                        File.AppendAllLines(path, pair.Value);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.Message);
                    }
                    // The list is cleared whether or not the write succeeded.
                    pair.Value.Clear();
                }
            }
        }

        private static void Keep(string level, string msg, LoggerFile file)
        {
            lock (mLocker)
            {
                List<string> lines;
                if (!mPending.TryGetValue(file, out lines))
                {
                    lines = new List<string>();
                    mPending.Add(file, lines);
                }
                if (lines.Count >= MAX_KEPT_LINES)
                    lines.RemoveRange(0, lines.Count - MAX_KEPT_LINES + 1);
                // The stamp is local time as hours:minutes:seconds.milliseconds.
                lines.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " [" + level + "] " + msg);
                // While the log panel shows, the line goes to it too.
                UEProfilerBase panel = UEProfiler.Get() == null ? null : UEProfiler.Get().GetProfiler(ProfilerType.LOG);
                // The panel gets the bare message, without the time or level.
                if (panel != null && panel.Show)
                {
                    ((UELogProfiler)panel).AddLog(msg);
                }
            }
        }
    }
}
