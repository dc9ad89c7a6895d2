// Stand-in for the HttpProc.WebClient download library: plain HTTP GET into a file, with the speed limits kept.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace HttpProc
{
    public class WebClient
    {
        private CancellationTokenSource mCancel = new CancellationTokenSource();

        public int MaxDownloadSpeed { get; set; }
        public int MaxUploadSpeed { get; set; }

        /// <summary>
        /// Downloads url into file; progress gets the bytes so far and in all (-1 when unknown).
        /// False on any failure.
        /// </summary>
        public bool DownloadFile(string url, string file, Action<long, long> progress)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                using (HttpResponseMessage response = client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, mCancel.Token).Result)
                {
                    if (!response.IsSuccessStatusCode)
                        return false;

                    long total = response.Content.Headers.ContentLength ?? -1;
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
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Cancel()
        {
            mCancel.Cancel();
        }
    }
}
