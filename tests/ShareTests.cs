/*
 * Tests the FTP client against the FTP server that scripts/servers.sh starts, and the change
 * tracking of the shared Windows Forms controls. Server reads connection values straight out of
 * that script, Login connects a client with them, and Find picks a listing entry by name. The FTP
 * tests either make and remove their own folder or only read the scenario folder. The control
 * tests build controls in memory, and only the embedded-combo test shows a form.
 */
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using weltedex.share;
using weltedex.share.control;
using Xunit;

// weltedex.share: FtpClient against the local vsftpd, and the change tracking of the C* controls
// (isChanged after a user edit, not after a programmatic set or reset).
public class ShareTests
{
	// Host, port, user and password of the vsftpd that scripts/servers.sh starts, read from the script
	// (NAME=value, or NAME=${NAME:-default} where the environment may override).
	static string Server(string sName)
	{
		string sDir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(sDir, "scripts/servers.sh")))
			sDir = Path.GetDirectoryName(sDir.TrimEnd('/'));
		// Group 1 matches only in the ${NAME:-default} form, and group 2 holds the value or the
		// default. FTP_PORT=${FTP_PORT:-21} yields 21 unless FTP_PORT is set in the environment,
		// while a plain HOST=value ignores the environment.
		Match m = Regex.Match(File.ReadAllText(Path.Combine(sDir, "scripts/servers.sh")), @"\b" + sName + @"=(\$\{" + sName + @":-)?([^\s}]+)");
		string sEnv = Environment.GetEnvironmentVariable(sName);
		return (m.Groups[1].Success && !string.IsNullOrEmpty(sEnv)) ? sEnv : m.Groups[2].Value;
	}

	static FtpClient Login(bool bPassive)
	{
		FtpClient ftp = new FtpClient();
		ftp.Host = Server("HOST");
		ftp.Port = int.Parse(Server("FTP_PORT"));
		ftp.Username = Server("FTP_USER");
		ftp.Password = Server("FTP_PW");
		ftp.Passive = bPassive;
		ftp.Timeout = 5;
		ftp.Connect();
		return ftp;
	}

	static FTPListItem Find(ArrayList arList, string sName)
	{
		foreach (FTPListItem item in arList)
			if (item.Name == sName) return item;
		return null;
	}

	[Fact]
	public void FtpMakesAFolderUploadsListsSizesAndDownloadsAFile()
	{
		// The folder name carries a fresh GUID, so the first CWD must fail with 550 before MKD
		// creates the folder with 257.
		string sDir = "/hd/upload/t" + Guid.NewGuid().ToString("N");
		string sLocal = Path.GetTempFileName(), sBack = sLocal + ".back";
		byte[] byData = new byte[70000];
		// The fixed seed 1 gives the same file content on every run.
		new Random(1).NextBytes(byData);
		File.WriteAllBytes(sLocal, byData);
		FtpClient ftp = Login(true);
		try
		{
			Assert.Equal("550", ftp.SendCmd("CWD " + sDir, ""));
			Assert.Equal("257", ftp.SendCmd("MKD " + sDir, ""));
			ftp.ChangeDir(sDir);
			FtpProgressEvent oLast = null;
			// Only the event flagged as last is kept. Its byte total must equal the file length,
			// so the final progress report covers the whole upload.
			ftp.OnProgressEvent += delegate(FtpProgressEvent e) { if (e.IsLastEvent()) oLast = e; };
			ftp.Upload(sLocal);
			Assert.Equal(byData.Length, oLast.RecvTotalByte);

			string sName = Path.GetFileName(sLocal);
			Assert.Equal(FTPListItemTypes.file, Find(ftp.GetDirInfoList(), sName).DirType);
			Assert.Equal(byData.Length, ftp.GetFileSize(sName));
			ftp.Download(sName, sBack);
			Assert.Equal(byData, File.ReadAllBytes(sBack));
			// The second argument of SendCmd is the expected reply code. The file is deleted
			// before the folder because RMD needs an empty folder.
			ftp.SendCmd("DELE " + sName, "250");
			ftp.SendCmd("RMD " + sDir, "250");
		}
		finally
		{
			ftp.Close();
			File.Delete(sLocal);
			File.Delete(sBack);
		}
	}

	[Fact]
	public void FtpListsFoldersAndFilesOverAnActiveDataConnection()
	{
		// false selects an active data connection, in which the server connects back to the client
		// for the listing.
		FtpClient ftp = Login(false);
		try
		{
			ftp.ChangeDir("/hd/scenario");
			ArrayList arList = ftp.GetDirInfoList();
			Assert.Equal(FTPListItemTypes.directory, Find(arList, "welcome").DirType);
			Assert.Equal(FTPListItemTypes.file, Find(arList, "project.lst").DirType);
		}
		finally { ftp.Close(); }
	}

	[Fact]
	public void FtpErrorRepliesRaiseFtpException()
	{
		string sLocal = Path.Combine(Path.GetTempPath(), "nosuchfile" + Guid.NewGuid().ToString("N"));
		FtpClient ftp = Login(true);
		try
		{
			FtpException oCwd = Assert.Throws<FtpException>(delegate { ftp.ChangeDir("/hd/nosuchdir"); });
			// The exception message starts with the server's reply code.
			Assert.StartsWith("550", oCwd.Message);
			Assert.Throws<FtpException>(delegate { ftp.Download("nosuchfile", sLocal); });
			// A failed download must leave no local file behind.
			Assert.False(File.Exists(sLocal));
		}
		finally { ftp.Close(); }
		// This constructor logs in at once, so the wrong password makes it throw.
		Assert.Throws<FtpException>(delegate { new FtpClient(Server("HOST"), Server("FTP_USER"), "wrong", 5, int.Parse(Server("FTP_PORT"))); });
	}

	[Fact]
	public void RadioButtonClickedByTheUserIsChangedUntilReset()
	{
		CRadioButton rbA = new CRadioButton(), rbB = new CRadioButton();
		Panel oGroup = new Panel();
		oGroup.Controls.Add(rbA);
		oGroup.Controls.Add(rbB);
		rbA.Checked = true;
		// A value set in code doesn't count as a change.
		Assert.False(rbA.isChanged());

		rbB.PerformClick();
		// After a click, both buttons of the group report a change: the one now checked and the
		// one that lost its check.
		Assert.True(rbB.Checked && rbA.isChanged() && rbB.isChanged());

		rbA.resetChanged();
		rbB.resetChanged();
		Assert.False(rbA.isChanged() || rbB.isChanged());
	}

	[Fact]
	public void DateTimePickerCountsUserEditsAndValuesSetAfterDisableFlag()
	{
		CDateTimePicker dtp = new CDateTimePicker();
		dtp.Value = new DateTime(2020, 5, 1);
		Assert.False(dtp.isChanged());

		((DateTimePicker)dtp).Value = new DateTime(2020, 5, 2);
		// The cast reaches the base control's Value, the path a user edit takes, and that does
		// count as a change.
		Assert.True(dtp.isChanged());
		dtp.resetChanged();
		Assert.False(dtp.isChanged());

		dtp.disableFlag();
		// After disableFlag, a value set in code counts as a change too.
		dtp.Value = new DateTime(2021, 1, 1);
		Assert.True(dtp.isChanged());
	}

	// Mono's spinner does not take the first typed text after a Value that left its text as it was
	[Fact]
	public void NumericUpDownTakesATypedNumber()
	{
		CNumericUpDown ud = new CNumericUpDown();
		ud.Value = 0;
		foreach (Control c in ud.Controls)
			if (c is TextBox) c.Text = "5";	// as typed into its text box
		// Both the change flag and Value must follow the typed text, moving from 0 to 5.
		Assert.True(ud.isChanged());
		Assert.Equal(5, ud.Value);
	}

	[Fact]
	public void TextBoxKeepsTheLoadedTextAsBeforeTextWhileTheUserTypes()
	{
		CTextBox tb = new CTextBox();
		tb.Text = "10.0.0.1";
		// AppendText is the typing path. BeforeText keeps the text set in code while Text takes
		// the typed character.
		tb.AppendText("0");
		Assert.True(tb.isChanged());
		Assert.Equal("10.0.0.1", tb.BeforeText);
		Assert.Equal("10.0.0.10", tb.Text);
	}

	// a row removed after the snapshot leaves the others unchanged; a cell added to a row, or an item
	// listed twice, is a change
	[Fact]
	public void ListsCompareEachRowWithItsOwnSnapshot()
	{
		CListView lv = new CListView();
		for (int i = 0; i < 3; i++)
			lv.Items.Add(new ListViewItem("row" + i));
		// addedItems takes the snapshot that each row is later compared with.
		lv.addedItems();
		// Removing row 0 shifts the other rows, but each one is matched against its own snapshot,
		// so no row is new.
		lv.Items.RemoveAt(0);
		Assert.Empty(lv.NewItems);
		// Adding a cell to the row now at index 1 makes only that row new.
		lv.Items[1].SubItems.Add("G729");
		Assert.Equal(new object[] { lv.Items[1] }, lv.NewItems.ToArray());

		CListBox lb = new CListBox();
		lb.Items.AddRange(new object[] { "a", "b" });
		lb.addedItems();
		// A second "a" equals an existing item but still counts as a change.
		lb.Items.Add("a");
		Assert.True(lb.isChanged());
	}

	[Fact]
	public void ListViewReportsTheRowOfAnEmbeddedComboTheUserChanged()
	{
		using (Form oForm = new Form())
		{
			CListView lv = new CListView();
			lv.View = View.Details;
			lv.SetBounds(0, 0, 300, 100);
			lv.Columns.Add("name", 100);
			lv.Columns.Add("codec", 120);
			oForm.Controls.Add(lv);
			// Twenty rows in a list 100 pixels high, so the last row can only be reached by
			// scrolling.
			for (int i = 0; i < 20; i++)
			{
				lv.Items.Add(new ListViewItem(new string[] { "row" + i, "" }));
				ComboBox cb = new ComboBox();
				cb.Items.AddRange(new object[] { "G711", "G729" });
				cb.SelectedIndex = 0;
				// Each combo is tied to column 1 of row i.
				lv.AddEmbeddedControl(cb, 1, i);
			}
			bool bBottom = false;
			lv.OnVScrollBottom += delegate(object o) { bBottom = true; };
			oForm.Show();
			lv.addedItems();
			Assert.False(lv.isChanged());

			// The combo sits over its cell, also after scrolling to the last row.
			lv.EnsureVisible(19);
			// DoEvents lets the scroll and the repositioning of the embedded controls take place
			// before they are checked. Row 0's combo is then hidden because its row has scrolled
			// out of view.
			Application.DoEvents();
			Assert.True(bBottom);
			Control oCombo = lv.GetEmbeddedControl(1, 19);
			Assert.Equal(lv.Items[19].SubItems[1].Bounds.Location, oCombo.Location);
			Assert.False(lv.GetEmbeddedControl(1, 0).Visible);

			((ComboBox)oCombo).SelectedIndex = 1;
			// Choosing another item in row 19's combo makes exactly that row new.
			Assert.Equal(new object[] { lv.Items[19] }, lv.NewItems.ToArray());
		}
	}
}
