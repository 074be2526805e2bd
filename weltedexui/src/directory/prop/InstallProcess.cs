/*
 * Runs multi-step maintenance on a cluster of LDAP directory servers, using LDAP and control-port
 * commands sent through CSocketMgr. The supported jobs are installing a new directory,
 * resynchronizing one from a source, LDIF export and import, removing a directory and changing a
 * directory's LDAP port. A caller builds an instance with the owning form and an ET_ constant,
 * supplies host data through the Set methods, registers a progress receiver and calls Execute,
 * which runs the chosen workflow. The workflows copy data through LDIF files, restart slapd and
 * slurpd in a fixed stop/start order and rewrite replica entries on peers. Cluster call managers
 * are locked through CmClusterLock around data changes, and UI work is marshalled to the owning
 * form by prvRunOn.
 */
using System;
using weltedex.share;
using weltedex.ldap;
using weltedex.debug;
using weltedex.ui.util;
using http;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using weltedex.comm;

namespace weltedex.ui.directory.prop
{
	public class InstallProcess
	{
		/// <summary>
		/// Selectors for Execute. The value given to a constructor decides which workflow runs and
		/// which owner form it relies on: install and modify use the properties form, synchronize
		/// uses SynchronizeFrm, and export, import and remove use ProgressDialog.
		/// </summary>
		public const int ET_INSTALL  = 0;  
		public const int ET_SYNCHRONIZE  = 1;  
		public const int ET_LDIF_EXPORT  = 2;  
		public const int ET_LDIF_IMPORT  = 3;  
		public const int ET_REMOVE_DIRECTORY = 4;  
		public const int ET_MODIFY_DIRECTORY = 5;
		/// <summary>
		/// Model-type values stored into m_nModelT by SetDestinationServerInfo; the model-specific
		/// commands in this class test m_sModelName instead.
		/// </summary>
		public const int MT_MC = 0;
		public const int MT_IPNEXT = 1;
		/// <summary>
		/// With REMOVE_ADD, the import branch of Execute deletes every entry under the base DN
		/// first. ADD_ONLY makes ImportDirectoryServer use the add-only import mode. UPDATE_ADD is
		/// the default and uses the library's default import call.
		/// </summary>
		public const int LDIF_IMPORT_UPDATE_ADD  = 0;  
		public const int LDIF_IMPORT_REMOVE_ADD  = 1;  
		public const int LDIF_IMPORT_ADD_ONLY  = 2;
		
		/// <summary>
		/// Tree node whose DS object is cast to DServer to reach the LDAP connection, the IP
		/// version and the storage type used throughout.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;
		
		/// <summary>
		/// Only one of these three owner forms is set, depending on the constructor; the others
		/// stay null, and each Execute branch checks or relies on the one its workflow needs.
		/// </summary>
		private SmartDirectoryClusterPropertiesFrm m_oParent = null;
		private SynchronizeFrm  m_oSyncFrm = null;
		private ProgressDialog m_oProgressFrm = null;
		
		private int m_nExecuteT = ET_INSTALL;
		
		/// <summary>
		/// Source server settings filled by SetSourceServerInfo; export, import, install and
		/// synchronize all read them.
		/// </summary>
		private string m_sSrcHost = "";
		private int    m_nSrcLdapPort = 389;
		private int    m_nSrcCtrlPort = 80;
		private string m_sSrcUserDn = "";
		private string m_sSrcUserPassword = "";
		private string m_sSrcFtpId = "root";
		private string m_sSrcFtpPwd = "router";
		
		private int    m_nModelT = MT_IPNEXT;
		private string m_sModelName = "";
		
		/// <summary>
		/// Destination settings from SetDestinationServerInfo: the host that install adds,
		/// synchronize refreshes, remove takes out and modify changes.
		/// </summary>
		private string m_sDestHost = "";
		private int    m_nDestCtrlPort = 80;
		private int    m_nDestLdapPort = 389;
		private string m_sDestUserDn = "";
		private string m_sDestUserPassword = "";
		private int    m_nDestFtpPort = 21;
		private string m_sDestFtpUserId = "";
		private string m_sDestFtpUserPassword = "";
		private bool   m_bPassive = true;
		/// <summary>
		/// Local folder that receives the exported LDIF during install and synchronize; it is
		/// created on demand before each export.
		/// </summary>
		private string TEMP_DIR = weltedex.comm.Common.SMM_FOLDER +"\\tmp\\";
		/// <summary>
		/// Multicast progress delegate built by AddProgressReceiver; prvNotifyProgress invokes it
		/// directly.
		/// </summary>
		private DefeatProgressEvent m_oDefeatProgressEvent;
		
		/// <summary>
		/// Previous LDAP settings of the destination; ExecuteModifyDirectroy puts the old port into
		/// the replica URLs it deletes on each peer.
		/// </summary>
		private string m_sOldLdapPort = "";
		private string m_sOldLdapUser = "";
		private string m_sOldLdapPassword = "";
		
		/// <summary>
		/// Directory list handed in through SetSmartDirectoryList and walked by the modify
		/// workflow.
		/// </summary>
		private ArrayList m_oDirectroyList = null;
		private string m_sFileNamePath = "";
		private int	m_nLdifImportType = LDIF_IMPORT_UPDATE_ADD;
		
		
		/// <summary>
		/// Call managers found by InitCmClusterList. Each item keeps an address, a control-port
		/// string and the ftp id and password joined by '&amp;'.
		/// </summary>
		private ArrayList m_oCmClusterList = new ArrayList();
		
		/// <summary>
		/// Handler registered on the CLDIF instance that is currently exporting or importing, kept
		/// so its finally block can unregister it.
		/// </summary>
		private weltedex.ldap.DefeatLdifEvent m_oLdifEvent = null;
		
		/// <summary>
		/// Owner is the properties form, used for install and modify. The cluster list is read from
		/// LDAP right away, so the node must already hold a DServer with a working LDAP connection;
		/// otherwise the error is only logged and the list stays empty.
		/// </summary>
		public InstallProcess(SmartDirectoryClusterPropertiesFrm oParent,  weltedex.share.MenuNode oServerNode, int nExecuteType)
		{
			m_oParent = oParent;
			m_nExecuteT = nExecuteType;
			m_oServerNode = oServerNode;
			InitCmClusterList();
		}
		
		/// <summary>
		/// Owner is the synchronize form; the ET_SYNCHRONIZE branch reads its directory list and
		/// buttons.
		/// </summary>
		public InstallProcess(SynchronizeFrm oSyncFrm,  weltedex.share.MenuNode oServerNode, int nExecuteType)
		{
			m_oSyncFrm = oSyncFrm;
			m_nExecuteT = nExecuteType;
			m_oServerNode = oServerNode;    
			InitCmClusterList();	     	
		}

		/// <summary>
		/// Owner is a progress dialog. sFilePath is the LDIF file to export or import, and
		/// nLdifImportType is one of the LDIF_IMPORT constants.
		/// </summary>
		public InstallProcess(ProgressDialog oProgressFrm,  weltedex.share.MenuNode oServerNode, int nExecuteType, string sFilePath, int nLdifImportType)
		{
			m_oProgressFrm = oProgressFrm;
			m_nExecuteT = nExecuteType;
			m_sFileNamePath = sFilePath;
			m_nLdifImportType = nLdifImportType;
			m_oServerNode = oServerNode;
			InitCmClusterList();
		}
		
		/// <summary>
		/// Only stores values and opens no connection. It must be called before Execute for every
		/// workflow that reads the source fields.
		/// </summary>
		public void SetSourceServerInfo( string sHost, int nLdapPort, int nCtrlPort, string sFtpId, string sFtpPwd, string sUserDn, string sUserPassword)
		{
			m_sSrcHost = sHost;
			m_nSrcLdapPort = nLdapPort;
			m_nSrcCtrlPort = nCtrlPort;
			m_sSrcUserDn = sUserDn;
			m_sSrcUserPassword = sUserPassword;
			m_sSrcFtpId = sFtpId;
			m_sSrcFtpPwd = sFtpPwd;
		} 
		
		/// <summary>
		/// Only stores values. The FTP id and password become the CSocketMgr credentials for every
		/// command sent to the destination host.
		/// </summary>
		public void SetDestinationServerInfo( string sHost, int nLdapPort, string sUserDn, string sUserPassword, int nCtrlPort, int nFtpPort, string sFtpUserId, string sFtpUserPassword, bool isPassive, int nModelT)
		{
			m_sDestHost = sHost;
			m_nDestLdapPort = nLdapPort;
			m_sDestUserDn = sUserDn;
			m_sDestUserPassword = sUserPassword;
			m_nDestCtrlPort = nCtrlPort;
			m_nDestFtpPort = nFtpPort;
			m_sDestFtpUserId = sFtpUserId;
			m_sDestFtpUserPassword = sFtpUserPassword;
			m_bPassive = isPassive;
			m_nModelT = nModelT;
		} 
		
		/// <summary>
		/// The old values are kept as strings; the port is concatenated directly into the replica
		/// URL that the modify workflow removes.
		/// </summary>
		public void SetOldDestinationServerInfo( string sOldLdapPort, string sOldLdapUser, string sOldLdapPassword)
		{
			m_sOldLdapPort = sOldLdapPort;
			m_sOldLdapUser = sOldLdapUser; 
			m_sOldLdapPassword = sOldLdapPassword;
		}
		
		public void SetSmartDirectoryList(ArrayList oServerList)
		{
			m_oDirectroyList = oServerList;
		}
		public void setModelName(string sModelName)
		{
			m_sModelName = sModelName;
		}
		
