using System;
using System.IO;

namespace readerurls
{
    /// <summary>
    /// Holds one fetched page; each Load replaces what the previous one held.
    /// </summary>
    public class cHTML
    {
        byte[] page = new byte[0];

        /// <summary>
        /// Fetches the page at the address; a link without "://" is fetched as http://. A page
        /// that can't be had leaves it empty.
        /// </summary>
        public void Load(string url)
        {
            if (url.IndexOf("://") == -1) url = "http://" + url;
            System.Net.WebClient wc = new System.Net.WebClient();
            try
            {
                page = wc.DownloadData(url);
            }
            catch (Exception)
            {
                page = new byte[0];
            }
            wc.Dispose();
        }

        /// <summary>
        /// Writes the fetched page to the file, byte for byte.
        /// </summary>
        public void Save(string fileName)
        {
            File.WriteAllBytes(fileName, page);
        }
    }
}
