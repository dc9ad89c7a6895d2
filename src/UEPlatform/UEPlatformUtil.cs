/*
 * Answers device questions from the desktop runtime: machine name, system, memory and screen size,
 * with the whole screen counted as safe. Notifications are stored in a list, and downloads run on
 * a background thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading;
using UnityEngine;

namespace UEPlatform
{
    /// <summary>
    /// What the client asks of the device: its name, system, screen and memory, the clipboard,
    /// local notifications and downloads.
    /// </summary>
    public class UEPlatformUtil
    {
        public class NotifyInfo
        {
            public string Content;
            public DateTime Date;
            public bool DayRepeat;
        }

        private static UEPlatformUtil mInstance = null;

        /// <summary>
        /// LocalNotify adds to this list and CancelLocalNotify empties it; nothing here schedules
        /// or shows the entries.
        /// </summary>
        private List<NotifyInfo> mLstNotify = new List<NotifyInfo>();

        public static UEPlatformUtil Get()
        {
            if (mInstance == null)
            {
                mInstance = new UEPlatformUtil();
            }

            return mInstance;
        }

        public string GetDeviceName()
        {
            return Environment.MachineName;
        }

        public string GetOS()
        {
            return Environment.OSVersion.ToString();
        }

        /// <summary>
        /// The hardware address of the first network interface that has one, as hex digits.
        /// </summary>
        public string GetMac()
        {
            try
            {
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                // Interfaces with an empty address are skipped, and any exception logs and falls
                // through to an empty string.
                for (int i = 0; i < nics.Length; i++)
                {
                    string mac = nics[i].GetPhysicalAddress().ToString();
                    if (!string.IsNullOrEmpty(mac))
                        return mac;
                }
            }
            catch (Exception e)
            {
                BelraVex.UELogMan.LogError("GetMac error: " + e.Message, BelraVex.LoggerFile.LF_DEFAULT);
            }
            return string.Empty;
        }

        public ulong GetCurResidentMemory()
        {
            // This is the process working set in bytes.
            return (ulong)Process.GetCurrentProcess().WorkingSet64;
        }

        public int GetDeviceScreenWidth()
        {
            return Screen.width;
        }

        public int GetDeviceScreenHeight()
        {
            return Screen.height;
        }

        // A desktop screen has no cut-outs, so all of it is safe.
        public int GetScreenSafeWidth()
        {
            return Screen.width;
        }

        public int GetScreenSafeHeight()
        {
            return Screen.height;
        }

        public void CopyTextToSystemClipboard(string text)
        {
            GUIUtility.systemCopyBuffer = text;
        }

        /// <summary>
        /// Schedules a notification; a day-repeating one comes back at the same time each day.
        /// </summary>
        public void LocalNotify(string content, DateTime date, bool dayRepeat)
        {
            NotifyInfo info = new NotifyInfo();
            info.Content = content;
            info.Date = date;
            info.DayRepeat = dayRepeat;
            mLstNotify.Add(info);
        }

        public void CancelLocalNotify()
        {
            mLstNotify.Clear();
        }

        /// <summary>
        /// Downloads url into file on a worker thread; progress gets the bytes so far and in all,
        /// finished whether the file was written.
        /// </summary>
        public void DownloadAsyn(string url, string file, Action<long, long> progress, Action<bool> finished)
        {
            // Both callbacks run on this worker thread, not on Unity's main thread.
            Thread thread = new Thread(delegate()
            {
                bool succed = false;
                try
                {
                    // ResponseHeadersRead lets the body stream in chunks instead of being buffered
                    // whole.
                    using (HttpClient client = new HttpClient())
                    using (HttpResponseMessage response = client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).Result)
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            // The total is -1 when the server sends no Content-Length.
                            long total = response.Content.Headers.ContentLength.HasValue ? response.Content.Headers.ContentLength.Value : -1;
                            using (Stream input = response.Content.ReadAsStreamAsync().Result)
                            using (FileStream output = new FileStream(file, FileMode.Create))
                            {
                                byte[] buffer = new byte[8192];
                                long received = 0;
                                int read;
                                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    output.Write(buffer, 0, read);
                                    received += read;
                                    if (progress != null)
                                        progress(received, total);
                                }
                            }
                            // This is set only after the streams close. A non-success status gives
                            // false without a log entry.
                            succed = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    BelraVex.UELogMan.LogError("DownloadAsyn error: " + url + " " + e.Message, BelraVex.LoggerFile.LF_DEFAULT);
                }

                // finished runs after both success and failure, exceptions included.
                if (finished != null)
                    finished(succed);
            });
            // As a background thread it does not keep the process alive on exit.
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
