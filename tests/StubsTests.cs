/*
 * Checks behaviour the application relies on in the grid, chart, Excel and tree list libraries it
 * uses. The grid test clicks through a subclass, and the chart test counts coloured pixels in an
 * exported bitmap. The Excel test writes a workbook and reads it back from the saved file, and the
 * tree list test reads the flat list the view shows.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// The stand-ins of outside libraries where a job rests on what they do (under Xvfb).
public class StubsTests
{
	class ClickGrid : SourceGrid2.Grid
	{
		/// <summary>
		/// Exposes the protected OnMouseDown so the test can click at a point without a window
		/// system event.
		/// </summary>
		public void Down(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
	}

	[Fact]
	public void GridSelectsTheClickedRowAndKeepsTheCellsItWasGiven()
	{
		ClickGrid g = new ClickGrid();
		g.ColumnsCount = 2;
		// Row 0 is a fixed header row, and data rows 1 to 3 follow it.
		g.FixedRows = 1;
		g.Rows.Insert(0);
		g[0, 0] = new SourceGrid2.Cells.Real.ColumnHeader("No");
		for (int i = 1; i <= 3; i++)
		{
			g.Rows.Insert(i);
			g[i, 0] = new SourceGrid2.Cells.Real.Cell(i.ToString());
			g[i, 1] = new SourceGrid2.Cells.Real.Cell("rule" + i);
		}
		SourceGrid2.Cells.Real.Cell oCell = g[2, 0];
		// Row height is taken as the font height plus 6, so clicking at y = 2h + 2 lands two
		// pixels into row 2, below the header and row 1.
		int nRowHeight = g.Font.Height + 6;

		g.Down(10, nRowHeight * 2 + 2);
		// The selected row must hold the very cell object placed there, not a copy.
		Assert.Same(oCell, g[g.Selection.SelectedRows[0].Index, 0]);
		g[2, 1].Value = "edited";
		// An edit made through the cell shows through the selection.
		Assert.Equal("edited", g[g.Selection.SelectedRows[0].Index, 1].Value);

		// Removing row 1 moves the selected row from index 2 to 1 and leaves 3 rows, the header
		// included.
		g.Rows.Remove(1);
		Assert.Equal(1, g.Selection.SelectedRows[0].Index);
		Assert.Equal(3, g.RowsCount);
	}

	[Fact]
	public void ChartExportHoldsStackedBarsForTheData()
	{
		ChartFX.WinForms.Chart oChart = new ChartFX.WinForms.Chart();
		oChart.Size = new Size(400, 240);
		ChartFX.WinForms.SeriesAttributes oDone = new ChartFX.WinForms.SeriesAttributes();
		ChartFX.WinForms.SeriesAttributes oFailed = new ChartFX.WinForms.SeriesAttributes();
		oDone.Color = Color.FromArgb(255, 0, 0);
		oFailed.Color = Color.FromArgb(0, 0, 255);
		oDone.FillMode = oFailed.FillMode = ChartFX.WinForms.FillMode.Solid;
		oDone.Stacked = oFailed.Stacked = true;
		oChart.Series.AddRange(new ChartFX.WinForms.SeriesAttributes[] { oDone, oFailed });
		// Points is 0 while the values and labels are filled in, and 2 afterwards.
		oChart.Data.Points = 0;
		// Indexing is Y[series, point]. The red series has 10 and 2, and the blue series has 5 at
		// point 0 only.
		oChart.Data.Y[0, 0] = 10;
		oChart.Data.Y[1, 0] = 5;
		oChart.Data.Y[0, 1] = 2;
		oChart.AxisX.Labels[0] = "09";
		oChart.AxisX.Labels[1] = "10";
		oChart.Data.Points = 2;
		string sFile = Path.Combine(Path.GetTempPath(), "stubs-chart.bmp");

		oChart.Export(ChartFX.WinForms.FileFormat.Bitmap, sFile);
		int[] aRed = new int[2], aBlue = new int[2];
		using (Bitmap oImage = new Bitmap(sFile))
		{
			for (int x = 0; x < oImage.Width; x++)
			{
				// Only pixels from a third of the height downward are counted.
				for (int y = oImage.Height / 3; y < oImage.Height; y++)
				{
					Color c = oImage.GetPixel(x, y);
					// x * 2 / Width sorts a pixel into the left or right half. With a width of
					// 400, x = 199 gives 0 and x = 200 gives 1, so each half holds one point's
					// bars.
					if (c.R == 255 && c.G == 0 && c.B == 0) aRed[x * 2 / oImage.Width]++;
					if (c.R == 0 && c.G == 0 && c.B == 255) aBlue[x * 2 / oImage.Width]++;
				}
			}
		}
		// Red values of 10 against 2 give the left half more than three times the red of the right
		// half. Blue appears only on the left.
		Assert.True(aRed[1] > 0 && aRed[0] > aRed[1] * 3, aRed[0] + "/" + aRed[1]);
		Assert.True(aBlue[0] > 0 && aBlue[1] == 0, aBlue[0] + "/" + aBlue[1]);
	}

	[Fact]
	public void ExcelWorkbookSavedAndOpenedGivesBackSheetsAndCells()
	{
		string sFile = Path.Combine(Path.GetTempPath(), "stubs-export.xls");
		Excel.Application oXL = new Excel.ApplicationClass();
		Excel.Workbook oWB = oXL.Workbooks.Add(Type.Missing);
		oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
		// On a new workbook, the sheet added by the line above is found under the name Sheet4.
		Excel._Worksheet oSheet = (Excel._Worksheet)oWB.Worksheets["Sheet4"];
		oSheet.Cells[1, 1] = "UserId";
		oSheet.Cells[1, 2] = "Desc";
		// The leading apostrophe stores the cell as text, so it reads back as 0101 with its
		// leading zero kept.
		oSheet.Cells[2, 1] = "'0101";
		oSheet.Cells[3, 2] = "second";
		oSheet.get_Range("A1", "B1").Font.Bold = true;
		// After the rename, the name Sheet4 no longer exists, which the last assert checks in the
		// reopened file.
		oSheet.Name = "administrator";
		oWB.SaveAs(sFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
			Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
		oWB.Close(false, Type.Missing, Type.Missing);

		// Reopening the saved file with a new application object means the values are read from
		// the file.
		Excel.Workbook oRead = new Excel.ApplicationClass().Workbooks.Open(sFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
			Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
		Excel.Worksheet oBack = (Excel.Worksheet)oRead.Worksheets["administrator"];
		// The used range spans A1 to B3, which is three rows and two columns.
		Assert.Equal(3, oBack.UsedRange.Rows.Count);
		Assert.Equal(2, oBack.UsedRange.Columns.Count);
		// Value2 of a multi-cell range is a two-dimensional array indexed from 1. B2 was never
		// set, so it reads null.
		Array aRow = (Array)oBack.get_Range("A2", "B2").Cells.Value2;
		Assert.Equal("0101", aRow.GetValue(1, 1));
		Assert.Null(aRow.GetValue(1, 2));
		Assert.Equal("second", oBack.get_Range("B3", Type.Missing).Cells.Value2);
		Assert.NotNull(oRead.Worksheets.get_Item("Sheet3"));
		Assert.Throws<ArgumentException>(() => oRead.Worksheets["Sheet4"]);
	}

	[Fact]
	public void TreeListViewShowsChildrenUnderTheirDateGroup()
	{
		TreeListView lv = new TreeListView();
		TreeListViewItem oDay1 = new TreeListViewItem("2024-01-01", 0);
		lv.Items.Add(oDay1);
		oDay1.Items.Add(new TreeListViewItem("10:00", 1));
		TreeListViewItem oDay2 = new TreeListViewItem("2024-01-02", 0);
		lv.Items.Add(oDay2);
		oDay2.Items.Add(new TreeListViewItem("09:00", 1));
		oDay1.Items.Add(new TreeListViewItem("11:00", 1));

		string sShown = "";
		// The base ListView's Items shows every row in a flat list, each child under its own group
		// even when it was added after a later group. The tree's own Items counts only the two top
		// rows.
		foreach (ListViewItem oItem in ((ListView)lv).Items) sShown += oItem.Text + ";";
		Assert.Equal("2024-01-01;10:00;11:00;2024-01-02;09:00;", sShown);
		Assert.Equal(2, lv.Items.Count);
		// A child keeps its link to its parent.
		Assert.Same(oDay1, oDay1.Items[1].Parent);
		// Clearing the top items also removes their children from the flat view.
		lv.Items.Clear();
		Assert.Equal(0, ((ListView)lv).Items.Count);
	}
}
