namespace readerurls
{
    partial class fReaderURLs
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton bAbout;
        private System.Windows.Forms.ToolStripLabel MyLink;
        private System.Windows.Forms.StatusStrip stStatus;
        private System.Windows.Forms.ToolStripLabel lMainKeyword;
        private System.Windows.Forms.ToolStripTextBox tbFileName;
        private System.Windows.Forms.ToolStripButton tbBrowse;
        private System.Windows.Forms.OpenFileDialog dlgBrowse;

        private System.Data.DataSet history;
        private string nameHistory;
        private System.Windows.Forms.ToolStripButton bReplace;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton bMainGO;
        private System.Windows.Forms.DataGridView dgView;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcLink;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox tbPath;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.FolderBrowserDialog dlgPath;
    }
}
