// Stand-in for Microsoft.Office.Interop.Excel (Excel is a host program): workbooks, sheets and cells kept in memory, .xls files saved and opened through NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
	public enum XlSaveAsAccessMode { xlNoChange = 1 }

	public interface Application
	{
		Workbooks Workbooks { get; }
	}

	public class ApplicationClass : Application
	{
		private Workbooks m_oWorkbooks = new Workbooks();
		public Workbooks Workbooks { get { return m_oWorkbooks; } }
	}

	public class Workbooks
	{
		/// <summary>A new workbook holds Sheet1, Sheet2 and Sheet3, as Excel's does.</summary>
		public Workbook Add(object Template)
		{
			Workbook oBook = new Workbook();
			for (int i = 1; i <= 3; i++) oBook.m_oSheets.Add(new Worksheet("Sheet" + i));
			oBook.m_nSheetNumber = 3;
			oBook.m_oActive = oBook.m_oSheets[0];
			return oBook;
		}

		/// <summary>Reads an .xls file: every sheet with its name and the values of its cells.</summary>
		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
			object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
			object AddToMru, object Local, object CorruptLoad)
		{
			Workbook oBook = new Workbook();
			using (FileStream oStream = new FileStream(Filename, FileMode.Open, FileAccess.Read))
			{
				HSSFWorkbook oFile = new HSSFWorkbook(oStream);
				for (int s = 0; s < oFile.NumberOfSheets; s++)
				{
					ISheet oFileSheet = oFile.GetSheetAt(s);
					Worksheet oSheet = new Worksheet(oFileSheet.SheetName);
					foreach (IRow oRow in oFileSheet)
					{
						foreach (ICell oCell in oRow.Cells)
						{
							CellType eType = oCell.CellType == CellType.Formula ? oCell.CachedFormulaResultType : oCell.CellType;
							object oValue = null;
							if (eType == CellType.String) oValue = oCell.StringCellValue;
							else if (eType == CellType.Numeric) oValue = oCell.NumericCellValue;
							else if (eType == CellType.Boolean) oValue = oCell.BooleanCellValue;
							oSheet.SetValue(oCell.RowIndex + 1, oCell.ColumnIndex + 1, oValue);
						}
					}
					oBook.m_oSheets.Add(oSheet);
				}
			}
			oBook.m_nSheetNumber = oBook.m_oSheets.Count;
			oBook.m_oActive = oBook.m_oSheets.Count > 0 ? oBook.m_oSheets[0] : null;
			return oBook;
		}
	}

	public class Workbook
	{
		internal List<Worksheet> m_oSheets = new List<Worksheet>();
		internal int m_nSheetNumber = 0;
		internal Worksheet m_oActive;
		private Sheets m_oWorksheets;

		public Workbook() { m_oWorksheets = new Sheets(this); }
		public Sheets Worksheets { get { return m_oWorksheets; } }
		public object ActiveSheet { get { return m_oActive; } }

		/// <summary>Writes the workbook as an .xls file; cells made bold through Font.Bold stay bold.</summary>
		public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
			object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
			object TextVisualLayout, object Local)
		{
			HSSFWorkbook oFile = new HSSFWorkbook();
			ICellStyle oBoldStyle = oFile.CreateCellStyle();
			IFont oBoldFont = oFile.CreateFont();
			oBoldFont.Boldweight = (short)FontBoldWeight.Bold;
			oBoldStyle.SetFont(oBoldFont);
			foreach (Worksheet oSheet in m_oSheets)
			{
				ISheet oFileSheet = oFile.CreateSheet(oSheet.Name);
				foreach (KeyValuePair<long, object> oPair in oSheet.m_oCells)
				{
					int nRow = (int)(oPair.Key >> 16), nCol = (int)(oPair.Key & 0xFFFF);
					IRow oRow = oFileSheet.GetRow(nRow - 1) ?? oFileSheet.CreateRow(nRow - 1);
					ICell oCell = oRow.CreateCell(nCol - 1);
					object oValue = oPair.Value;
					if (oValue is bool) oCell.SetCellValue((bool)oValue);
					else if (oValue is double || oValue is int || oValue is long || oValue is float || oValue is decimal || oValue is short) oCell.SetCellValue(Convert.ToDouble(oValue));
					else oCell.SetCellValue(oValue.ToString());
					if (oSheet.m_oBold.Contains(oPair.Key)) oCell.CellStyle = oBoldStyle;
				}
			}
			using (FileStream oStream = new FileStream((string)Filename, FileMode.Create, FileAccess.Write))
			{
				oFile.Write(oStream);
			}
		}

		/// <summary>Drops the workbook; nothing is saved here.</summary>
		public void Close(object SaveChanges, object Filename, object RouteWorkbook)
		{
		}
	}

	public class Sheets
	{
		private Workbook m_oBook;
		internal Sheets(Workbook oBook) { m_oBook = oBook; }

		/// <summary>Adds a sheet named "Sheet" + the workbook's next sheet number before the active one and makes it active.</summary>
		public object Add(object Before = null, object After = null, object Count = null, object Type = null)
		{
			Worksheet oSheet = new Worksheet("Sheet" + (++m_oBook.m_nSheetNumber));
			m_oBook.m_oSheets.Insert(m_oBook.m_oActive == null ? 0 : m_oBook.m_oSheets.IndexOf(m_oBook.m_oActive), oSheet);
			m_oBook.m_oActive = oSheet;
			return oSheet;
		}

		/// <summary>A sheet by its name (any case) or its 1-based position; throws when there is none.</summary>
		[System.Runtime.CompilerServices.IndexerName("Default")]
		public object this[object Index] { get { return get_Item(Index); } }

		public object get_Item(object Index)
		{
			if (Index is int)
			{
				return m_oBook.m_oSheets[(int)Index - 1];
			}
			foreach (Worksheet oSheet in m_oBook.m_oSheets)
			{
				if (string.Compare(oSheet.Name, Index.ToString(), StringComparison.OrdinalIgnoreCase) == 0) return oSheet;
			}
			throw new ArgumentException("No sheet named " + Index);
		}
	}

	public class _Worksheet
	{
		internal Dictionary<long, object> m_oCells = new Dictionary<long, object>();
		internal HashSet<long> m_oBold = new HashSet<long>();
		internal int m_nMaxRow = 1, m_nMaxColumn = 1;

		internal _Worksheet(string sName) { Name = sName; }

		public string Name { get; set; }

		/// <summary>All cells of the sheet; Cells[row, column] is 1-based.</summary>
		public Range Cells { get { return new Range(this, 1, 1, 65536, 256); } }

		/// <summary>From A1 to the last row and column that hold a value.</summary>
		public Range UsedRange { get { return new Range(this, 1, 1, m_nMaxRow, m_nMaxColumn); } }

		/// <summary>A range by addresses such as "A1" and "D1", or "A1:D1" with Missing.</summary>
		public Range get_Range(object Cell1, object Cell2)
		{
			string[] aParts = Cell1.ToString().Split(':');
			string sLast = Cell2 == null || Cell2 is Missing ? aParts[aParts.Length - 1] : Cell2.ToString();
			int nRow1, nCol1, nRow2, nCol2;
			ParseAddress(aParts[0], out nRow1, out nCol1);
			ParseAddress(sLast, out nRow2, out nCol2);
			return new Range(this, Math.Min(nRow1, nRow2), Math.Min(nCol1, nCol2), Math.Max(nRow1, nRow2), Math.Max(nCol1, nCol2));
		}

		internal static long Key(int nRow, int nColumn) { return ((long)nRow << 16) | (uint)nColumn; }

		internal object GetValue(int nRow, int nColumn)
		{
			object oValue;
			return m_oCells.TryGetValue(Key(nRow, nColumn), out oValue) ? oValue : null;
		}

		/// <summary>Stores a cell value; a leading apostrophe only marks text and is not kept; other text reading TRUE or FALSE is kept as a boolean.</summary>
		internal void SetValue(int nRow, int nColumn, object oValue)
		{
			string sValue = oValue as string;
			bool bValue;
			if (sValue != null && sValue.StartsWith("'")) oValue = sValue.Substring(1);
			else if (bool.TryParse(sValue, out bValue)) oValue = bValue;
			if (oValue == null || (oValue as string) == "")
			{
				m_oCells.Remove(Key(nRow, nColumn));
				return;
			}
			m_oCells[Key(nRow, nColumn)] = oValue;
			m_nMaxRow = Math.Max(m_nMaxRow, nRow);
			m_nMaxColumn = Math.Max(m_nMaxColumn, nColumn);
		}

		private static void ParseAddress(string sAddress, out int nRow, out int nColumn)
		{
			string s = sAddress.Replace("$", "").Trim().ToUpperInvariant();
			int i = 0;
			nColumn = 0;
			while (i < s.Length && char.IsLetter(s[i])) nColumn = nColumn * 26 + (s[i++] - 'A' + 1);
			nRow = int.Parse(s.Substring(i));
		}
	}

	public class Worksheet : _Worksheet
	{
		internal Worksheet(string sName) : base(sName) { }
	}

	/// <summary>A block of cells of one sheet; Rows and Columns count its rows and columns.</summary>
	public class Range
	{
		private _Worksheet m_oSheet;
		private int m_nRow1, m_nColumn1, m_nRow2, m_nColumn2;
		private int m_nCountMode;

		internal Range(_Worksheet oSheet, int nRow1, int nColumn1, int nRow2, int nColumn2)
		{
			m_oSheet = oSheet; m_nRow1 = nRow1; m_nColumn1 = nColumn1; m_nRow2 = nRow2; m_nColumn2 = nColumn2;
		}

		public Range Cells { get { return this; } }
		public Range Rows { get { Range oRange = new Range(m_oSheet, m_nRow1, m_nColumn1, m_nRow2, m_nColumn2); oRange.m_nCountMode = 1; return oRange; } }
		public Range Columns { get { Range oRange = new Range(m_oSheet, m_nRow1, m_nColumn1, m_nRow2, m_nColumn2); oRange.m_nCountMode = 2; return oRange; } }
		public Font Font { get { return new Font(this); } }
		public object NumberFormat { get; set; }

		public int Count
		{
			get
			{
				int nRows = m_nRow2 - m_nRow1 + 1, nColumns = m_nColumn2 - m_nColumn1 + 1;
				return m_nCountMode == 1 ? nRows : (m_nCountMode == 2 ? nColumns : nRows * nColumns);
			}
		}

		/// <summary>The value of a single cell, or a 1-based [row, column] array for more cells (empty cells are null).</summary>
		public object Value2
		{
			get
			{
				if (m_nRow1 == m_nRow2 && m_nColumn1 == m_nColumn2) return m_oSheet.GetValue(m_nRow1, m_nColumn1);
				Array aValues = Array.CreateInstance(typeof(object), new int[] { m_nRow2 - m_nRow1 + 1, m_nColumn2 - m_nColumn1 + 1 }, new int[] { 1, 1 });
				for (int r = m_nRow1; r <= m_nRow2; r++)
				{
					for (int c = m_nColumn1; c <= m_nColumn2; c++) aValues.SetValue(m_oSheet.GetValue(r, c), r - m_nRow1 + 1, c - m_nColumn1 + 1);
				}
				return aValues;
			}
		}

		/// <summary>Cell [row, column] of the range, 1-based: reads as a Range, a set stores the value.</summary>
		public object this[object RowIndex, object ColumnIndex]
		{
			get
			{
				int nRow = m_nRow1 + Convert.ToInt32(RowIndex) - 1, nColumn = m_nColumn1 + Convert.ToInt32(ColumnIndex) - 1;
				return new Range(m_oSheet, nRow, nColumn, nRow, nColumn);
			}
			set { m_oSheet.SetValue(m_nRow1 + Convert.ToInt32(RowIndex) - 1, m_nColumn1 + Convert.ToInt32(ColumnIndex) - 1, value); }
		}

		internal void SetBold(bool bBold)
		{
			for (int r = m_nRow1; r <= m_nRow2; r++)
			{
				for (int c = m_nColumn1; c <= m_nColumn2; c++)
				{
					if (bBold) m_oSheet.m_oBold.Add(_Worksheet.Key(r, c)); else m_oSheet.m_oBold.Remove(_Worksheet.Key(r, c));
				}
			}
		}
	}

	public class Font
	{
		private Range m_oRange;
		private object m_oBold = false;
		internal Font(Range oRange) { m_oRange = oRange; }
		public object Bold { get { return m_oBold; } set { m_oBold = value; m_oRange.SetBold(Convert.ToBoolean(value)); } }
	}
}
