// Stand-in for the report window's WebBrowser (Mono's has no engine here): Debian's chromium renders the page headless, to a PNG shown here and to a PDF when printed.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace cdr.ui.statistics.call.report
{
    public class ReportBrowser : Panel
    {
        private PictureBox m_oPicture = new PictureBox();
        private Uri m_oUrl;

        public ReportBrowser()
        {
            AutoScroll = true;
            BackColor = Color.White;
            m_oPicture.SizeMode = PictureBoxSizeMode.AutoSize;
            Controls.Add(m_oPicture);
        }

        public Uri Url
        {
            get { return m_oUrl; }
            set
            {
                m_oUrl = value;
                // A path that is not an existing file leaves the view as it was. Rendering runs
                // chromium and waits for it to exit, so the UI thread is blocked. WebBrowser
                // instead navigates in the background and then raises DocumentCompleted.
                if (!File.Exists(value.LocalPath))
                    return;
                string sPng = Path.Combine(Path.GetTempPath(), "cdr-report.png");
                runChromium("--screenshot=\"" + sPng + "\" --window-size=" + (ClientSize.Width - SystemInformation.VerticalScrollBarWidth) + ",4000");
                using (Bitmap oShot = new Bitmap(sPng))
                {
                    // the shot is taller than the page: cut the blank below its last line
                    int nY = oShot.Height - 1;
                    while (nY > 0 && oShot.GetPixel(oShot.Width / 2, nY).ToArgb() == Color.White.ToArgb())
                        nY--;
                    m_oPicture.Image = new Bitmap(oShot.Width, Math.Min(oShot.Height, nY + 40));
                    using (Graphics oGraphics = Graphics.FromImage(m_oPicture.Image))
                        oGraphics.DrawImage(oShot, new Rectangle(0, 0, oShot.Width, oShot.Height));
                }
            }
        }

        /// <summary>Saves the page and the files beside it (the chart image it names).</summary>
        public void ShowSaveAsDialog()
        {
            SaveFileDialog oDlg = new SaveFileDialog();
            oDlg.Filter = "Web Page (*.html)|*.html";
            oDlg.FileName = Path.GetFileName(m_oUrl.LocalPath);
            if (oDlg.ShowDialog(this) != DialogResult.OK)
                return;
            foreach (string sFile in Directory.GetFiles(Path.GetDirectoryName(m_oUrl.LocalPath)))
            {
                string sTo = sFile == m_oUrl.LocalPath ? oDlg.FileName : Path.Combine(Path.GetDirectoryName(oDlg.FileName), Path.GetFileName(sFile));
                if (sTo != sFile)
                    File.Copy(sFile, sTo, true);
            }
        }

        public void ShowPrintPreviewDialog()
        {
            // No preview is shown; this goes straight to the PDF save dialog. WebBrowser shows a
            // print preview window here.
            ShowPrintDialog();
        }

        /// <summary>Prints to a PDF file.</summary>
        public void ShowPrintDialog()
        {
            SaveFileDialog oDlg = new SaveFileDialog();
            oDlg.Title = "Print to File";
            oDlg.Filter = "PDF (*.pdf)|*.pdf";
            oDlg.FileName = Path.ChangeExtension(Path.GetFileName(m_oUrl.LocalPath), ".pdf");
            if (oDlg.ShowDialog(this) == DialogResult.OK)
                runChromium("--print-to-pdf=\"" + oDlg.FileName + "\"");
        }

        private void runChromium(string sArgs)
        {
            ProcessStartInfo oInfo = new ProcessStartInfo("chromium", "--headless --no-sandbox --disable-gpu --hide-scrollbars " + sArgs + " \"" + m_oUrl.AbsoluteUri + "\"");
            oInfo.UseShellExecute = false;
            using (Process oProc = Process.Start(oInfo))
                oProc.WaitForExit();
        }
    }
}
