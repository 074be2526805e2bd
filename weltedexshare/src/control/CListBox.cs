using System;
using System.Collections;
using System.Windows.Forms;

namespace weltedex.share.control
{
	/// <summary>
	/// CListBox에 대한 요약 설명입니다.
	/// </summary>
	public class CListBox : System.Windows.Forms.ListBox, IDataModel
	{
		// Items
		private ArrayList m_oItemHash = new ArrayList();
		// 관리가 된 Items들인가를 확인하는 플래그
		private bool m_bManaged = false;

		/// <summary>
		/// Set through DataChanged. Neither addedItems nor resetChanged clears it, so isChanged
		/// stays true until DataChanged is set to false.
		/// </summary>
		private bool m_bManualChanged = false;

		public CListBox()
		{
		}

		/// <summary>
		/// 조건 : 처음 addedItems()를 실행한 때의 상태와 차이가 있으면
		/// 변경된 것으로 판단.
		/// - ListBox에 모든 항목이 추가된 다음 addedItems() 호출한 시점의 상태와 차이가
		/// - 있으면 변경된 것이다.
		/// </summary>
		public bool isChanged()
		{
			// 수동으로 변경한 경우
			if(this.m_bManualChanged == true)
				return true;

			// 새로운 Item이 추가됬는지 판단.
			if(this.NewItems.Count > 0 || this.RemoveItems.Count > 0)
				if(m_bManaged == true)
					return true;

			// Items가 처음 값과 차이가 있는지,
			if(m_bManaged == true)
			{
				// Positional comparison, so reordering items counts as a change.
				if(this.Items.Count != m_oItemHash.Count)
					return true; // 개수가 다름.
				for(int i = 0; i < this.Items.Count; i ++)
				{
					if(m_oItemHash[i].Equals(this.Items[i]) == false)
						return true; // 같지 않음.
				}	
			}

			return false; // 변경없다.
		}

		/// <summary>
		/// 지정한 시점의 상태를 저장한다.
		/// </summary>
		public void addedItems()
		{
			m_oItemHash.Clear();

			// add items
			if(m_oItemHash.Count == 0)
			{
				for(int i = 0; i < this.Items.Count; i ++)
				{
					// Stores the item objects themselves. Later comparisons use Equals.
					m_oItemHash.Add(this.Items[i]);
				}
			}

			m_bManaged = true;
		}

		/// <summary>
		/// 새로 추가된 Item들을 넘겨준다. 
		/// </summary>
		public ArrayList NewItems
		{
			get
			{
				ArrayList array = new ArrayList();

				// Not gated on m_bManaged. Before addedItems the baseline is empty, so every item
				// is reported as new.
				for(int i = 0; i < this.Items.Count; i ++)
				{
					if(m_oItemHash.Contains(this.Items[i]) == false)
					{
						array.Add(this.Items[i]);
					}
				}

				return array;
			}
		}
		/// <summary>
		/// 제거된 Item들을 넘겨준다.
		/// </summary>
		public ArrayList RemoveItems
		{
			get
			{
				ArrayList array = new ArrayList();

				for(int i = 0; i < this.m_oItemHash.Count; i ++)
				{
					Object o = m_oItemHash[i];
					// Contains uses Equals, so a duplicate equal item still present hides the
					// removal of its twin.
					if(this.Items.Contains(o) == false)
					{
						array.Add(o);
					}
				}

				return array;
			}
		}

		/// <summary>
		/// Write-only. Used to force isChanged to true for edits the item comparison cannot see.
		/// </summary>
		public bool DataChanged
		{
			set
			{
				this.m_bManualChanged = value;
			}
		}

		public void resetChanged()
		{
			addedItems();
		}
	}
}
