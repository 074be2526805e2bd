/*
 * A dialog for choosing a destination organization in a tree and moving the entries selected in
 * the owning list form's UserList there through LDAP. On load, initUserOrg searches the directory
 * for units and builds the tree, indexing each node by DN so later results hang under their
 * parent. The Move handler takes the DN of the selected tree node and moves the selected list
 * items one by one. For each item it updates last-modified markers and presence data, sends
 * notifications and removes the item from the list. Afterwards it sends a presence group update
 * for every organization DN it recorded. A failed notification only shows a warning, while any
 * other exception shows an error and calls TimeoutRestart.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.search;
using weltedex.comm;
using static weltedex.debug.DebugView;

namespace weltedex.ui.user
{
	/// <summary>
	/// UserModifyFrm の概要の説明です。
	/// </summary>
	public class UserModifyFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owning list form; the Move handler reads its CurrentDn and UserList selection and calls
		/// its main form.
		/// </summary>
		private UserListFrm			m_frame;
		/// <summary>
		/// Server node whose DS is cast to DServer for every LDAP call made here.
		/// </summary>
		private MenuNode			m_oServerNode;

        /// <summary>
        /// Empty unless the three-argument constructor supplies a path.
        /// </summary>
        private string              m_sSrcPath = "";

		private System.Windows.Forms.TreeView m_tvMoveUser;
		private System.Windows.Forms.Button m_btnMove;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.Label m_lbMessage;
		/// <summary>
		/// The constructor swaps the tree's image list for the main form's imageList1, so the image
		/// indices used in initUserOrg refer to that list, not this one.
		/// </summary>
		private System.Windows.Forms.ImageList m_UserImageList;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;


		/// <summary>
		/// frame must be non-null, because getMainFrm is called on it after InitializeComponent has
		/// created the tree.
		/// </summary>
		public UserModifyFrm(UserListFrm frame, MenuNode oServerNode)
		{
			try
			{
				m_frame			= frame;
				m_oServerNode	= oServerNode;

				//
				// Windows フォーム デザイナ サポートに必要です。
				//
				InitializeComponent();

                m_sSrcPath = "";
				// ImageList の設定
				m_tvMoveUser.ImageList = frame.getMainFrm().imageList1;
			}
			catch(Exception exp)
			{
				throw exp;
			}
		}

        /// <summary>
        /// Runs the two-argument constructor first, so the tree and image list are set up before
        /// the path is stored.
        /// </summary>
        public UserModifyFrm(UserListFrm frame, MenuNode oServerNode, string sSrcPath): this(frame, oServerNode)
		{
			try
			{            
                m_sSrcPath = sSrcPath;
			}
			catch(Exception exp)
			{
				throw exp;
			}
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserModifyFrm));
			this.m_tvMoveUser = new System.Windows.Forms.TreeView();
			this.m_UserImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_lbMessage = new System.Windows.Forms.Label();
			this.m_btnMove = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_tvMoveUser
			// 
			this.m_tvMoveUser.ImageIndex = 0;
			this.m_tvMoveUser.ImageList = this.m_UserImageList;
			this.m_tvMoveUser.Location = new System.Drawing.Point(18, 40);
			this.m_tvMoveUser.Name = "m_tvMoveUser";
			this.m_tvMoveUser.SelectedImageIndex = 0;
			this.m_tvMoveUser.Size = new System.Drawing.Size(272, 320);
			this.m_tvMoveUser.TabIndex = 0;
			// 
			// m_UserImageList
			// 
			this.m_UserImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_UserImageList.ImageStream")));
			this.m_UserImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_UserImageList.Images.SetKeyName(0, "");
			this.m_UserImageList.Images.SetKeyName(1, "");
			// 
			// m_lbMessage
			// 
			this.m_lbMessage.Location = new System.Drawing.Point(24, 16);
			this.m_lbMessage.Name = "m_lbMessage";
			this.m_lbMessage.Size = new System.Drawing.Size(264, 24);
			this.m_lbMessage.TabIndex = 1;
			this.m_lbMessage.Text = "Select destination and press move button";
			// 
			// m_btnMove
			// 
			this.m_btnMove.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnMove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnMove.Location = new System.Drawing.Point(72, 376);
			this.m_btnMove.Name = "m_btnMove";
			this.m_btnMove.Size = new System.Drawing.Size(75, 23);
			this.m_btnMove.TabIndex = 2;
			this.m_btnMove.Text = "Move";
			this.m_btnMove.Click += new System.EventHandler(this.m_btnMove_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnCancel.Location = new System.Drawing.Point(152, 376);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 3;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// UserModifyFrm
			// 
			this.AcceptButton = this.m_btnMove;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(306, 414);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnMove);
			this.Controls.Add(this.m_lbMessage);
			this.Controls.Add(this.m_tvMoveUser);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserModifyFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Move Entry";
			this.Load += new System.EventHandler(this.UserModifyFrm_Load);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// ユーザ組織リストを初期化
		/// </summary>
		private void initUserOrg()
		{
			// Maps DN to tree node: the root is registered under Common.PATH_USERS, and each
			// search result is attached to the node found under its parent DN. A child whose
			// parent has not been added yet is only logged, so this relies on parents coming
			// before children in the search results.
			Hashtable	oUserOrgInfo	= new Hashtable();
			MenuNode	oParentNode;
			MenuNode	oNewNode;
			CLdapEntry	oEntry;
			string		sOrg;
			string		sFilter;

			try
			{
				m_tvMoveUser.Nodes.Clear();

				// Userツリーの取得
				oEntry = new CLdapEntry( Common.DN_BASE, "ou=users", Common.DN_USERS, 1 );
				// Node type 1 marks the root; the Move handler turns it into Common.DN_USERS.
				oParentNode = new MenuNode( "User", oEntry );
				oParentNode.SetNodeType( 1 );
				oParentNode.ImageIndex = 0;
				oParentNode.SelectedImageIndex = 0;

				// ツリー先頭にOrgツリーを追加
				m_tvMoveUser.Nodes.Add( oParentNode );

				// 配下のノードを連想配列に加えておく
				oUserOrgInfo.Add( Common.PATH_USERS, oParentNode );

				sOrg		= "";
				// Matches cmocUnit entries except the builtinGroups and _builtInUsers OUs.
				sFilter		= "(&(objectClass=cmocUnit)(!(ou=builtinGroups))(!(ou=_builtInUsers)))";

                ArrayList oSearchList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_USERS);

				for(int i = 0; i < oSearchList.Count ; i++)
				{
					oEntry = (CLdapEntry)oSearchList[i];

					// The display name prefers the "st" attribute and falls back to "ou".
					if( oEntry.Attributes.ContainsKey( "st" ) )
					{
						sOrg = ((CAttribute)oEntry.Attributes["st"]).Value;
					}
					else
					{
						sOrg = ((CAttribute)oEntry.Attributes["ou"]).Value;
					}

					// Userノードを作成
					oNewNode = new MenuNode( sOrg, oEntry );
					// Type 3 marks organization nodes, drawn with image index 3.
					oNewNode.SetNodeType( 3 );

					oNewNode.ImageIndex = 3;
					oNewNode.SelectedImageIndex = 3;

					// 親dnの切り出し
					string sParentDn = oEntry.getDn().Substring(oEntry.getDn().IndexOf(',')+1);

					// The parent DN is everything after the first comma, e.g.
					// "ou=east,ou=sales,o=x" gives "ou=sales,o=x".
					if( oUserOrgInfo.ContainsKey(sParentDn) )
					{
						// 親ノードを検索する
						oParentNode = (MenuNode)oUserOrgInfo[sParentDn];
						oParentNode.Nodes.Add(oNewNode);

						// ノードの情報をハッシュテーブルに追加する
						if( !oUserOrgInfo.ContainsKey(oEntry.getDn()) )
						{
							oUserOrgInfo.Add( oEntry.getDn(), oNewNode );
						}
						else
						{
							// A repeated DN replaces the earlier map entry, so later children
							// attach to the newest node, while the old node stays in the tree.
							oUserOrgInfo.Remove( oEntry.getDn() );
							oUserOrgInfo.Add( oEntry.getDn(), oNewNode );
						}
					}
					else
					{
						// Orphaned entries are logged and left out of the tree.
						Debug.println("-------- parent org not found! ------------------------------------------------------");
						Debug.println("dn        : " + oEntry.getDn());
						Debug.println("rdn       : " + oEntry.getRdn());
						Debug.println("parent dn : " + oEntry.getDn().Substring(oEntry.getDn().IndexOf(',') + 1) + "\r\n");
					}
				}
			}
			catch(Exception exp)
			{
				// Errors are only logged; the tree keeps whatever was built and is still expanded.
				Debug.println(exp.ToString());
			}

			m_tvMoveUser.ExpandAll();
			return;
		}

		/// <summary>
		/// FormUserModify が ロードされるイベント
		/// </summary>
		private void UserModifyFrm_Load(object sender, System.EventArgs e)
		{
			// ユーザ組織リストを初期化
			initUserOrg();
		}

		/// <summary>
		/// move buttonのイベント
		/// </summary>
		private void m_btnMove_Click(object sender, System.EventArgs e)
		{
			try
			{
				string		sDstDn;
				string		sGrpDn;
				System.Text.StringBuilder psNotifyRdns;
				ArrayList	oSrcEntryList;
				string		sMessage;
				Hashtable	presList;
				MnmItem		oMnmItem;
				string		sSrcDn;
				string		sEntryDn;
				string		sRdn;
				string		sMovedDn;
				Exception	exp;

				try
				{
					this.Cursor = Cursors.WaitCursor;

					sDstDn = "";
					sGrpDn = "";
					psNotifyRdns = new System.Text.StringBuilder();
					// The cursor set above is restored in the outer finally.
					oSrcEntryList = new ArrayList();

					// 移動先dnの取得
					if( ((MenuNode)m_tvMoveUser.SelectedNode).GetNodeType() == 1 )
					{
						// The root maps to Common.DN_USERS and any other node to its entry's DN;
						// sDstDn and sGrpDn always hold the same value.
						sDstDn = Common.DN_USERS;
						sGrpDn = Common.DN_USERS;
					}
					else
					{
						sDstDn = ((MenuNode)m_tvMoveUser.SelectedNode).getLdapEntry().getDn();
						sGrpDn = ((MenuNode)m_tvMoveUser.SelectedNode).getLdapEntry().getDn();
					}

					// 移動ダイアログで選択された移動先のOrgツリーDnと
					// 移動もとのエントリ一覧の移動空を比較し、同じならエラー表示
					if( m_frame.CurrentDn == sGrpDn )
					{
						// Moving into the organization the list already shows is refused, yet
						// execution still reaches the OK result and Close below.
						sMessage = "The destination entry and the source entry have same Dn ";
						MessageBox.Show(this, sMessage, "Move failure", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						presList = new Hashtable();
						DServer oDServer;
						string sParentDn;
						string sCn;
						string sPresGroupId;
						Hashtable oProps;

						// Always takes SelectedItems[0] and removes it after a successful move, so
						// the selection shrinks each pass; a break leaves the remaining items
						// selected.
						while( m_frame.UserList.SelectedItems.Count != 0 )
						{
							// 選択されたアイテムを取得
							oMnmItem		= (MnmItem)m_frame.UserList.SelectedItems[0];
							sSrcDn			= oMnmItem.Entry.getDn();			// 移動もとDnの取得
							sEntryDn		= oMnmItem.Entry.getDn();
							sRdn			= oMnmItem.Entry.getRdn();
							// e.g. rdn "cn=alice" and group "ou=sales,o=x" give
							// "cn=alice,ou=sales,o=x".
							sMovedDn		= sRdn + "," + sGrpDn;
							oDServer		= (DServer)m_oServerNode.DS;

							if( sGrpDn != sEntryDn )
							{
								// Type 1 entries are checked with Common.IsVaildMoveDn and moved
								// with flag 1; all others are moved with flag 0.
								if( oMnmItem.Entry.getEntryType() == 1 )
								{
									// 移動先Dnが移動対象のリストにあるかを調査
									if ( Common.IsVaildMoveDn(sEntryDn, sGrpDn) )
									{
										// presList collects DNs for the presence group pass after
										// the loop; the DN is the key, so duplicates collapse.
										if(!presList.ContainsKey(sEntryDn))
											presList.Add(sEntryDn, sEntryDn);

										oSrcEntryList.Add(oMnmItem.Entry.getDn());

										oDServer.Ldap.moveEntry(sSrcDn, sDstDn, 1);

										// Both the new and the old DN get their last-modified
										// update.
										Common.UpdateLastModToUsers(oDServer.Ldap, sMovedDn);
										Common.UpdateLastModToUsers(oDServer.Ldap, sEntryDn);

										try
										{
											// The move has already happened, so a failure here
											// only shows a warning.
											Common.updatePresGroupBoundaryOrg(m_oServerNode, sEntryDn, sMovedDn);
											Common.updatePresGroupId(m_oServerNode, sMovedDn);
											Common.SendPsNotify(m_oServerNode, "/configure/presence//address-book/update/" + sMovedDn);
										}
										catch (Exception notifyException)
										{
											exp = notifyException;
											MessageBox.Show(this, exp.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
										}

										// Runs before the removal below, so SelectedItems[0] is
										// still the item just moved.
										m_frame.getMainFrm().updateUserMenuAfterMove(m_oServerNode,
											((MnmItem)m_frame.UserList.SelectedItems[0]).Entry.getDn(),
											((MenuNode)m_tvMoveUser.SelectedNode).getLdapEntry().getDn());
										m_frame.UserList.SelectedItems[0].Remove();
									}
									else
									{
										sMessage = "The destination entry is child entry of source entry";
										MessageBox.Show(this, sMessage, "Move failure", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
										// 移動中止
										break;
									}
								}
								else
								{
									// For the other entry types, the old parent DN is recorded for
									// the presence pass.
									sParentDn = sEntryDn.Substring(sEntryDn.IndexOf(',') + 1);

									if(!presList.ContainsKey(sParentDn))
										presList.Add(sParentDn, sParentDn);

									if( oMnmItem.Entry.Attributes.ContainsKey("cn") )
									{
										sCn = ((CAttribute)oMnmItem.Entry.Attributes["cn"]).Value;
										// Collects cn values joined by commas, e.g. "a,b".
										if (psNotifyRdns.Length > 0)
										{
											psNotifyRdns.Append(",");
										}
										psNotifyRdns.Append(sCn);
									}

									oDServer.Ldap.moveEntry(sSrcDn, sDstDn, 0);

									// Last-modified updates go to the destination and to the old
									// parent.
									Common.UpdateLastModToUsers(oDServer.Ldap, sGrpDn);
									Common.UpdateLastModToUsers(oDServer.Ldap, sParentDn);

									sPresGroupId = Common.GetPresenceGroupId(m_oServerNode, sGrpDn);

									try
									{
										// An empty group ID means none, and msatPresGroupId is
										// then left unwritten.
										if (sPresGroupId.CompareTo("") != 0)
										{
											oProps = new Hashtable();
											oProps.Add("msatPresGroupId", sPresGroupId);
											oDServer.Ldap.setProperty(sMovedDn, oProps);
										}
										Common.SendPsNotify(m_oServerNode, "/configure/presence//address-book/update/" + sMovedDn);
									}
									catch (Exception notifyException)
									{
										exp = notifyException;
										MessageBox.Show(this, exp.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
									}

									// Counts are updated from the old DN before the list item is
									// removed.
									OrganizationEntryCounter.UpdateEntryCountAfterMove(oDServer.Ldap,
										oMnmItem.Entry.getDn(),
										((MenuNode)m_tvMoveUser.SelectedNode).getLdapEntry().getDn());
									m_frame.UserList.SelectedItems[0].Remove();
								}
							}
							else
							{
								sMessage = "The destination entry and the source entry have same Dn ";
								MessageBox.Show(this, sMessage, "Move failure", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								// 移動中止
								break;
							}
						}

						// The destination is always included, so its presence group is notified
						// too.
						if (!presList.ContainsKey(sGrpDn))
						{
							presList.Add(sGrpDn, sGrpDn);
						}

						System.Text.StringBuilder sbWarnings = new System.Text.StringBuilder();
						// Looks up the presence group of each recorded DN and notifies it;
						// failures are gathered and shown in one warning.
						IDictionaryEnumerator gid = presList.GetEnumerator();
						while (gid.MoveNext())
						{
							string sOrgDn = gid.Value.ToString();
							string pGroupId = Common.GetPresenceGroupId(m_oServerNode, sOrgDn);
							if (pGroupId.CompareTo("") != 0)
							{
								try
								{
									Common.SendPsNotify(m_oServerNode, "/configure/presence//presencegroup/update/" + pGroupId);
								}
								catch (Exception notifyException)
								{
									exp = notifyException;
									sbWarnings.Append(exp.Message).Append("\r\n");
								}
							}
						}

						if (sbWarnings.Length > 0)
						{
							MessageBox.Show(this, sbWarnings.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					// Set even after a refused move or a break, since those paths only show a
					// message.
					DialogResult = DialogResult.OK;
					Close();
				}
				catch(Exception excep)
				{
					exp = excep;
					Debug.println(exp.ToString());
					// Any unhandled failure skips the OK result and Close, shows the error, and
					// passes the message to TimeoutRestart.
					MessageBox.Show(this, exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					// Restartチェックを行う
					Common.Main.TimeoutRestart( m_oServerNode , exp.Message );
				}
			}
			finally
			{
				// Runs on every path, including errors.
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// cancel buttonのイベント
		/// </summary>
		private void m_btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closes without touching the directory.
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
