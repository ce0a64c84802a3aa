/*
 * Reads a text file of URLs into a grid, downloads each URL into its own HTML file in an output
 * folder, and writes an index.html that links to them. The last file name and output path are kept
 * in a DataSet stored as XML next to the executable. InitTable loads that DataSet at startup, and
 * the two-argument dbValue saves it again after every change. Replace and Add both fill the grid
 * through LoadFile, and GO builds each output name with Domain and deletecontrol before cHTML's
 * Load and Save do the download.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Diagnostics = System.Diagnostics;

namespace readerurls
{
    public partial class fReaderURLs : System.Windows.Forms.Form
    {
        public fReaderURLs()
        {
            InitializeComponent();
            InitTable();
        }

        /// <summary>
        /// The schema is built before ReadXml so that loaded rows land in the declared columns,
        /// with ID as an auto-increment Int64 starting at 1.
        /// </summary>
        void InitTable()
        {
            nameHistory = Application.StartupPath + "\\history.exec";
            history = new System.Data.DataSet("History");
            history.Clear();
            System.Data.DataTable ts = new System.Data.DataTable("setting");
            ts.Columns.Add("Name");
            ts.Columns.Add("Value");
            history.Tables.Add(ts);

            ts = new System.Data.DataTable("list");
            ts.Columns.Add("ID", System.Type.GetType("System.Int64"));
            ts.Columns["ID"].AutoIncrement = true;
            ts.Columns["ID"].AutoIncrementSeed = 1;
            ts.Columns["ID"].AutoIncrementStep = 1;
            ts.Columns.Add("Name");
            ts.Columns.Add("FileName");
            history.Tables.Add(ts);

            // If the file cannot be parsed it is deleted, and WriteXml below rewrites it from
            // whatever the DataSet now holds, so later saves have a file to overwrite.
            if (File.Exists(nameHistory))
            {
                try
                {
                    history.ReadXml(nameHistory);
                }
                catch (Exception)
                {
                    File.Delete(nameHistory);
                }
            }
            history.WriteXml(nameHistory);

            tbFileName.Text = dbValue("FileName");
            tbPath.Text = dbValue("PathName");
        }

        /// <summary>
        /// Returns the Value of the first setting row whose Name equals the argument, or an empty
        /// string when no row matches.
        /// </summary>
        string dbValue(string name)
        {
            System.Data.DataRow[] rows = history.Tables["setting"].Select("Name = '" + name + "'");
            string ret = "";
            if (rows.Length > 0)
            {
                ret = rows[0]["Value"].ToString();
            }
            return ret;
        }

        /// <summary>
        /// Inserts a new row or updates the existing one, writes the whole DataSet to disk at once,
        /// and returns the value read back through the one-argument overload.
        /// </summary>
        string dbValue(string name, string val)
        {
            System.Data.DataRow[] rows = history.Tables["setting"].Select("Name = '" + name + "'");
            if (rows.Length==0)
            {
                System.Data.DataRow dRow;
                dRow = history.Tables["setting"].NewRow();
                dRow["Name"] = name;
                dRow["Value"] = val;
                history.Tables["setting"].Rows.Add(dRow);
            }
            else
            {
                rows[0]["Value"] = val;
            }
            history.WriteXml(nameHistory);
            return dbValue(name);
        }

        private void fReaderURLs_Click(object sender, EventArgs e)
        {
            Diagnostics.Process p = new Diagnostics.Process();
            p.StartInfo.FileName = "http://www.larkspur.example/utilityadvance";
            p.Start();
        }

        private void bAbout_Click(object sender, EventArgs e)
        {
            fAbout ab = new fAbout();
            ab.ShowDialog();
        }

        private void tbBrowse_Click(object sender, EventArgs e)
        {
            dlgBrowse.FileName = tbFileName.Text;
            if (dlgBrowse.ShowDialog() == DialogResult.OK)
            {
                tbFileName.Text = dlgBrowse.FileName;
            }
        }

        void LoadFile(string name)
        {
            StreamReader sr = new StreamReader(name);
            int ind = 0;
            string buf = "";
            while ((buf = sr.ReadLine()) != null)
            {
                bool dd = false;
                if (dgView.Rows.Count > 0)
                {
                    for (int i = 0; i < dgView.Rows.Count; i++)
                    {
                        // A null link marks the grid's empty new-row placeholder, so the scan ends
                        // there.
                        if (dgView.Rows[i].Cells["dgcLink"].Value == null) break;
                        if (dgView.Rows[i].Cells["dgcLink"].Value.ToString().Trim().ToLower() == buf.Trim().ToLower())
                        {
                            dd = true;
                            break;
                        }
                    }
                }
                if (!dd)
                {
                    ind = dgView.Rows.Add();
                    dgView.Rows[ind].Cells["dgcLink"].Value = buf.Trim();
                }
            }
            sr.Close();
        }

        /// <summary>
        /// The grid is cleared before loading, so the file's lines replace the current list. The
        /// file name is stored only when the file exists.
        /// </summary>
        private void bReplace_Click(object sender, EventArgs e)
        {
            if (File.Exists(tbFileName.Text))
            {
                dgView.Rows.Clear();
                LoadFile(tbFileName.Text);
                dbValue("FileName", tbFileName.Text);
            }
        }

        /// <summary>
        /// Appends to the current list, relying on LoadFile to skip links already shown.
        /// </summary>
        private void tsAdd_Click(object sender, EventArgs e)
        {
            if (File.Exists(tbFileName.Text))
            {
                LoadFile(tbFileName.Text);
                dbValue("FileName", tbFileName.Text);
            }
        }

        /// <summary>
        /// The output path is joined to file names by plain concatenation, so it depends on the
        /// trailing backslash that the folder dialog adds.
        /// </summary>
        private void bMainGO_Click(object sender, EventArgs e)
        {
            if (tbPath.Text.Trim() == "") return;
            dbValue("PathName", tbPath.Text);

            cHTML html = new cHTML();
            string name = "";
            string add = "";
            string urlName = "";
            long ii = 0;
            string result = "<html><head><title>Index from Larkspur</title></head><body>";
            // Scan datagrid
            for (int i = 0; i < dgView.Rows.Count; i++)
            {
                if (dgView.Rows[i].Cells["dgcLink"].Value == null) break;
                urlName = dgView.Rows[i].Cells["dgcLink"].Value.ToString().ToLower().Trim();
                name = deletecontrol(Domain(urlName)).Replace(":", "_p_");
                add = "";
                ii = 0;
                // Keeps existing files: if name.html exists, name[0].html is tried, then
                // name[1].html, and so on, because ii goes up after each suffix is built.
                while (File.Exists(tbPath.Text + name + add + ".html"))
                {
                    add = "[" + ii.ToString() + "]";
                    ii++;
                }
                html.Load(urlName);
                html.Save(tbPath.Text + name + add + ".html");
                dgView.Rows[i].Cells["dgcFile"].Value = name + add + ".html";
                // The link text uses the cell's original value, not the lower-cased urlName.
                result = result + "<p><a href=\"" + tbPath.Text + name + add + ".html\"> " + dgView.Rows[i].Cells["dgcLink"].Value.ToString() + "</a></p>";
            }
            result = result + "</body></html>";
            // index.html is overwritten on each run and lists only this run's files.
            StreamWriter sw = new StreamWriter(tbPath.Text + "index.html");
            sw.Write(result);
            sw.Close();
        }

        public string Domain(string url)
        {
            // get realm from url
            string realm = "";
            int ntemp = 0;
            if ((ntemp = url.IndexOf("://")) == -1) { ntemp = 0; } else { ntemp = ntemp + 3; }
            int nend = url.IndexOf("/", ntemp);
            if (nend == -1) nend = url.Length;
            realm = url.Substring(ntemp, nend - ntemp).Replace(".", "_");
            return realm;
        }

        /// <summary>
        /// Drops everything from "&lt;" through "&gt;" and from "&amp;" through ";", removes
        /// newlines and tabs, and turns double quotes into single quotes. For example,
        /// a&lt;b&gt;c&amp;amp;d"e becomes acd'e. An unclosed "&lt;" or "&amp;" drops the rest of
        /// the string.
        /// </summary>
        public string deletecontrol(string var)
        {
            string res = "";
            bool isHTML = false;
            bool isDecode = false;
            for (int i = 0; i < var.Length; i++)
            {
                if (isHTML)
                {
                    if (var.Substring(i, 1) == ">") isHTML = false;
                }
                else
                {
                    if (var.Substring(i, 1) == "<")
                        isHTML = true;
                    else
                        if (isDecode)
                    {
                        if (var.Substring(i, 1) == ";") isDecode = false;
                    }
                    else
                    {
                        if (var.Substring(i, 1) == "&")
                            isDecode = true;
                        else
                            if ((var.Substring(i, 1) != "\n") && (var.Substring(i, 1) != "\t"))
                        {
                            if (var.Substring(i, 1) == @"""")
                                res = res + "'";
                            else
                                res = res + var.Substring(i, 1);
                        }
                    }
                }
            }
            return res;
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            dlgPath.SelectedPath = tbPath.Text;
            if (dlgPath.ShowDialog() == DialogResult.OK)
            {
                tbPath.Text = dlgPath.SelectedPath;
                // Adds a trailing backslash so that bMainGO can append file names directly to the
                // path.
                if (tbPath.Text.Trim().Substring(tbPath.Text.Trim().Length - 1, 1) != "\\") tbPath.Text = tbPath.Text.Trim() + "\\";
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only when called from Dispose rather
            // than from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fReaderURLs));
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.bAbout = new System.Windows.Forms.ToolStripButton();
            this.MyLink = new System.Windows.Forms.ToolStripLabel();
            this.lMainKeyword = new System.Windows.Forms.ToolStripLabel();
            this.tbFileName = new System.Windows.Forms.ToolStripTextBox();
            this.tbBrowse = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bReplace = new System.Windows.Forms.ToolStripButton();
            this.tsAdd = new System.Windows.Forms.ToolStripButton();
            this.stStatus = new System.Windows.Forms.StatusStrip();
            this.dlgBrowse = new System.Windows.Forms.OpenFileDialog();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bMainGO = new System.Windows.Forms.ToolStripButton();
            this.dgView = new System.Windows.Forms.DataGridView();
            this.dgcLink = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tbPath = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.dlgPath = new System.Windows.Forms.FolderBrowserDialog();
            this.tsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgView)).BeginInit();
            this.SuspendLayout();
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bAbout,
            this.MyLink,
            this.lMainKeyword,
            this.tbFileName,
            this.tbBrowse,
            this.toolStripSeparator1,
            this.bReplace,
            this.tsAdd,
            this.toolStripSeparator2,
            this.bMainGO,
            this.toolStripSeparator3,
            this.toolStripLabel1,
            this.tbPath,
            this.toolStripButton1});
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(754, 25);
            this.tsMain.TabIndex = 5;
            // 
            // bAbout
            // 
            this.bAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.bAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bAbout.Image = global::readerurls.Properties.Resources.cybevia;
            this.bAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bAbout.Name = "bAbout";
            this.bAbout.Size = new System.Drawing.Size(23, 22);
            this.bAbout.Text = "About";
            this.bAbout.Click += new System.EventHandler(this.bAbout_Click);
            // 
            // MyLink
            // 
            this.MyLink.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.MyLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MyLink.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.MyLink.IsLink = true;
            this.MyLink.Name = "MyLink";
            this.MyLink.Size = new System.Drawing.Size(120, 22);
            this.MyLink.Text = "Larkspur.example";
            this.MyLink.ToolTipText = "Larkspur.example";
            this.MyLink.Click += new System.EventHandler(this.fReaderURLs_Click);
            // 
            // lMainKeyword
            // 
            this.lMainKeyword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lMainKeyword.Name = "lMainKeyword";
            this.lMainKeyword.Size = new System.Drawing.Size(61, 22);
            this.lMainKeyword.Text = "Filename:";
            // 
            // tbFileName
            // 
            this.tbFileName.Name = "tbFileName";
            this.tbFileName.Size = new System.Drawing.Size(150, 25);
            this.tbFileName.ToolTipText = "File name";
            // 
            // tbBrowse
            // 
            this.tbBrowse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbBrowse.Image = global::readerurls.Properties.Resources.browse;
            this.tbBrowse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbBrowse.Name = "tbBrowse";
            this.tbBrowse.Size = new System.Drawing.Size(23, 22);
            this.tbBrowse.Text = "Browse";
            this.tbBrowse.Click += new System.EventHandler(this.tbBrowse_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bReplace
            // 
            this.bReplace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bReplace.Image = global::readerurls.Properties.Resources.plusminus;
            this.bReplace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bReplace.Name = "bReplace";
            this.bReplace.Size = new System.Drawing.Size(23, 22);
            this.bReplace.Text = "Replace";
            this.bReplace.Click += new System.EventHandler(this.bReplace_Click);
            // 
            // tsAdd
            // 
            this.tsAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAdd.Image = global::readerurls.Properties.Resources.plus;
            this.tsAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAdd.Name = "tsAdd";
            this.tsAdd.Size = new System.Drawing.Size(23, 22);
            this.tsAdd.Text = "Add";
            this.tsAdd.ToolTipText = "Add";
            this.tsAdd.Click += new System.EventHandler(this.tsAdd_Click);
            // 
            // stStatus
            // 
            this.stStatus.Location = new System.Drawing.Point(0, 441);
            this.stStatus.Name = "stStatus";
            this.stStatus.Size = new System.Drawing.Size(754, 22);
            this.stStatus.TabIndex = 6;
            // 
            // dlgBrowse
            // 
            this.dlgBrowse.Title = "File for open";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // bMainGO
            // 
            this.bMainGO.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bMainGO.Image = global::readerurls.Properties.Resources.GO;
            this.bMainGO.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bMainGO.Name = "bMainGO";
            this.bMainGO.Size = new System.Drawing.Size(23, 22);
            this.bMainGO.Text = "GO";
            this.bMainGO.Click += new System.EventHandler(this.bMainGO_Click);
            // 
            // dgView
            // 
            this.dgView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgcLink,
            this.dgcFile});
            this.dgView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgView.Location = new System.Drawing.Point(0, 25);
            this.dgView.Name = "dgView";
            this.dgView.Size = new System.Drawing.Size(754, 416);
            this.dgView.TabIndex = 7;
            // 
            // dgcLink
            // 
            this.dgcLink.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgcLink.HeaderText = "Link";
            this.dgcLink.Name = "dgcLink";
            this.dgcLink.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgcLink.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgcFile
            // 
            this.dgcFile.FillWeight = 150F;
            this.dgcFile.HeaderText = "FileName";
            this.dgcFile.Name = "dgcFile";
            this.dgcFile.Width = 150;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(36, 22);
            this.toolStripLabel1.Text = "Path:";
            // 
            // tbPath
            // 
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(150, 25);
            this.tbPath.ToolTipText = "Path";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::readerurls.Properties.Resources.browse;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Browse";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // dlgPath
            // 
            this.dlgPath.Description = "Output path";
            // 
            // fReaderURLs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(754, 463);
            this.Controls.Add(this.dgView);
            this.Controls.Add(this.stStatus);
            this.Controls.Add(this.tsMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "fReaderURLs";
            this.Text = "Reader URLs v 1.0";
            this.Click += new System.EventHandler(this.fReaderURLs_Click);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
