/*
 * Appends time-stamped lines to a log file in the user's roaming application-data folder, through
 * the single shared instance returned by getDfltLogInstance. Each write opens the file and closes
 * it again, so no handle stays open between calls, and any error drops that line silently.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace ZwAppAuthManagedWnd
{
    class Log
    {
        public string logPath = "";//记录登录信息
        static Log log = new Log();//创建静态单例；
        private Log()
        {
            if (string.IsNullOrEmpty(logPath))
            {
                // The EVNOTEC folder is not created here; if it does not exist, the FileStream
                // constructor throws and the write is lost in the catch.
                logPath = GetSystemAppDataPath() + "\\EVNOTEC\\ZwAppAuthManagedWnd.log";
            }
        }
        public string GetSystemAppDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        private Log(string LogPath)
        {
            logPath = LogPath;
        }
        public void WriteLog(string Text)
        {
            try
            {
                FileStream fs = new FileStream(logPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                StreamWriter sw = new StreamWriter(fs);
                sw.Flush();
                // OpenOrCreate keeps the existing content, so moving to the end makes every write
                // an append instead of overwriting the start of the file.
                sw.BaseStream.Seek(0, SeekOrigin.End);
                sw.Write("[" + DateTime.Now.ToLongTimeString() + "]" + Text + "\r\n");
                sw.Flush();
                sw.Close();
            }
            catch { }
        }
        public static Log getDfltLogInstance()
        {
            return log;
        }
    }
}
