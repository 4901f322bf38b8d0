/*
 * Appends lines tagged with time and type to log.txt in the program folder. Every overload ends in
 * the array form, which opens, writes and closes the file under one lock.
 */
using System;
using System.IO;

namespace Common.Util.Log
{
    /// <summary>プログラムのフォルダのテキストログ</summary>
    public static class Logger
    {
        public enum LogType
        {
            DETAIL,
            DEBUG,
            ERROR,
        }

        private static readonly object m_lock = new object();

        public static void Log(string message, LogType type)
        {
            Log(message, true, type);
        }

        public static void Log(string message, bool time, LogType type)
        {
            Log(new string[] { message }, time, type);
        }

        /// <summary>time: 各行に日時を付ける</summary>
        public static void Log(string[] messages, bool time, LogType type)
        {
            // The time is read once, so all lines from one call share it; each line looks like
            // "yyyy/MM/dd HH:mm:ss.fff [ERROR] text".
            string head = time ? string.Format("{0:yyyy/MM/dd HH:mm:ss.fff} ", DateTime.Now) : string.Empty;
            // The lock stops lines written by concurrent threads in this process, such as a
            // BackgroundWorker, from interleaving.
            lock (m_lock)
            {
                using (StreamWriter writer = File.AppendText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt")))
                {
                    foreach (string message in messages)
                    {
                        writer.WriteLine("{0}[{1}] {2}", head, type, message);
                    }
                }
            }
        }

        public static void Log(Exception ex)
        {
            // ToString includes the exception's type, message and stack trace.
            Log(ex.ToString(), LogType.ERROR);
        }
    }
}