		/// <summary>
		/// Searches every apocDirectory entry under the global path and parses its apatProps as
		/// '&amp;'-separated key=value pairs. Entries whose user.input.ip has the same IP version
		/// as the connected server are kept. An empty ctrl.port becomes 80, and an empty or missing
		/// ftp id or password falls back to fixed defaults. Any exception stops the scan and is
		/// only logged, so the list can be left partly filled.
		/// </summary>
		private void InitCmClusterList()
		{
			try
			{
				m_oCmClusterList.Clear();
				
				ArrayList oDirectoryList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=apocDirectory)", Common.PATH_GLOBAL);				
				for(int  i=0; i < oDirectoryList.Count; i++)
				{
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry) oDirectoryList[i];
					string sIpAddress = "";
					
					if(oEntry.Attributes.ContainsKey("apatProps"))
					{
						string sApatProps = ((CAttribute)oEntry.Attributes["apatProps"]).Value;
						CAttributeTokenizer oToken = new CAttributeTokenizer(sApatProps, "&");
						
						sIpAddress = oToken.GetKeyByValue("user.input.ip", "=");
						
						// IsValidIPAddress returns the address's IP version, so an IPv4 server
						// collects only IPv4 call managers and an IPv6 server only IPv6 ones.
						if( Common.IsValidIPAddress(sIpAddress) == ((DServer)m_oServerNode.DS).IpVersion)
						{
							string sCtrlPort = oToken.GetKeyByValue("ctrl.port", "=");
							if(sCtrlPort.CompareTo("")==0)
								sCtrlPort = "80";
							string sFtpId = oToken.GetKeyByValue("ftp.id", "="); 
							if(sFtpId == null || sFtpId.CompareTo("") == 0)
								sFtpId = "root";
							
							string sFtpPwd = oToken.GetKeyByValue("ftp.pwd", "=");
							if(sFtpPwd == null || sFtpPwd.CompareTo("") == 0)
								sFtpPwd = "router";
								
							weltedex.share.ListObject oObject = new ListObject(sIpAddress, sCtrlPort);
							// Credentials are stored as one string joined by '&', which
							// CmClusterLock splits again; for example, id adm and password pw are
							// stored as "adm&pw".
							oObject.SetData(sFtpId +"&"+sFtpPwd); 
							m_oCmClusterList.Add(oObject);
						}
					}   
				}
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());  	
			}
		}
		/// <summary>
		/// Runs the workflow chosen at construction on the calling thread. An abort of that thread
		/// is caught and reported as a cancellation. Every other exception is caught here and shown
		/// in a message box rather than propagated, and all UI access goes through prvRunOn.
		/// </summary>
		public void Execute() {
			switch(m_nExecuteT)
			{
				case ET_INSTALL:
					
					try
					{
						ExecuteInstall();
						// On success the properties form is closed; on failure its install button
						// is enabled again.
						if(m_oParent != null)
							prvRunOn(m_oParent, new MethodInvoker(m_oParent.Close));
					}
					catch(ThreadAbortException threadEx)
					{
						prvNotifyProgress(new ProgressEvent("Directroy install cancelled by user!"));
						if(m_oParent != null)
							prvRunOn(m_oParent, new MethodInvoker(prvEnableInstallButton));
						
						prvShowError(m_oParent, "Directroy install cancelled by user!");
					}
					catch(Exception ex)
					{
						prvNotifyProgress(new ProgressEvent(ex.Message));
						if(m_oParent != null)
							prvRunOn(m_oParent, new MethodInvoker(prvEnableInstallButton));
						
						prvShowError(m_oParent, ex.Message);
					}
					finally
					{
						// Whatever the outcome, the finally block sends gauge 100 and resets the
						// parent's cursor.
						prvNotifyProgress(new ProgressEvent("", 100));
						prvRunOn(m_oParent, new MethodInvoker(prvResetParentCursor));
					}
					
					break;
				case ET_SYNCHRONIZE:
					
					try
					{
						ExecuteSynchronize();
						if(m_oSyncFrm != null)
							prvRunOn(m_oSyncFrm, new MethodInvoker(m_oSyncFrm.Close));
					}
					catch(ThreadAbortException threadEx)
					{
						prvNotifyProgress(new ProgressEvent("Directroy synchronize cancelled by user!"));
						if(m_oSyncFrm != null)
							prvRunOn(m_oSyncFrm, delegate { m_oSyncFrm.GetSyncButton().Enabled = true; });
						
						prvShowError(m_oSyncFrm, "Directroy synchronize cancelled by user!");
					}
					catch(Exception ex)
					{
						prvNotifyProgress(new ProgressEvent(ex.Message));
						if(m_oSyncFrm != null)
							prvRunOn(m_oSyncFrm, delegate { m_oSyncFrm.GetSyncButton().Enabled = true; });
						
						prvShowError(m_oSyncFrm, ex.Message);
					}
					finally
					{
						// Whatever happened, the cancel button is relabelled Close and the wait
						// cursor is removed.
						if(m_oSyncFrm != null)
						prvRunOn(m_oSyncFrm, delegate
						{	
							m_oSyncFrm.GetCancelButton().Text = "Close";
							m_oSyncFrm.Cursor = Cursors.Default;
						});
					}
					
					break;	
				case ET_LDIF_EXPORT:	
					try
					{
						prvRunOn(m_oProgressFrm, delegate { m_oProgressFrm.Cursor = Cursors.WaitCursor; });
						
						// The source call manager is locked (false) before the export and always
						// unlocked (true) in the finally block, even after an error.
						weltedex.comm.Common.CallManagerLock( m_sSrcHost, m_nSrcCtrlPort, true, m_sSrcFtpId, m_sSrcFtpPwd, false);
						ExportDirectoryServer(m_sSrcHost, m_nSrcLdapPort, m_nSrcCtrlPort, m_sSrcUserDn, m_sSrcUserPassword, m_sFileNamePath, weltedex.comm.Common.DN_BASE);	
					}
					catch(ThreadAbortException threadEx)
					{
						prvNotifyProgress(new ProgressEvent("Directroy export cancelled by user!"));
						
						prvShowError(m_oProgressFrm, "Directroy export cancelled by user!");
					}
					catch(Exception ex)
					{
						prvShowError(m_oProgressFrm, ex.Message);
					}
					finally
					{
								
						weltedex.comm.Common.CallManagerLock( m_sSrcHost, m_nSrcCtrlPort, true, m_sSrcFtpId, m_sSrcFtpPwd, true);
						prvNotifyProgress(new ProgressEvent("", 100));
						if(m_oProgressFrm != null)
						prvRunOn(m_oProgressFrm, delegate
						{
							m_oProgressFrm.GetButton().Text = "Close";	
							m_oProgressFrm.Cursor = Cursors.Default;
						});
					}
					
					break;
				case ET_LDIF_IMPORT:
						
					// isSuccess is set only after ImportDirectoryServer returns, so the finally
					// block asks about a reboot only after a finished import.
					bool isSuccess = false;
					try
					{	
						prvRunOn(m_oProgressFrm, delegate { m_oProgressFrm.Cursor = Cursors.WaitCursor; });
						// Every cluster call manager is locked for the whole import and unlocked
						// in the finally block.
						CmClusterLock(false);
							
						bool isRemoveAllEntry = false;
						
						// Only REMOVE_ADD clears the directory first; ADD_ONLY is handled inside
						// ImportDirectoryServer through m_nLdifImportType.
						if(m_nLdifImportType == LDIF_IMPORT_REMOVE_ADD)
							isRemoveAllEntry = true;
						
						ImportDirectoryServer(m_sSrcHost, m_nSrcLdapPort, m_nSrcCtrlPort, m_sSrcFtpId, m_sSrcFtpPwd, m_sSrcUserDn, m_sSrcUserPassword, m_sFileNamePath, weltedex.comm.Common.DN_BASE, isRemoveAllEntry);	
						isSuccess = true;
					}
					catch(ThreadAbortException threadEx)
					{
						prvNotifyProgress(new ProgressEvent("Directroy export cancelled by user!"));
						prvShowError(m_oProgressFrm, "Directroy export cancelled by user!");
					}
					catch(Exception ex)
					{
						prvShowError(m_oProgressFrm, ex.Message);
					}
					finally
					{
						CmClusterLock(true);
							
						if (m_oProgressFrm != null)
						{
							prvNotifyProgress(new ProgressEvent("", 100));
							prvRunOn(m_oProgressFrm, delegate { m_oProgressFrm.GetButton().Text = "Close"; m_oProgressFrm.Cursor = Cursors.Default; });
						} 
						
						if(isSuccess)
						{
						// Invoke is synchronous, so oReboot already holds the answer when the
						// check below runs; with a null form the delegate runs on this thread.
						DialogResult oReboot = DialogResult.No;
						prvRunOn(m_oProgressFrm, delegate { oReboot = MessageBox.Show(m_oProgressFrm, "Do you want to reboot call manager to apply the changes?",
														"Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question); });
						if(oReboot == DialogResult.Yes) 
							{
								// The reboot is sent to the source host's control port. A failure
								// is only logged, and the dialog then stays open.
								CSocketMgr oSoc = null; 
								try
								{
									oSoc = new CSocketMgr(  m_sSrcHost, m_nSrcCtrlPort,
															2048, 5000, true, m_sSrcFtpId, m_sSrcFtpPwd);
									
								oSoc.SendTcpCli("/configure/reboot");
									if(m_oProgressFrm != null)
									prvRunOn(m_oProgressFrm, new MethodInvoker(m_oProgressFrm.Close));
										prvRunOn(m_oProgressFrm, delegate { MessageBox.Show( m_oProgressFrm, "Reboot system ok!", "Reboot", MessageBoxButtons.OK, MessageBoxIcon.Information); });										
								}
								catch(Exception ex)
								{
									DebugView.Debug.println(ex.ToString());
								}
								finally
								{
									if(oSoc != null)
										oSoc.Dispose();
								}
							}
						}
					}
					
					break;
				case ET_REMOVE_DIRECTORY:
				
					try
					{	
						// The host being removed is the destination, and the peer list comes from
						// the progress dialog, so this branch needs the ProgressDialog
						// constructor.
						ExecuteRemoveDirectory( m_sDestHost,
												m_nDestLdapPort,
												m_nDestCtrlPort,
												m_sDestFtpUserId,
												m_sDestFtpUserPassword,
												m_oProgressFrm.GetDirectoryList());
											
					}
					catch(ThreadAbortException threadEx)
					{
						prvNotifyProgress(new ProgressEvent("Directroy remove cancelled by user!"));
						
						prvShowError(m_oProgressFrm, "Directroy remove cancelled by user!");
					}
					catch(Exception ex)
					{
						prvShowError(m_oProgressFrm, ex.Message);
					}
					finally
					{
						prvRunOn(m_oProgressFrm, delegate { m_oProgressFrm.Cursor = Cursors.Default; });
					}
						
					break;
				case ET_MODIFY_DIRECTORY:
				
					try
					{	
						// Changes the destination's LDAP port. SetSmartDirectoryList must have
						// supplied the peers, and SetOldDestinationServerInfo the old port.
						ExecuteModifyDirectroy( m_sDestHost,
												m_nDestLdapPort,
												m_nDestCtrlPort,
												m_oDirectroyList); 
						if(m_oParent != null)
							prvRunOn(m_oParent, new MethodInvoker(m_oParent.Close));
					}
					catch(ThreadAbortException threadEx)
					{
						prvNotifyProgress(new ProgressEvent("Directroy modify cancelled by user!"));
						if(m_oParent != null)
							prvRunOn(m_oParent, new MethodInvoker(prvEnableInstallButton));
						
						
						prvShowError(m_oParent, "Directroy modify cancelled by user!");
					}
					catch(Exception ex)
					{
						prvNotifyProgress(new ProgressEvent(ex.Message));
						if(m_oParent != null)
							prvRunOn(m_oParent, new MethodInvoker(prvEnableInstallButton));
						
						prvShowError(m_oParent, ex.Message);
					}
					finally
					{
						prvRunOn(m_oParent, new MethodInvoker(prvResetParentCursor));
					}
					
					break;			
			}
			
		}
		
		/// <summary>
		/// Adds the destination as a new directory. The source is exported to TEMP_DIR, then the
		/// destination is stopped, stripped of replica settings, restarted, emptied, loaded from
		/// that file and given its root DN and password. Every directory in the properties form's
		/// list then gets a replica entry for the destination. Finally, the destination gets
		/// replicas for all of them and reboots. On any error, the cluster and destination call
		/// managers are unlocked before the exception is rethrown.
		/// </summary>
		private void ExecuteInstall()
		{
			try
			{
				// The LDIF file is named after the source host with ':' replaced by '_', so a host
				// a::b gives a__b.ldif, a valid Windows file name; the import step rebuilds the
				// same path.
				if(!Directory.Exists(TEMP_DIR))
				{
					Directory.CreateDirectory(TEMP_DIR);
				}
				
				// The cluster call managers and the destination's call manager are locked (false)
				// before the export; the catch block reverses both.
				CmClusterLock(false);
				weltedex.comm.Common.CallManagerLock(m_sDestHost, m_nDestCtrlPort, true, m_sDestFtpUserId, m_sDestFtpUserPassword, false);
				
				//src smart directroy server to temp directory
				ExportDirectoryServer(	m_sSrcHost, m_nSrcLdapPort, m_nSrcCtrlPort, m_sSrcUserDn, m_sSrcUserPassword, 
										TEMP_DIR + m_sSrcHost.Replace(":","_") + ".ldif", weltedex.comm.Common.DN_BASE);
				 
				//replication server stop
				ShutdownReplicationService( m_sSrcHost, m_nSrcCtrlPort, m_sSrcFtpId, m_sSrcFtpPwd);
				//dest smart directory server Shutdown
				prvNotifyProgress(new ProgressEvent("Directory server stop in progress...", 30));
				// The source's slurpd has just been stopped. Next, the destination's slurpd and
				// slapd are stopped, and a failed stop throws and ends the install.
				ShutdownSmartDirectory( m_sDestHost, m_nDestCtrlPort, m_sDestFtpUserId, m_sDestFtpUserPassword);
				prvNotifyProgress(new ProgressEvent("", 100));
				
				//dest smart directory slurpd shutdown, remove directory replica information
				prvNotifyProgress(new ProgressEvent("Remove directory replica information..", 30));
				// Replica cleanup on the destination is best effort: a failure of these three
				// commands is only logged and the install goes on.
				CSocketMgr oHttpSvr = null;
				try
				{
					oHttpSvr = new CSocketMgr(	m_sDestHost, m_nDestCtrlPort,
												2048, 5000, true, m_sDestFtpUserId, m_sDestFtpUserPassword);
					
						oHttpSvr.SendTcpCli("/configure/ldap//no/replica");
						oHttpSvr.SendTcpCli("/configure/ldap//no/replogfile/");
						oHttpSvr.SendTcpCli("/configure/ldap//no/updatedn/");
					
				}
				catch(Exception ex)
				{
					DebugView.Debug.println(ex.ToString());
				}
				finally
				{
					if(oHttpSvr != null)
						oHttpSvr.Dispose();
				}
				prvNotifyProgress(new ProgressEvent("", 100));
				
				//Dest Smart Direotry server start
				ProgressFrm oProgressFrm = new ProgressFrm();
				
				prvNotifyProgress(new ProgressEvent("Directory server start in progress...", 20));				
				// The destination must run on its configured LDAP port before the import, because
				// ImportDirectoryServer connects to that port over LDAP.
				StartSmartDirectory(m_sDestHost, m_nDestCtrlPort, m_nDestLdapPort, m_sDestFtpUserId, m_sDestFtpUserPassword);
				prvNotifyProgress(new ProgressEvent("", 100));
				
				//dest smart directory restore from temp directory
				ImportDirectoryServer(	m_sDestHost, m_nDestLdapPort, m_nDestCtrlPort, m_sDestFtpUserId, m_sDestFtpUserPassword,
										m_sDestUserDn, m_sDestUserPassword,
										TEMP_DIR + m_sSrcHost.Replace(":","_") + ".ldif", weltedex.comm.Common.DN_BASE, true);
				
				//dest smart directory server initialize
				InitDirectoryServer(m_sDestHost, m_nDestLdapPort.ToString(), m_nDestCtrlPort, m_sDestUserDn, m_sDestUserPassword, m_sDestFtpUserId, m_sDestFtpUserPassword);
				
				//src master host replication server restart, dest host replication configure
				int nTargetCtrlPort = 80;
				string sTargetFtpId = "root";
				string sTargetFtpPwd = "router";
				string sTargetPort = "389";
				
				// Needs m_oParent, so the install path requires the properties-form constructor.
				ArrayList oDirectoryList = m_oParent.GetSmartDirectoryList();
				
				// Each listed directory gets a replica entry for the destination. A failure on one
				// peer is reported and the loop continues. The gauge is i*10, for example 0, 10
				// and 20 for the first three peers.
				for(int  i=0 ; i < oDirectoryList.Count; i++)
				{
					weltedex.share.ListObject oObject = (weltedex.share.ListObject) oDirectoryList[i];
					
					if( oObject.Entry.Attributes.ContainsKey("apatDirPort"))
					{
						sTargetPort = ((CAttribute)oObject.Entry.Attributes["apatDirPort"]).Value;
					}
					if( oObject.Entry.Attributes.ContainsKey("apatProps"))
					{
						string sApatProps = ((CAttribute)oObject.Entry.Attributes["apatProps"]).Value;
						CAttributeToken oToken = new CAttributeToken(sApatProps);
						
						if(oToken.Name.ContainsKey("ctrl.port"))
						{
							// This parse sits outside the per-peer try, so a non-numeric ctrl.port
							// leaves the loop and fails the whole install.
							nTargetCtrlPort = int.Parse(oToken.Name["ctrl.port"].ToString());
						}
						if(oToken.Name.ContainsKey("ftp.id"))
						{
							sTargetFtpId = oToken.Name["ftp.id"].ToString();
						}
						if(oToken.Name.ContainsKey("ftp.pwd"))
						{
							sTargetFtpPwd = oToken.Name["ftp.pwd"].ToString();
						}
					}
					
					try
					{
						prvNotifyProgress(new ProgressEvent("Master directory server replication configure...", (i)*10));
						AppendDirectoryReplicaCLI(oObject.ToString(), nTargetCtrlPort, int.Parse(sTargetPort), true,
													sTargetFtpId, sTargetFtpPwd);
					}
					catch(Exception ex)
					{
						prvNotifyProgress(new ProgressEvent("["+oObject.ToString() +":"+ nTargetCtrlPort +"]"+ex.Message));
					}
				}
				
				prvNotifyProgress(new ProgressEvent("New directory server replication configure..."));
				// Once every peer knows the destination, the destination gets replicas for every
				// peer and reboots; the cluster is unlocked only after that call returns.
				CreateDirectoryReplicaCLI(m_sDestHost, m_nDestCtrlPort, m_sDestFtpUserId, m_sDestFtpUserPassword);
				CmClusterLock(true);
				// Runs the form's AddDirectroyEntry on its own thread once every step has
				// succeeded.
				if(m_oParent !=null)
					prvRunOn(m_oParent, new MethodInvoker(m_oParent.AddDirectroyEntry));
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				// Unlocking is still attempted after a failure. Errors from the unlock are
				// swallowed so that the original exception is the one rethrown.
				try
				{
					CmClusterLock(true);
					weltedex.comm.Common.CallManagerLock(m_sDestHost, m_nDestCtrlPort, true, m_sDestFtpUserId, m_sDestFtpUserPassword, true);
				}
				catch(Exception exe)
				{}
				throw ex;
			}
			
		}
		
		/// <summary>
		/// Refreshes the destination from the source: export, stop, clear replicas, start, import
		/// with all entries deleted first, and stop again. It then adds replicas toward every other
		/// directory in the synchronize form's list, sets the replication log and update DN, and
		/// starts slapd and slurpd. Only the source and destination are contacted, and no reboot is
		/// sent.
		/// </summary>
		private void ExecuteSynchronize()
		{	
			CSocketMgr oHttpSvr = null;
			try
			{
				if(!Directory.Exists(TEMP_DIR))
				{
					Directory.CreateDirectory(TEMP_DIR);
				}
				
				CmClusterLock(false);
				
				//src smart directroy server to temp directory
				ExportDirectoryServer(	m_sSrcHost, m_nSrcLdapPort, m_nSrcCtrlPort, m_sSrcUserDn, m_sSrcUserPassword, 
										TEMP_DIR + m_sSrcHost.Replace(":","_") + ".ldif", weltedex.comm.Common.DN_BASE);
				 
				//dest smart directory server Shutdown
				prvNotifyProgress(new ProgressEvent("Shutdown destination directory.."));
				ShutdownSmartDirectory( m_sDestHost, m_nDestCtrlPort, m_sDestFtpUserId, m_sDestFtpUserPassword);
				
				//dest smart directory slurpd shutdown, remove directory replica information
				prvNotifyProgress(new ProgressEvent("Remove directory replica information.."));
				// These three commands have no try of their own, so unlike in install, a failure
				// here aborts the synchronize.
				oHttpSvr = new CSocketMgr(	m_sDestHost, m_nDestCtrlPort,
												2048, 5000, true, m_sDestFtpUserId, m_sDestFtpUserPassword);
				
				oHttpSvr.SendTcpCli("/configure/ldap//no/replica");
				oHttpSvr.SendTcpCli("/configure/ldap//no/replogfile/");
				oHttpSvr.SendTcpCli("/configure/ldap//no/updatedn/");
				
				//Dest Smart Direotry server start
				prvNotifyProgress(new ProgressEvent("Startup destination directory.."));			
				StartSmartDirectory(m_sDestHost, m_nDestCtrlPort, m_nDestLdapPort, m_sDestFtpUserId, m_sDestFtpUserPassword);
				
				//dest smart directory restore from temp directory
				ImportDirectoryServer(	m_sDestHost, m_nDestLdapPort, m_nDestCtrlPort, m_sDestFtpUserId, m_sDestFtpUserPassword,
										m_sDestUserDn, m_sDestUserPassword,
										TEMP_DIR + m_sSrcHost.Replace(":","_") + ".ldif", weltedex.comm.Common.DN_BASE, true);
										
				prvNotifyProgress(new ProgressEvent("Shutdown destination directory.."));
				ShutdownSmartDirectory( m_sDestHost, m_nDestCtrlPort, m_sDestFtpUserId, m_sDestFtpUserPassword);
						
				prvNotifyProgress(new ProgressEvent("Set replica configuration.."));
				// A second connection is opened for the replica commands after the destination has
				// been stopped again.
				oHttpSvr = new CSocketMgr(	m_sDestHost, m_nDestCtrlPort,
												2048, 5000, true, m_sDestFtpUserId, m_sDestFtpUserPassword);
						
				// Defaults for peers without apatDirPort or apatProps; when apatProps is present,
				// its dir.id and dir.pwd values replace them.
				int nTargetLdapPort = 389;
				string sTargetFtpId = "Manager";
				string sTargetFtpPwd = "secret";
				
				ArrayList oDirectoryList = m_oSyncFrm.GetDirectoryList();
				
				for(int  i=0 ; i < oDirectoryList.Count; i++)
				{
					weltedex.share.ListObject oObject = (weltedex.share.ListObject) oDirectoryList[i];
					// The destination itself is skipped, so it never becomes its own replica.
					if(oObject.ToString().CompareTo(m_sDestHost) != 0)
					{
						if( oObject.Entry.Attributes.ContainsKey("apatDirPort"))
						{
							nTargetLdapPort = int.Parse(((CAttribute)oObject.Entry.Attributes["apatDirPort"]).Value);
						}
						if( oObject.Entry.Attributes.ContainsKey("apatProps"))
						{
							string sApatProps = ((CAttribute)oObject.Entry.Attributes["apatProps"]).Value;
							CAttributeTokenizer oToken = new CAttributeTokenizer(sApatProps, "&");
							
							sTargetFtpId = oToken.GetKeyByValue("dir.id", "="); 
							sTargetFtpPwd = oToken.GetKeyByValue("dir.pwd", "=");
						}
						string sDirHost2 = "";
						// IPv6 literals are wrapped in brackets so the ':port' suffix stays
						// separable; an IPv6 host H with port 389 gives [H]:389.
						if(Common.IsValidIPAddress(oObject.ToString()) == Common.IP_IPv6)
						{
							sDirHost2 = "["+ oObject.ToString()	 +"]";
						}
						else
						{
							sDirHost2 = oObject.ToString();
						}
							
						string sMsg = "/configure/ldap//replica/ldap:%5c/%5c/" + sDirHost2 + ":" + nTargetLdapPort.ToString();
						oHttpSvr.SendTcpCli(sMsg);
						// The bind DN is built as cn=<dir.id> followed by DN_BASE, so dir.id holds
						// only the common name.
						oHttpSvr.SendTcpCli(	sMsg + "//binddn/cn="+ sTargetFtpId +"," + weltedex.comm.Common.DN_BASE);
						oHttpSvr.SendTcpCli(	sMsg + "//bindmethod/simple/");
						oHttpSvr.SendTcpCli(	sMsg + "//credentials/" + sTargetFtpPwd);
							
						Thread.Sleep(100);
					}
				}
				
				oHttpSvr.SendTcpCli("/configure/ldap//replogfile/%5c/hd%5c/ldap%5c/slapd.replog");
				oHttpSvr.SendTcpCli("/configure/ldap//updatedn/" + m_sDestUserDn);
				
				//Dest Smart Direotry server restartup
				prvNotifyProgress(new ProgressEvent("Startup destination directory.."));					
				StartSmartDirectory(m_sDestHost, m_nDestCtrlPort, m_nDestLdapPort, m_sDestFtpUserId, m_sDestFtpUserPassword);
				// slurpd is started separately after slapd. A failed start throws, and the catch
				// block unlocks the cluster before rethrowing.
				StartupReplicationService( m_sDestHost,  m_nDestCtrlPort, m_sDestFtpUserId, m_sDestFtpUserPassword);
				
				CmClusterLock(true);
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				try
				{
					CmClusterLock(true);
				}
				catch(Exception exe)
				{}
				throw ex;
			}
			finally
			{
				if(oHttpSvr != null)
					oHttpSvr.Dispose();
			}
		}
		
		/// <summary>
		/// Takes sDirHost out of the cluster. Every other directory in oDirList drops its replica
		/// for sDirHost, restarts slapd, restarts slurpd while more than one peer remains, and
		/// saves; a failure on one peer is reported and the rest continue. sDirHost itself then
		/// loses all replica settings and is restarted without slurpd. Finally, the node's LDAP
		/// manager is rebuilt from its stored host, port and credentials.
		/// </summary>
		private void ExecuteRemoveDirectory( string sDirHost, int nDirPort, int nDirCtrlPort, string sHttpId, string sHttpPwd, ArrayList oDirList)
		{
			try
			{
				if(m_oProgressFrm != null)
				{
					// RemoveDirectoryEntry runs on the dialog's thread before any server is
					// contacted.
					prvRunOn(m_oProgressFrm, new MethodInvoker(m_oProgressFrm.RemoveDirectoryEntry));
					
				}
				
				prvNotifyProgress(new ProgressEvent("", 10));
				
				for(int  i=0 ; i < oDirList.Count; i++)
				{
					weltedex.share.ListObject oObject = (weltedex.share.ListObject) oDirList[i];
					
					if(oObject.ToString().CompareTo(sDirHost) != 0)
					{
						CSocketMgr oHttpSvr = null; 
						try
						{
							// The gauge is 10*(i+2): 20 for the first list item and 50 for the
							// fourth.
							prvNotifyProgress(new ProgressEvent("Remove directory server replication configure!", 10 * (i+2)));
							
							int nTargetCtrlPort = 80;
							string sTargetPort = "389";
							string sTargetFtpId = "root";
							string sTargetFtpPwd = "router";
							
							if( oObject.Entry.Attributes.ContainsKey("apatDirPort"))
							{
								sTargetPort = ((CAttribute)oObject.Entry.Attributes["apatDirPort"]).Value;
							}
							if( oObject.Entry.Attributes.ContainsKey("apatProps"))
							{
								string sApatProps = ((CAttribute)oObject.Entry.Attributes["apatProps"]).Value;
								CAttributeToken oToken = new CAttributeToken(sApatProps);
								
								if(oToken.Name.ContainsKey("ctrl.port"))
								{
									nTargetCtrlPort = int.Parse(oToken.Name["ctrl.port"].ToString());
								}
								if(oToken.Name.ContainsKey("ftp.id"))
								{
									sTargetFtpId = oToken.Name["ftp.id"].ToString();
								}
								if(oToken.Name.ContainsKey("ftp.pwd"))
								{
									sTargetFtpPwd = oToken.Name["ftp.pwd"].ToString();
								}
							}
							
							oHttpSvr = new CSocketMgr(	oObject.ToString(), nTargetCtrlPort,
														2048, 10000, true, sTargetFtpId, sTargetFtpPwd);
							string sDirHost2 = "";
							// The replica URL names the removed host, in brackets when it is IPv6,
							// together with nDirPort, the removed host's LDAP port.
							if(Common.IsValidIPAddress(sDirHost) == Common.IP_IPv6)
							{
								sDirHost2 = "["+ sDirHost	 +"]";
							}
							else
							{
								sDirHost2 = sDirHost;
							}
							//remove replica configure
							oHttpSvr.SendTcpCli("/configure/ldap//no/replica/ldap:%5c/%5c/" + sDirHost2 + ":" + nDirPort.ToString());
							
							//remove replication file configure
							if(oDirList.Count == 2)
							{
								oHttpSvr.SendTcpCli("/configure/ldap//no/replogfile/");
								oHttpSvr.SendTcpCli("/configure/ldap//no/updatedn/");
							}
							
							oHttpSvr.SendCli("/configure/ldap//no/notification/",false);
							if(m_sModelName.IndexOf("IPNEXT5000") != -1)
							{
								oHttpSvr.SendCli("/configure/ldap//no/ldbm/cache/",false); 
							}
							
							//slurpd restart
							oHttpSvr.SendTcpCli("/configure/ldap//no/slurpd/");
							// Every stop or start is checked: status "0" after a stop and "1"
							// after a start. A mismatch throws and is reported for this peer only.
							if(!oHttpSvr.CheckSlurpdStatus("0")) 
							{
								prvNotifyProgress(new ProgressEvent("slurpd shutdown failed!"));
								throw new Exception("slurpd shutdown failed!");
							}
							
						// slapd replication configure reset.
							oHttpSvr.SendTcpCli("/configure/ldap//no/slapd/");
							if(!oHttpSvr.CheckSlapdStatus("0")) 
							{
								prvNotifyProgress(new ProgressEvent("slapd shutdown failed!"));
								throw new Exception("slapd shutdown failed!");
							}
							oHttpSvr.SendTcpCli("/configure/ldap//slapd/");
							if(!oHttpSvr.CheckSlapdStatus("1")) 
							{
								prvNotifyProgress(new ProgressEvent("slapd startup failed!"));
								throw new Exception("slapd startup failed!");
							}
							
							oHttpSvr.SendCli("/configure/ldap//notification/5389/",false);
							if(m_sModelName.IndexOf("IPNEXT5000") != -1)
							{
								oHttpSvr.SendCli("/configure/ldap//ldbm/cache/",false); 
							}

							//slurpd restart
							if(oDirList.Count > 2)
							{
								oHttpSvr.SendTcpCli("/configure/ldap//slurpd/");
								if(!oHttpSvr.CheckSlurpdStatus("1")) 
								{
									prvNotifyProgress(new ProgressEvent("slurpd startup failed!"));
									throw new Exception("slurpd startup failed!");
								}
								
								prvNotifyProgress(new ProgressEvent("Replication server successfully restarted!"));
							}
							
							oHttpSvr.SendTcpCli("/configure/write/");
							prvNotifyProgress(new ProgressEvent("Configuration saved!"));
						}
						catch(Exception ex)
						{
							prvNotifyProgress(new ProgressEvent("["+oObject.ToString()+"]" +ex.Message));
						}
						finally
						{
							if(oHttpSvr != null)
								oHttpSvr.Dispose();
						}
					}
				}
				// The removed host is handled last; unlike in the peer loop, a failure here
				// propagates out of this method.
				CSocketMgr oHttpSvr2 = null;
				try
				{
					prvNotifyProgress(new ProgressEvent("Remove directory server replication configure!", 80));
					oHttpSvr2 = new CSocketMgr(sDirHost, nDirCtrlPort,
												2048, 10000, true, sHttpId, sHttpPwd);
					
						//remove replica configure
						oHttpSvr2.SendTcpCli("/configure/ldap//no/replica");
						//remove replication file configure
						
						oHttpSvr2.SendTcpCli("/configure/ldap//no/replogfile/");
						oHttpSvr2.SendTcpCli("/configure/ldap//no/updatedn/");
							
						oHttpSvr2.SendCli("/configure/ldap//no/notification/",false);
						if(m_sModelName.IndexOf("IPNEXT5000") != -1)
						{
							oHttpSvr2.SendCli("/configure/ldap//no/ldbm/cache/",false); 
						}
							
						//slurpd restart
						oHttpSvr2.SendTcpCli("/configure/ldap//no/slurpd/");
						if(!oHttpSvr2.CheckSlurpdStatus("0")) 
						{
							prvNotifyProgress(new ProgressEvent("slurpd shutdown failed!"));
							throw new Exception("slurpd shutdown failed!");
						}
						
						// slapd replication configure reset.
							oHttpSvr2.SendTcpCli("/configure/ldap//no/slapd/");
							if(!oHttpSvr2.CheckSlapdStatus("0")) 
							{
								prvNotifyProgress(new ProgressEvent("slapd shutdown failed!"));
								throw new Exception("slapd shutdown failed!");
							}
							oHttpSvr2.SendTcpCli("/configure/ldap//slapd/");
							if(!oHttpSvr2.CheckSlapdStatus("1")) 
							{
								prvNotifyProgress(new ProgressEvent("slapd startup failed!"));
								throw new Exception("slapd startup failed!");
							}
						
						
						oHttpSvr2.SendCli("/configure/ldap//notification/5389/",false);
							if(m_sModelName.IndexOf("IPNEXT5000") != -1)
							{
								oHttpSvr2.SendCli("/configure/ldap//ldbm/cache/",false); 
							}
						
						oHttpSvr2.SendTcpCli("/configure/write/");
						prvNotifyProgress(new ProgressEvent("Successfully directory server removed!", 100));
						// The success message is shown only after the removed host itself was updated.
						if(m_oProgressFrm != null)
							prvRunOn(m_oProgressFrm, delegate { MessageBox.Show(m_oProgressFrm, "Successfully directory server removed!", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Information); });
				}
				catch(Exception ex)
				{
					throw ex;
				}
				finally
				{
					if(oHttpSvr2 != null)
						oHttpSvr2.Dispose();
					// The dialog is closed on success and failure alike. Only after success does
					// the code go on to rebuild the node's LDAP manager, with a timeout of the
					// node's Timeout times 500.
					if(m_oProgressFrm != null)
					{
						prvRunOn(m_oProgressFrm, new MethodInvoker(m_oProgressFrm.Close));
					}
				}
				((DServer)m_oServerNode.DS).Ldap.Disconnect();           
				((DServer)m_oServerNode.DS).Ldap = null;
					
		     	((DServer)m_oServerNode.DS).Ldap = new weltedex.ldap.CManager(	((DServer)m_oServerNode.DS).Host, 
																		((DServer)m_oServerNode.DS).Port.ToString(),																      
																		weltedex.comm.Common.DN_BASE, 
																	    "cn="+((DServer)m_oServerNode.DS).UserId+","+weltedex.comm.Common.DN_BUILT_IN_USER, 
																	    ((DServer)m_oServerNode.DS).Password,
																	    ((DServer)m_oServerNode.DS).Timeout * 500);	
				
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				throw ex;
			}
		}
		/// <summary>
		/// Moves the destination to a new LDAP port. Every other directory in oDirList deletes its
		/// replica built with the old port and receives a new one through
		/// AppendDirectoryReplicaCLI; per-peer failures are only reported. The changed host then
		/// receives a new update DN, root DN and password, restarts slapd on m_nDestLdapPort and
		/// then slurpd, saves its configuration and reboots.
		/// </summary>
		private void ExecuteModifyDirectroy( string sDirHost, int nDirPort, int nDirCtrlPort, ArrayList oDirList)
		{
			try
			{
				for(int  i=0 ; i < oDirList.Count; i++)
				{
					weltedex.share.ListObject oObject = (weltedex.share.ListObject) oDirList[i];
					
					if(oObject.ToString().CompareTo(sDirHost) != 0)
					{
						CSocketMgr oHttpSvr = null; 
						try
						{
							int nTargetCtrlPort = 80;
							string sTargetFtpId = "root";
							string sTargetFtpPwd = "router";
							string sTargetPort = "389";
							
							if( oObject.Entry.Attributes.ContainsKey("apatDirPort"))
							{
								sTargetPort = ((CAttribute)oObject.Entry.Attributes["apatDirPort"]).Value;
							}
							if( oObject.Entry.Attributes.ContainsKey("apatProps"))
							{
								string sApatProps = ((CAttribute)oObject.Entry.Attributes["apatProps"]).Value;
								CAttributeToken oToken = new CAttributeToken(sApatProps);
								
								if(oToken.Name.ContainsKey("ctrl.port"))
								{
									// This parse is inside the per-peer try, so a non-numeric
									// ctrl.port skips only this peer.
									nTargetCtrlPort = int.Parse(oToken.Name["ctrl.port"].ToString());
								}
								if(oToken.Name.ContainsKey("ftp.id"))
								{
									sTargetFtpId = oToken.Name["ftp.id"].ToString();
								}
								if(oToken.Name.ContainsKey("ftp.pwd"))
								{
									sTargetFtpPwd = oToken.Name["ftp.pwd"].ToString();
								}
							}
							
							oHttpSvr = new CSocketMgr(	oObject.ToString(), nTargetCtrlPort,
														2048, 5000, true, sTargetFtpId, sTargetFtpPwd);
							string sDirHost2 = "";
							if(Common.IsValidIPAddress(sDirHost) == Common.IP_IPv6)
							{
								sDirHost2 = "["+ sDirHost	 +"]";
							}
							else
							{
								sDirHost2 = sDirHost;
							}
							//remove replica configure
							oHttpSvr.SendTcpCli("/configure/ldap//no/replica/ldap:%5c/%5c/" + sDirHost2 + ":" + m_sOldLdapPort);
							
							// false leaves the peer's replication log and update DN unchanged;
							// only the replica entry is rewritten.
							AppendDirectoryReplicaCLI(oObject.ToString(), nTargetCtrlPort, int.Parse(sTargetPort), false,
													  sTargetFtpId, sTargetFtpPwd);
						}
						catch(Exception ex)
						{
							prvNotifyProgress(new ProgressEvent(ex.Message));
						}
						finally
						{
							if(oHttpSvr != null)
								oHttpSvr.Dispose();
						}
					}
				}
				CSocketMgr oHttpSvr2 = null;
				try
				{
					// Connects with the destination's own credentials from
					// SetDestinationServerInfo rather than with ftp values from the list.
					oHttpSvr2 = new CSocketMgr(sDirHost, nDirCtrlPort,
												2048, 15000, true, m_sDestFtpUserId, m_sDestFtpUserPassword);
									
						oHttpSvr2.SendTcpCli("/configure/ldap//updatedn/" + m_sDestUserDn);
						oHttpSvr2.SendTcpCli("/configure/ldap//rootdn/"   + m_sDestUserDn);
						oHttpSvr2.SendTcpCli("/configure/ldap//rootpw/"   + m_sDestUserPassword);
						
						oHttpSvr2.SendCli("/configure/ldap//no/notification/",false);
						if(m_sModelName.IndexOf("IPNEXT5000") != -1)
						{
							oHttpSvr2.SendCli("/configure/ldap//no/ldbm/cache/",false); 
						}
						
						oHttpSvr2.SendTcpCli("/configure/ldap//no/slurpd/");
						if(!oHttpSvr2.CheckSlurpdStatus("0")) 
						{
							prvNotifyProgress(new ProgressEvent("slurpd shutdown failed!"));
							throw new Exception("slurpd shutdown failed!");
						}
						oHttpSvr2.SendTcpCli("/configure/ldap//no/slapd/");
						if(!oHttpSvr2.CheckSlapdStatus("0")) 
						{
							prvNotifyProgress(new ProgressEvent("slapd shutdown failed!"));
							throw new Exception("slapd shutdown failed!");
						}
						
											
						oHttpSvr2.SendTcpCli("/configure/ldap//slapd/"+ m_nDestLdapPort.ToString());
						if(!oHttpSvr2.CheckSlapdStatus("1")) 
						{
							prvNotifyProgress(new ProgressEvent("slapd startup failed!"));
							throw new Exception("slapd startup failed!");
						}
							
						oHttpSvr2.SendTcpCli("/configure/ldap//slurpd/");
						if(!oHttpSvr2.CheckSlurpdStatus("1")) 
						{
							prvNotifyProgress(new ProgressEvent("slurpd startup failed!"));
							throw new Exception("slurpd startup failed!");
						}
						oHttpSvr2.SendCli("/configure/ldap//notification/5389/",false);
						if(m_sModelName.IndexOf("IPNEXT5000") != -1)
						{
							oHttpSvr2.SendCli("/configure/ldap//ldbm/cache/",false); 
						}
						
						oHttpSvr2.SendTcpCli("/configure/write/");
						
						prvNotifyProgress(new ProgressEvent("Configuration saved!"));
						
						// The reboot is sent only after the configuration write has been issued.
						oHttpSvr2.SendTcpCli("/configure/reboot");
						
						prvNotifyProgress(new ProgressEvent("Successfully Smart Directory Server Installed! Server Rebooting..!"));
						
						if(m_oParent !=null)
							prvRunOn(m_oParent, new MethodInvoker(m_oParent.AddDirectroyEntry));
						
				}
				catch(Exception ex)
				{
					DebugView.Debug.println(ex.ToString());
					throw ex;
				}
				finally
				{
					if(oHttpSvr2 != null)
						oHttpSvr2.Dispose();
				}
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				throw ex;
			}
		}	
		
		/// <summary>
		/// Applies bEnable to every cluster call manager; the workflows pass false before data
		/// changes and true afterwards. Each entry is tried on its own and failures are only
		/// logged, so one unreachable call manager does not stop the rest.
		/// </summary>
		private void CmClusterLock(bool bEnable)
		{
			for (int i =0; i < m_oCmClusterList.Count; i++)
			{
				weltedex.share.ListObject oObject = (weltedex.share.ListObject) m_oCmClusterList[i];
				try
				{
					string sData = oObject.GetData();
					string[] sData2 = sData.Split('&');
					string sFtpId = "root";
					string sFtpPwd = "router";
					
					// Data that does not split into exactly two parts falls back to the default
					// credentials; for example, a password containing '&' yields three parts.
					if(sData2.Length == 2)
					{
						sFtpId = sData2[0];
						sFtpPwd = sData2[1];
					}
					// The host comes from GetKey and the port from parsing ToString, the two
					// values InitCmClusterList passed to ListObject.
					weltedex.comm.Common.CallManagerLock( oObject.GetKey(), int.Parse(oObject.ToString()), true, sFtpId, sFtpPwd, bEnable);
				}
				catch(Exception ex)
				{
					DebugView.Debug.println(ex.ToString());
				}
			}
		}
		
		/// <summary>
		/// Writes every entry under sRootDn from sHost:nLdapPort into sFileName, forwarding CLDIF
		/// progress through OnLdifEvent. Errors are logged and rethrown, and the finally block
		/// unregisters the handler and disconnects even after a failure.
		/// </summary>
		private void ExportDirectoryServer(string sHost, int nLdapPort, int nCtrlPort, string sUserDn, string sUserPassword, string sFileName, string sRootDn)
		{
			CLDIF cLDIF = null;
			try
			{
				// The connection is a direct LDAP bind with the given user DN; the control-port
				// channel is not involved.
				cLDIF = new CLDIF(sHost, nLdapPort, sUserDn, sUserPassword);
				
				m_oLdifEvent = new weltedex.ldap.DefeatLdifEvent(OnLdifEvent);
				cLDIF.AddLdifReceiver(m_oLdifEvent);
				
				cLDIF.exportLDIF(sFileName, sRootDn);
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				throw ex;
			}
			finally
			{
				if(cLDIF != null)
				{
					if(m_oLdifEvent != null)
					{
						cLDIF.RemoveLdifReceiver(m_oLdifEvent);
						m_oLdifEvent = null;
					}
					cLDIF.Disconnect();
				}
			}
		}
		
		/// <summary>
		/// Loads sFileName into sHost:nLdapPort, first deleting every entry under sRootDn when
		/// asked. The gauge reports 0 on connect and 20 before the data step, then follows CLDIF
		/// events. When the connected server's storage is flash, the host's memory is afterwards
		/// synchronized to flash over the control port.
		/// </summary>
		private void ImportDirectoryServer( string sHost, int nLdapPort, int nCtrlPort, string sHttpId, string sHttpPwd, string sUserDn, string sUserPassword, string sFileName, string sRootDn, bool isRemoveAllEntry)
		{
			weltedex.ldap.CLDIF cLDIF = null;
			try
			{
				prvNotifyProgress(new ProgressEvent("Smart directory connection..", 0));
			
				cLDIF = new CLDIF(sHost, nLdapPort, sUserDn, sUserPassword);
				
				m_oLdifEvent = new weltedex.ldap.DefeatLdifEvent(OnLdifEvent);
				cLDIF.AddLdifReceiver(m_oLdifEvent);
				
				
				prvNotifyProgress(new ProgressEvent("Smart directory data initialize..", 20));
				if(isRemoveAllEntry)
				{
					// Deleting first makes the file replace the existing data rather than merge
					// with it.
					cLDIF.deleteAll(sRootDn);
				}
				
				// m_nLdifImportType is set only by the ProgressDialog constructor; the other
				// constructors keep UPDATE_ADD, so install and synchronize use the default import
				// call.
				if(m_nLdifImportType == LDIF_IMPORT_ADD_ONLY)
				{
					cLDIF.importLDIF(sFileName, sRootDn, weltedex.comm.Common.GetDomainName(sRootDn), LdifImportMode.ldifAddOnly);
				}
				else
				{
					cLDIF.importLDIF(sFileName, sRootDn, weltedex.comm.Common.GetDomainName(sRootDn));
				}
				
				// The storage type is read from the tree node's server, not from sHost.
				if(((DServer)m_oServerNode.DS).SystemStorage == SystemStorageType.stFlash ||
				   ((DServer)m_oServerNode.DS).SystemStorage == SystemStorageType.stFlashAndUsb)
				{
					FlashSynchronize(sHost, nCtrlPort, sHttpId, sHttpPwd);
				}
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				throw ex;
			}
			finally
			{
				if(cLDIF != null)
				{
					if(m_oLdifEvent != null)
					{
						cLDIF.RemoveLdifReceiver(m_oLdifEvent);
						m_oLdifEvent = null;
					}
					cLDIF.Disconnect();
				}
			}
		}
		
		/// <summary>
		/// Starts a memory-to-flash sync and polls its status every 3 seconds. The loop ends when
		/// the first reply line is done (gauge 100) or anything other than processing (shown as the
		/// message). A failed poll is logged, the connection is replaced and polling goes on. Each
		/// poll that does not end the loop raises the gauge by one: 11, 12, 13 after three such
		/// polls.
		/// </summary>
		private void FlashSynchronize(string sHost, int nCtrlPort, string sHttpId, string sHttpPwd)
		{
			prvNotifyProgress(new ProgressEvent("Is processing synchronization of flash data..", 10));
			
			CSocketMgr oSoc = null;
			
			try
			{
				oSoc = new CSocketMgr(  sHost, nCtrlPort,
										2048, 5000, true, sHttpId, sHttpPwd);
				oSoc.memoryToFlashSync();
				
				int nProgressTotal = 10;
				
				while(true)
				{
					Thread.Sleep(3000);
					try
					{
						// Each poll sends one status command, and only the first returned line is
						// examined.
						ArrayList oResult = oSoc.SendTcpCli("/exec/show/apfs/status/sync");
						if(oResult.Count > 0)
						{	
							if(((string)(oResult[0])).CompareTo("done\r\n") == 0)
							{
								prvNotifyProgress(new ProgressEvent("Successfully processed ... !", 100));
								break;
							}
							else if(((string)(oResult[0])).CompareTo("processing\r\n") != 0)
							{
								prvNotifyProgress(new ProgressEvent(((string)(oResult[0])).ToString()));
								break;
							}
						}
					}
					catch(Exception ex)
					{
						DebugView.Debug.println(ex.ToString());
						if(oSoc != null)
							oSoc.Dispose();
						oSoc = new CSocketMgr(  sHost, nCtrlPort,
										2048, 5000, true, sHttpId, sHttpPwd);
					}
					
					prvNotifyProgress(new ProgressEvent("Is processing synchronization of flash data..", ++nProgressTotal));
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}

		}
		/// <summary>
		/// Deletes every entry under sRemoveDn over its own connection. No LDIF handler is
		/// attached, so only the 20 and 100 gauge steps are reported.
		/// </summary>
		private void RemoveAllDirectoryEntry( string sHost, int nLdapPort, string sUserDn, string sUserPassword, string sRemoveDn)
		{
			weltedex.ldap.CLDIF cLDIF = null;
			try
			{
				prvNotifyProgress(new ProgressEvent("Smart directory data initialize..", 20));
				cLDIF = new CLDIF(sHost, nLdapPort, sUserDn, sUserPassword);
				
				cLDIF.deleteAll(sRemoveDn);
				prvNotifyProgress(new ProgressEvent("", 100));
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				throw ex;
			}
			finally
			{
				if(cLDIF != null)
				{
					cLDIF.Disconnect();
				}
			}
		}
		/// <summary>
		/// Stops slurpd on sHost and requires status "0" afterwards, throwing on a mismatch; the
		/// connection is disposed in the finally block either way.
		/// </summary>
		private void ShutdownReplicationService(string sHost,int nCtrlPort,string sHttpId,string sHttpPwd)
		{
			CSocketMgr oHttpSvr = null;
			try
			{
				oHttpSvr = new CSocketMgr(sHost, nCtrlPort,
											4096, 10000, true, sHttpId, sHttpPwd);
				oHttpSvr.SendTcpCli("/configure/ldap//no/slurpd/");
				if(!oHttpSvr.CheckSlurpdStatus("0")) 
				{
					prvNotifyProgress(new ProgressEvent("slurpd shutdown failed!"));
					throw new Exception("slurpd shutdown failed!");
				}  
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				throw ex;
			}
			finally
			{
				if( oHttpSvr != null)
				{
					oHttpSvr.Dispose();
					oHttpSvr = null;
				}
			}
		}
		/// <summary>
		/// Starts slurpd on sHost and requires status "1", throwing on a mismatch; the connection
		/// is disposed in the finally block.
		/// </summary>
		private void StartupReplicationService(string sHost,int nCtrlPort,string sHttpId,string sHttpPwd)
		{
			CSocketMgr oHttpSvr = null;
			try
			{
				oHttpSvr = new CSocketMgr(sHost, nCtrlPort,
											4096, 10000, true, sHttpId, sHttpPwd);
				oHttpSvr.SendTcpCli("/configure/ldap//slurpd/");
				if(!oHttpSvr.CheckSlurpdStatus("1")) 
				{
					prvNotifyProgress(new ProgressEvent("slurpd startup failed!"));
					throw new Exception("slurpd startup failed!");
				}
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				throw ex;
			}
			finally
			{
				if( oHttpSvr != null)
				{
					oHttpSvr.Dispose();
					oHttpSvr = null;
				}
			}
		}
		/// <summary>
		/// Stops the directory on sHost. Notification is switched off first, along with the LDBM
		/// cache when the model name matches; then slurpd is stopped, then slapd, each confirmed by
		/// status "0".
		/// </summary>
		private void ShutdownSmartDirectory(string sHost, int nCtrlPort,string sHttpId,string sHttpPwd)
		{
			CSocketMgr oHttpSvr = null;
			try
			{
				oHttpSvr = new CSocketMgr(sHost, nCtrlPort,
											4096, 10000, true, sHttpId, sHttpPwd);
				oHttpSvr.SendCli("/configure/ldap//no/notification/",false);
				if(m_sModelName.IndexOf("IPNEXT5000") != -1)
				{
					oHttpSvr.SendCli("/configure/ldap//no/ldbm/cache/",false);
				}  
				
				oHttpSvr.SendTcpCli("/configure/ldap//no/slurpd/");
				if(!oHttpSvr.CheckSlurpdStatus("0")) 
				{
					prvNotifyProgress(new ProgressEvent("slurpd shutdown failed!"));
					throw new Exception("slurpd shutdown failed!");
				}

				ArrayList oResult = oHttpSvr.SendTcpCli("/configure/ldap//no/slapd/");
				if(!oHttpSvr.CheckSlapdStatus("0")) 
				{
					throw new Exception("Directory server stop failed");
				}
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				throw ex;
			}
			finally
			{
				if( oHttpSvr != null)
				{
					oHttpSvr.Dispose();
					oHttpSvr = null;
				}
			}
		}
		
		/// <summary>
		/// Starts slapd on nLdapPort and waits for status "1" before turning notification back on;
		/// the model-specific cache setting is not restored here.
		/// </summary>
		private void StartSmartDirectory(string sHost, int nCtrlPort, int nLdapPort, string sHttpId, string sHttpPwd)
		{
			CSocketMgr oHttpSvr = null;
			try
			{
				oHttpSvr = new CSocketMgr(sHost, nCtrlPort,
											4096, 10000, true, sHttpId, sHttpPwd); 
				ArrayList oResult = oHttpSvr.SendTcpCli("/configure/ldap//slapd/"+nLdapPort.ToString());
				if(!oHttpSvr.CheckSlapdStatus("1")) 
				{
					throw new Exception("Directory server start failed");
				}
				oHttpSvr.SendCli("/configure/ldap//notification/5389/",false); 
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				throw ex;
			}
			finally
			{
				if( oHttpSvr != null)
				{
					oHttpSvr.Dispose();
					oHttpSvr = null;
				}
			}
		}
		/// <summary>
		/// Sets the directory's root DN and root password through the control port, reporting gauge
		/// 30 before and 100 after.
		/// </summary>
		private void InitDirectoryServer(string sDirHost, string sDirPort, int nCtrlPort, string sUserDn, string sUserPassword, string sHttpId, string sHttpPwd)
		{
			CSocketMgr oHttpSvr = null;
			try
			{
				prvNotifyProgress(new ProgressEvent("Configure directory server information...", 30));
				
				oHttpSvr = new CSocketMgr(	sDirHost, nCtrlPort,
											2048, 5000, true, sHttpId, sHttpPwd);
				
				oHttpSvr.SendTcpCli("/configure/ldap//rootdn/" + sUserDn);
				oHttpSvr.SendTcpCli("/configure/ldap//rootpw/" + sUserPassword);
				prvNotifyProgress(new ProgressEvent("Successfully directory server Configure!", 100));
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				throw ex;
			}	
			finally
			{
				if(oHttpSvr != null)
					oHttpSvr.Dispose();
			}
		}
		
		/// <summary>
		/// On sTargetHost, adds a replica entry for the destination host and LDAP port that binds
		/// with the destination's user DN and password. It then restarts slapd on nTargetLdapPort
		/// and slurpd, and saves. When IsExecUpdateDn is true (install), it first sets the
		/// replication log path and an update DN equal to the source user DN; modify passes false.
		/// </summary>
		private void AppendDirectoryReplicaCLI(string sTargetHost, int nTargetCtrlPort, int nTargetLdapPort, bool IsExecUpdateDn, string sHttpId, string sHttpPwd)
		{
			CSocketMgr oHttpSvr = null;
			try
			{
				prvNotifyProgress(new ProgressEvent("Configure replication information..."));
				oHttpSvr = new CSocketMgr(	sTargetHost, nTargetCtrlPort,
											2048, 10000, true, sHttpId, sHttpPwd);
				if(IsExecUpdateDn)
				{
					oHttpSvr.SendTcpCli("/configure/ldap//replogfile/%5c/hd%5c/ldap%5c/slapd.replog");
					oHttpSvr.SendTcpCli("/configure/ldap//updatedn/" + m_sSrcUserDn);		
				}
				
				string sDirHost2 = "";
				if(Common.IsValidIPAddress(m_sDestHost) == Common.IP_IPv6)
				{
					sDirHost2 = "["+ m_sDestHost	 +"]";
				}
				else
				{
					sDirHost2 = m_sDestHost;
				}
				
				// All four commands share one replica key ending in host:port (for example H:389),
				// and the bind DN, bind method and credentials are appended to that same key.
				string sMsg = "/configure/ldap//replica/ldap:%5c/%5c/" + sDirHost2 + ":" + m_nDestLdapPort.ToString();
				oHttpSvr.SendTcpCli(  sMsg);
				oHttpSvr.SendTcpCli(  sMsg + "//binddn/" + m_sDestUserDn);
				oHttpSvr.SendTcpCli(  sMsg + "//bindmethod/simple/");
				oHttpSvr.SendTcpCli(  sMsg + "//credentials/" + m_sDestUserPassword);	
				
				oHttpSvr.SendCli("/configure/ldap//no/notification/",false);
				if(m_sModelName.IndexOf("IPNEXT5000") != -1)
				{
					oHttpSvr.SendCli("/configure/ldap//no/ldbm/cache/",false);
				}  
				
				// slurpd is stopped before slapd and started after it, the same order used in
				// every restart sequence in this class.
				oHttpSvr.SendTcpCli("/configure/ldap//no/slurpd/");
				
				if(!oHttpSvr.CheckSlurpdStatus("0")) 
				{
					prvNotifyProgress(new ProgressEvent("slurpd shutdown failed!"));
					throw new Exception("slurpd shutdown failed!");
				}
				
				oHttpSvr.SendTcpCli("/configure/ldap//no/slapd/");
				if(!oHttpSvr.CheckSlapdStatus("0")) 
				{
					prvNotifyProgress(new ProgressEvent("slapd shutdown failed!"));
					throw new Exception("slapd shutdown failed!");
				}
				
				oHttpSvr.SendTcpCli("/configure/ldap//slapd/" + nTargetLdapPort.ToString());
				if(!oHttpSvr.CheckSlapdStatus("1")) 
				{
					prvNotifyProgress(new ProgressEvent("slapd startup failed!"));
					throw new Exception("slapd startup failed!");
				}
				
				oHttpSvr.SendTcpCli("/configure/ldap//slurpd/");
				if(!oHttpSvr.CheckSlurpdStatus("1")) 
				{
					prvNotifyProgress(new ProgressEvent("slurpd startup failed!"));
					throw new Exception("slurpd startup failed!");
				}
				
				oHttpSvr.SendCli("/configure/ldap//notification/5389/",false);
				if(m_sModelName.IndexOf("IPNEXT5000") != -1)
				{
					oHttpSvr.SendCli("/configure/ldap//ldbm/cache/",false); 
				}
				
				prvNotifyProgress(new ProgressEvent("Replication server successfully restarted!"));
				
				oHttpSvr.SendTcpCli("/configure/write/");
										
				prvNotifyProgress(new ProgressEvent("Configuration saved!"));
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				throw ex;
			}	
			finally
			{
				if(oHttpSvr != null)
					oHttpSvr.Dispose();
			}
		}

		/// <summary>
		/// Gives the new destination a replica for every directory in the properties form's list,
		/// using each entry's apatDirPort and its dir.id and dir.pwd. It then sets the replication
		/// log and update DN, restarts slapd on m_nDestLdapPort and slurpd, sets the clock from
		/// GetCurrentTimeToCli, writes and reboots. Any failed status check throws before the
		/// write.
		/// </summary>
		private void CreateDirectoryReplicaCLI(string sTargetHost, int nTargetCtrlPort, string sHttpId, string sHttpPwd)
		{
			CSocketMgr oHttpSvr = null;
			try
			{
				prvNotifyProgress(new ProgressEvent("Configure replication information..."));
				oHttpSvr = new CSocketMgr(	sTargetHost, nTargetCtrlPort,
											2048, 15000, true, sHttpId, sHttpPwd);
										
				int nTargetLdapPort = 389;
				string sTargetFtpId = "Manager";
				string sTargetFtpPwd = "secret";			
				
				ArrayList oDirectoryList = m_oParent.GetSmartDirectoryList();
			
				// No entry is skipped in this loop; ExecuteInstall calls this method only after
				// every peer has been configured.
				for(int  i=0 ; i < oDirectoryList.Count; i++)
				{
					weltedex.share.ListObject oObject = (weltedex.share.ListObject) oDirectoryList[i];
					
					if( oObject.Entry.Attributes.ContainsKey("apatDirPort"))
					{
						nTargetLdapPort = int.Parse(((CAttribute)oObject.Entry.Attributes["apatDirPort"]).Value);
					}
					if( oObject.Entry.Attributes.ContainsKey("apatProps"))
					{
						string sApatProps = ((CAttribute)oObject.Entry.Attributes["apatProps"]).Value;
						CAttributeTokenizer oToken = new CAttributeTokenizer(sApatProps, "&");
						
						sTargetFtpId = oToken.GetKeyByValue("dir.id", "="); 
						sTargetFtpPwd = oToken.GetKeyByValue("dir.pwd", "=");
					}
					
					string sDirHost2 = "";
					if(Common.IsValidIPAddress(oObject.ToString()) == Common.IP_IPv6)
					{
						sDirHost2 = "["+ oObject.ToString()	 +"]";
					}
					else
					{
						sDirHost2 = oObject.ToString();
					}
					
					string sMsg = "/configure/ldap//replica/ldap:%5c/%5c/" + sDirHost2 + ":" + nTargetLdapPort.ToString();
					oHttpSvr.SendTcpCli(sMsg);
					oHttpSvr.SendTcpCli(	sMsg + "//binddn/cn="+ sTargetFtpId +"," + weltedex.comm.Common.DN_BASE);
					oHttpSvr.SendTcpCli(	sMsg + "//bindmethod/simple/");
					oHttpSvr.SendTcpCli(	sMsg + "//credentials/" + sTargetFtpPwd);
					Thread.Sleep(100);
				}
				
				oHttpSvr.SendTcpCli("/configure/ldap//replogfile/%5c/hd%5c/ldap%5c/slapd.replog");
				oHttpSvr.SendTcpCli("/configure/ldap//updatedn/" + m_sDestUserDn);		
				
				oHttpSvr.SendCli("/configure/ldap//no/notification/",false);
				
				oHttpSvr.SendTcpCli("/configure/ldap//no/slurpd/");
				
				if(!oHttpSvr.CheckSlurpdStatus("0")) 
				{
					prvNotifyProgress(new ProgressEvent("slurpd shutdown failed!"));
					throw new Exception("slurpd shutdown failed!");
				}
				
				oHttpSvr.SendTcpCli("/configure/ldap//no/slapd/");
				if(!oHttpSvr.CheckSlapdStatus("0")) 
				{
					prvNotifyProgress(new ProgressEvent("slapd shutdown failed!"));
					throw new Exception("slapd shutdown failed!");
				}
				
				oHttpSvr.SendTcpCli("/configure/ldap//slapd/" + m_nDestLdapPort.ToString());
				if(!oHttpSvr.CheckSlapdStatus("1")) 
				{
					prvNotifyProgress(new ProgressEvent("slapd startup failed!"));
					throw new Exception("slapd startup failed!");
				}
				
				oHttpSvr.SendTcpCli("/configure/ldap//slurpd/");
				if(!oHttpSvr.CheckSlurpdStatus("1")) 
				{
					prvNotifyProgress(new ProgressEvent("slurpd startup failed!"));
					throw new Exception("slurpd startup failed!");
				}
				
				oHttpSvr.SendCli("/configure/ldap//notification/5389/",false);
				if(m_sModelName.IndexOf("IPNEXT5000") != -1)
				{
					oHttpSvr.SendCli("/configure/ldap//ldbm/cache/",false); 
				}
				
				prvNotifyProgress(new ProgressEvent("Replication server successfully restarted!"));
				//********global clock***********
				oHttpSvr.SendTcpCli("/configure/clock/time/" + Common.GetCurrentTimeToCli() );
				
				oHttpSvr.SendTcpCli("/configure/write/");
										
				prvNotifyProgress(new ProgressEvent("Configuration saved!"));
				
				
				//********************Reboot
				oHttpSvr.SendTcpCli("/configure/reboot");
				prvNotifyProgress(new ProgressEvent("Successfully Smart Directory Server Installed! Server Rebooting..!"));
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				throw ex;
			}	
			finally
			{
				if(oHttpSvr != null)
					oHttpSvr.Dispose();
			}
		}

		/// <summary>
		/// Receivers are combined into one multicast delegate, so adding the same receiver twice
		/// delivers each event to it twice.
		/// </summary>
		public void AddProgressReceiver(DefeatProgressEvent oUnit)
		{
			m_oDefeatProgressEvent += oUnit;
		}
		
		public void RemoveProgressReceiver(DefeatProgressEvent oUnit)
		{
			m_oDefeatProgressEvent -= oUnit;
		}
		
		/// <summary>
		/// Invokes the delegate directly, so at least one receiver must be registered before
		/// Execute runs.
		/// </summary>
		private void prvNotifyProgress(ProgressEvent oEvent)
		{
			m_oDefeatProgressEvent(oEvent);
		}
		
		/// <summary>
		/// Converts LDIF library events into progress events carrying the same message and gauge.
		/// </summary>
		private void OnLdifEvent(weltedex.ldap.LdifEvent oEvent)
		{
			prvNotifyProgress(new ProgressEvent(oEvent.Message, oEvent.GaugeValue));
		}
		
		/// <summary>
		/// Runs oMethod on oForm's UI thread through a synchronous Invoke when called from another
		/// thread, and directly otherwise; a null form also runs it directly on the current thread.
		/// </summary>
		private void prvRunOn(Control oForm, MethodInvoker oMethod)
		{
			if(oForm != null && oForm.InvokeRequired)
				oForm.Invoke(oMethod);
			else
				oMethod();
		}
		
		/// <summary>
		/// Invoked through prvRunOn so the button is changed on the form's thread; it requires
		/// m_oParent to be set.
		/// </summary>
		private void prvEnableInstallButton()
		{
			m_oParent.GetInstallButton().Enabled = true;
		}
		
		private void prvResetParentCursor()
		{
			m_oParent.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// With a null owner, the box is shown unowned on the current thread.
		/// </summary>
		private void prvShowError(Control oOwner, string sMessage)
		{
			prvRunOn(oOwner, delegate { MessageBox.Show(oOwner, sMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); });
		}
	}
}
