// Stand-in for XPTable's cell editors (text, number, combo box), written from the callers in this repo.
using System;
using System.Windows.Forms;
using XPTable.Models;

namespace XPTable.Editors
{
	// Custom is the name one designer file uses for CustomKey.
	public enum EditStartAction { DoubleClick, SingleClick, CustomKey, Custom = CustomKey }
	public enum DropDownStyle { DropDown, DropDownList }

	/// <summary>An editor shows its control over the cell, loaded from it, and writes it back on commit.</summary>
	public interface ICellEditor
	{
		Control Control { get; }
		void SetValue(Cell oCell, Column oColumn);
		void GetValue(Cell oCell);
	}

	internal class TextCellEditor : ICellEditor
	{
		private TextBox m_oTextBox = new TextBox();

		public Control Control { get { return m_oTextBox; } }

		public void SetValue(Cell oCell, Column oColumn)
		{
			m_oTextBox.Text = oCell.Text;
			m_oTextBox.SelectAll();
		}

		public void GetValue(Cell oCell)
		{
			oCell.Text = m_oTextBox.Text;
		}
	}

	internal class NumberCellEditor : ICellEditor
	{
		private NumericUpDown m_oUpDown = new NumericUpDown();
		private string m_sFormat = null;

		public Control Control { get { return m_oUpDown; } }

		public void SetValue(Cell oCell, Column oColumn)
		{
			NumberColumn oNumber = oColumn as NumberColumn;
			m_oUpDown.Minimum = oNumber.Minimum;
			m_oUpDown.Maximum = oNumber.Maximum;
			m_sFormat = oNumber.Format;
			decimal nValue = 0;
			if(oCell.Data != null)
				nValue = Convert.ToDecimal(oCell.Data);
			else
				decimal.TryParse(oCell.Text, out nValue);
			m_oUpDown.Value = Math.Max(oNumber.Minimum, Math.Min(oNumber.Maximum, nValue));
		}

		public void GetValue(Cell oCell)
		{
			// typed text reaches Value only on validation, which Mono does not run here
			decimal nTyped;
			if(decimal.TryParse(m_oUpDown.Text, out nTyped))
				m_oUpDown.Value = Math.Max(m_oUpDown.Minimum, Math.Min(m_oUpDown.Maximum, nTyped));
			oCell.Data = m_oUpDown.Value;
			oCell.Text = string.IsNullOrEmpty(m_sFormat) ? m_oUpDown.Value.ToString() : m_oUpDown.Value.ToString(m_sFormat);
		}
	}

	public abstract class DropDownCellEditor : ICellEditor
	{
		internal ComboBox m_oComboBox = new ComboBox();

		public DropDownStyle DropDownStyle
		{
			get { return m_oComboBox.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown; }
			set { m_oComboBox.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		public Control Control { get { return m_oComboBox; } }
		public abstract void SetValue(Cell oCell, Column oColumn);
		public abstract void GetValue(Cell oCell);
	}

	/// <summary>Offers its Items; the chosen item's text goes into the cell.</summary>
	public class ComboBoxCellEditor : DropDownCellEditor
	{
		public ComboBox.ObjectCollection Items
		{
			get { return m_oComboBox.Items; }
		}

		public override void SetValue(Cell oCell, Column oColumn)
		{
			m_oComboBox.SelectedIndex = -1;
			for(int i = 0; i < m_oComboBox.Items.Count; i++)
				if(m_oComboBox.Items[i].ToString() == oCell.Text)
					m_oComboBox.SelectedIndex = i;
			if(m_oComboBox.DropDownStyle != ComboBoxStyle.DropDownList)
				m_oComboBox.Text = oCell.Text;
		}

		public override void GetValue(Cell oCell)
		{
			if(m_oComboBox.SelectedItem != null)
				oCell.Text = m_oComboBox.SelectedItem.ToString();
			else if(m_oComboBox.DropDownStyle != ComboBoxStyle.DropDownList)
				oCell.Text = m_oComboBox.Text;
		}
	}
}
