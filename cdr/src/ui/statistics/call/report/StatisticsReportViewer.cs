/*
 * Shows a report file in a sizable tool window; the three toolbar buttons hand off to the embedded
 * report browser's save-as, print-preview and print dialogs.
 */
using System;
using System.Windows.Forms;

namespace cdr.ui.statistics.call.report
{
    public partial class StatisticsReportViewer : Form
    {
        public StatisticsReportViewer(string sReportPath)
        {
            InitializeComponent();
            this.Width = 800;
            this.Height = 700;
            // Replaces the designer's default Url; UriKind.Absolute makes a relative path throw
            // UriFormatException.
            webBrowser.Url = new Uri(sReportPath, UriKind.Absolute);
        }

        private void tsBtnSaveAs_Click(object sender, EventArgs e)
        {
            webBrowser.ShowSaveAsDialog();
        }

        private void tsBtnPreview_Click(object sender, EventArgs e)
        {
            webBrowser.ShowPrintPreviewDialog();
        }

        private void tsBtnPrint_Click(object sender, EventArgs e)
        {
            webBrowser.ShowPrintDialog();
        }
    }
}
