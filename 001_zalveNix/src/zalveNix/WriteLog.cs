/*
 * Appends error or test entries to text logs and creates the log folder when needed. Every error
 * is swallowed, so logging can never throw into its caller.
 */
using System;
using System.IO;

namespace ZalveNix
{
    class WriteLog
    {
        public static void Write(string txtFileName, string title, Exception ex)
        {
            try
            {
                string logPath = Path.Combine(CMethod.GetDocumentPath(), "Log");
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
                // Each entry is a line with a timestamp, two spaces and the title, followed by the
                // exception message and stack trace lines.
                File.AppendAllText(Path.Combine(logPath, txtFileName),
                    string.Format("{0:yyyy-MM-dd HH:mm:ss}  {1}\r\n{2}\r\n{3}\r\n",
                    DateTime.Now, title, ex.Message, ex.StackTrace));

            }
            catch (Exception)
            {
            }
        }

        public static void WriteTest(string txtFileName, string title)
        {
            try
            {
                // Uses a fixed folder on drive D instead of the document path.
                string logPath = "D:\\Log";
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
                File.AppendAllText(Path.Combine(logPath, txtFileName),
                    string.Format("{0:yyyy-MM-dd HH:mm:ss}  {1}\r\n",
                    DateTime.Now, title));

            }
            catch (Exception)
            {
            }
        }
    }
}
