namespace readerurls
{
    partial class fAbout
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lName;
        private System.Windows.Forms.Button bOK;
    }
}
