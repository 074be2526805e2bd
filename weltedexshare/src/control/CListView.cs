using System;
using System.Collections;
using System.Windows.Forms;
using ListViewEmbeddedControls;
using System.Diagnostics;

namespace weltedex.share.control
{
	/// <summary>
	/// CListView에 대한 요약 설명입니다.
	/// </summary>
	public class CListView : ListViewEx, IDataModel
	{
		// Items: 초기 항목들
		private ArrayList m_oItemList = new ArrayList();
		/// <summary>
		/// Clones keyed by row index at snapshot time. m_oItemList holds the live rows themselves,
		/// so only the clones keep the old Tag and subitem text.
		/// </summary>
		private Hashtable m_oItemCloneList = new Hashtable();

		// Embedded Control: 초기 Embeded Control 항목들
		private Hashtable m_oEmbeddedHash = new System.Collections.Hashtable();
		
		// 내가 정한 관리구조로 정리되어졌는가?
		private bool m_bManaged = false;
		/// <summary>
		/// When true, NewItems skips the subitem text comparison and only membership, Tag and
		/// embedded controls count.
		/// </summary>
		private bool m_bIsSubItemNotChanged = false;

		public CListView()
		{
		}

		/// <summary>
		/// isChanged()는 처음 addedItems()를 호출 때를 비교하여 
		/// Item들과 EmbededControls들의 변경 유무를 검사한다.
		/// </summary>
		public bool isChanged()
		{
			// 새로운 Item들이 있는가?
			if(this.NewItems.Count > 0 || this.RemoveItems.Count > 0)
				// Flag로 비교한 값이 TRUE이면(이미 addedItems 이후
				// 호출된 경우) 변경 했다.
				if(m_bManaged == true)
					return true;

			// 현재 Item과 처음 Item를 비교
			if(m_bManaged == true)
			{
				//  Item 비교
				for(int i = 0; i < this.Items.Count; i ++)
				{
					// Compares the baseline row and the current row at the same position, so
					// reordering rows counts as a change.
					ListViewItem oItem = (ListViewItem)m_oItemList[i];
					if(oItem.Equals(this.Items[i]) == false)
					{
						return true;
					}	
				}	
			}

			return false;
		}

		public bool IsSubItemNotChanged
		{
			set
			{
				this.m_bIsSubItemNotChanged = value;
			}

			get
			{
				return this.m_bIsSubItemNotChanged;
			}
		}

		/// <summary>
		/// addedItems()는 원하는 때에 호출되는데, 호출 시점의 모든 Item들이 비교되는
		/// 기준이 된다. 이후 Item들과 Embeded Control들의
		/// 변경이 발생되어도 이 메서드를 호출한 시점의 상태와 비교하여 변경 유무를 알 수
		/// 있다. NewItems, isChanged(), RemoveItems 참조.
		/// </summary>
		public void addedItems()
		{
			// All three snapshots are cleared together so they never mix two baselines.
			m_oItemList.Clear();
			m_oItemCloneList.Clear();
			m_oEmbeddedHash.Clear();

			// Item 기록
			m_oItemList = new ArrayList(this.Items.Count);
			for(int i = 0; i < this.Items.Count; i ++)
			{
				// A row that fails here is traced and skipped, and the snapshot continues with the
				// next row.
				try
				{
					// 현재 listview를 backup 한다.
					m_oItemList.Add(this.Items[i]);

					// The key is the row's position now, and NewItems looks clones up by the row's
					// position in m_oItemList.
					m_oItemCloneList.Add(i, (ListViewItem)this.Items[i].Clone());
				}
				catch(Exception e)
				{
					Trace.WriteLine(e.ToString());
				}
			}

			// Embededcontrol 항목 기록
			for(int i = 0; i < this.EmbededControls.Count; i ++)
			{
				// Only ComboBox (text) and RadioButton or CheckBox (Checked) are recorded. Other
				// embedded control types are never compared.
				if(((ListViewEx.EmbeddedControl)this.EmbededControls[i]).Control is ComboBox)
				{
					// EmbededControl.Object = combo.selectedValue
					m_oEmbeddedHash.Add(this.EmbededControls[i], 
						((ListViewEx.EmbeddedControl)this.EmbededControls[i]).Control.Text);
				}
				else if(((ListViewEx.EmbeddedControl)this.EmbededControls[i]).Control is RadioButton)
				{
					RadioButton radio = (RadioButton)((ListViewEx.EmbeddedControl)this.EmbededControls[i]).Control;
					m_oEmbeddedHash.Add(this.EmbededControls[i], radio.Checked);
				}
				else if(((EmbeddedControl)this.EmbededControls[i]).Control is CheckBox)
				{
					CheckBox check = (CheckBox)((ListViewEx.EmbeddedControl)this.EmbededControls[i]).Control;
					m_oEmbeddedHash.Add(this.EmbededControls[i], check.Checked);
				}
			}

			// Until this runs, NewItems and RemoveItems return empty lists and isChanged returns
			// false.
			m_bManaged = true;
		}

