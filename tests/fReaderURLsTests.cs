/*
 * Drives the fReaderURLs window as a user would: each test puts a file name or folder into a
 * toolbar text box, clicks a toolbar button, then reads the grid's link or file column. The tests
 * cover replacing the list, adding to it, the file name coming back in a new window, and a Go run.
 * The Go test runs a local HttpListener that answers every request with "page " plus the path,
 * then checks the saved files, the grid's file column and index.html.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Every form reads and writes the one history file beside the program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace readerurls.Tests
{
    public class fReaderURLsTests
    {
        static ToolStripItem Item(Form form, string name)
        {
            return ((ToolStrip)form.Controls["tsMain"]).Items[name];
        }

        static DataGridView Grid(Form form)
        {
            return (DataGridView)form.Controls["dgView"];
        }

        static List<string> Links(Form form)
        {
            List<string> links = new List<string>();
            foreach (DataGridViewRow row in Grid(form).Rows)
            {
                // Stops at the first row whose link cell is empty, so only the filled rows before
                // it are returned.
                if (row.Cells["dgcLink"].Value == null) break;
                links.Add(row.Cells["dgcLink"].Value.ToString());
            }
            return links;
        }

        /// <summary>
        /// Each call makes a new temp file with one link per line and returns its path; the files
        /// are left behind.
        /// </summary>
        static string ListFile(params string[] lines)
        {
            string name = Path.GetTempFileName();
            File.WriteAllLines(name, lines);
            return name;
        }

        /// <summary>
        /// The file name goes in before the click, so the button acts on the new name.
        /// </summary>
        static void Press(Form form, string button, string fileName)
        {
            Item(form, "tbFileName").Text = fileName;
            ((ToolStripButton)Item(form, button)).PerformClick();
        }

        /// <summary>
        /// Port 0 lets the system pick a free port, which is then released. In the Go test the
        /// second port has no listener, so its fetch fails.
        /// </summary>
        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void ReplaceLoadsOneRowALinkAndMissingFileChangesNothing()
        {
            using (fReaderURLs form = new fReaderURLs())
            {
                // Loading old.example first shows that the next Replace drops the old rows.
                Press(form, "bReplace", ListFile("old.example"));
                string list = ListFile("http://a.example/x", "  HTTP://A.example/X ", "b.example");
                Press(form, "bReplace", list);
                // After trimming and ignoring case, the second line matches the first, so only the
                // first spelling stays.
                Assert.Equal(new[] { "http://a.example/x", "b.example" }, Links(form));
                // Once loaded, the list file is closed and can be edited again.
                File.AppendAllText(list, "c.example");

                // A fresh GUID names a file that doesn't exist.
                Press(form, "bReplace", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
                Assert.Equal(new[] { "http://a.example/x", "b.example" }, Links(form));
            }
        }

        [Fact]
        public void AddKeepsRowsAndAppendsOnlyNewLinks()
        {
            using (fReaderURLs form = new fReaderURLs())
            {
                Press(form, "bReplace", ListFile("a.example", "b.example"));
                // "B.example" matches "b.example" ignoring case, so only c.example is appended.
                Press(form, "tsAdd", ListFile("B.example", "c.example"));
                Assert.Equal(new[] { "a.example", "b.example", "c.example" }, Links(form));
            }
        }

        [Fact]
        public void FileNameComesBackInTheNextWindow()
        {
            string list = ListFile("a.example");
            using (fReaderURLs form = new fReaderURLs())
            {
                Press(form, "bReplace", list);
            }
            using (fReaderURLs form = new fReaderURLs())
            {
                // The window opened second is expected to show the name used in the first one.
                Assert.Equal(list, Item(form, "tbFileName").Text);
            }
        }

        [Fact]
        public void GoSavesEachPageUnderItsHostAndWritesIndex()
        {
            int port = FreePort();
            int dead = FreePort();
            // Both host names are registered so that the scheme-less "localhost:" link is also
            // served.
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Thread server = new Thread(() =>
            {
                try
                {
                    // The loop ends when listener.Stop makes GetContext throw; the catch lets the
                    // thread exit quietly.
                    while (true)
                    {
                        HttpListenerContext c = listener.GetContext();
                        byte[] body = System.Text.Encoding.UTF8.GetBytes("page " + c.Request.Url.AbsolutePath);
                        c.Response.OutputStream.Write(body, 0, body.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            });
            server.IsBackground = true;
            server.Start();
            // The folder ends with a separator because expected paths are built as dir plus file
            // name.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            try
            {
                using (fReaderURLs form = new fReaderURLs())
                {
                    Press(form, "bReplace", ListFile("http://127.0.0.1:" + port + "/a", "http://127.0.0.1:" + port + "/b",
                        "localhost:" + port + "/c", "http://127.0.0.1:" + dead + "/d"));
                    Item(form, "tbPath").Text = dir;
                    ((ToolStripButton)Item(form, "bMainGO")).PerformClick();

                    string host = "127_0_0_1_p_" + port;
                    string[] files = { host + ".html", host + "[0].html", "localhost_p_" + port + ".html", "127_0_0_1_p_" + dead + ".html" };
                    string[] pages = { "page /a", "page /b", "page /c", "" };
                    string index = File.ReadAllText(dir + "index.html");
                    for (int i = 0; i < files.Length; i++)
                    {
                        Assert.Equal(pages[i], File.ReadAllText(dir + files[i]));
                        Assert.Equal(files[i], Grid(form).Rows[i].Cells["dgcFile"].Value);
                        Assert.Contains("href=\"" + dir + files[i] + "\"", index);
                    }
                }

                using (fReaderURLs form = new fReaderURLs())
                {
                    Press(form, "bReplace", ListFile("http://127.0.0.1:" + port + "/a"));
                    // With a blank folder, the page's file cell is expected to stay null.
                    Item(form, "tbPath").Text = " ";
                    ((ToolStripButton)Item(form, "bMainGO")).PerformClick();
                    Assert.Null(Grid(form).Rows[0].Cells["dgcFile"].Value);
                }
            }
            finally
            {
                // Stopping the listener also ends the server thread before the folder is removed.
                listener.Stop();
                Directory.Delete(dir, true);
            }
        }
    }
}
