/*
 * Exports directory data from the server node's LDAP connection into new worksheets of an Excel
 * workbook: an administrator sheet, a phone user sheet and a user group sheet. Each public export
 * method adds and names its own sheet, writes a bold header row, then fills one row per entry,
 * starting at row 2. Users and groups are collected by walking the OU tree under the users base,
 * with recursive methods that take the running row count and return it. Each export method stores
 * its form in m_oFrm before any helper runs, and helpers use it for progress reports. Errors on a
 * top-level entry are shown through the form, and the loop moves on to the next entry.
 */
using System;
using System.Collections;
using Excel = Microsoft.Office.Interop.Excel;
using weltedex.ldap;
using weltedex.share;
using weltedex.comm;

namespace weltedex.ui.util.excel.user
{
	/// <summary>
	/// The caller builds one instance per server node. It then calls the export methods it needs on
	/// a shared workbook. Each method adds one sheet and leaves the workbook open.
	/// </summary>
	public class ExportUser
	{
		/// <summary>
		/// Values compared with CLdapEntry.getEntryType(). Entries that match neither value are
		/// skipped by every loop.
		/// </summary>
		private const int ENTRY_TYPE_OBJECT = 0;
		private const int ENTRY_TYPE_OU = 1;

		/// <summary>
		/// Compared, case-sensitively, with an OU's st value or parsed RDN, so that these
		/// containers and everything below them are left out of the user export.
		/// </summary>
		private const string BUILT_IN_USERS_NAME = "_builtInUsers";
		private const string BUILT_IN_GROUPS_NAME = "builtinGroups";

		/// <summary>
		/// Set at the start of each public export method. GetUser reports progress through it, so
		/// GetUser must only run after one of those methods has set it.
		/// </summary>
		private ExcelExportImport m_oFrm;
		/// <summary>
		/// Its DS is cast to DServer wherever LDAP is needed, so the node must carry a DServer.
		/// </summary>
		private MenuNode m_oServerNode;

		public ExportUser( MenuNode oServerNode )
		{
			m_oServerNode = oServerNode;
		}