		/// <summary>
		/// 새로 추가되거나 변경된 Item들을 넘겨준다.
		/// </summary>
		public ArrayList NewItems
		{
			get
			{
				ArrayList array = new ArrayList();

				if(m_bManaged == false)
					return array;

				for(int i = 0; i < this.Items.Count; i ++)
				{
					if(m_oItemList.Contains(this.Items[i]) == false)
					{
						array.Add(this.Items[i]);
					}
					else
					{
						// listitem change 체크
						ListViewItem oOldItem = null;
						if(m_oItemList.Contains(Items[i]) == true)
						{
							// Without a clone at this index, the row is judged only by membership.
							int nOldIndex = m_oItemList.IndexOf(Items[i]);
							oOldItem = (ListViewItem)m_oItemCloneList[nOldIndex];
						}

						// 이벤트때 추가된 값은 tag에 값이 붙는다. oldItem에서 tag 검사
						// tag가 다르면 새로운 item으로 설정
						if(oOldItem != null && this.Items[i].Tag != oOldItem.Tag)
						{
							// Tag is compared by reference. A replaced Tag object marks the row
							// and skips the text check.
							array.Add(this.Items[i]);
							continue;
						}

						// IsSubItemNotChanged true turns off the per-cell text check.
						if(oOldItem != null && m_bIsSubItemNotChanged == false)
						{
							// item text 검사
							for(int j = 0; j < this.Items[i].SubItems.Count; j ++)
							{
								if(j >= oOldItem.SubItems.Count)
								{
									array.Add(this.Items[i]);
									break;
								}
								// CompareTo is culture-sensitive. Only the first differing cell is
								// traced.
								if(this.Items[i].SubItems[j].Text.CompareTo((oOldItem.SubItems[j]).Text) != 0)
								{
									Trace.WriteLine("변경됨 ListViewItem: old: " + oOldItem.SubItems[j].Text + ", new: " + this.Items[i].SubItems[j].Text);
									array.Add(this.Items[i]);
									// document 갱신했을때 값 처리를 따로 하지 않으니
									// 중복되지 않도록 한 레코드에서는 한번만 처리한다.
									break;
								}
							}
						}
					}
				}

				// EmbeddedControl 값이 달라진 경우 NewItems 처리
				for(int i = 0; i < this.EmbededControls.Count; i ++)
				{
					// Embedded controls added after the snapshot have no baseline and are ignored.
					if(m_oEmbeddedHash.ContainsKey(this.EmbededControls[i]) == false)
						continue;
					
					ListViewEx.EmbeddedControl oControl = (ListViewEx.EmbeddedControl)this.EmbededControls[i];

					if(oControl.Control is ComboBox)
					{
						string sOldValue = m_oEmbeddedHash[this.EmbededControls[i]].ToString();
						if(oControl.Control is ComboBox && sOldValue.CompareTo(oControl.Control.Text) != 0)
						{
							// A row already reported by the item checks is not added twice.
							if(array.Contains(oControl.Item) == false) // 중복 검사
							{
								Trace.WriteLine("# embeddedcontrol name ==> old: " + sOldValue + ", new: " + oControl.Control.Text);
								// Reading SubItems[1] requires the row to have at least two
								// columns.
								Trace.WriteLine("# embeddedcontrol add ==> " + oControl.Item.SubItems[1].Text);
								array.Add(oControl.Item);
							}
						}
					}
					else if(oControl.Control is RadioButton)
					{
						oControl = (ListViewEx.EmbeddedControl)this.EmbededControls[i];

						RadioButton radio = (RadioButton)oControl.Control;
						bool bOldValue = (bool)m_oEmbeddedHash[this.EmbededControls[i]];

						if(oControl.Control is RadioButton && bOldValue.CompareTo(radio.Checked) != 0)
						{
							if(array.Contains(oControl.Item) == false) // 중복 검사
							{
								Trace.WriteLine("# embeddedcontrol name ==> old: " + bOldValue + ", new: " + radio.Checked);
								Trace.WriteLine("# embeddedcontrol add ==> " + oControl.Item.SubItems[1].Text);
								array.Add(oControl.Item);
							}
						}
					}
					else if(oControl.Control is CheckBox)
					{
						oControl = (ListViewEx.EmbeddedControl)this.EmbededControls[i];

						CheckBox check = (CheckBox)oControl.Control;
						bool bOldValue = (bool)m_oEmbeddedHash[this.EmbededControls[i]];

						if(oControl.Control is CheckBox && bOldValue.CompareTo(check.Checked) != 0)
						{
							if(array.Contains(oControl.Item) == false) // 중복 검사
							{
								Trace.WriteLine("# embeddedcontrol name ==> old: " + bOldValue + ", new: " + check.Checked);
								Trace.WriteLine("# embeddedcontrol add ==> " + oControl.Item.SubItems[1].Text);
								array.Add(oControl.Item);
							}
						}
					}
				}

				return array;
			}
		}

		/// <summary>
		/// 제거된 Item들을 넘겨준다. 값들은 저장유무 검사위해 addedItems()을 호출한 시점의 Item들이다.
		/// </summary>
		public ArrayList RemoveItems
		{
			get
			{
				ArrayList array = new ArrayList();

				if(m_bManaged == false)
					return array;

				// Returns the baseline row objects that are no longer in Items, not copies.
				for(int i = 0; i < m_oItemList.Count; i ++)
				{
					ListViewItem oItem = (ListViewItem)m_oItemList[i];
					if(this.Items.Contains(oItem) == false)
					{
						Trace.WriteLine("지워진(" + this.Name + ") Item: " + oItem.Text);
						array.Add(oItem);
					}
				}
				return array;
			}
		}

		public void resetChanged()
		{
			// Retakes the whole snapshot, so the current rows and embedded values become the
			// baseline.
			addedItems();
		}
	}
}
