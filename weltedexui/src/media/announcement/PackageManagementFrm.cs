/*
 * Lists the media packages stored in the directory, filtered by media server cluster, and lets the
 * user upload, delete and switch a package in or out of service. LoadPrefList fills the cluster
 * combo with an "All" entry and one entry per cluster, then selects index 0.
 * cbPref_SelectedIndexChanged then calls LoadPackageList, which queries package entries and works
 * out each package's service state from its referenced announcements. ConfigPackageItem adds one
 * row per package. Deletion is asynchronous: miDelete_Click stores the row in m_oSelectedItem and
 * sends SSCP delete requests, and SSCPSessionEvent later finishes the LDAP cleanup. m_bIsDelete
 * marks a running operation so the context menu can lock its items.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using weltedex.share;
using weltedex.ldap;
using weltedex.comm;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using weltedex.share.control;
using XPTable.Models;
using static weltedex.debug.DebugView;
using System.Diagnostics;
using weltedex.ui.ums.service;
using weltedex.ui.media.announcement.Prop;


namespace weltedex.ui.media.announcement
{
	/// <summary>
	/// Content view for package management; implements IUserLevel through levelControl, which trims
	/// the UI for monitor-level users.
	/// </summary>
	public class PackageManagementFrm : ContentControl, IUserLevel
	{
		#region Section Variable
		private System.ComponentModel.IContainer components = null;

		private Panel panel5;
		private CTable tPackageList;
		private XPTable.Models.ColumnModel cModelPackage;
		private XPTable.Models.TableModel tModelPackage;
		private XPTable.Models.TextColumn textColumn1;
		private XPTable.Models.TextColumn textColumn2;
		private XPTable.Models.TextColumn textColumn3;
		private XPTable.Models.TextColumn textColumn4;
		private XPTable.Models.TextColumn textColumn5;
		private XPTable.Models.TextColumn textColumn6;
		private XPTable.Models.TextColumn textColumn7;
		private XPTable.Models.ImageColumn imageColumn1;
		private ContextMenuStrip cmsPackage;
		private ToolStripMenuItem miDelete;
		private ToolStripMenuItem miUpload;
		private ToolStripMenuItem miRefresh;
		private Label label1;
		private CComboBox cbPref;
		private TextColumn textColumn8;
		private CImgButton btnRefresh;
		private CImgButton btnDelete;
		private CImgButton btnUpload;
		private ToolStripMenuItem miEnableService;
		private ToolStripMenuItem miDisableService;
		
		
		/// <summary>
		/// Row captured by miDelete_Click and read back by Event_SSCP_DeleteMSFile when the
		/// asynchronous delete response arrives, so the two must refer to the same row.
		/// </summary>
		private RowItem m_oSelectedItem = null;


		private MenuNode m_oServerNode;

		// MODE = 0 is all package
		private const int MODE_ALL = 0;
		// MODE = 1 is preferenece related package
		private const int MODE_PREF = 1;

		private int m_nTag = 0;

		private ArrayList m_oCustomList = new ArrayList();
		/// <summary>
		/// Highest numeric package ID seen so far; LoadPackageList only ever raises it, so
		/// reloading a filtered list does not lower a value found earlier.
		/// </summary>
		private int m_nMaxPackageId = 0;

		private SSCPPSProvider m_oPSProvider;
		private string m_sPrefName;
		/// <summary>
		/// Provider whose OnSscpReceived event is subscribed for a running delete; it is
		/// unsubscribed and cleared once the response is handled, or in Dispose.
		/// </summary>
		private SscpMediaProvider m_oProvider;
		/// <summary>
		/// Modeless progress window shown while a delete is waiting for its SSCP response.
		/// </summary>
		private UMSProcessFrm m_oUMSProcessFrm;

		/// <summary>
		/// True while a delete or a service change is running; cmsPackage_Opening uses it to
		/// disable every menu item for out-of-service rows.
		/// </summary>
		private bool m_bIsDelete = false;
		private ArrayList m_oClusterList = new ArrayList();

		/// <summary>
		/// Used with BeginInvoke so CloseProcessFrm is queued on this control's message loop
		/// instead of being called directly.
		/// </summary>
		private delegate void CloseMessageBoxHandeler();
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Unsubscribing here keeps the provider's event from holding a reference to, and calling
		/// into, a disposed control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_oProvider != null)
			{
				m_oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageManagementFrm));
			XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
			this.panel5 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.cbPref = new weltedex.share.control.CComboBox();
			this.btnRefresh = new weltedex.share.CImgButton();
			this.btnDelete = new weltedex.share.CImgButton();
			this.btnUpload = new weltedex.share.CImgButton();
			this.tPackageList = new weltedex.share.control.CTable();
			this.cModelPackage = new XPTable.Models.ColumnModel();
			this.textColumn1 = new XPTable.Models.TextColumn();
			this.textColumn8 = new XPTable.Models.TextColumn();
			this.textColumn2 = new XPTable.Models.TextColumn();
			this.textColumn3 = new XPTable.Models.TextColumn();
			this.textColumn4 = new XPTable.Models.TextColumn();
			this.textColumn5 = new XPTable.Models.TextColumn();
			this.textColumn6 = new XPTable.Models.TextColumn();
			this.textColumn7 = new XPTable.Models.TextColumn();
			this.imageColumn1 = new XPTable.Models.ImageColumn();
			this.cmsPackage = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miUpload = new System.Windows.Forms.ToolStripMenuItem();
			this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.miEnableService = new System.Windows.Forms.ToolStripMenuItem();
			this.miDisableService = new System.Windows.Forms.ToolStripMenuItem();
			this.tModelPackage = new XPTable.Models.TableModel();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tPackageList)).BeginInit();
			this.cmsPackage.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel5.Controls.Add(this.label1);
			this.panel5.Controls.Add(this.cbPref);
			this.panel5.Controls.Add(this.btnRefresh);
			this.panel5.Controls.Add(this.btnDelete);
			this.panel5.Controls.Add(this.btnUpload);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel5.Location = new System.Drawing.Point(0, 26);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(836, 51);
			this.panel5.TabIndex = 28;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(165, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(105, 13);
			this.label1.TabIndex = 41;
			this.label1.Text = "Media Server Cluster";
			// 
			// cbPref
			// 
			this.cbPref.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPref.FormattingEnabled = true;
			this.cbPref.Location = new System.Drawing.Point(282, 12);
			this.cbPref.Name = "cbPref";
			this.cbPref.Size = new System.Drawing.Size(117, 21);
			this.cbPref.TabIndex = 40;
			this.cbPref.SelectedIndexChanged += new System.EventHandler(this.cbPref_SelectedIndexChanged);
			// 
			// btnRefresh
			// 
			this.btnRefresh.ClickImage = Properties.Resources.Holiday_Refresh_cli;
			this.btnRefresh.HoverImage = Properties.Resources.Holiday_Refresh_hov;
			this.btnRefresh.Location = new System.Drawing.Point(108, 2);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.NormalImage = Properties.Resources.Holiday_Refresh_nor;
			this.btnRefresh.Size = new System.Drawing.Size(53, 44);
			this.btnRefresh.TabIndex = 39;
			this.btnRefresh.ToolTipText = "Refresh";
			this.btnRefresh.Load += new System.EventHandler(this.btnRefresh_Load);
			this.btnRefresh.Click += new System.EventHandler(this.cbPref_SelectedIndexChanged);
			// 
			// btnDelete
			// 
			this.btnDelete.ClickImage = ((System.Drawing.Bitmap)(resources.GetObject("btnDelete.ClickImage")));
			this.btnDelete.HoverImage = ((System.Drawing.Bitmap)(resources.GetObject("btnDelete.HoverImage")));
			this.btnDelete.Location = new System.Drawing.Point(53, 2);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.NormalImage = ((System.Drawing.Bitmap)(resources.GetObject("btnDelete.NormalImage")));
			this.btnDelete.Size = new System.Drawing.Size(53, 44);
			this.btnDelete.TabIndex = 38;
			this.btnDelete.ToolTipText = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// btnUpload
			// 
			this.btnUpload.ClickImage = ((System.Drawing.Bitmap)(resources.GetObject("btnUpload.ClickImage")));
			this.btnUpload.HoverImage = ((System.Drawing.Bitmap)(resources.GetObject("btnUpload.HoverImage")));
			this.btnUpload.Location = new System.Drawing.Point(-1, 2);
			this.btnUpload.Name = "btnUpload";
			this.btnUpload.NormalImage = ((System.Drawing.Bitmap)(resources.GetObject("btnUpload.NormalImage")));
			this.btnUpload.Size = new System.Drawing.Size(53, 44);
			this.btnUpload.TabIndex = 37;
			this.btnUpload.ToolTipText = "Upload";
			this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
			// 
			// tPackageList
			// 
			this.tPackageList.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.tPackageList.BorderColor = System.Drawing.Color.Black;
			this.tPackageList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tPackageList.ColumnModel = this.cModelPackage;
			this.tPackageList.ContextMenuStrip = this.cmsPackage;
			this.tPackageList.CustomEditKey = System.Windows.Forms.Keys.D;
			this.tPackageList.DataMember = null;
			this.tPackageList.DataSourceColumnBinder = dataSourceColumnBinder1;
			this.tPackageList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tPackageList.EditStartAction = XPTable.Editors.EditStartAction.CustomKey;
			this.tPackageList.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.tPackageList.FullRowSelect = true;
			this.tPackageList.GridLines = XPTable.Models.GridLines.Both;
			this.tPackageList.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
			this.tPackageList.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.tPackageList.Location = new System.Drawing.Point(0, 77);
			this.tPackageList.Name = "tPackageList";
			this.tPackageList.NoItemsText = "";
			this.tPackageList.SelectionBackColor = System.Drawing.Color.LightBlue;
			this.tPackageList.SelectionForeColor = System.Drawing.Color.Black;
			this.tPackageList.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.tPackageList.Size = new System.Drawing.Size(836, 361);
			this.tPackageList.TabIndex = 29;
			this.tPackageList.TableModel = this.tModelPackage;
			this.tPackageList.UnfocusedBorderColor = System.Drawing.Color.Black;
			this.tPackageList.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(234, 234, 234);
			// 
			// cModelPackage
			// 
			this.cModelPackage.Columns.AddRange(new XPTable.Models.Column[] {
				this.textColumn1,
				this.textColumn8,
				this.textColumn2,
				this.textColumn3,
				this.textColumn4,
				this.textColumn5,
				this.textColumn6,
				this.textColumn7,
				this.imageColumn1});
			this.cModelPackage.HeaderHeight = 18;
			// 
			// textColumn1
			// 
			this.textColumn1.Text = "No.";
			this.textColumn1.Width = 30;
			// 
			// textColumn8
			// 
			this.textColumn8.Text = "Media Server Cluster";
			this.textColumn8.Width = 130;
			// 
			// textColumn2
			// 
			this.textColumn2.Text = "Package ID";
			this.textColumn2.Width = 90;
			// 
			// textColumn3
			// 
			this.textColumn3.Text = "Version";
			this.textColumn3.Width = 90;
			// 
			// textColumn4
			// 
			this.textColumn4.Text = "Description";
			this.textColumn4.Width = 130;
			// 
			// textColumn5
			// 
			this.textColumn5.Text = "Language";
			this.textColumn5.Width = 100;
			// 
			// textColumn6
			// 
			this.textColumn6.Text = "Last Updated Time";
			this.textColumn6.Width = 150;
			// 
			// textColumn7
			// 
			this.textColumn7.Text = "Distributed Time";
			this.textColumn7.Width = 150;
			// 
			// imageColumn1
			// 
			this.imageColumn1.Text = "InService";
			this.imageColumn1.Width = 100;
			// 
			// cmsPackage
			// 
			this.cmsPackage.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.cmsPackage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miUpload,
				this.miDelete,
				this.miRefresh,
				this.miEnableService,
				this.miDisableService});
			this.cmsPackage.Name = "cmsDirectory";
			this.cmsPackage.Size = new System.Drawing.Size(165, 136);
			this.cmsPackage.Opening += new System.ComponentModel.CancelEventHandler(this.cmsPackage_Opening);
			// 
			// miUpload
			// 
			this.miUpload.Name = "miUpload";
			this.miUpload.Size = new System.Drawing.Size(164, 22);
			this.miUpload.Text = "Upload";
			this.miUpload.Click += new System.EventHandler(this.btnUpload_Click);
			// 
			// miDelete
			// 
			this.miDelete.Name = "miDelete";
			this.miDelete.Size = new System.Drawing.Size(164, 22);
			this.miDelete.Text = "Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// miRefresh
			// 
			this.miRefresh.Name = "miRefresh";
			this.miRefresh.Size = new System.Drawing.Size(164, 22);
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.cbPref_SelectedIndexChanged);
			// 
			// miEnableService
			// 
			this.miEnableService.Enabled = false;
			this.miEnableService.Name = "miEnableService";
			this.miEnableService.Size = new System.Drawing.Size(164, 22);
			this.miEnableService.Text = "Enable Service";
			this.miEnableService.Click += new System.EventHandler(this.miEnableService_Click);
			// 
			// miDisableService
			// 
			this.miDisableService.Enabled = false;
			this.miDisableService.Name = "miDisableService";
			this.miDisableService.Size = new System.Drawing.Size(164, 22);
			this.miDisableService.Text = "Disable Service";
			this.miDisableService.Click += new System.EventHandler(this.miEnableService_Click);
			// 
			// tModelPackage
			// 
			this.tModelPackage.RowHeight = 18;
			// 
			// PackageManagementFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tPackageList);
			this.Controls.Add(this.panel5);
			this.Name = "PackageManagementFrm";
			this.Size = new System.Drawing.Size(836, 438);
			this.Controls.SetChildIndex(this.panel5, 0);
			this.Controls.SetChildIndex(this.tPackageList, 0);
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tPackageList)).EndInit();
			this.cmsPackage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// InitializeComponent must run first because levelControl changes controls that it
		/// creates.
		/// </summary>
		public PackageManagementFrm(weltedex.share.MenuNode oServerNode)
		{
			InitializeComponent();

			m_oServerNode = oServerNode;

			initComponent();
			// User Level Control
			levelControl();
		}

		#region User Level

		/// <summary>
		/// Monitor-level users lose the whole context menu and the upload and delete buttons; the
		/// refresh button and cluster combo stay usable.
		/// </summary>
		public void levelControl()
		{
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				tPackageList.ContextMenuStrip = null;
				btnUpload.Enabled = false;
				btnDelete.Enabled = false;
			}
		}

		#endregion

		#region Initialize Component
		private void initComponent()
		{
			this.Text = "Package Management";
		}
		#endregion

		#region Get & Set Variable
		public int MaxPackageID
		{
			get
			{
				return m_nMaxPackageId;
			}
			set
			{
				m_nMaxPackageId = value;
			}
		}

		public CTable GetControlList()
		{
			return tPackageList;
		}

		/// <summary>
		/// Returns null when nothing is selected, and LoadPackageList in MODE_PREF would then fail
		/// on GetKey.
		/// </summary>
		public ListObject GetPrefItem()
		{
			return (ListObject)cbPref.SelectedItem;
		}

		public ArrayList CustomList
		{
			get
			{
				return m_oCustomList;
			}
			set
			{
				m_oCustomList = value;
			}
		}

		#endregion

		/// <summary>
		/// Index 0 is always the "All" entry with an empty key, so cbPref_SelectedIndexChanged
		/// treats index 0 as MODE_ALL; with two clusters found, the combo holds three items. An
		/// empty cluster search throws, which shows the error and calls TimeoutRestart; a
		/// NullReferenceException is only logged.
		/// </summary>
		public void LoadPrefList()
		{
			try
			{
				ListObject oMediaPref = null;
				oMediaPref = new ListObject("", "All");
				cbPref.Items.Add(oMediaPref);

				// ldap에서 Preference List
				ArrayList aEntry = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=mdocMediaCluster)", Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE));

				// Media preference
				if (aEntry.Count > 0)
				{
					for (int i = 0; i < aEntry.Count; i++)
					{
						// Reset for every entry so a cluster missing cn or mdatTag gets an empty
						// string instead of the previous cluster's value.
						string cn = "";
						string value = "";

						CLdapEntry entry = (CLdapEntry)aEntry[i];
						if (entry.Attributes.ContainsKey("cn"))
						{
							cn = ((CAttribute)entry.Attributes["cn"]).Value;
						}

						if (entry.Attributes.ContainsKey("mdatTag"))
						{
							value = ((CAttribute)entry.Attributes["mdatTag"]).Value;
						}

						// The key is the cluster's mdatTag, which LoadPackageList matches against
						// cmatMediaClusterId; the text shown is its cn.
						oMediaPref = new ListObject(value, cn);
						cbPref.Items.Add(oMediaPref);
					}
					// Selecting index 0 triggers the combo's change handler, which performs the
					// first package load.
					cbPref.SelectedIndex = 0;
				}
				else
				{
					throw new Exception("Not exist media cluster.");
				}
			}
			catch (NullReferenceException e1)
			{
				weltedex.debug.DebugView.Debug.println(e1.ToString());
			}
			catch (Exception e2)
			{
				weltedex.debug.DebugView.Debug.println(e2.ToString());
				MessageBox.Show(this, e2.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.Main.TimeoutRestart(m_oServerNode, e2.Message);
			}
		}

		/// <summary>
		/// Rebuilds the table from the directory: clears all rows, searches package entries, and
		/// adds one row per entry with its cluster name and service state.
		/// </summary>
		private void LoadPackageList(int nMode)
		{
			try
			{
				tPackageList.TableModel.Rows.Clear();

				string strBase = "";

				if (nMode == MODE_ALL)
				{
					strBase = "(objectClass=mdocPackage)";
				}
				else
				{
					// For a cluster key of "3" the filter becomes
					// "(&(cmatMediaClusterId=3)(objectClass=mdocPackage))".
					strBase = "(&(cmatMediaClusterId=" + GetPrefItem().GetKey() + ")(objectClass=mdocPackage))";
				}

				// Item son Sequence
				string sNum = "";

				// Preference Id
				string sPrefId = "";

				// Package Id
				string sPackageId = "";

				// Version
				string sVersion = "";

				// Description
				string sDescription = "";

				// Language
				string sLanguage = "";

				string sLastUpdatedTime = "";
				string sDistributedTime = "";

				// Active
				bool bIsAcrive = false;

				ArrayList arrList = new ArrayList();

				ArrayList aEntry = ((DServer)(m_oServerNode.DS)).Ldap.searchAllDirectory(strBase, Common.GetSearchBaseDnText(Common.PATH_MEDIA_PACKAGE));

				for (int i = 0; i < aEntry.Count; i++)
				{
					// Service state and announcement list are reset per package so they never leak
					// from the previous entry.
					bIsAcrive = false;
					arrList = new ArrayList();
					CLdapEntry entry = (CLdapEntry)aEntry[i];
					if (entry.Attributes.ContainsKey("mdatPackVersion"))
					{
						sVersion = ((CAttribute)entry.Attributes["mdatPackVersion"]).Value;
					}
					if (entry.Attributes.ContainsKey("mdatAnnRef"))
					{
						// arrList is reset for each entry, so an entry without mdatAnnRef gets an
						// empty announcement list.
						arrList = ((CAttribute)entry.Attributes["mdatAnnRef"]).getValues();
						for (int k = 0; k < arrList.Count; k++)
						{
							// Each announcement tag names an entry under the announcement path;
							// its mdatAnnouncement values are scanned below.
							string sPathTmp = "mdatTag=" + arrList[k].ToString() + "," + Common.PATH_MEDIA_ANNOUNCEMENT;
							Hashtable stTmp = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(sPathTmp);
							if (stTmp.ContainsKey("mdatAnnouncement"))
							{
								ArrayList arrTmp = ((CAttribute)stTmp["mdatAnnouncement"]).getValues();
								for (int m = 0; m < arrTmp.Count; m++)
								{
									string sStrTmp = arrTmp[m].ToString();
									CAttributeTokenizer cInfo = new CAttributeTokenizer(sStrTmp, "&");
									// Each value is split on "&" into key=value pairs. The package
									// is in service if any referenced announcement has a value
									// with active "1" and a version equal to this package's
									// version, e.g. "active=1&version=2" for version "2".
									if (cInfo.GetKeyByValue("active", "=").CompareTo("1") == 0 && cInfo.GetKeyByValue("version", "=").CompareTo(sVersion) == 0)
									{
										bIsAcrive = true;
										break;
									}
								}
								// Stops scanning further announcements once one active match is
								// found; arrList still holds all tags for later use.
								if (bIsAcrive)
								{
									break;
								}
							}
						}
					}
					if (entry.Attributes.ContainsKey("cmatMediaClusterId"))
					{
						sPrefId = ((CAttribute)entry.Attributes["cmatMediaClusterId"]).Value;
					}
					if (entry.Attributes.ContainsKey("mdatTag"))
					{
						sPackageId = ((CAttribute)entry.Attributes["mdatTag"]).Value;
					}
					if (entry.Attributes.ContainsKey("description"))
					{
						sDescription = ((CAttribute)entry.Attributes["description"]).Value;
					}
					if (entry.Attributes.ContainsKey("mdatLang"))
					{
						sLanguage = ((CAttribute)entry.Attributes["mdatLang"]).Value;
					}
					if (entry.Attributes.ContainsKey("description"))
					{
						sDescription = ((CAttribute)entry.Attributes["description"]).Value;
					}
					if (entry.Attributes.ContainsKey("mdatPackUpdateTime"))
					{
                        sLastUpdatedTime = ((CAttribute)entry.Attributes["mdatPackUpdateTime"]).Value;
					}
					if (entry.Attributes.ContainsKey("mdatPackDistTime"))
					{
                        sDistributedTime = ((CAttribute)entry.Attributes["mdatPackDistTime"]).Value;
					}

					// Row number is the 1-based position in the search result.
					sNum = (i + 1).ToString();

					// Int32.Parse throws on an empty or non-numeric language; the general catch
					// then shows the error and stops, leaving rows already added in the table.
					ConfigPackageItem(sNum, GetPrefName(sPrefId), sPackageId, sVersion, sDescription, Int32.Parse(sLanguage), sLastUpdatedTime, sDistributedTime, bIsAcrive, arrList);

					// Package IDs must parse as integers here as well, or loading stops at this
					// entry.
					if (m_nMaxPackageId < Int32.Parse(sPackageId))
					{
						m_nMaxPackageId = Int32.Parse(sPackageId);
					}
				}
			}
			catch (NullReferenceException e1)
			{
				weltedex.debug.DebugView.Debug.println(e1.ToString());
			}
			catch (Exception e2)
			{
				weltedex.debug.DebugView.Debug.println(e2.ToString());
				MessageBox.Show(this, e2.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		/// <summary>
		/// Receives every SSCP message from the subscribed provider. Only messages with target 0
		/// and a non-null request are handled, and of those only the delete-media-file command. Any
		/// exception is traced and rethrown to the caller.
		/// </summary>
		private void SSCPSessionEvent(int cmd, int cmdType, uint target, object requestMsg, object arg, string sSessionIp)
		{
			try
			{
				Cmds sscpCmd = (Cmds)cmd;
				Trace.WriteLine("===========================================================================================");
				Trace.WriteLine("===== Session Event cmd[" + cmd + "][" + sscpCmd.ToString() + "] cmdType[" + cmdType + "] target[" + target + "]");
				Trace.WriteLine("===========================================================================================");

				if (target != 0)
				{
					Trace.WriteLine("===== Not matched target message! cmd[" + cmd + "] target[" + target + "]");
					return;
				}

				// request msg가 없으면 아직 보낸 request msg를 받지 않은 경우
				if (requestMsg == null)
				{
					return;
				}

				switch (cmd)
				{
					case (int)Cmds.SSCP_DeleteMediaServiceFile:
						Event_SSCP_DeleteMSFile(arg, sSessionIp);
						break;
					default:
						break;
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.StackTrace);
				throw e;
			}
		}

		/// <summary>
		/// Completes a delete after the server answers. Result IDs 0 and 20 are both treated as
		/// success; any other result only closes the progress window and reports failure, leaving
		/// the directory and table unchanged.
		/// </summary>
		public void Event_SSCP_DeleteMSFile(object argument, string sSessionIp)
		{
			if (!(argument is SSCPResult))
			{
				Trace.WriteLine("인자값없음! 이벤트 무시");
				return;
			}

			SSCPResult result = (SSCPResult)argument;

			if (result.ResultId == 0 || result.ResultId == 20)
			{
				// The package to delete is the row saved in m_oSelectedItem when the request was
				// sent, so a later change of the table selection does not affect it.
				RowItem oDelItem = m_oSelectedItem;

				// 삭제할 Package내의 Announcement Active를 False처리한다
				for (int i = 0; i < oDelItem.AnnouncementList.Count; i++)
				{
					// For each announcement the package referenced, keep every value whose version
					// differs from the deleted row's Version column (cell 3), dropping this
					// package's values.
					string sTag = oDelItem.AnnouncementList[i].ToString();
					string sPath = "mdatTag=" + sTag + "," + Common.PATH_MEDIA_ANNOUNCEMENT;
					Hashtable stAnnosetup = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(sPath);
					ArrayList arList = new ArrayList();
					if (stAnnosetup.ContainsKey("mdatAnnouncement"))
					{
						ArrayList arrTmp = ((CAttribute)stAnnosetup["mdatAnnouncement"]).getValues();
						for (int k = 0; k < arrTmp.Count; k++)
						{
							string sStrTmp = arrTmp[k].ToString();
							if (new CAttributeTokenizer(sStrTmp, "&").GetKeyByValue("version", "=") != oDelItem.Cells[3].Text)
							{
								arList.Add(sStrTmp);
							}
						}
					}
					Hashtable hash = new Hashtable();
					// If any values remain the announcement is rewritten with them; if none remain
					// the whole announcement entry is deleted.
					if (arList.Count > 0)
					{
						hash.Add("mdatAnnouncement", new CAttribute("mdatAnnouncement", arList, false));
					}
					if (hash.Count > 0)
					{
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(sPath, hash);
					}
					else
					{
						((DServer)m_oServerNode.DS).Ldap.deleteEntry(sPath);
					}
				}

				// LDAP에서 삭*Package
				string sPathPack = "mdatTag=" + oDelItem.Id + "," + Common.PATH_MEDIA_PACKAGE;
				((DServer)m_oServerNode.DS).Ldap.deleteEntry(sPathPack);

				// Control에서 삭제
				tPackageList.TableModel.Rows.Remove(oDelItem);

				this.Cursor = Cursors.Default;
				// The close is queued, so it can run while the modal message box below is pumping
				// messages; the progress window itself is closed only after OK.
				BeginInvoke(new CloseMessageBoxHandeler(CloseProcessFrm));
				if (DialogResult.OK == MessageBox.Show(this, "Delete package file.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information))
				{
					if (m_oUMSProcessFrm != null)
					{
						m_oUMSProcessFrm.Close();
						m_oUMSProcessFrm = null;
					}
				}

				Trace.WriteLine("SSCP Delete Media File 성공! resultCode[" + result.ResultId + "]");
			}
			// Reqeust Fail
			else
			{
				this.Cursor = Cursors.Default;
				BeginInvoke(new CloseMessageBoxHandeler(CloseProcessFrm));
				Trace.WriteLine("SSCP Delete Media File 실패! resultCode[" + result.ResultId + "]");
				MessageBox.Show(this, "SSCP Delete Media File failed!", "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// Clearing m_oProvider makes the next miDelete_Click subscribe again, and stops later
			// messages from reaching this handler.
			if (m_oProvider != null)
			{
				m_oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
				m_oProvider = null;
			}

			m_bIsDelete = false;
		}

		/// <summary>
		/// Builds one row in column order: number, cluster, ID, version, description, language,
		/// update time, distribution time and service state. The exact texts "in service" and "out
		/// of service" in cell 8 are what the delete, menu and toggle code compare against, so they
		/// must stay in step.
		/// </summary>
		public void ConfigPackageItem(string sNum, string sPrefName, string sPackageId, string sVersion, string sDescription, int nLanguage, string sLastUpdatedTime, string sDistributedTime, bool bIsActive, ArrayList oAnnoList)
		{
			Cell[] cArr = new Cell[9];
			CellStyle style = new CellStyle();
			style.Padding = new CellPadding(10, 0, 0, 0);
			cArr[0] = new Cell(sNum);
			cArr[1] = new Cell(sPrefName);
			cArr[2] = new Cell(sPackageId);
			cArr[3] = new Cell(sVersion);
			cArr[4] = new Cell(sDescription);
			cArr[5] = new Cell(Common.GetMediaLanguage(nLanguage));
            cArr[6] = new Cell(sLastUpdatedTime);
            cArr[7] = new Cell(sDistributedTime);
			if (bIsActive)
			{
				cArr[8] = new Cell("in service");
			}
			else
			{
				cArr[8] = new Cell("out of service");
			}

			RowItem newRowItem = new RowItem(cArr);
			// Id carries the package ID that Event_SSCP_DeleteMSFile uses to build the package DN.
			newRowItem.Id = sPackageId;
			if (bIsActive)
			{
				newRowItem.Cells[8].Image = Properties.Resources.inservice;
			}
			else
			{
				newRowItem.Cells[8].Image = Properties.Resources.outofservice;
			}
			// Announcement tags kept on the row so delete and service toggling can reach the same
			// announcement entries without searching again.
			newRowItem.AnnouncementList = oAnnoList;
			tPackageList.TableModel.Rows.Add(newRowItem);

		}

		/// <summary>
		/// Returns the cn of the first cluster entry whose mdatTag equals sId and has a cn, or ""
		/// when none matches, giving an empty cluster cell.
		/// </summary>
		private string GetPrefName(string sId)
		{
			string strBase = "(&(mdatTag=" + sId + ")(objectClass=mdocMediaCluster))";
			ArrayList aEntry = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strBase, Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE));
			for (int i = 0; i < aEntry.Count; i++)
			{
				CLdapEntry entry = (CLdapEntry)aEntry[i];
				if (entry.Attributes.ContainsKey("cn"))
				{
					return ((CAttribute)entry.Attributes["cn"]).Value;
				}
			}
			return "";
		}

		/// <summary>
		/// Reverse lookup of GetPrefName: the mdatTag of the first cluster with the given cn, or
		/// "".
		/// </summary>
		private string GetPrefId(string sCn)
		{
			string strBase = "(&(cn=" + sCn + ")(objectClass=mdocMediaCluster))";
			ArrayList aEntry = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strBase, Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE));
			for (int i = 0; i < aEntry.Count; i++)
			{
				CLdapEntry entry = (CLdapEntry)aEntry[i];
				if (entry.Attributes.ContainsKey("mdatTag"))
				{
					return ((CAttribute)entry.Attributes["mdatTag"]).Value;
				}
			}
			return "";
		}


		/// <summary>
		/// Also wired to the refresh button and menu item, so a refresh reloads with whatever
		/// filter the combo currently shows.
		/// </summary>
		private void cbPref_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cbPref.SelectedIndex == 0)
			{
				LoadPackageList(MODE_ALL);
			}
			else
			{
				LoadPackageList(MODE_PREF);
			}
		}

		#region EventHadler
		/// <summary>
		/// The upload dialog is modal; the wait cursor set before it is restored in finally whether
		/// the dialog succeeds or throws.
		/// </summary>
		private void btnUpload_Click(object sender, EventArgs e)
		{
            try
            {
                this.Cursor = Cursors.WaitCursor;

                PackageUploadFrm oPackageUploadFrm = new PackageUploadFrm(this, m_oServerNode);
                oPackageUploadFrm.ShowDialog();                
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
		}

		private void PackageManagementFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (m_oServerNode != null)
				((DsForm)m_oServerNode.Forms).RemovePackageManangementFrm();
		}

		/// <summary>
		/// Deletes the first selected package. In-service packages are refused. The request goes to
		/// every connected provider, but only the first provider's responses are subscribed to. The
		/// LDAP and table changes happen later in Event_SSCP_DeleteMSFile, so m_bIsDelete stays
		/// true until then.
		/// </summary>
		private void miDelete_Click(object sender, EventArgs e)
		{
			try
			{
				m_bIsDelete = true;

				if (tPackageList.TableModel.Table.SelectedItems.Length > 0)
				{
					// Stored in the field, not a local, because the response handler needs this
					// exact row.
					m_oSelectedItem = (RowItem)tPackageList.TableModel.Table.SelectedItems[0];

					if (m_oSelectedItem.Cells[8].Text.CompareTo("in service") == 0)
					{
						MessageBox.Show(this, "Can't delete in service package.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
						m_bIsDelete = false;
						return;
					}

					this.Cursor = Cursors.WaitCursor;

					// Cluster name from cell 1.
					m_sPrefName = m_oSelectedItem.Cells[1].Text;

					ArrayList oSearchList = new ArrayList();
					oSearchList.Add(m_sPrefName);

					SscpMediaProvider[] oProviders = ((DServer)m_oServerNode.DS).SscpConnector.getRbtSscpConnections();
					if (oProviders.Length > 0)
					{
						// Subscribes only when no provider is held, so repeated deletes do not
						// stack handlers.
						if (m_oProvider == null)
						{
							m_oProvider = oProviders[0];
							m_oProvider.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent);
						}

						LoadProcessFrm("Processing delete package. It may take a long time. \r\nUntil it will be end, do not take other action or not close this box.");

	                    // Converts the language text shown in cell 5 back to the language code the
	                    // delete request expects.
	                    int nLang = Common.GetMediaLanguageType3(m_oSelectedItem.Cells[5].Text);
	                    Thread.Sleep(1000);

	                    for (int i = 0; i < oProviders.Length; i++)
	                    {
	                        SscpMediaProvider oProvider = oProviders[i];
	                        if (oProvider != null && oProvider.m_oAsyncSscpSession.isConnected)
	                        {
	                            // The request identifies the file by the package version (cell 3)
	                            // and language code; disconnected providers are skipped.
	                            oProvider.SscpReqDeleteMediaFile(5, "", "", m_oSelectedItem.Cells[3].Text, nLang.ToString(), 0);
	                        }
	                    }
					}
					else
					{
						// With no providers nothing is sent, so the cursor and flag are reset here
						// instead of in the response handler.
						this.Cursor = Cursors.Default;
						m_bIsDelete = false;
					}
				}
				else
				{
					m_bIsDelete = false;
				}

			}
			catch (NullReferenceException e1)
			{
				weltedex.debug.DebugView.Debug.println(e1.ToString());
				this.Cursor = Cursors.Default;
				m_bIsDelete = false;
			}
			catch (Exception e3)
			{
				weltedex.debug.DebugView.Debug.println(e3.ToString());
				MessageBox.Show(this, e3.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Cursor = Cursors.Default;
				m_bIsDelete = false;
			}

		}

		/// <summary>
		/// Shown modeless and owned by this control, so the UI thread keeps running and can receive
		/// the delete response.
		/// </summary>
		private void LoadProcessFrm(string sProgressText)
		{
			m_oUMSProcessFrm = new UMSProcessFrm(sProgressText);
			m_oUMSProcessFrm.Show(this);
		}

		/// <summary>
		/// Stops the progress window's animation thread; any failure is ignored because this runs
		/// queued after the delete result is already handled.
		/// </summary>
		private void CloseProcessFrm()
		{
			try
			{
				if (m_oUMSProcessFrm != null)
				{
					m_oUMSProcessFrm.stopProcessThread();
				}
			}
			catch (Exception) { }
		}

		#endregion

		/// <summary>
		/// Menu state by selection: none selected allows upload and refresh only; an in-service row
		/// allows disable but not delete or enable; an out-of-service row allows delete and enable
		/// unless m_bIsDelete is set, when every item is disabled.
		/// </summary>
		private void cmsPackage_Opening(object sender, CancelEventArgs e)
		{
			if (tPackageList.SelectedItems.Length > 0)
			{
				RowItem item = (RowItem)tPackageList.SelectedItems[0];
				if (item.Cells[8].Text.CompareTo("in service") == 0)
				{
					miDelete.Enabled = false;
					miEnableService.Enabled = false;
					miDisableService.Enabled = true;
					miUpload.Enabled = true;
					miRefresh.Enabled = true;
				}
				else
				{
					if (!m_bIsDelete)
					{
						miDelete.Enabled = true;
						miEnableService.Enabled = true;
						miDisableService.Enabled = false;
						miUpload.Enabled = true;
						miRefresh.Enabled = true;
					}
					else
					{
						miUpload.Enabled = false;
						miRefresh.Enabled = false;
						miDelete.Enabled = false;
						miEnableService.Enabled = false;
						miDisableService.Enabled = false;
					}
				}
			}
			else
			{
				miUpload.Enabled = true;
				miRefresh.Enabled = true;
				miDelete.Enabled = false;
				miEnableService.Enabled = false;
				miDisableService.Enabled = false;
			}
		}

		/// <summary>
		/// Scans every cluster and returns the mdatTag of the one whose cn equals sClusterName, or
		/// "" when no cluster matches.
		/// </summary>
		private string GetMediaClusterId(string sClusterName)
		{
			try
			{
				string sName = "";
				string sId = "";
				ArrayList aEntry = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=mdocMediaCluster)", Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE));
				for (int i = 0; i < aEntry.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)aEntry[i];
					if (entry.Attributes.ContainsKey("cn"))
					{
						sName = ((CAttribute)entry.Attributes["cn"]).Value;
					}
					if (entry.Attributes.ContainsKey("mdatTag"))
					{
						sId = ((CAttribute)entry.Attributes["mdatTag"]).Value;
					}
					if (sName.CompareTo(sClusterName) == 0)
					{
						return sId;
					}
				}
				return "";
			}
			catch (Exception e1)
			{
				throw e1;
			}
		}

		/// <summary>
		/// Shared by the enable and disable menu items; the direction comes from the row's current
		/// cell 8 text. It edits the active flags of this package's version in each referenced
		/// announcement, then flips the row's state locally without reloading.
		/// </summary>
		private void miEnableService_Click(object sender, EventArgs e)
		{
			try
			{
				m_bIsDelete = true;

				// The menu only enables these items with a row selected, so index 0 exists when
				// reached from the menu.
				RowItem item = (RowItem)tPackageList.SelectedItems[0];

				m_sPrefName = item.Cells[1].Text;

				SscpMediaProvider oMediaProvider = null;
				SscpProvider oClusterProvider = Common.GetClusterPSProviderList(m_oServerNode, m_sPrefName, 0, 12);
				if (oClusterProvider != null)
				{
					oMediaProvider = (SscpMediaProvider)oClusterProvider;
				}

				Hashtable oAnnoIdHash = new Hashtable();
				for (int i = 0; i < item.AnnouncementList.Count; i++)
				{
					string sTag = item.AnnouncementList[i].ToString();
					string sPath = "mdatTag=" + sTag + "," + Common.PATH_MEDIA_ANNOUNCEMENT;
					Hashtable stAnnosetup = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
					ArrayList arList = new ArrayList();
					if (stAnnosetup.ContainsKey("mdatAnnouncement"))
					{
						ArrayList arrTmp = ((CAttribute)stAnnosetup["mdatAnnouncement"]).getValues();
						bool bOriginalActive = false;
						// When enabling, an announcement that already has a value with
						// "original=0" and "active=1" is skipped entirely and keeps its values
						// unchanged.
						if (item.Cells[8].Text.CompareTo("in service") != 0)
						{
							for (int k = 0; k < arrTmp.Count; k++)
							{
								string sStrTmp = arrTmp[k].ToString();
								if (sStrTmp.Contains("original=0") && sStrTmp.Contains("active=1"))
								{
									bOriginalActive = true;
									break;
								}
							}
							if (bOriginalActive)
							{
								continue;
							}
						}

						// Only values whose version matches the package have their flag swapped,
						// e.g. "active=0&version=2" becomes "active=1&version=2" when enabling
						// version "2"; all others are copied unchanged.
						for (int k = 0; k < arrTmp.Count; k++)
						{
							string sStrTmp = arrTmp[k].ToString();
							// Only values whose version equals this package's version are changed.
							if (new CAttributeTokenizer(sStrTmp, "&").GetKeyByValue("version", "=") == item.Cells[3].Text)
							{
								if (item.Cells[8].Text.CompareTo("in service") == 0)
								{
									sStrTmp = sStrTmp.Replace("active=1", "active=0");
								}
								else
								{
									sStrTmp = sStrTmp.Replace("active=0", "active=1");
								}
							}
							arList.Add(sStrTmp);
						}
					}

					if (stAnnosetup.ContainsKey("mdatTag"))
					{
						string sAnnoId = ((CAttribute)stAnnosetup["mdatTag"]).Value;
						if (!oAnnoIdHash.ContainsKey(sAnnoId))
						{
							oAnnoIdHash.Add(sAnnoId, sAnnoId);
						}
					}

					// The rebuilt list is written back even when the announcement had no
					// mdatAnnouncement values, in which case it is written empty.
					Hashtable hash = new Hashtable();
					hash.Add("mdatAnnouncement", new CAttribute("mdatAnnouncement", arList, false));
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(sPath, hash);
				}

				// The row is updated from its previous state, matching the direction used in the
				// loop above.
				if (item.Cells[8].Text.CompareTo("in service") == 0)
				{
					item.Cells[8].Text = "out of service";
					item.Cells[8].Image = Properties.Resources.outofservice;
				}
				else
				{
					item.Cells[8].Text = "in service";
					item.Cells[8].Image = Properties.Resources.inservice;
				}

				Thread.Sleep(1000);
				MessageBox.Show(this, "Change package service status.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (NullReferenceException e1)
			{
				weltedex.debug.DebugView.Debug.println(e1.ToString());
			}
			catch (Exception e2)
			{
				weltedex.debug.DebugView.Debug.println(e2.ToString());
				MessageBox.Show(this, e2.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// Cleared after both success and caught failure, so the context menu is unlocked
			// either way.
			m_bIsDelete = false;
		}

		/// <summary>
		/// Joins the hashtable keys with commas, e.g. keys 7 and 9 give "7,9" or "9,7", since
		/// Hashtable enumeration order is not defined.
		/// </summary>
		private string GetAnnoIdList(Hashtable oAnnoIdHash)
		{
			int nCnt = 0;
			StringBuilder sb = new StringBuilder();
			foreach (DictionaryEntry de in oAnnoIdHash)
			{
				if (nCnt == 0)
				{
					sb.Append(de.Key);
					nCnt++;
				}
				else
				{
					sb.Append("," + de.Key);
				}
			}
			return sb.ToString();
		}

		private void tPackageList_Click(object sender, EventArgs e)
		{
		}

        private void btnDelete_Load(object sender, EventArgs e)
        {

        }

        private void btnRefresh_Load(object sender, EventArgs e)
        {

        }
	}
}
