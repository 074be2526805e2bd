/*
 * Validates the conference properties form and manages its participant and audience tables.
 * IsValidateInputField runs its checks in a fixed order and stops at the first one that fails: it
 * switches to the matching tab, focuses the control, warns, and returns false. AddParticipant and
 * btnAdd_Click append participant rows, and btnDelete_Click removes them. These three keep
 * m_oAddedAddress and m_oDeleteAddress as the net change, so a number added and then deleted in
 * the same session ends up in neither list. The audience buttons move broadcasting server entries
 * back and forth between the lvBroadcasting list and the tAudiences table.
 */
using System;
using System.Windows.Forms;
using weltedex.share;
using weltedex.ldap;
using weltedex.comm;
using weltedex.share.control;
using System.Text.RegularExpressions;
using static weltedex.debug.DebugView;
using XPTable.Models;

namespace weltedex.ui.services.conference.prop 
{
    public partial class ConferencePropertiesFrm : System.Windows.Forms.Form 
    {
		//추가 : 입력된 필드 validation 체크
		private bool IsValidateInputField()
		{
			try
			{
				ListObject oCType = (ListObject)cbConferenceType.SelectedItem;
				ListObject oMClass = (ListObject)cbMediaClass.SelectedItem;
				// When the first entry (index 0) is selected, or nothing is selected, the
				// duplicate lookup gets an empty partition string.
				string sPartition = "";
				if(cbPartition.SelectedIndex > 0)
				{
					sPartition = ((ListObject)cbPartition.SelectedItem).GetId().ToString();
				}

				AddressResult eDupUIChk = AddressResult.arNotDuplicate;
				if((m_oContentType == ContentType.ctAdd) || 
					((m_oContentType == ContentType.ctModify) && ((m_sOldConfAddressString.CompareTo(tbConferenceAddress.Text) != 0) || cbPartition.isChanged())))
				{
					// The lookup runs only for a new room or a changed number or partition. An
					// edit that keeps its number and partition stays arNotDuplicate, so the room's
					// own entry is never reported as a duplicate.
					eDupUIChk = Common.IsInUseAddress( ((DServer)m_oServerNode.DS).Ldap, tbConferenceAddress.Text, sPartition);
				}

				//Check UI
				if(tbConferenceName.Text.Length == 0)
				{
					// Every check below follows the same pattern: show the tab, focus the field,
					// warn, return false. Moving a check changes which message the user sees
					// first.
					tcConference.SelectedTab = tpSettings;
					tbConferenceName.Focus();
					MessageBox.Show(this, "Please enter to conference name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			
				// The number may be empty only when the conference type id is 2.
				if((oCType.GetId() != 2) && (tbConferenceAddress.Text.Length == 0))
				{
					tcConference.SelectedTab = tpSettings;
					tbConferenceAddress.Focus();
					MessageBox.Show(this, "Please enter to conference number.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				
				//2006.11.16 Check pattern string
				if( Common.IsSpecificChar(tbConferenceName.Text) )
				{
					tcConference.SelectedTab = tpSettings;
					tbConferenceName.Focus();
					MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a conference name!", 
						"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				// Pattern mode 1 is applied to the number for every conference type, including
				// type 2 where the number may be empty.
				if( Common.IsPatternChar( 1, tbConferenceAddress.Text ) == false )
				{
					tcConference.SelectedTab = tpSettings;
					tbConferenceAddress.Focus();
					MessageBox.Show( this, "Pattern Format Error! (" + tbConferenceAddress.Text + ")", "Warning", MessageBoxButtons.OK, 
						MessageBoxIcon.Warning ); 
					return false;
				}

				// On add, a duplicate in the same partition always blocks. A duplicate in another
				// partition only prompts, and only when DISPLAY_WARNING_ADDRESS_DUPLICATE is set;
				// answering Yes lets validation continue.
				if(( m_oContentType == ContentType.ctAdd ) &&
					(eDupUIChk == AddressResult.arDuplicateInPartition) )
				{
					tcConference.SelectedTab = tpSettings;
					tbConferenceAddress.Focus();
					MessageBox.Show( this, "Already registered phone number (" + tbConferenceAddress.Text + ").", "Warning", MessageBoxButtons.OK, 
						MessageBoxIcon.Warning ); 
					return false;
				}
				if(( m_oContentType == ContentType.ctAdd ) &&
					(eDupUIChk == AddressResult.arDuplicate) &&
					(Common.DISPLAY_WARNING_ADDRESS_DUPLICATE))
				{
					if( MessageBox.Show( this, "Already registered phone number (" + tbConferenceAddress.Text + ") in other partition.\r\nDo you want to add phone number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No)
						return false;
				}
				else if (( m_oContentType == ContentType.ctModify ) &&
				   ((m_sOldConfAddressString.CompareTo(tbConferenceAddress.Text) != 0) || cbPartition.isChanged()))
				{
					// On modify, the same-partition rule applies when the number or the partition
					// was changed, the other-partition prompt only when the number was changed.
					if(eDupUIChk == AddressResult.arDuplicateInPartition) 
					{
						tcConference.SelectedTab = tpSettings;
						tbConferenceAddress.Focus();
						MessageBox.Show( this, "Already registered phone number (" + tbConferenceAddress.Text + ").", "Warning", MessageBoxButtons.OK, 
							MessageBoxIcon.Warning ); 
						return false;
					}
					// Example: the old number is "1000", the number stays "1000", and the
					// partition changes. An arDuplicate result gives no prompt here, because the
					// number itself did not change.
					if(eDupUIChk == AddressResult.arDuplicate && (m_sOldConfAddressString.CompareTo(tbConferenceAddress.Text) != 0) &&
						(Common.DISPLAY_WARNING_ADDRESS_DUPLICATE))
					{
						if( MessageBox.Show( this, "Already registered phone number (" + tbConferenceAddress.Text + ") in other partition.\r\nDo you want to add phone number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No)
							return false;
					}
				}

				{
					// Type 1 only. With m_nMaxPartyNumber 10, a table of 11 rows fails and 10 rows
					// passes. This limit is checked before the empty-table check.
					if( ((ListObject)cbConferenceType.SelectedItem).GetId()  == 1 &&
						m_nMaxPartyNumber < tParticipants.TableModel.Rows.Count )
					{
						tcConference.SelectedTab = tpParticipants;
						MessageBox.Show( this, "Exceed the allowed number of participants!", "Warning",	MessageBoxButtons.OK, 
							MessageBoxIcon.Warning ); 
						return false;
					}

					// The directory name lookup runs only when the name differs from m_sOldName,
					// so a room that keeps its name is not flagged against its own entry.
					if(( m_sOldName.CompareTo(tbConferenceName.Text) != 0 ) &&
						(Common.IsDuplicateName( ((DServer)m_oServerNode.DS).Ldap, Common.PATH_CONFERENCE_ROOMS, "cn", tbConferenceName.Text) == true))
					{
						tcConference.SelectedTab = tpSettings;
						tbConferenceName.Focus();
						MessageBox.Show( this, "Already exist same name '" + tbConferenceName.Text + "'.", "Warning", MessageBoxButtons.OK, 
							MessageBoxIcon.Warning ); 
						return false;
					}
					if(( oCType.GetId()  == 1) &&
						(tParticipants.TableModel.Rows.Count == 0 ))
					{
						tcConference.SelectedTab = tpParticipants;
						tParticipants.Focus(); 
						MessageBox.Show( this, "Select participants!", "Warning", MessageBoxButtons.OK, 
							MessageBoxIcon.Warning ); 
						return false;
					}

					// The chair checks run after the empty-table check, so they always see at
					// least one participant row.
					if(( oCType.GetId()  == 1) &&
						(!IsRegisterChair()))
					{
						tcConference.SelectedTab = tpParticipants;
						tParticipants.Focus(); 
						MessageBox.Show( this, "Select user-class(chair) of participants!", "Warning", MessageBoxButtons.OK, 
							MessageBoxIcon.Warning ); 
						return false;
					}

					if(( oCType.GetId()  == 1) &&
						(IsDuplicateChair()))
					{
						tcConference.SelectedTab = tpParticipants;
						tParticipants.Focus(); 
						MessageBox.Show( this, "Duplicated user-class(chair) of participants!", "Warning", MessageBoxButtons.OK, 
							MessageBoxIcon.Warning ); 
						return false;
					}

    				if(ckSecretRoom.Checked == true)
					{
						// The password must be exactly four digits: "0123" passes, "123" and
						// "12345" fail. In .NET, \d also matches non-ASCII Unicode digits.
						if(Regex.IsMatch(tbRoomPassword.Text, @"^\d{4}$") == false)
						{
							tcConference.SelectedTab = tpSettings;
							tbRoomPassword.Focus(); 
							MessageBox.Show( this, "Please enter to secret room password.(4 digits number)", "Warning", MessageBoxButtons.OK, 
								MessageBoxIcon.Warning ); 
							return false;
						}
					}

					// A null oMClass means no media class is selected.
					if(oMClass == null || cbMediaClass.Items.Count == 0)
					{
						tcConference.SelectedTab = tpSettings;
						cbMediaClass.Focus();
						MessageBox.Show(this, "Please select to media class!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}
				return true;
			}
			catch(System.Exception e)
			{
				// Exceptions from the directory lookups or from the selection casts go to the
				// caller and are not reported as a validation failure.
				throw e;
			}
		}

		/// <summary>
		/// Adds a typed-in number as a participant row. It has no directory entry, so it carries no
		/// Id and a null entry. If IsValidParticipants rejects the number, it returns before
		/// touching the table or the tracking lists.
		/// </summary>
		private void AddParticipant(string sPhoneNum)
		{
			if(IsValidParticipants(sPhoneNum) == false)
			{
				return;
			}

			// Cell layout: 0 number, 3 add type, 4 user class from code 4, 5 media type, 8 media
			// class text. Only the first four cells are read-only, so the class and media columns
			// stay editable.
			Cell[] cells = new Cell[9];
			cells[0] = new Cell(sPhoneNum);
			cells[1] = new Cell("");
			cells[2] = new Cell("");
			cells[3] = new Cell(ADD_TYPE_KEYIN);
			cells[4] = new Cell(Common.GetPartyUserClassString(4));
			ListObject oSelItem = (ListObject)cbMediaType.SelectedItem;
			// Media type id 1 maps to party media code 1; every other id maps to code 3.
			if(oSelItem.GetId() == 1) // 음성
			{
				cells[5] = new Cell(Common.GetPartyMediaType(1));
			}
			else
			{
				cells[5] = new Cell(Common.GetPartyMediaType(3));
			}
			// Party Network State
			cells[6] = new Cell("", (System.Drawing.Image)null, null);
			cells[7] = new Cell("");
			cells[8] = new Cell(cbMediaClass.Text);
			cells[0].Editable = false;
			cells[1].Editable = false;
			cells[2].Editable = false;
			cells[3].Editable = false;
			PartyItem oRow = new PartyItem(cells, null);

			tParticipants.TableModel.Rows.Add(oRow);

			// Re-adding a number that was deleted earlier only cancels the pending delete.
			// Example: delete "2001", then add "2001", and m_oDeleteAddress loses it while
			// m_oAddedAddress is unchanged.
			int nIndex = m_oDeleteAddress.IndexOf(sPhoneNum);
			if(nIndex != -1)
			{
				m_oDeleteAddress.RemoveAt(nIndex);
			}
			else
			{
				m_oAddedAddress.Add(sPhoneNum);
			}

			// The input box is cleared only after a successful add; a rejected number stays in the
			// box.
			m_tbUserPhoneAddress.Text = "";
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if(m_lvUsers.SelectedItems.Count > 0)
			{
				Cell[] cells = new Cell[9];
				MnmItem oItem = null;
				string sPhoneNum = "";
				for(int i=0; i<m_lvUsers.SelectedItems.Count; i++)
				{
					try 
					{
						oItem = (MnmItem)m_lvUsers.SelectedItems[i];
						sPhoneNum = oItem.SubItems[0].Text;

						// A user already in the table is skipped with a warning, and the remaining
						// selected users are still processed.
						if(IsRegPhoneNumber(oItem.Id) == true)
						{
							MessageBox.Show( this, "Already phone number(" + oItem.Text + ") registered.", "Warning", MessageBoxButtons.OK, 
								MessageBoxIcon.Warning ); 
							continue;
						}

						// If IsValidParticipants fails, the loop stops, and the later selected
						// users are not added.
						if(IsValidParticipants(sPhoneNum) == false)
						{
							break;
						}
						else
						{
							cells[0] = new Cell(sPhoneNum);
							cells[1] = new Cell(oItem.SubItems[1].Text);
							cells[2] = new Cell(oItem.SubItems[2].Text);
							cells[3] = new Cell(ADD_TYPE_SELECT);
							cells[4] = new Cell(Common.GetPartyUserClassString(4));
							ListObject oSelItem = (ListObject)cbMediaType.SelectedItem;
							if(oSelItem.GetId() == 1) // 음성
							{
								cells[5] = new Cell(Common.GetPartyMediaType(1));
							}
							else
							{
								cells[5] = new Cell(Common.GetPartyMediaType(3));
							}
							// Party Network State
							cells[6] = new Cell("", (System.Drawing.Image)null, null);
							cells[7] = new Cell("");
							cells[8] = new Cell(cbMediaClass.Text);
							cells[0].Editable = false;
							cells[1].Editable = false;
							cells[2].Editable = false;
							cells[3].Editable = false;
							// Unlike a typed-in row, this row keeps the user's directory entry and
							// Id.
							PartyItem oRow = new PartyItem(cells, oItem.Entry);
							oRow.Id = oItem.Id;

							tParticipants.TableModel.Rows.Add(oRow);

							int nIndex = m_oDeleteAddress.IndexOf(sPhoneNum);
							if(nIndex != -1)
							{
								m_oDeleteAddress.RemoveAt(nIndex);
							}
							else
							{
								m_oAddedAddress.Add(sPhoneNum);
							}
						}
					}
					catch(Exception ex)
					{
						// A failure on one user is logged, and the loop moves on to the next
						// selected user.
						Debug.println(ex.ToString());
					}
				}
			}
			else
			{
				MessageBox.Show( this, "Select phone number.", "Warning", MessageBoxButtons.OK, 
					MessageBoxIcon.Warning ); 
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(tParticipants.SelectedItems.Length > 0)
			{
				string sPhoneNum = "";
				PartyItem oDelRow = null;
				// Each pass takes the first selected row. The loop relies on removing the row from
				// the model to also drop it from SelectedItems, which is what ends the loop.
				while(tParticipants.SelectedItems.Length != 0)
				{
					try 
					{
						oDelRow = (PartyItem)tParticipants.SelectedItems[0];
						sPhoneNum = oDelRow.Cells[0].Text;

						tParticipants.TableModel.Rows.Remove(oDelRow);

						// This mirrors the add bookkeeping: deleting a number added in this
						// session cancels that add, and otherwise the delete is recorded.
						int nIndex = m_oAddedAddress.IndexOf(sPhoneNum);
						if(nIndex != -1)
						{
							m_oAddedAddress.RemoveAt(nIndex);
						}
						else
						{
							m_oDeleteAddress.Add(sPhoneNum);
						}
					}
					catch(Exception ex)
					{
						Debug.println(ex.ToString());
					}
				}
			}
			else
			{
				MessageBox.Show( this, "Select participants addresses.", "Warning", MessageBoxButtons.OK, 
					MessageBoxIcon.Warning ); 
			}
		}

		private void btnAddAudience_Click(object sender, System.EventArgs e)
		{
			if(lvBroadcasting.SelectedItems.Count > 0)
			{
				Cell[] cells = new Cell[5];
				MnmItem oItem = null;
				// Each pass takes the first selected server. oItem.Remove() takes it out of the
				// list view, which empties the selection and ends the loop, so servers are moved,
				// not copied.
				while(lvBroadcasting.SelectedItems.Count != 0)
				{
					oItem = (MnmItem)lvBroadcasting.SelectedItems[0];
					cells[0] = new Cell(oItem.SubItems[0].Text);
					cells[1] = new Cell(oItem.SubItems[1].Text);
					// The audience row's media column is always filled from conference media code
					// 1.
					cells[2] = new Cell(Common.GetConferenceMediaTypeString(1));
					cells[3] = new Cell("");
					cells[4] = new Cell("");
					PartyItem oRow = new PartyItem(cells, oItem.Entry);

					tAudiences.TableModel.Rows.Add(oRow);
					oItem.Remove();
				}
			}
			else
			{
				MessageBox.Show( this, "Select broadcasting server.", "Warning", MessageBoxButtons.OK, 
					MessageBoxIcon.Warning ); 
			}
		}

		private void btnDeleteAudience_Click(object sender, System.EventArgs e)
		{
			if(tAudiences.SelectedItems.Length > 0)
			{
				PartyItem oDelRow = null;
				MnmItem oNewItem = null;
				while(tAudiences.SelectedItems.Length != 0)
				{
					oDelRow = (PartyItem)tAudiences.SelectedItems[0];

					string[] sRow = new string[3];
					sRow[0] = oDelRow.Cells[0].Text;
					sRow[1] = oDelRow.Cells[1].Text;
					// The description attribute is optional. Without it, sRow[2] stays null in the
					// rebuilt list item.
					if(oDelRow.Entry.Attributes.ContainsKey("description"))
					{
						sRow[2] = ((CAttribute)oDelRow.Entry.Attributes["description"]).Value;
					}
					// The rebuilt list item carries the same directory entry, so the server can be
					// added back as an audience later.
					oNewItem = new MnmItem(sRow, oDelRow.Entry);

					lvBroadcasting.Items.Add(oNewItem);
					tAudiences.TableModel.Rows.Remove(oDelRow);
				}
			}
			else
			{
				MessageBox.Show( this, "Select broadcasting server.", "Warning", MessageBoxButtons.OK, 
					MessageBoxIcon.Warning ); 
			}
		}
	}
}