		/// <summary>
		/// Writes one row per entry found under the built-in user base: cn, userPassword,
		/// description and a level name from getUserLevel. A missing attribute leaves its cell
		/// empty.
		/// </summary>
		public void exportAdministrator( Excel.Workbook oWB, ExcelExportImport oFrm )
		{
			System.Diagnostics.Trace.WriteLine("################### exportAdministrator Start");

			m_oFrm = oFrm;

			Excel._Worksheet xlOpSheet = (Excel._Worksheet) oWB.Worksheets.Add(
				Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			 
			// The sheet is fetched again by the name Excel gave it, and all later writes go
			// through that reference.
			xlOpSheet = (Excel._Worksheet) oWB.Worksheets[xlOpSheet.Name];
			
			xlOpSheet.Cells[1, 1] = "UserId";
			xlOpSheet.Cells[1, 2] = "UserPwd";
			xlOpSheet.Cells[1, 3] = "Desc";
			xlOpSheet.Cells[1, 4] = "UserLevel";

			xlOpSheet.get_Range("A1", "D1").Font.Bold = true;
			xlOpSheet.Name = "administrator";

			int nCount = 0;

			string sId = "";
			string sPwd = "";
			string sDesc = "";
			string sUserLevel = "";

			// The search uses filter (objectClass=*), so every entry the search returns under this
			// base becomes a row.
			ArrayList arrayAdminServer = ((DServer) m_oServerNode.DS).Ldap.searchDirectory(
				"(objectClass=*)", Common.GetSearchBaseDnText(Common.DN_BUILT_IN_USER));

			for ( int ii = 0; ii < arrayAdminServer.Count; ii++)
			{
				try
				{
					sId = "";
					sPwd = "";
					sDesc = "";
					sUserLevel = "";

					CLdapEntry oUseEntry = (CLdapEntry) arrayAdminServer[ii];

					// nCount is raised before any attribute is read, so the row is nCount+1 (row 1
					// holds headers). If a later step throws, that row stays empty and the next
					// entry goes one row lower.
					nCount++;

					if ( oUseEntry.Attributes.ContainsKey("cn") == true ) 
					{
						sId = ((CAttribute) oUseEntry.Attributes["cn"]).Value;
					}

					if ( oUseEntry.Attributes.ContainsKey("userPassword") == true ) 
					{
						sPwd = ((CAttribute) oUseEntry.Attributes["userPassword"]).Value;
					}

					if ( oUseEntry.Attributes.ContainsKey("description") == true ) 
					{
						sDesc = ((CAttribute) oUseEntry.Attributes["description"]).Value;
					}

					if ( oUseEntry.Attributes.ContainsKey("apatUserLevel") == true ) 
					{
						// A non-numeric apatUserLevel throws here, before any cell is written. The
						// catch below reports it, and the row is left blank.
						sUserLevel = getUserLevel ( 
							int.Parse( ((CAttribute) oUseEntry.Attributes["apatUserLevel"]).Value ) );
					}

					// The leading apostrophe makes Excel keep the value as text, so IDs or
					// passwords that look like numbers keep leading zeros and exact form.
					xlOpSheet.Cells[nCount+1, 1] = "'" + sId;
					xlOpSheet.Cells[nCount+1, 2] = "'" + sPwd;
					xlOpSheet.Cells[nCount+1, 3] = sDesc;
					xlOpSheet.Cells[nCount+1, 4] = sUserLevel;

					// Progress here counts every search result, so the bar reaches Count even when
					// some rows failed.
					oFrm.updateProgress( "Data Export",
						"Administration", arrayAdminServer.Count, ii + 1, oUseEntry.getDn() );
				}
				catch ( System.Exception e )
				{
					System.Diagnostics.Trace.WriteLine( e.ToString() );
					oFrm.ExceptionMessageBox( e );
				}
			}

			oFrm.updateCategoryProgress( "Export", "User" );

			System.Diagnostics.Trace.WriteLine("################### exportAdministrator End");
		}

		/// <summary>
		/// Fills the "phone user" sheet with one row for each user under the users base. Top-level
		/// user entries get path "\\". Users inside OUs are reached through recursiveUser, with a
		/// path such as "\\Sales\\East". Each top-level entry has its own try, so an exception
		/// anywhere in its subtree stops that subtree only.
		/// </summary>
		public void exportUser( Excel.Workbook oWB, ExcelExportImport oFrm )
		{
			System.Diagnostics.Trace.WriteLine("################### exportUser Start");

			m_oFrm = oFrm;

			// excel openning
			Excel._Worksheet xlPhoneSheet = (Excel._Worksheet) oWB.Worksheets.Add(
				Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			 
			xlPhoneSheet = (Excel._Worksheet) oWB.Worksheets[xlPhoneSheet.Name];
			
			xlPhoneSheet.Cells[1, 1] = "UserName";
			xlPhoneSheet.Cells[1, 2] = "UserId";
			xlPhoneSheet.Cells[1, 3] = "UserPwd";
			xlPhoneSheet.Cells[1, 4] = "VmailPwd";
			xlPhoneSheet.Cells[1, 5] = "PhoneNum";
			xlPhoneSheet.Cells[1, 6] = "UserDesc";
			xlPhoneSheet.Cells[1, 7] = "DisplayName";
			xlPhoneSheet.Cells[1, 8] = "HomePhone";
			xlPhoneSheet.Cells[1, 9] = "MobilePhone";
			xlPhoneSheet.Cells[1, 10] = "Email";
			xlPhoneSheet.Cells[1, 11] = "GroupPath";
			xlPhoneSheet.Cells[1, 12] = "DisplayOrder";
			xlPhoneSheet.Cells[1, 13] = "AddressPartition";
			xlPhoneSheet.Cells[1, 14] = "MsgPresGroup";
			xlPhoneSheet.Cells[1, 15] = "FirstName";
			xlPhoneSheet.Cells[1, 16] = "Title";

			xlPhoneSheet.get_Range("A1", "P1").Font.Bold = true;
			xlPhoneSheet.Name = "phone user";

			int nCount = 0;

			// Maps partition cmatTag to partition cn. GetUser uses it to turn a phone number's
			// cmatPartitionId into a name without asking LDAP again.
			Hashtable htPartition = new Hashtable();
			ArrayList arrayPartition = ((DServer) m_oServerNode.DS).Ldap.searchDirectory(
				"(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS));
			
			for (int ii = 0; ii < arrayPartition.Count; ii++)
			{
				CLdapEntry oPartitionEntry = (CLdapEntry) arrayPartition[ii];
				string sKey = ((CAttribute) oPartitionEntry.Attributes["cmatTag"]).Value;
				string sValue = ((CAttribute) oPartitionEntry.Attributes["cn"]).Value;

				// For a repeated tag, the first partition found keeps the key. An entry without
				// cmatTag or cn throws here, outside any try, and that ends the whole method.
				if ( htPartition.ContainsKey( sKey ) == false)
					htPartition.Add(sKey, sValue);
			}

			((DServer) m_oServerNode.DS).Ldap.SearchLimitEnable( false );

			// 우선 root dept 만 가져온다.
			ArrayList arrayUserServer = ((DServer) m_oServerNode.DS).Ldap.searchDirectory(
				"(objectClass=*)", Common.GetSearchBaseDnText(Common.DN_USERS));

			((DServer) m_oServerNode.DS).Ldap.SearchLimitEnable( true );

			// Stays 0 when the users base has no apatTotalCount. It is only passed down as the
			// progress total.
			int nTotalCount = 0;

			Hashtable htResult = ((DServer) m_oServerNode.DS).Ldap.getProperty(
				Common.GetSearchBaseDnText(Common.DN_USERS));

			if ( htResult.ContainsKey("apatTotalCount") == true )
				nTotalCount = int.Parse( ((CAttribute) htResult["apatTotalCount"]).Value );

			for (int ii = 0; ii < arrayUserServer.Count; ii++)
			{
				try
				{
					CLdapEntry oLdapEntry = (CLdapEntry) arrayUserServer[ii];	// ou

					string sSearchDn = Common.GetParsedRdnValue( oLdapEntry.getRdn() );

					// For an OU, the name used in the path is its st value, or else its parsed
					// RDN. That same name becomes sOuName for the whole subtree.
					if ( oLdapEntry.getEntryType() == ENTRY_TYPE_OU )
					{
						string sDn = "";

						if ( oLdapEntry.Attributes.ContainsKey("st") == true )
						{
							sDn = ((CAttribute) oLdapEntry.Attributes["st"]).Value;
						}
						else
						{
							sDn = Common.GetParsedRdnValue(
								((CLdapEntry) arrayUserServer[ii]).getRdn() );
						}

						//2009.4.15 : Built-in User, Group은 exporting 되지 않도록 함
						if(sDn.CompareTo(BUILT_IN_USERS_NAME) == 0 || 
							sDn.CompareTo(BUILT_IN_GROUPS_NAME) == 0)
							continue;
						// sSearchDn is the OU's RDN value. recursiveUser rebuilds the full DN from
						// it, and the path begins with a single backslash, for example "\\Sales".
						nCount = recursiveUser( sSearchDn, "\\" + sDn,
							( Excel._Worksheet ) xlPhoneSheet, htPartition, sDn, nCount, nTotalCount );
					}
					else if ( oLdapEntry.getEntryType() == ENTRY_TYPE_OBJECT )
					{
						// A user placed straight under the users base gets path "\\" and no
						// recursion.
						nCount = GetUser( oLdapEntry, "\\", xlPhoneSheet, htPartition, nCount, nTotalCount);
					}
				}
				catch ( System.Exception e )
				{
					System.Diagnostics.Trace.WriteLine( e.ToString() );
					oFrm.ExceptionMessageBox( e );
				}
			}
			
			oFrm.updateCategoryProgress( "Export", "User" );

			System.Diagnostics.Trace.WriteLine("################### exportUser End");
		}

		/// <summary>
		/// Searches the OU named by sRdn and writes each user entry it finds. It recurses into
		/// child OUs, skipping the built-in names. It returns the row count after the last row
		/// written, so the caller continues from there.
		/// </summary>
		private int recursiveUser( string sRdn, string sPath,
			Excel._Worksheet UserSheet, Hashtable htPartition, string sOuName, int nCount, int nTotalCount )
		{
			try
			{
				// sRdn holds the OU chain from inner to outer. For example, "east,ou=sales" gives
				// "ou=east,ou=sales," followed by PATH_USERS.
				string sDn = "ou=" + sRdn + "," + Common.PATH_USERS;
				ArrayList arrayUserServer = null;
				
				try
				{
					((DServer) m_oServerNode.DS).Ldap.SearchLimitEnable( false );
					arrayUserServer = ((DServer) m_oServerNode.DS).Ldap.searchDirectory(
						"(objectClass=*)", Common.GetSearchBaseDnText(sDn));
					((DServer) m_oServerNode.DS).Ldap.SearchLimitEnable( true );
				}
				catch ( System.Exception e )
				{
					System.Diagnostics.Debug.WriteLine( e.ToString() );
					// A failed search counts as an empty OU: no rows are written, and the count
					// comes back unchanged.
					return nCount;
				}

				for (int ii = 0; ii < arrayUserServer.Count; ii++)
				{
					CLdapEntry oLdapEntry = (CLdapEntry) arrayUserServer[ii];	// ou

					string sSearchDn = Common.GetParsedRdnValue( oLdapEntry.getRdn() );

					if ( oLdapEntry.getEntryType() == ENTRY_TYPE_OU )
					{
						string sDisplayName = "";

						if ( oLdapEntry.Attributes.ContainsKey("st") == true )
						{
							sDisplayName = ((CAttribute) oLdapEntry.Attributes["st"]).Value;
						}
						else
						{
							sDisplayName = Common.GetParsedRdnValue(
								((CLdapEntry) arrayUserServer[ii]).getRdn() );
						}

						//2009.4.15 : Built-in User, Group은 exporting 되지 않도록 함
						if(sDisplayName.CompareTo(BUILT_IN_USERS_NAME) == 0 || 
							sDisplayName.CompareTo(BUILT_IN_GROUPS_NAME) == 0)
							continue;
						// The child's RDN value is put in front of the current chain, and its
						// display name is added to the path. For example, child "west" under
						// "east,ou=sales" searches "west,ou=east,ou=sales", with path
						// "\\Sales\\East\\West".
						nCount = recursiveUser( sSearchDn + ",ou=" + sRdn, sPath + "\\" + sDisplayName,
							UserSheet, htPartition, sOuName, nCount, nTotalCount );
					}
					else if ( oLdapEntry.getEntryType() == ENTRY_TYPE_OBJECT )
					{
						nCount = GetUser( oLdapEntry, sPath, UserSheet, htPartition, nCount, nTotalCount);

						nCount = recursiveUser( sSearchDn + ",ou=" + sRdn, sPath + "\\" + sOuName,
							UserSheet, htPartition, sOuName, nCount, nTotalCount );
					}
				}

				return nCount;
			}
			catch ( System.Exception e )
			{
				throw e;
			}
		}
		/// <summary>
		/// Writes one row for oEntry into the 16 columns of the user sheet and returns the count
		/// with this row added. Attributes that are missing become empty cells. Each phone address
		/// also costs one LDAP lookup.
		/// </summary>
		private int GetUser(CLdapEntry oEntry, string sPath,
			Excel._Worksheet UserSheet, Hashtable htPartition, int nCount, int nTotalCount)
		{
			try
			{
				string sName = "";
				string sDesc = "";
				string sCommDirName = "";
				string sPwd = "";
				string sPin = "";

				string sDisplayName = "";
				string sCellPhone = "";
				string sEmail = "";
				string sHomePhone = "";

				string sDisplayOrder = "";
				string sPresGroupName = "";

				string sFirstName = "";
				string sTitle = "";

				// Raised first, so this user's row is nCount+1 and the returned value is that
				// row's count.
				nCount++;

				if ( oEntry.Attributes.ContainsKey("sn") == true ) 
				{
					sName = ((CAttribute) oEntry.Attributes["sn"]).Value;					
				}

				if ( oEntry.Attributes.ContainsKey("description") == true ) 
				{
					sDesc = ((CAttribute) oEntry.Attributes["description"]).Value;
				}

				if ( oEntry.Attributes.ContainsKey("cn") == true ) 
				{
					sCommDirName = ((CAttribute) oEntry.Attributes["cn"]).Value;
				}

				if ( oEntry.Attributes.ContainsKey("userPassword") == true ) 
				{
					sPwd = ((CAttribute) oEntry.Attributes["userPassword"]).Value;
				}

				if ( oEntry.Attributes.ContainsKey("displayName") == true ) 
				{
					sDisplayName = ((CAttribute) oEntry.Attributes["displayName"]).Value;
				}

				if ( oEntry.Attributes.ContainsKey("mobile") == true ) 
				{
					sCellPhone = ((CAttribute) oEntry.Attributes["mobile"]).Value;
				}

				if ( oEntry.Attributes.ContainsKey("mail") == true ) 
				{
					sEmail = ((CAttribute) oEntry.Attributes["mail"]).Value;
				}

				if ( oEntry.Attributes.ContainsKey("homePhone") == true ) 
				{
					sHomePhone = ((CAttribute) oEntry.Attributes["homePhone"]).Value;
				}

				if ( oEntry.Attributes.ContainsKey("apatDisplayOrder") == true )
				{
					sDisplayOrder = ((CAttribute) oEntry.Attributes["apatDisplayOrder"]).Value;
				}

				if ( oEntry.Attributes.ContainsKey("cmatPin") == true ) 
				{
					sPin = ((CAttribute) oEntry.Attributes["cmatPin"]).Value;
				}

				if ( oEntry.Attributes.ContainsKey("msatPresGroupId") == true ) 
				{
					string sPresGroupID = ((CAttribute) oEntry.Attributes["msatPresGroupId"]).Value;

					sPresGroupName = Common.LoadNameForProperty(
						((DServer) m_oServerNode.DS).Ldap,
						"msatTag",
						sPresGroupID,
						"cn",
						Common.PATH_PRESENCE_GROUPS
					);
				}

				if ( oEntry.Attributes.ContainsKey("givenName") == true ) 
				{
					sFirstName = ((CAttribute) oEntry.Attributes["givenName"]).Value;
				}

				if ( oEntry.Attributes.ContainsKey("title") == true ) 
				{
					sTitle = ((CAttribute) oEntry.Attributes["title"]).Value;
				}

				System.Text.StringBuilder oStrAddress = new System.Text.StringBuilder();
				System.Text.StringBuilder oStrPartition = new System.Text.StringBuilder();

				if ( oEntry.Attributes.ContainsKey("cmatAddressId") == true )
				{
					// cmatAddressId can hold several tags. Each is read as a phone entry under
					// PATH_PHONE_NUM, and its address string and partition name go into parallel
					// "/"-joined lists.
					ArrayList arrayAddressTag = ((CAttribute) oEntry.Attributes["cmatAddressId"]).getValues();

					for (int ll = 0; ll < arrayAddressTag.Count; ll++)
					{
						string sPhoneDn = "cmatTag=" + arrayAddressTag[ll] + "," + Common.PATH_PHONE_NUM;

						Hashtable htPhone = ((DServer) m_oServerNode.DS).Ldap.getProperty( sPhoneDn );

						if ( htPhone.ContainsKey("cmatAddressString") == true )
						{
							string sAddressString = ((CAttribute) htPhone["cmatAddressString"]).Value;
							oStrAddress.Append( sAddressString );
						}
						
						if ( htPhone.ContainsKey("cmatPartitionId") == true )
						{
							string sPartitionID = ((CAttribute) htPhone["cmatPartitionId"]).Value;

							if ( htPartition.ContainsKey( sPartitionID ) == true)
							{
								string sPartitionName = htPartition[sPartitionID].ToString();
								oStrPartition.Append( sPartitionName );
							}
						}

						// The separator is added only between items. Tags [A, B] give
						// "addrA/addrB" and "partA/partB". A phone entry with no partition, or
						// with an unknown one, still leaves its empty slot, for example "/partB".
						if ( ll == arrayAddressTag.Count-1)
							break;

						oStrAddress.Append("/");
						oStrPartition.Append("/");
					}
				}

				UserSheet.Cells[nCount+1, 1] = ExcelCommon.makeExcelTextData( sName );
				UserSheet.Cells[nCount+1, 2] = ExcelCommon.makeExcelTextData( sCommDirName );
				UserSheet.Cells[nCount+1, 3] = ExcelCommon.makeExcelTextData( sPwd );
				UserSheet.Cells[nCount+1, 4] = ExcelCommon.makeExcelTextData( sPin );
				UserSheet.Cells[nCount+1, 5] = ExcelCommon.makeExcelTextData( oStrAddress.ToString() );
				UserSheet.Cells[nCount+1, 6] = ExcelCommon.makeExcelTextData( sDesc );
				UserSheet.Cells[nCount+1, 7] = ExcelCommon.makeExcelTextData( sDisplayName );
				UserSheet.Cells[nCount+1, 8] = ExcelCommon.makeExcelTextData( sHomePhone );
				UserSheet.Cells[nCount+1, 9] = ExcelCommon.makeExcelTextData( sCellPhone );
				UserSheet.Cells[nCount+1, 10] = ExcelCommon.makeExcelTextData( sEmail );
				UserSheet.Cells[nCount+1, 11] = ExcelCommon.makeExcelTextData( sPath );
				UserSheet.Cells[nCount+1, 12] = ExcelCommon.makeExcelTextData( sDisplayOrder );
				UserSheet.Cells[nCount+1, 13] = ExcelCommon.makeExcelTextData( oStrPartition.ToString() );
				UserSheet.Cells[nCount+1, 14] = ExcelCommon.makeExcelTextData( sPresGroupName );
				UserSheet.Cells[nCount+1, 15] = ExcelCommon.makeExcelTextData( sFirstName );
				UserSheet.Cells[nCount+1, 16] = ExcelCommon.makeExcelTextData( sTitle );

				System.Diagnostics.Trace.WriteLine("###### User cn=" + sCommDirName.ToString()
					+ ", count=" + nCount.ToString());

				// Progress is sent only on every 50th user (50, 100, ...), so a total under 50
				// never moves the bar during this loop.
				if ( (nCount % 50) == 0 )
				{
					m_oFrm.updateProgress( "Data Export",
						"User", nTotalCount, nCount, oEntry.getDn() );
				}

				// Any exception above goes up through recursiveUser to exportUser's per-entry
				// catch, which abandons the rest of that top-level entry.
				return nCount;
			}
			catch ( System.Exception e )
			{
				throw e;
			}
		}

		/// <summary>
		/// Fills the "user group" sheet with one row for each OU or cmocUnit under the users base,
		/// each with its parent path. Rows are written parent first: a group's row comes right
		/// before the rows of its whole subtree.
		/// </summary>
		public void exportUserGroup( Excel.Workbook oWB, ExcelExportImport oFrm )
		{
			System.Diagnostics.Trace.WriteLine("################### exportUserGroup Start");
			
			m_oFrm = oFrm;

			// excel openning
			Excel._Worksheet xlUserGroupSheet = (Excel._Worksheet) oWB.Worksheets.Add(
				Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			 
			xlUserGroupSheet = (Excel._Worksheet) oWB.Worksheets[xlUserGroupSheet.Name];
			
			xlUserGroupSheet.Cells[1, 1] = "GroupName";
			xlUserGroupSheet.Cells[1, 2] = "GroupDesc";
			xlUserGroupSheet.Cells[1, 3] = "Path";
			xlUserGroupSheet.Cells[1, 4] = "BusinessCategory";
			xlUserGroupSheet.Cells[1, 5] = "DisplayOrder";

			xlUserGroupSheet.get_Range("A1", "E1").Font.Bold = true;

			xlUserGroupSheet.Name = "user group";
			
			// Matches organizationalUnit or cmocUnit entries. Object entries that still come back
			// are skipped by type below.
			string sFilter = "(|(objectClass=organizationalUnit)(objectClass=cmocUnit))";

			ArrayList arrayUserGroupServer = ((DServer) m_oServerNode.DS).Ldap.searchDirectory( 
				sFilter, Common.GetSearchBaseDnText(Common.DN_USERS) );
			
			int nCount = 0;

			string sGroupName = "";
			
			string sGroupDesc = "";
			
			string sPath = "\\";

			string sDisplayOrder = "";

			for (int ii = 0; ii < arrayUserGroupServer.Count; ii++)
			{
				try
				{
					sGroupName = "";
					sGroupDesc = "";
					sPath = "\\";
					sDisplayOrder = "";

					CLdapEntry oGroupEntry = (CLdapEntry) arrayUserGroupServer[ii];

					if ( oGroupEntry.getEntryType() == ENTRY_TYPE_OBJECT )	// not a group
						continue;

					// Built-in containers are left out by exact DN here. The recursive method also
					// checks their display names.
					if ( oGroupEntry.getDn().CompareTo(Common.DN_BUILT_IN_USER) == 0 )
						continue;
					
					if ( oGroupEntry.getDn().CompareTo(Common.DN_BUILT_IN_GROUP) == 0 )
						continue;

					// Only groups that pass the checks use a row, so row numbers stay dense here.
					nCount++;

					string sSearchDn = Common.GetParsedRdnValue( ((CLdapEntry) arrayUserGroupServer[ii]).getRdn());

					if ( oGroupEntry.Attributes.ContainsKey("st") == true ) 
					{
						sGroupName = ((CAttribute) oGroupEntry.Attributes["st"]).Value;
					}
					else
					{
						sGroupName = Common.GetParsedRdnValue(
							((CLdapEntry) arrayUserGroupServer[ii]).getRdn() );
					}

					if ( oGroupEntry.Attributes.ContainsKey("description") == true ) 
					{
						sGroupDesc = ((CAttribute) oGroupEntry.Attributes["description"]).Value;
					}

					if ( oGroupEntry.Attributes.ContainsKey("apatDisplayOrder") == true ) 
					{
						sDisplayOrder = ((CAttribute) oGroupEntry.Attributes["apatDisplayOrder"]).Value;
					}

					xlUserGroupSheet.Cells[nCount+1, 1] = sGroupName;
					xlUserGroupSheet.Cells[nCount+1, 2] = sGroupDesc;
					xlUserGroupSheet.Cells[nCount+1, 3] = sPath;
					xlUserGroupSheet.Cells[nCount+1, 5] = sDisplayOrder;

					// 진도바는 최상위 그룹들을 대상으로 한다.
					oFrm.updateProgress( "Data Export",
						"User Group", arrayUserGroupServer.Count, ii + 1, oGroupEntry.getDn() );

					// Top-level groups have path "\\". Their children get "\\" + name + "\\", for
					// example "\\Sales\\".
					nCount = recursiveUserGroup( sSearchDn, nCount, sPath + sGroupName + "\\", xlUserGroupSheet );
				}
				catch ( System.Exception e )
				{
					System.Diagnostics.Trace.WriteLine( e.ToString() );
					oFrm.ExceptionMessageBox( e );
				}
			}

			oFrm.updateCategoryProgress( "Export", "User" );

			System.Diagnostics.Trace.WriteLine("################### exportUserGroup End");
		}

		/// <summary>
		/// Writes each sub-OU of the OU chain sRdn, then descends into it, passing the running row
		/// count on. Every error is caught inside, so a broken branch only cuts that branch short,
		/// and the count so far is returned.
		/// </summary>
		private int recursiveUserGroup( string sRdn, int nCount, string sPath, Excel._Worksheet UserGroupSheet )
		{
			try
			{
				string sDn = "ou=" + sRdn + "," + Common.PATH_USERS;
				ArrayList arrayUserGroupServer = null;
				
				try
				{
					arrayUserGroupServer = ((DServer) m_oServerNode.DS).Ldap.searchDirectory(
						"(objectClass=*)", Common.GetSearchBaseDnText(sDn) );
				}
				catch ( System.Exception )
				{
					// A failed search is treated as having no children.
					return nCount;
				}

				for (int ii = 0; ii < arrayUserGroupServer.Count; ii++)
				{
					string sGroupName = "";
					string sGroupDesc = "";
					string sDisplayOrder = "";

					CLdapEntry oGroupEntry = (CLdapEntry) arrayUserGroupServer[ii];

					if ( oGroupEntry.getEntryType() == ENTRY_TYPE_OBJECT )	// not a group
						continue;

					if ( oGroupEntry.getDn().CompareTo(Common.DN_BUILT_IN_USER) == 0 )
						continue;
					
					if ( oGroupEntry.getDn().CompareTo(Common.DN_BUILT_IN_GROUP) == 0 )
						continue;
				
					nCount++;

					string sSearchDn = Common.GetParsedRdnValue( ((CLdapEntry) arrayUserGroupServer[ii]).getRdn());

					if ( oGroupEntry.Attributes.ContainsKey("st") == true ) 
					{
						sGroupName = ((CAttribute) oGroupEntry.Attributes["st"]).Value;
					}
					else
					{
						sGroupName = Common.GetParsedRdnValue(
							((CLdapEntry) arrayUserGroupServer[ii]).getRdn() );
					}

					if ( sGroupName.CompareTo(BUILT_IN_USERS_NAME) == 0 )
						continue;
					
					if ( sGroupName.CompareTo(BUILT_IN_GROUPS_NAME) == 0 )
						continue;
				
					if ( oGroupEntry.Attributes.ContainsKey("description") == true ) 
					{
						sGroupDesc = ((CAttribute) oGroupEntry.Attributes["description"]).Value;
					}

					if ( oGroupEntry.Attributes.ContainsKey("apatDisplayOrder") == true ) 
					{
						sDisplayOrder = ((CAttribute) oGroupEntry.Attributes["apatDisplayOrder"]).Value;
					}

					UserGroupSheet.Cells[nCount+1, 1] = sGroupName;
					UserGroupSheet.Cells[nCount+1, 2] = sGroupDesc;
					UserGroupSheet.Cells[nCount+1, 3] = sPath;
					UserGroupSheet.Cells[nCount+1, 5] = sDisplayOrder;

					// The path always ends with a backslash. Under "\\Sales\\", group East writes
					// "\\Sales\\" and gives its children "\\Sales\\East\\".
					nCount = recursiveUserGroup( sSearchDn + ",ou=" + sRdn, nCount, sPath + sGroupName + "\\", UserGroupSheet );
				}

				return nCount;
			}
			catch ( System.Exception e )
			{
				// Any other failure ends this level, and the count so far comes back with it, so
				// rows already written stay in place.
				System.Diagnostics.Debug.WriteLine( e.StackTrace.ToString() + ", " + e.Message.ToString() );
				return nCount;
			}
		}

		/// <summary>
		/// Maps the numeric apatUserLevel to a label: 1 gives Administrator, 2 gives Operator, and
		/// any other value, including 0 or a negative number, gives Monitor.
		/// </summary>
		public String getUserLevel(int nUserLevel)
		{
			if(nUserLevel == 1)
				return "Administrator";
			else if(nUserLevel == 2)
				return "Operator";
			else
				return "Monitor";
		}

	}
}
