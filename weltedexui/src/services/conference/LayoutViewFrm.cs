/*
 * Shows a conference's video layout as a grid of panels, one per slot, each holding a party row
 * taken from the parent panel's party list. DrawLayoutPanel builds the panels when the layout type
 * changes and otherwise refreshes them in place, using a table keyed by slot position. Dragging
 * one panel onto another asks for confirmation, then asks the parent to move that party and swaps
 * the two panels' parties only if the parent agrees. While a drag is running, m_bEditing makes
 * DrawLayoutPanel skip its redraw. Closing the form tells the parent to drop it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.share;

namespace weltedex.ui.services.conference
{
	/// <summary>
	/// LayoutView 폼
	/// </summary>
	public class LayoutViewFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Call ID of the shown conference; it is given to each new panel and passed to
		/// ChangePartyLayoutPos on a drop.
		/// </summary>
		private string m_sCallID = "";
		private ActiveConferencePanel m_oParent;
		/// <summary>
		/// Mode 1 turns on automatic floor swapping to position 0 for layout types containing 'A';
		/// mode 3 refuses drops onto position 0 in those layouts.
		/// </summary>
		private int	 m_nArrangeMode = 1; //default arrange mode
		/// <summary>
		/// Last layout type that was built; a call with a different type rebuilds every panel.
		/// </summary>
		private string m_sLayoutType = "";
		/// <summary>
		/// Maps a slot position, as a decimal string such as "0", to its CLayoutPanel;
		/// setFloorPanel finds the floor slot under "0".
		/// </summary>
		private Hashtable m_oLayoutPanelHash = new Hashtable(); //컨퍼런스가 1개이상인 경우 다른 컨퍼런스가 열릴 수 있다!!!
		private MenuNode m_oServerNode;
		/// <summary>
		/// True only while DoDragDrop is running in MouseMove.
		/// </summary>
		private bool m_bEditing = false;
		/// <summary>
		/// Set by a mouse press on any panel; the next mouse move turns it into a drag.
		/// </summary>
		private bool m_bMouseDragging = false;
		private int m_nPartyConferenceType;
	
		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="oParent">LayoutViewFrm에 대한 Parent</param>
		/// <param name="oServerNode"></param>
		public LayoutViewFrm(ActiveConferencePanel oParent, MenuNode oServerNode)
		{
			InitializeComponent();

			m_oParent = oParent;
			m_oServerNode = oServerNode;
		}

		/// <summary>
		/// LayoutType과 LayoutPosition 배열을 가져온다.
		/// </summary>
		/// <param name="sLayoutType">LayoutType</param> 
		/// <returns>LayoutPosition 배열</returns>
		private LayoutPos[] getLayoutPositionInfo(string sLayoutType)
		{
			try
			{
				ArrayList oList = new ArrayList();
			
				// Maps a layout code to its position array in ConfComm; any other code, including
				// an empty one, gives null.
				switch(sLayoutType)
				{
					case "A1_A":	return ConfComm.Layout_A1_A;
					case "A2_A":	return ConfComm.Layout_A2_A;
					case "A2_B":	return ConfComm.Layout_A2_B;
					case "A2_C":	return ConfComm.Layout_A2_C;
					case "S4":		return ConfComm.Layout_S4;
					case "A3_A":	return ConfComm.Layout_A3_A;
					case "A3_B":	return ConfComm.Layout_A3_B;
					case "A3_C":	return ConfComm.Layout_A3_C;
					case "A4_A":	return ConfComm.Layout_A4_A;
					case "A4_B":	return ConfComm.Layout_A4_B;
					

					case "A5_A":	return ConfComm.Layout_A5_A;
					case "A5_B":	return ConfComm.Layout_A5_B;
					case "A6_A":	return ConfComm.Layout_A6_A;
					case "A6_B":	return ConfComm.Layout_A6_B;
					case "A7_A":	return ConfComm.Layout_A7_A;
					case "S9":		return ConfComm.Layout_S9;
					case "A8_A":	return ConfComm.Layout_A8_A;
					case "A8_B":	return ConfComm.Layout_A8_B;

					case "A9_A":	return ConfComm.Layout_A9_A;
					case "A9_B":	return ConfComm.Layout_A9_B;
					case "A11_A":	return ConfComm.Layout_A11_A;
					case "A12_A":	return ConfComm.Layout_A12_A;

					case "S16":		return ConfComm.Layout_S16;

					case "A16_A":	return ConfComm.Layout_A16_A;

					case "A20_A":	return ConfComm.Layout_A20_A;

					case "S25":		return ConfComm.Layout_S25;
					
					case "A28_A":	return ConfComm.Layout_A28_A;

					case "S36":		return ConfComm.Layout_S36;

					case "A48_A":	return ConfComm.Layout_A48_A;

					case "S64":		return ConfComm.Layout_S64;
					default	:	return null;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Layout 화면을 그린다.
		/// </summary>
		/// <param name="sLayoutType">LayoutType</param>
		/// <param name="sCallID"></param>
		/// <param name="nArrangeMode"></param>
		public void DrawLayoutPanel(string sLayoutType, string sCallID, int nArrangeMode, int nPartyConferenceType)
		{
			try
			{
				// These are stored before the editing check, so a call made during a drag still
				// updates the values that later panels and drops use.
				m_sCallID     			= sCallID;
				m_nArrangeMode 			= nArrangeMode;
				m_nPartyConferenceType 	= nPartyConferenceType;

				//Drag&Drop 도중에는 Update 하지 않는다.
				if(m_bEditing)
				{
					return;
				}
				
				bool bLoadLayout = true;
				//레이아웃 최초 로딩유무를 체크한다.
				if(sLayoutType.CompareTo(m_sLayoutType) != 0)
				{
					// A type that differs from the stored one forces a full rebuild. Example:
					// stored "A2_A", called with "S4", rebuild; called again with "S4", in-place
					// refresh.
					bLoadLayout = false;
				}
				
				XPTable.Models.Table tblPartyList;  //PartyList를 가진 Table Object
				// Each RowItem's Position is the slot index it belongs in.
				tblPartyList = m_oParent.GetPartyListControl();

				//UI가 처음 로딩되었으면
				if(!bLoadLayout)
				{
					//layout panel 초기화
					this.Controls.Clear();
					// The hash is cleared along with the controls so that no position still maps
					// to a panel from the previous layout.
					m_oLayoutPanelHash.Clear();

					LayoutPos[] oLayoutPosition = getLayoutPositionInfo(sLayoutType); //LayoutPosition 배열을 가져온다.
					// One panel is made per position: slot i gets the first row whose Position is
					// i, otherwise an empty panel. With four positions and rows at 0 and 2, slots
					// 1 and 3 are built empty.
					for(int i=0 ; i<oLayoutPosition.Length ; i++)
					{
						LayoutPos oLayoutPos = oLayoutPosition[i];
						
						bool bParyExist = false;
						for(int j=0 ; j<tblPartyList.TableModel.Rows.Count ; j++)
						{
							RowItem oPartyItem = (RowItem) tblPartyList.TableModel.Rows[j];
							if(i == oPartyItem.Position)
							{
								InitLayoutPanel(i, oPartyItem, oLayoutPos, sLayoutType);
								bParyExist = true;
								break;
							}
						}
						if(!bParyExist)
						{
							InitLayoutPanel(i, null, oLayoutPos, sLayoutType);
						}
					}					
					// Stored only after every panel is built, so if building throws, the next call
					// rebuilds again.
					m_sLayoutType = sLayoutType;
				}
				//최초로딩될 때 외의 것 : Party 정보가 변화된 경우.
				else
				{
					//Layout Panel은 객체를 다시 생성하지 않고, 다시 그려주는 것으로 화면에 보여준다.
					//변화된 정보가 있는경우에만 다시 그리기

					//우선은 Panel Object에 Updated 플래그를 false로 전부바꾸어준다.
					int i=0;
					// Three passes follow: clear every Updated flag, refresh the panels that still
					// have a row, then empty the rest. A party that has left keeps its panel,
					// shown empty.
					for(; i<this.Controls.Count; ++i)
					{
						Control ctrl = this.Controls[i];
						CLayoutPanel ly = ctrl as CLayoutPanel;
						if(ly != null)
						{
							ly.Updated = false;
						}
					}

					//Current Party정보와 비교하여 변화된 Panel의 정보를 업데이트한 다음 플래그를 True로 바꾼다.
					for(i=0; i<tblPartyList.TableModel.Rows.Count; ++i)
					{
						RowItem party = (RowItem) tblPartyList.TableModel.Rows[i];
						// A row without an Id counts as no party, so its panel stays not updated
						// and is emptied below.
						if((party == null)||(party.Id.CompareTo("") == 0))
						{
							continue;
						}
						// A row whose position has no panel in this layout is ignored.
						if(m_oLayoutPanelHash.ContainsKey(party.Position.ToString()))
						{
							CLayoutPanel ly = m_oLayoutPanelHash[party.Position.ToString()] as CLayoutPanel;
							if(ly != null)
							{
								ly.PartyItem = party;
								ly.Update();
								ly.Updated = true;
							}
						}
					}

					// 업데이트되지 않은 Panel은 더이상 표시하지 않는다.
					for(i=0; i<this.Controls.Count; ++i)
					{
						Control ctrl = this.Controls[i];
						CLayoutPanel ly = ctrl as CLayoutPanel;
						if((ly != null)&&(!ly.Updated))
						{
							ly.EmptyPanel();
						}
					}
				}
				
				// An empty party list closes the form, and the FormClosed handler then tells the
				// parent.
				if(tblPartyList.TableModel.Rows.Count == 0)
				{
					Close();
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				throw ex;
			}
		}

		/// <summary>
		/// FloorParty를 강조해준다.
		/// </summary>
		private void initFloorImage()
		{
			// Puts the plain background back on every panel whose party has the floor flag set to
			// 1, so setFloorPanel can then mark a single panel.
			for(int i=0 ; i<this.Controls.Count ; i++)
			{
				Control oControl = this.Controls[i];
				CLayoutPanel oLayoutPanel = oControl as CLayoutPanel;
				if (oLayoutPanel!=null)
				{
					if(oLayoutPanel.PartyItem != null)
					{
						if(oLayoutPanel.PartyItem.FloorToFullScreen == 1)			
						{
							oLayoutPanel.BackgroundImage = Properties.Resources.LayoutBack;
						}
					}
				}
			}
		}

		/// <summary>
		/// 레이아웃 자동 Floor 할당
		/// </summary>
		/// <param name="oPanel">Floor로 할당할 LayoutPanel</param> 
		public void setFloorPanel(CLayoutPanel oPanel)
		{
			// In mode 1 with an 'A' layout, a panel away from position 0 swaps its party with the
			// one in slot 0 and both are redrawn locally. Example: mode 1, "A3_A", panel at 2, its
			// party moves to slot 0. Any other case, such as mode 2, type "S9" or the panel
			// already at 0, gives the floor highlight instead.
			if(m_nArrangeMode == 1 && m_sLayoutType.IndexOf('A') != -1 && oPanel.LayoutPosition != 0)	
			{
				// If there is no slot 0 panel, nothing changes.
				if(m_oLayoutPanelHash.ContainsKey("0"))
				{
					CLayoutPanel oFloorPanel = m_oLayoutPanelHash["0"] as CLayoutPanel;
					RowItem oFloorRowItem = oFloorPanel.PartyItem;
				
					oFloorPanel.PartyItem = oPanel.PartyItem;
					oPanel.PartyItem = oFloorRowItem;

					oFloorPanel.Update();
					oPanel.Update();
				}
			}
			else
			{
				initFloorImage();
				oPanel.BackgroundImage = Properties.Resources.LayoutFloor;							
			}
		}

		/// <summary>
		/// LayoutPanel을 각 레이아웃위치에 맞는 곳에 Draw시키고 이벤트를 등록한다.
		/// </summary>
		/// <param name="nPosition">레이아웃 Position</param>
		/// <param name="oPartyItem">Party 객체</param>
		/// <param name="oPosition">레이아웃 위치정보 객체</param>
		/// <param name="sLayoutType">레이아웃 Type</param>
		private void InitLayoutPanel(int nPosition, RowItem oPartyItem, LayoutPos oPosition, string sLayoutType)
		{
			try
			{
				// oPartyItem is null for a slot with no party.
				CLayoutPanel oLayoutPanel = new CLayoutPanel(this, nPosition, oPartyItem, m_sCallID, m_oServerNode, m_nPartyConferenceType);

				oLayoutPanel.Location			= new Point(oPosition.X, oPosition.Y);
				oLayoutPanel.Size				= new Size(oPosition.Width, oPosition.Height);
				oLayoutPanel.BorderStyle		= BorderStyle.None;
				// AllowDrop together with these handlers makes every panel both a drag source and
				// a drop target.
				oLayoutPanel.AllowDrop			= true;
				oLayoutPanel.DragDrop			+= new DragEventHandler(oLayoutPanel_DragDrop);
				oLayoutPanel.DragEnter			+= new DragEventHandler(oLayoutPanel_DragEnter);
				oLayoutPanel.MouseDown			+= new MouseEventHandler(oLayoutPanel_MouseDown);
				oLayoutPanel.MouseMove			+= new MouseEventHandler(oLayoutPanel_MouseMove);
				oLayoutPanel.DragLeave			+= new System.EventHandler(this.oLayoutPanel_DragLeave);
				oLayoutPanel.BackgroundImage	= Properties.Resources.LayoutBack;
				oLayoutPanel.BackgroundImageLayout = ImageLayout.Stretch;

				this.Controls.Add(oLayoutPanel);

				oLayoutPanel.Update();

				// 작은 크기의 layout인 경우 name 정보 제거
				switch(sLayoutType)
				{
					case "S16":
					case "A16_A":
					case "A20_A":
					case "S25":
					case "A28_A":
					case "S36":
					case "A48_A":
					case "S64":
						oLayoutPanel.setSmallSizeName();
						break;
				}
				// If a position repeats, the first panel keeps its hash entry.
				if (!m_oLayoutPanelHash.ContainsKey(nPosition.ToString()))
				{
					m_oLayoutPanelHash.Add(nPosition.ToString(), oLayoutPanel);
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				throw ex;
			}
		}

		/// <summary>
		/// LayoutPanel DragLeave 이벤트
		/// </summary>
		/// <param name="sender"> LayoutPanel </param>
		/// <param name="e"> EventArgs </param> 
		private void oLayoutPanel_DragLeave(object sender, EventArgs e)
		{
			try
			{
				// Undoes the hover image set in DragEnter: the plain background, or the floor
				// image when the party's floor flag is 1.
				CLayoutPanel oLayoutPanel = (CLayoutPanel) sender;
				oLayoutPanel.BackgroundImage = Properties.Resources.LayoutBack;
				if(oLayoutPanel.PartyItem != null)				
				{					
					if(oLayoutPanel.PartyItem.FloorToFullScreen == 1)			
					{
						oLayoutPanel.BackgroundImage = Properties.Resources.LayoutFloor;
					}
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}		
		
		/// <summary>
		/// LayoutPanel MouseMove 이벤트
		/// </summary>
		/// <param name="sender"> LayoutPanel </param>
		/// <param name="e"> MouseEventArgs </param> 
		private void oLayoutPanel_MouseMove(object sender, MouseEventArgs e)	
		{
			try
			{ 
				// DoDragDrop blocks until the drop or the cancel, so both flags are reset only
				// after the drag has ended. For that whole span m_bEditing holds back
				// DrawLayoutPanel.
				if(m_bMouseDragging)
				{
					m_bEditing = true;

					CLayoutPanel oLayoutPanel = (CLayoutPanel) sender;
					oLayoutPanel.DoDragDrop(oLayoutPanel, DragDropEffects.Move);

					m_bMouseDragging = false;
					m_bEditing = false;
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// LayoutPanel MouseDown 이벤트
		/// </summary>
		/// <param name="sender"> LayoutPanel </param> 
		/// <param name="e"> MouseEventArgs </param>
		private void oLayoutPanel_MouseDown(object sender, MouseEventArgs e)	{m_bMouseDragging = true;}

		/// <summary>
		/// LayoutPanel DragEnter 이벤트  
		/// </summary>
		/// <param name="sender"> LayoutPanel </param>
		/// <param name="e"> DragEventArgs </param> 
		private void oLayoutPanel_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				// The drag data is the source panel itself, as passed to DoDragDrop.
				CLayoutPanel oSource = (CLayoutPanel) e.Data.GetData(typeof(CLayoutPanel));
				CLayoutPanel oTarget = (CLayoutPanel) sender;

				// An empty slot cannot be dropped anywhere.
				if(oSource.PartyItem == null)
				{
					e.Effect = DragDropEffects.None;
				}
				else if(m_nArrangeMode == 3 && m_sLayoutType.IndexOf('A') != -1 && oTarget.LayoutPosition == 0)
				{
					// In presentation-style arrange mode 3 with an 'A' layout, slot 0 takes no
					// drops.
					e.Effect = DragDropEffects.None;
				}
				else
				{
					e.Effect = DragDropEffects.Move;
					// The hover image shows only on a panel other than the source.
					if(oSource != oTarget)
					{
						oTarget.BackgroundImage = Properties.Resources.LayoutMouse_Up;
					}
				}
			}
			catch(Exception oException)
			{				
				MessageBox.Show(oException.Message);
			}
		}
		
		/// <summary>
		/// LayoutPanel DragDrop 이벤트  
		/// </summary>
		/// <param name="sender"> LayoutPanel </param>
		/// <param name="e"> DragEventArgs </param> 
		private void oLayoutPanel_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if(e.Data.GetDataPresent(typeof(CLayoutPanel)))					
				{					
					CLayoutPanel oSource = (CLayoutPanel) e.Data.GetData(typeof(CLayoutPanel));
					CLayoutPanel oTarget = (CLayoutPanel) sender;

					if(oSource != oTarget)
					{	
						// Cancel skips the move but still falls through to the background reset
						// below.
						if (MessageBox.Show("Do you want to change layout (" + oSource.PhoneNumber + " : " + oSource.ParticipantName + ") position?", "Message", MessageBoxButtons.OKCancel, MessageBoxIcon.Information)==DialogResult.OK)
						{
							// The parties are swapped on screen only when the parent reports that
							// the move of the source's phone number to the target's position
							// succeeded.
							if(m_oParent.ChangePartyLayoutPos(m_sCallID, oSource.PhoneNumber, oTarget.LayoutPosition))
							{
								// Party 정보 바꿈
								RowItem oTempParty	= oSource.PartyItem;
								oSource.PartyItem	= oTarget.PartyItem;
								oTarget.PartyItem	= oTempParty;
								oSource.Update();
								oTarget.Update();
							}
							else
							{
								System.Diagnostics.Trace.WriteLine("#변경 실패....");
							}
						}
						// Both backgrounds are reset whether the move was confirmed or not,
						// clearing the hover image and marking floor parties again.
						oSource.BackgroundImage = Properties.Resources.LayoutBack;
						if(oSource.PartyItem != null)				
						{					
							if(oSource.PartyItem.FloorToFullScreen == 1)			
							{
								oSource.BackgroundImage = Properties.Resources.LayoutFloor;
							}
						}
						oTarget.BackgroundImage = Properties.Resources.LayoutBack;
						if(oTarget.PartyItem != null)				
						{					
							if(oTarget.PartyItem.FloorToFullScreen == 1)			
							{
								oTarget.BackgroundImage = Properties.Resources.LayoutFloor;
							}
						}

						// 레이아웃 자동 Floor 할당
						if(m_nArrangeMode == 1 && m_sLayoutType.IndexOf('A') != -1 && oSource.LayoutPosition == 0 && oSource.PartyItem != null)	oSource.miAssignFloor_Click(null, e);
						else if(m_nArrangeMode == 1 && m_sLayoutType.IndexOf('A') != -1 && oTarget.LayoutPosition == 0 && oTarget.PartyItem != null)	oTarget.miAssignFloor_Click(null, e);
					}
				}
			}
			catch(Exception oException)
			{
				System.Diagnostics.Trace.WriteLine(oException.ToString());
				MessageBox.Show(oException.Message);
			}
		}

		private void LayoutViewFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Lets the parent release its reference to this form.
			m_oParent.removeLayoutViewFrm();
		}




		#region 자동생성
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			// 
			// LayoutViewFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7.0f, 12.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(36)), ((System.Byte)(36)), ((System.Byte)(36)));
			this.ClientSize = new System.Drawing.Size(637, 476);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LayoutViewFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Layout View";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(LayoutViewFrm_FormClosed);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
