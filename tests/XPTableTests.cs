/*
 * Tests CTable on a real form. InputTable feeds in mouse and key events by calling the protected
 * handlers, and Show builds a table with a fixed row height and a red selection colour so
 * selection can be read from drawn pixels. Each test adds rows through the table model, pumps
 * messages, then clicks at computed row positions.
 */
using System.Drawing;
using System.Windows.Forms;
using XPTable.Events;
using XPTable.Models;
using Xunit;

// The table the lists, monitors and setting screens show their rows in (a CTable on the XPTable stand-in), under Xvfb.
public class XPTableTests
{
	// Feeds mouse and key input to the control as the window system would.
	class InputTable : weltedex.share.control.CTable
	{
		public void Click(int x, int y)
		{
			// A down and an up at the same point make one left click.
			OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
			OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		public void Key(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
	}

	// Border 1, header 20, rows 16 high: row r is at y = 21 + 16 r.
	static InputTable Show(Form oForm, params Column[] oColumns)
	{
		InputTable t = new InputTable();
		t.ColumnModel = new ColumnModel();
		t.ColumnModel.Columns.AddRange(oColumns);
		t.TableModel = new TableModel();
		t.TableModel.RowHeight = 16;
		t.FullRowSelect = true;
		// Red in both the focused and unfocused states, so the pixel check works whether or not
		// the table has focus.
		t.SelectionBackColor = t.UnfocusedSelectionBackColor = Color.Red;
		t.SetBounds(0, 0, 300, 200);
		oForm.Controls.Add(t);
		oForm.Show();
		return t;
	}

	[Fact]
	public void RowsAddedThroughTheModelShowAndAreSelectedByClickAndKeys()
	{
		using (Form oForm = new Form())
		{
			InputTable t = Show(oForm, new TextColumn("Name", 100), new TextColumn("State", 100));
			int nSelected = -1;
			t.SelectionChanged += delegate(object s, SelectionEventArgs e) { nSelected = e.NewSelectedIndicies[0]; };
			for (int i = 0; i < 3; i++)
				t.TableModel.Rows.Add(new Row(new string[] { "row" + i, "up" }));
			Application.DoEvents();

			// y = 21 + 16 + 8 = 45 is the middle of row 1.
			t.Click(50, 21 + 16 + 8);
			Assert.Equal(1, nSelected);
			Assert.Equal("row1", t.SelectedItems[0].Cells[0].Text);
			using (Bitmap b = new Bitmap(300, 200))
			{
				t.DrawToBitmap(b, new Rectangle(0, 0, 300, 200));
				// Full-row selection paints row 1 red at x = 95, in the right part of the first
				// column, while row 0 stays unpainted.
				Assert.Equal(Color.Red.ToArgb(), b.GetPixel(95, 21 + 16 + 2).ToArgb());
				Assert.NotEqual(Color.Red.ToArgb(), b.GetPixel(95, 21 + 2).ToArgb());
				bool bText = false;
				// Row 0's text must leave at least one dark pixel along its middle line, y = 29.
				for (int x = 2; x < 40; x++)
					bText |= b.GetPixel(x, 21 + 8).GetBrightness() < 0.5f;
				Assert.True(bText);
			}

			// Down moves the selection from row 1 to row 2.
			t.Key(Keys.Down);
			Assert.Equal(2, nSelected);
			Assert.Equal(new int[] { 2 }, t.SelectedIndicies);
		}
	}

	[Fact]
	public void ACheckBoxCellTogglesOnClickAndTellsItsHandlerAndTheChangeList()
	{
		using (Form oForm = new Form())
		{
			InputTable t = Show(oForm, new TextColumn("Port", 100), new CheckBoxColumn("CID", 50));
			int nRow = -1, nColumn = -1, nCalls = 0;
			t.CellCheckChanged += delegate(object s, CellCheckBoxEventArgs e) { nRow = e.Row; nColumn = e.Column; nCalls++; };
			t.TableModel.Rows.Add(new Row(new string[] { "0/1", "" }));
			t.TableModel.Rows.Add(new Row(new string[] { "0/2", "" }));
			t.addedItems();
			Application.DoEvents();

			// x = 120 falls in the check box column, which spans 100 to 150 after the 100-wide
			// first column.
			t.Click(120, 21 + 16 + 8);
			Assert.True(t.TableModel.Rows[1].Cells[1].Checked);
			Assert.Equal(1, nRow);
			Assert.Equal(1, nColumn);
			// The checked row is the one reported as new against the snapshot taken by addedItems.
			Assert.Same(t.TableModel.Rows[1], t.NewItems[0]);
			Assert.True(t.isChanged());

			// A second click unchecks the box, which matches the snapshot again, so the table no
			// longer counts as changed.
			t.Click(120, 21 + 16 + 8);
			Assert.False(t.TableModel.Rows[1].Cells[1].Checked);
			Assert.Equal(2, nCalls);
			Assert.False(t.isChanged());
		}
	}
}
