/*
 * A dialog that creates or edits a transcoding server cluster entry in an LDAP directory. On open
 * it lists the candidate devices in lvServer, and the user copies servers into the ordered
 * lvPreference list with the add and remove buttons or by double-clicking, then reorders them with
 * up and down. On OK, IsValidate checks the input and the member ids are joined into apatList. The
 * cluster entry is then created or updated, and the matching row in the parent frame's list is
 * added or refreshed. Last, servers that lvPreference reports as new or removed have the cluster
 * id added to or taken off their profile entry. The constructor chosen sets the mode, and the edit
 * constructor depends on the add constructor having filled lvServer first.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using weltedex.share;
using weltedex.ldap;

using static weltedex.debug.DebugView;
using System.Text;

namespace weltedex.ui.services.transcoding.prop
{
	/// <summary>
	/// Summary description for TranscodingServerClusterPropertiesFrm.
	/// </summary>
	public class TranscodingServerClusterPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Source of the DServer whose Ldap object carries out every directory read and write in
		/// this dialog.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;
		/// <summary>
		/// Parent window. Its list control gets a new row in add mode, and its selected row is
		/// updated in modify mode.
		/// </summary>
		private TranscodingServerClusterFrm m_oFrame = null;
		private RibbonStyle.RibbonMenuButton btnAdd;
		private RibbonStyle.RibbonMenuButton btnDelete;
		private RibbonStyle.RibbonMenuButton btnDown;
		private RibbonStyle.RibbonMenuButton btnUp;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label8;
		private weltedex.share.control.CListView lvPreference;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private weltedex.share.control.CListView lvServer;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chIpAddress;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CTextBox tbName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Starts as ctAdd and is switched to ctModify only by the edit constructor. It picks the
		/// create or update branch on OK and decides whether an empty description is deleted.
		/// </summary>
		private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
		/// <summary>
		/// DN of the entry being edited. It stays empty in add mode and is the target of
		/// setPropertyMultiValue in modify mode.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// apatTag value of the cluster, read from the entry in edit mode or set from the new uid
		/// in add mode. It is the value linked into or removed from member profiles, and it stays
		/// empty if an edited entry has no apatTag.
		/// </summary>
		private string m_sCurrentClusterId = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Add-mode constructor. Both modes pass through it, so the device list is always loaded
		/// once.
		/// </summary>
		public TranscodingServerClusterPropertiesFrm(TranscodingServerClusterFrm oParent, MenuNode oServerNode)
		{
			m_oFrame = oParent;
			m_oServerNode = oServerNode;

			// The controls must exist before loadServerList adds rows to lvServer.
			InitializeComponent();

			loadServerList();
			
			// In edit mode this title is replaced straight after by the chained constructor.
			this.Text = "Add a New Transcoding Server Cluster";
			// Marks the empty preference list as the baseline, so every server the user adds later
			// is reported in NewItems.
			lvPreference.addedItems();
		}

		/// <summary>
		/// Edit mode: runs the add-mode constructor first, so lvServer is already filled before the
		/// stored member ids are matched against it.
		/// </summary>
		public TranscodingServerClusterPropertiesFrm(TranscodingServerClusterFrm oParent, MenuNode oServerNode, string sPath) : this(oParent, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = weltedex.comm.ContentType.ctModify;

			this.Text = "Transcoding Server Cluster Properties";

			try
			{
				// Returns the entry's attributes keyed by attribute name, each value a CAttribute.
				Hashtable ht = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(sPath);

				if ( ht.ContainsKey("cn") )
				{
					tbName.Text = ((CAttribute)ht["cn"]).Value;
				}
				if ( ht.ContainsKey("apatList") )
				{
					string sPreferences = ((CAttribute)ht["apatList"]).Value;
					// Stored members are joined by '&' in display order (see the save path), so
					// splitting restores that order. An id with no match among the loaded devices
					// is dropped without notice.
					foreach ( string str in sPreferences.Split('&') )
					{
						for ( int i = 0; i < lvServer.Items.Count ; i++ )
						{
							MnmItem item_s = (MnmItem)lvServer.Items[i];
							if ( item_s.Id.CompareTo(str) == 0 )
							{
								string[] arrsItems = new string[2];
								arrsItems[0] = item_s.SubItems[0].Text;
								arrsItems[1] = item_s.SubItems[1].Text;

								// A copy is added rather than the lvServer item itself, so the
								// device stays in the left list.
								MnmItem mnm_item = new MnmItem(arrsItems, item_s.Entry);
								mnm_item.Id = item_s.Id;

								lvPreference.Items.Add(mnm_item);

								break;
							}
						}
					}
				}
				// Kept as the cluster id used when linking and unlinking member profiles on save.
				if ( ht.ContainsKey("apatTag") )
				{
					m_sCurrentClusterId = ((CAttribute)ht["apatTag"]).Value;
				}

				if ( ht.ContainsKey("description") )
				{
					tbDescription.Text = ((CAttribute)ht["description"]).Value;
				}

				// Called after the stored members are loaded so they count as the baseline; only
				// items added or removed after this point appear in NewItems and RemoveItems when
				// saving.
				lvPreference.addedItems();
			}
			catch (Exception exception)
			{
				// Any failure while reading the entry propagates to the caller, so the dialog is
				// not constructed.
				throw exception;
			}
		}

		/// <summary>
		/// Queries the devices matching the filter below under PATH_DEVICES and adds one lvServer
		/// row per entry, with name and IP columns, its id set as Id and the entry attached.
		/// </summary>
		private void loadServerList()
		{
			try
			{
				// Builds "(&(apatModelT=17)(objectClass=apocDevice))", an LDAP AND of two equality
				// tests.
				string sFilter = "(&(apatModelT=" + 17 + ")(objectClass=apocDevice))";
				ArrayList list = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);
				for ( int i = 0 ; i < list.Count ; i++ )
				{
					CLdapEntry entry = (CLdapEntry)list[i];
					string[] arrsItems = new string[2];
					string sId = "";
					string name = "";
					// Both apatTag and cn are read without a key check, so a device entry lacking
					// either one throws and aborts loading the whole list.
					sId = ((CAttribute)entry.Attributes["apatTag"]).Value;
					name = ((CAttribute)entry.Attributes["cn"]).Value;
					string ip = "";
					// The IPv4 address takes precedence; the IPv6 address is shown only when no
					// IPv4 attribute is present.
					if ( entry.Attributes.ContainsKey("apatIpAddress") )
					{
						ip = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
					}
					else if ( entry.Attributes.ContainsKey("apatIp6Address") )
					{
						ip = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;
					}
					if ( entry.Attributes.ContainsKey("transatProfileRef") )
					{
						// When a profile reference exists, its RDN value replaces apatTag as the
						// item id. That id is what gets stored in apatList and used to build the
						// profile DN on save.
						sId = weltedex.comm.Common.GetRdnValue(((CAttribute)entry.Attributes["transatProfileRef"]).Value);
					}
					
					arrsItems[0] = name;
					arrsItems[1] = ip;

					// The directory entry travels with the item, so copies made for lvPreference
					// keep a reference to it.
					MnmItem item = new MnmItem(arrsItems, entry);
					item.Id = sId;
					lvServer.Items.Add(item);
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}

		/// <summary>
		/// Returns true when a server with this id is already in the cluster list. The comparison
		/// is ordinal and case-sensitive through CompareTo.
		/// </summary>
		private bool IsRegServer(string sId)
		{
			// Linear scan over the cluster list, stopping at the first match.
			for ( int i = 0; i < lvPreference.Items.Count ; i++ )
			{
				MnmItem item_s = (MnmItem)lvPreference.Items[i];
				if ( item_s.Id.CompareTo(sId) == 0 )
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Also wired to double-click on lvServer, so double-clicking a device adds the current
		/// selection.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, the user is warned and no item is added.
			if ( lvServer.SelectedItems.Count == 0 )
			{
				MessageBox.Show(this, "Select Transcoding server.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Already-listed servers get a warning each but do not stop the loop, so the other
			// selected servers are still added.
			for ( int i = 0 ; i < lvServer.SelectedItems.Count ; i++ )
			{
				MnmItem item_s = (MnmItem)lvServer.SelectedItems[i];

				if ( IsRegServer(item_s.Id) == true )
				{
					MessageBox.Show(this, "Already Transcoding server(" + item_s.Text + ") registered.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
			    	string[] arrsItems = new string[2];
					arrsItems[0] = item_s.SubItems[0].Text;
					arrsItems[1] = item_s.SubItems[1].Text;

					// A fresh item is built rather than moving the original, so the server stays
					// in lvServer and can be seen in both lists.
					MnmItem item = new MnmItem(arrsItems, item_s.Entry);
					item.Id = item_s.Id;
					
					lvPreference.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Also wired to double-click on lvPreference, so double-clicking a member removes the
		/// selected members.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if ( lvPreference.SelectedItems.Count == 0 )
			{
				MessageBox.Show(this, "Select Transcoding server.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Always removes SelectedItems[0], because removing an item shrinks the selection;
			// indexing forward would skip entries.
			while ( lvPreference.SelectedItems.Count > 0 )
			{
				MnmItem item_s = (MnmItem)lvPreference.SelectedItems[0];

				string[] arrsItems = new string[2];
				arrsItems[0] = item_s.SubItems[0].Text;
				arrsItems[1] = item_s.SubItems[1].Text;
				MnmItem item = new MnmItem(arrsItems, item_s.Entry);
				item.Id = item_s.Id;

				lvPreference.Items.Remove(item_s);
			}
		}

		/// <summary>
		/// Moves only the first selected member up one place by swapping it with the item above.
		/// Example: in [A, B, C] with C selected, the list becomes [A, C, B] and index 1 is
		/// selected.
		/// </summary>
		private void btnUp_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (lvPreference.SelectedItems.Count > 0)
				{
					int nSelIndex = lvPreference.SelectedItems[0].Index;
					// The top item has nowhere to go, and the check also keeps nSelIndex-1 from
					// becoming -1.
					if (nSelIndex == 0)
						return;

					MnmItem oParamItem = (MnmItem)lvPreference.Items[nSelIndex];
					string[] arrsItems = new string[2];
					arrsItems[0] = oParamItem.SubItems[0].Text;
					arrsItems[1] = oParamItem.SubItems[1].Text;
					MnmItem oBasicItem = new MnmItem(arrsItems, oParamItem.Entry);
					oBasicItem.Id = oParamItem.Id;

					MnmItem oPictermParamItem = (MnmItem)lvPreference.Items[nSelIndex-1];
					arrsItems[0] = oPictermParamItem.SubItems[0].Text;
					arrsItems[1] = oPictermParamItem.SubItems[1].Text;
					MnmItem oPictermBasicItem = new MnmItem(arrsItems, oPictermParamItem.Entry);
					oPictermBasicItem.Id = oPictermParamItem.Id;
					
					// Both neighbours are rebuilt as new items before being written back. The
					// selection is then moved to the new position so that repeated clicks keep
					// moving the same server.
					lvPreference.Items[nSelIndex] = oPictermBasicItem;
					lvPreference.Items[nSelIndex-1] = oBasicItem;
					lvPreference.Items[nSelIndex-1].Selected = true;
				}
			}
			catch (Exception exception)
			{
				// Any error is shown to the user with the full exception text; the list is left as
				// it stands at that point.
				MessageBox.Show(exception.ToString());
			}
		}

		/// <summary>
		/// Mirror of btnUp_Click. Example: in [A, B, C] with A selected, the list becomes [B, A, C]
		/// and index 1 is selected.
		/// </summary>
		private void btnDown_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The last item cannot move down; the index check stops nSelIndex+1 from going out
				// of range.
				if (lvPreference.SelectedItems.Count > 0 && lvPreference.SelectedItems[0].Index < lvPreference.Items.Count-1)
				{
					int nSelIndex = lvPreference.SelectedItems[0].Index;
					MnmItem oParamItem = (MnmItem)lvPreference.Items[nSelIndex];
					string[] arrsItems = new string[2];
					arrsItems[0] = oParamItem.SubItems[0].Text;
					arrsItems[1] = oParamItem.SubItems[1].Text;
					MnmItem oBasicItem = new MnmItem(arrsItems, oParamItem.Entry);
					oBasicItem.Id = oParamItem.Id;

					MnmItem oPictermParamItem = (MnmItem)lvPreference.Items[nSelIndex+1];
					arrsItems[0] = oPictermParamItem.SubItems[0].Text;
					arrsItems[1] = oPictermParamItem.SubItems[1].Text;
					MnmItem oPictermBasicItem = new MnmItem(arrsItems, oPictermParamItem.Entry);
					oPictermBasicItem.Id = oPictermParamItem.Id;

					lvPreference.Items[nSelIndex] = oPictermBasicItem;
					lvPreference.Items[nSelIndex+1] = oBasicItem;
					lvPreference.Items[nSelIndex+1].Selected = true;
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.ToString());
			}
		}
		/// <summary>
		/// Runs the checks in order and stops at the first failure, showing a warning and returning
		/// false, so only one problem is reported per click.
		/// </summary>
		private bool IsValidate()
		{
			if ( tbName.Text.Length == 0 )
			{
				System.Windows.Forms.MessageBox.Show(this, "Please enter to Transcoding server cluster name.", "Warning", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}

			// Names that Common.IsSpecificChar rejects are refused before any directory lookup.
			if ( weltedex.comm.Common.IsSpecificChar(tbName.Text) )
			{
				System.Windows.Forms.MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a profile!", "Warning", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}

			// A cluster must have at least one member server.
			if ( !(lvPreference.Items.Count > 0) )
			{
				System.Windows.Forms.MessageBox.Show(this, "Please enter to Transcoding server cluster.", "Warning", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}

			// The duplicate-name lookup runs only when the name was edited, so saving an unchanged
			// name does not match the entry against itself.
			if ( tbName.isChanged() && weltedex.comm.Common.IsDuplicateName(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_TRANSCODING_CLUSTER, "cn", tbName.Text) )
			{
				System.Windows.Forms.MessageBox.Show(this, "Already exist same name '" + tbName.Text + "'.", "Warning", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				tbName.Focus();
				return false;
			}

			return true;
		}
		/// <summary>
		/// Saves the dialog: validate, build the attribute table, create or update the cluster,
		/// then link and unlink member profiles, and close only when every step before the close
		/// has passed.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A failed validation returns here with the dialog left open for correction.
				if (this.IsValidate() == true)
				{
					// If no control changed, the dialog closes without writing anything.
					if (weltedex.comm.Common.isChangedControl(this) == false)
					{
						this.Close();
						return;
					}
				
					// Get a Transcoding preference

					Hashtable ht = new Hashtable();
					// Example: ids A, B, C in list order are stored as "A&B&C". No separator comes
					// before the first id.
					StringBuilder osPreferenceUid = new StringBuilder();
					for ( int i = 0 ; i < lvPreference.Items.Count ; i++ )
					{
						if ( i > 0 )
							osPreferenceUid.Append("&"); // Split

						osPreferenceUid.Append(((MnmItem)lvPreference.Items[i]).Id);
					}
					
					// isUpdateAttribute uses the mode and the control's state to decide whether
					// the attribute goes into ht, so in modify mode unchanged fields can be left
					// out of the update.
					if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, lvPreference))
					{
						ht.Add("apatList", new CAttribute("apatList", osPreferenceUid.ToString()));
					}

					if ( weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbName) )
					{
						ht.Add("cn", new CAttribute("cn", tbName.Text));
					}

					if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbDescription))
					{
						// An empty description is left out when adding; when modifying it is sent
						// as a delete, so the stored value is cleared.
						if ( tbDescription.Text.Length > 0 )
						{
							ht.Add("description", new CAttribute("description", tbDescription.Text));
						}
						else if ( m_oContentType == weltedex.comm.ContentType.ctModify )
						{
							ht.Add("description", new CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
						}
					}
			
					if ( m_oContentType == weltedex.comm.ContentType.ctAdd )
					{
						// A new uid is fetched for the cluster. It names the entry and is also the
						// value later linked from each member profile, so it must be set before
						// the member loops run.
						string KEY = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getUid(weltedex.comm.Common.PATH_TRANSCODING_CLUSTER, "(apatTag=*)", "apatTag");
						ht.Add("apatTag", new CAttribute("apatTag", KEY));
						// Creates the cluster entry under PATH_TRANSCODING_CLUSTER, named by
						// apatTag=KEY, with ht as its attributes. The returned entry is attached
						// to the new parent row.
						CLdapEntry entry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry(weltedex.comm.Common.PATH_TRANSCODING_CLUSTER, "apatTag", KEY, "apocPreference", ht);

						string[] arrsItems = new string[3];
						// The first column of the parent list is a running number, one past the
						// current count.
						arrsItems[0] = (m_oFrame.GetLvControl().Items.Count + 1).ToString();
						arrsItems[1] = tbName.Text;
						arrsItems[2] = tbDescription.Text;

						MnmItem item = new MnmItem(arrsItems, entry);
						m_oFrame.GetLvControl().Items.Add(item);

						// Stored so the profile loops below link members to the newly created
						// cluster.
						m_sCurrentClusterId = KEY;
					}
					else if ( m_oContentType == weltedex.comm.ContentType.ctModify )
					{
						((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, ht);

						// Assumes the parent list still has the edited row selected.
						// SelectedItems[0] throws if nothing is selected, so the null check does
						// not cover that case.
						MnmItem item = (MnmItem)m_oFrame.GetLvControl().SelectedItems[0];
						if ( item != null )
						{
							item.SubItems[1].Text = tbName.Text;
							item.SubItems[2].Text = tbDescription.Text;
						}
					}
					
					// Each newly added server gets the cluster id written to its profile entry. A
					// failure is only logged, so the remaining servers are still linked.
					for ( int i = 0 ; i < lvPreference.NewItems.Count ; i++ )
					{
						MnmItem item = (MnmItem)lvPreference.NewItems[i];
						
						try
						{
							Hashtable profile_ht = new Hashtable();
							profile_ht.Add("cmatPrefProfileId", new CAttribute("cmatPrefProfileId", m_sCurrentClusterId));
							((weltedex.comm.DServer)m_oServerNode.DS).Ldap.addProperty("apatTag=" + item.Id + "," + weltedex.comm.Common.PATH_TRANSCODING_PROFILE, profile_ht);
						}
						catch ( Exception exception )
						{
							Debug.println(exception.ToString());
						}
					}
					
					// Removed servers have only this cluster's id value taken off
					// cmatPrefProfileId; any other values stay.
					for ( int i = 0 ; i < lvPreference.RemoveItems.Count ; i++ )
					{
						MnmItem item = (MnmItem)lvPreference.RemoveItems[i];
						
						try
						{
							((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty("apatTag=" + item.Id + "," + weltedex.comm.Common.PATH_TRANSCODING_PROFILE, "cmatPrefProfileId", m_sCurrentClusterId);
						}
						catch ( Exception exception )
						{
							Debug.println(exception.ToString());
						}
					}

					// Reached only after the entry write succeeds; a thrown error skips it and
					// keeps the dialog open.
					this.Close();
				}
			}
			catch (Exception exception)
			{
				// Errors from the create or update land here. They are logged and shown briefly,
				// and the dialog stays open.
				Debug.println(exception.ToString());
				MessageBox.Show(exception.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only on an explicit Dispose; base.Dispose runs in both
			// cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnAdd = new RibbonStyle.RibbonMenuButton();
			this.btnDelete = new RibbonStyle.RibbonMenuButton();
			this.btnDown = new RibbonStyle.RibbonMenuButton();
			this.btnUp = new RibbonStyle.RibbonMenuButton();
			this.label4 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lvPreference = new weltedex.share.control.CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.lvServer = new weltedex.share.control.CListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chIpAddress = new System.Windows.Forms.ColumnHeader();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.tbName = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnAdd
			// 
			this.btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
			this.btnAdd.BackColor = System.Drawing.Color.Transparent;
			this.btnAdd.ColorBase = System.Drawing.Color.FromArgb(((System.Byte) (186)), ((System.Byte) (209)), ((System.Byte) (240)));
			this.btnAdd.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte) (152)), ((System.Byte) (187)), ((System.Byte) (213)));
			this.btnAdd.ColorOn = System.Drawing.Color.FromArgb(((System.Byte) (255)), ((System.Byte) (214)), ((System.Byte) (78)));
			this.btnAdd.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte) (196)), ((System.Byte) (177)), ((System.Byte) (118)));
			this.btnAdd.ColorPress = System.Drawing.Color.FromArgb(((System.Byte) (255)), ((System.Byte) (128)), ((System.Byte) (0)));
			this.btnAdd.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte) (128)), ((System.Byte) (64)), ((System.Byte) (0)));
			this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAdd.FadingSpeed = 20;
			this.btnAdd.FlatAppearance.BorderSize = 0;
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.btnAdd.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnAdd.Image = ((System.Drawing.Image)(Properties.Resources.forward));
			this.btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Center;
			this.btnAdd.ImageOffset = 2;
			this.btnAdd.IsPressed = false;
			this.btnAdd.KeepPress = false;
			this.btnAdd.Location = new System.Drawing.Point(235, 159);
			this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Radius = 8;
			this.btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.All;
			this.btnAdd.Size = new System.Drawing.Size(22, 22);
			this.btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnAdd.SplitDistance = 0;
			this.btnAdd.TabIndex = 73;
			this.btnAdd.Title = "";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.ColorBase = System.Drawing.Color.FromArgb(((System.Byte) (186)), ((System.Byte) (209)), ((System.Byte) (240)));
			this.btnDelete.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte) (152)), ((System.Byte) (187)), ((System.Byte) (213)));
			this.btnDelete.ColorOn = System.Drawing.Color.FromArgb(((System.Byte) (255)), ((System.Byte) (214)), ((System.Byte) (78)));
			this.btnDelete.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte) (196)), ((System.Byte) (177)), ((System.Byte) (118)));
			this.btnDelete.ColorPress = System.Drawing.Color.FromArgb(((System.Byte) (255)), ((System.Byte) (128)), ((System.Byte) (0)));
			this.btnDelete.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte) (128)), ((System.Byte) (64)), ((System.Byte) (0)));
			this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDelete.FadingSpeed = 20;
			this.btnDelete.FlatAppearance.BorderSize = 0;
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.btnDelete.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnDelete.Image = ((System.Drawing.Image)(Properties.Resources.back));
			this.btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Center;
			this.btnDelete.ImageOffset = 2;
			this.btnDelete.IsPressed = false;
			this.btnDelete.KeepPress = false;
			this.btnDelete.Location = new System.Drawing.Point(235, 182);
			this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Radius = 8;
			this.btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.All;
			this.btnDelete.Size = new System.Drawing.Size(22, 22);
			this.btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnDelete.SplitDistance = 0;
			this.btnDelete.TabIndex = 72;
			this.btnDelete.Title = "";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnDown
			// 
			this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
			this.btnDown.BackColor = System.Drawing.Color.Transparent;
			this.btnDown.ColorBase = System.Drawing.Color.FromArgb(((System.Byte) (186)), ((System.Byte) (209)), ((System.Byte) (240)));
			this.btnDown.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte) (152)), ((System.Byte) (187)), ((System.Byte) (213)));
			this.btnDown.ColorOn = System.Drawing.Color.FromArgb(((System.Byte) (255)), ((System.Byte) (214)), ((System.Byte) (78)));
			this.btnDown.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte) (196)), ((System.Byte) (177)), ((System.Byte) (118)));
			this.btnDown.ColorPress = System.Drawing.Color.FromArgb(((System.Byte) (255)), ((System.Byte) (128)), ((System.Byte) (0)));
			this.btnDown.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte) (128)), ((System.Byte) (64)), ((System.Byte) (0)));
			this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDown.FadingSpeed = 20;
			this.btnDown.FlatAppearance.BorderSize = 0;
			this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.btnDown.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDown.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnDown.Image = ((System.Drawing.Image)(Properties.Resources.down));
			this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Center;
			this.btnDown.ImageOffset = 2;
			this.btnDown.IsPressed = false;
			this.btnDown.KeepPress = false;
			this.btnDown.Location = new System.Drawing.Point(444, 75);
			this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDown.Name = "btnDown";
			this.btnDown.Radius = 8;
			this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.All;
			this.btnDown.Size = new System.Drawing.Size(22, 22);
			this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnDown.SplitDistance = 0;
			this.btnDown.TabIndex = 75;
			this.btnDown.Title = "";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
			this.btnUp.BackColor = System.Drawing.Color.Transparent;
			this.btnUp.ColorBase = System.Drawing.Color.FromArgb(((System.Byte) (186)), ((System.Byte) (209)), ((System.Byte) (240)));
			this.btnUp.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte) (152)), ((System.Byte) (187)), ((System.Byte) (213)));
			this.btnUp.ColorOn = System.Drawing.Color.FromArgb(((System.Byte) (255)), ((System.Byte) (214)), ((System.Byte) (78)));
			this.btnUp.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte) (196)), ((System.Byte) (177)), ((System.Byte) (118)));
			this.btnUp.ColorPress = System.Drawing.Color.FromArgb(((System.Byte) (255)), ((System.Byte) (128)), ((System.Byte) (0)));
			this.btnUp.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte) (128)), ((System.Byte) (64)), ((System.Byte) (0)));
			this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnUp.FadingSpeed = 20;
			this.btnUp.FlatAppearance.BorderSize = 0;
			this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.btnUp.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnUp.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnUp.Image = ((System.Drawing.Image)(Properties.Resources.go_up));
			this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Center;
			this.btnUp.ImageOffset = 2;
			this.btnUp.IsPressed = false;
			this.btnUp.KeepPress = false;
			this.btnUp.Location = new System.Drawing.Point(420, 75);
			this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
			this.btnUp.Name = "btnUp";
			this.btnUp.Radius = 8;
			this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.All;
			this.btnUp.Size = new System.Drawing.Size(22, 22);
			this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnUp.SplitDistance = 0;
			this.btnUp.TabIndex = 74;
			this.btnUp.Title = "";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (64)), ((System.Byte) (64)), ((System.Byte) (64)));
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.label4.ForeColor = System.Drawing.Color.White;
			this.label4.Location = new System.Drawing.Point(266, 100);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(200, 16);
			this.label4.TabIndex = 71;
			this.label4.Text = "Transcoding Server Cluster";
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (64)), ((System.Byte) (64)), ((System.Byte) (64)));
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.label8.ForeColor = System.Drawing.Color.White;
			this.label8.Location = new System.Drawing.Point(26, 100);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(200, 16);
			this.label8.TabIndex = 70;
			this.label8.Text = "Transcoding Servers";
			// 
			// lvPreference
			// 
			this.lvPreference.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.lvPreference.FullRowSelect = true;
			this.lvPreference.GridLines = true;
			this.lvPreference.IsSubItemNotChanged = false;
			this.lvPreference.Location = new System.Drawing.Point(266, 116);
			this.lvPreference.Name = "lvPreference";
			this.lvPreference.Size = new System.Drawing.Size(200, 128);
			this.lvPreference.TabIndex = 69;
			this.lvPreference.UseCompatibleStateImageBehavior = false;
			this.lvPreference.View = System.Windows.Forms.View.Details;
			this.lvPreference.DoubleClick += new System.EventHandler(this.btnDelete_Click);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "IP Address";
			this.columnHeader2.Width = 115;
			// 
			// lvServer
			// 
			this.lvServer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chIpAddress});
			this.lvServer.FullRowSelect = true;
			this.lvServer.GridLines = true;
			this.lvServer.IsSubItemNotChanged = false;
			this.lvServer.Location = new System.Drawing.Point(26, 116);
			this.lvServer.Name = "lvServer";
			this.lvServer.Size = new System.Drawing.Size(200, 128);
			this.lvServer.TabIndex = 68;
			this.lvServer.UseCompatibleStateImageBehavior = false;
			this.lvServer.View = System.Windows.Forms.View.Details;
			this.lvServer.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 80;
			// 
			// chIpAddress
			// 
			this.chIpAddress.Text = "IP Address";
			this.chIpAddress.Width = 115;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(247, 261);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 67;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(167, 261);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 66;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(141, 44);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(325, 21);
			this.tbDescription.TabIndex = 65;
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(141, 20);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(325, 21);
			this.tbName.TabIndex = 63;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(26, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 12);
			this.label2.TabIndex = 64;
			this.label2.Text = "Description";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(26, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(83, 12);
			this.label1.TabIndex = 62;
			this.label1.Text = "Cluster Name";
			// 
			// TranscodingServerClusterPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(488, 303);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.lvPreference);
			this.Controls.Add(this.lvServer);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "TranscodingServerClusterPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Transcoding Server Cluster Properties";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
