/*
 * Reads configuration entries from the LDAP directory through CManager and turns them into lookup
 * tables and ListObject lists for the UI, resolves which SSCP server connection serves an address,
 * a media preference or an organization subtree, and sends commands to call manager hosts. Most
 * list readers run one search with a fixed object-class filter under a Common path constant and
 * wrap each entry's tag and cn in a ListObject. Provider lookups walk a chain: address entry to
 * its cmatAddrPoolId, pool entry to its cn, pool name to an SscpKey, then the key's ServerIp to a
 * connection from the DServer's SscpConnector. The notify methods split each host string on '&'
 * and send through CSocketMgr, one host at a time.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using weltedex.ldap;
using weltedex.ui;
using weltedex.sscp;
using weltedex.sscp.provider;
using http;

using weltedex.share;
using static weltedex.debug.DebugView;
using XPTable.Models;
using weltedex.debug;

namespace weltedex.comm
{
	public partial class Common
	{
		/**
		 * UserOU Get
		 */
		public static Hashtable GetUserOuList(CManager oLdap)
		{
			// Builds a map from display name to DN for the user OUs under DN_USERS, descending
			// into nested OUs through recursiveUserOu. The name is the "st" attribute when
			// present, otherwise the parsed RDN. Any exception, including a duplicate name making
			// Hashtable.Add throw, is logged and the method returns null instead of a partial map.
			try
			{
				Hashtable oUserOuHash = new Hashtable();

				// Tree구조의 User OU 정보목록 생성
				ArrayList oEntryList = oLdap.searchDirectory("(objectClass=*)", DN_USERS);

				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string sRdn = GetParsedRdnValue(oEntry.getRdn());
					// Only entries of type 1 are added and descended into; other entry types are
					// ignored here.
					if (oEntry.getEntryType() == 1)
					{
						string userOuName = "";
						if (oEntry.Attributes.ContainsKey("st") == true)
						{
							userOuName = ((CAttribute)oEntry.Attributes["st"]).Value;
						}
						else
						{
							userOuName = GetParsedRdnValue(((CLdapEntry)oEntryList[i]).getRdn());
						}
						// The built-in user OU and "builtinGroups" are left out together with
						// everything beneath them, because the recursion below is skipped as well.
						if(userOuName.CompareTo(Common.BUILT_IN_USER_NAME) == 0 || userOuName.CompareTo("builtinGroups") == 0)
						{
							continue;
						}
						oUserOuHash.Add(userOuName, oEntry.getDn());
						// The child search base is rebuilt from the RDN value under PATH_USERS,
						// not from the entry's own DN.
						oUserOuHash = recursiveUserOu(sRdn, oUserOuHash, oLdap);
					}
				}

				return oUserOuHash;
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				return null;
			}
		}

		/// <summary>
		/// Adds the OUs below one level to the shared map and recurses deeper, returning the same
		/// Hashtable it was given. A failed search at this level returns the map unchanged, so one
		/// unreadable branch is skipped without stopping its siblings. A failure while adding
		/// returns null; the caller's next Add on that null then throws, and GetUserOuList returns
		/// null.
		/// </summary>
		private static Hashtable recursiveUserOu(string sRdn, Hashtable oUserOuHash, CManager oLdap)
		{
			try
			{
				// sRdn carries the path of RDN values from the top down, so the base grows per
				// level: "Sales" gives "ou=Sales," + PATH_USERS, and its child "East" is passed as
				// "East,ou=Sales", giving "ou=East,ou=Sales," + PATH_USERS.
				string sDnPath = "ou=" + sRdn + "," + Common.PATH_USERS;
				ArrayList oEntryList = null;

				try
				{
					oEntryList = oLdap.searchDirectory("(objectClass=*)", sDnPath);
				}
				catch (Exception ex)
				{
					DebugView.Debug.println(ex.ToString());
					return oUserOuHash;
				}

				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string rdn = GetParsedRdnValue(oEntry.getRdn());
					if (oEntry.getEntryType() == 1)
					{
						string userOuName = "";
						if (oEntry.Attributes.ContainsKey("st") == true)
						{
							userOuName = ((CAttribute)oEntry.Attributes["st"]).Value;
						}
						else
						{
							userOuName = GetParsedRdnValue(((CLdapEntry)oEntryList[i]).getRdn());
						}
						if(userOuName.CompareTo(Common.BUILT_IN_USER_NAME) == 0 || userOuName.CompareTo("builtinGroups") == 0)
						{
							continue;
						}
						oUserOuHash.Add(userOuName, oEntry.getDn());
						// Prepending the child RDN to the accumulated path keeps the DN order
						// child-first, as LDAP requires.
						oUserOuHash = recursiveUserOu(rdn + ",ou=" + sRdn, oUserOuHash, oLdap);
					}
				}
				return oUserOuHash;
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				return null;
			}
		}

		/// <summary>
		/// Lists media address pools as tag/cn ListObjects. An entry missing cmatTag or cn makes
		/// the Value access throw; the loop stops there and the pools collected before it are still
		/// returned.
		/// </summary>
		public static ArrayList GetAddressPoolArrayList(CManager oLdap)
		{
			ArrayList oAddressPoolList = new ArrayList();
			try
			{
				ArrayList oEntryList = oLdap.searchDirectory("(objectClass=cmocAddressPool)", Common.PATH_MEDIA_ADDRESSPOOL);

				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string tag = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
					string name = ((CAttribute)oEntry.Attributes["cn"]).Value;
					ListObject oListObject = new ListObject(tag, name);
					oAddressPoolList.Add(oListObject);
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
			}
			return oAddressPoolList;
		}

		/// <summary>
		/// Maps partition tag to partition cn. Unlike the list readers, a missing attribute falls
		/// back to "", and errors are caught per entry, so a bad entry is skipped and the loop goes
		/// on. A repeated tag, including two entries that both lack cmatTag and share the key "",
		/// makes Add throw, so only the first is kept. The search itself is outside any try, so its
		/// exceptions reach the caller.
		/// </summary>
		public static Hashtable GetPartitionList(CManager oLdap)
		{
			Hashtable oPartitionHash = new Hashtable();
			ArrayList oEntryList = oLdap.searchDirectory("(objectClass=cmocPartition)", Common.PATH_PARTITIONS);
			for (int i=0 ; i < oEntryList.Count ; i++)
			{
				CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
				string tag = "";
				string cn  = "";
				try
				{
					if (oEntry.Attributes.ContainsKey("cmatTag"))
					{
						tag = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
					}
					if (oEntry.Attributes.ContainsKey("cn"))
					{
						cn  = ((CAttribute)oEntry.Attributes["cn"]).Value;
					}

					oPartitionHash.Add(tag, cn);
				}
				catch(Exception ex)
				{
					DebugView.Debug.println(ex.ToString());
				}

			}

			return oPartitionHash;
		}

		/// <summary>
		/// Returns address entries of address type 3 under PATH_HUNT_GROUP as tag /
		/// cmatAddressString pairs; as with the other readers, the first entry missing an attribute
		/// ends the list early.
		/// </summary>
		public static ArrayList GetHuntGroupArrayList(CManager oLdap)
		{
			ArrayList oAddressList = new ArrayList();
			try
			{
				string sFilter = "(&(cmatAddressT=3)(objectClass=cmocAddress))";
				ArrayList oEntryList = oLdap.searchDirectory(sFilter, Common.PATH_HUNT_GROUP);

				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string tag = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
					string AddressString = ((CAttribute)oEntry.Attributes["cmatAddressString"]).Value;
					ListObject oListObject = new ListObject(tag, AddressString);
					oAddressList.Add(oListObject);
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
			}
			return oAddressList;
		}

		/// <summary>
		/// Same shape as GetHuntGroupArrayList, but filters on address type 7 under PATH_PARK_POOL.
		/// </summary>
		public static ArrayList GetParkAddressPoolArrayList(CManager oLdap)
		{
			ArrayList oAddressList = new ArrayList();
			try
			{
				string sFilter = "(&(cmatAddressT=7)(objectClass=cmocAddress))";
				ArrayList oEntryList = oLdap.searchDirectory(sFilter, Common.PATH_PARK_POOL);

				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string tag = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
					string AddressString = ((CAttribute)oEntry.Attributes["cmatAddressString"]).Value;
					ListObject oListObject = new ListObject(tag, AddressString);
					oAddressList.Add(oListObject);
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
			}
			return oAddressList;
		}

		/// <summary>
		/// Same search as GetPartitionList, but returns ListObjects in search order, and an entry
		/// missing cmatTag or cn ends the list instead of being skipped.
		/// </summary>
		public static ArrayList GetPartitionArrayList(CManager oLdap)
		{
			ArrayList oPartitionList = new ArrayList();
			try
			{
				ArrayList oEntryList = oLdap.searchDirectory("(objectClass=cmocPartition)", Common.PATH_PARTITIONS);

				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string tag = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
					string name = ((CAttribute)oEntry.Attributes["cn"]).Value;
					ListObject oListObject = new ListObject(tag, name);
					oPartitionList.Add(oListObject);
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
			}
			return oPartitionList;
		}

		/// <summary>
		/// Reads call-class entries as tag/cn ListObjects.
		/// </summary>
		public static ArrayList GetPartitionAccessArrayList(CManager oLdap)
		{
			ArrayList oPartitionList = new ArrayList();
			try
			{
				ArrayList oEntryList = oLdap.searchDirectory("(objectClass=cmocCallClass)", Common.PATH_CALLCLASSES);

				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string tag = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
					string name = ((CAttribute)oEntry.Attributes["cn"]).Value;
					ListObject oListObject = new ListObject(tag, name);
					oPartitionList.Add(oListObject);
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
			}
			return oPartitionList;
		}

		public static ArrayList GetParkGroupArrayList(CManager oLdap)
		{
			ArrayList oPartitionList = new ArrayList();
			try
			{
				ArrayList oEntryList = oLdap.searchDirectory("(objectClass=cmocParkGroup)", Common.PATH_PARKGROUPS);

				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string tag = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
					string name = ((CAttribute)oEntry.Attributes["cn"]).Value;
					ListObject oListObject = new ListObject(tag, name);
					oPartitionList.Add(oListObject);
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
			}
			return oPartitionList;
		}

		public static ArrayList GetPickupGroupArrayList(CManager oLdap)
		{
			ArrayList oGroupList = new ArrayList();
			try
			{
				ArrayList oEntryList = oLdap.searchDirectory("(objectClass=cmocPickupGroup)", Common.PATH_PICKUPGROUPS);

				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string tag = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
					string name = ((CAttribute)oEntry.Attributes["cn"]).Value;
					ListObject oListObject = new ListObject(tag, name);
					oGroupList.Add(oListObject);
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
			}
			return oGroupList;
		}

		/// <summary>
		/// Location groups use the apat-prefixed tag attribute, not cmatTag, and errors go to Trace
		/// rather than DebugView.
		/// </summary>
		public static ArrayList GetLocationGroupList(CManager oLdap)
		{
			ArrayList oLocationGroupList = new ArrayList();
			try
			{
				ArrayList oEntryList = oLdap.searchDirectory("(objectClass=apocLocationGroup)", Common.PATH_LOCATION_GROUP);
				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string tag = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
					string cn  = ((CAttribute)oEntry.Attributes["cn"]).Value;
					oLocationGroupList.Add(new ListObject(tag, cn));
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			return oLocationGroupList;
		}

		public static ArrayList GetTrunkList(CManager oLdap)
		{
			ArrayList oTrunkList = new ArrayList();
			try
			{
				// Uses searchAllDirectory rather than searchDirectory, with a filter matching
				// device model types 5, 6 or 99.
				ArrayList oEntryList = oLdap.searchAllDirectory("(&(objectClass=apocDevice)(|(apatModelT=5)(apatModelT=6)(apatModelT=99)))", Common.PATH_DEVICES);

				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string tag = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
					string cn  = ((CAttribute)oEntry.Attributes["cn"]).Value;
					oTrunkList.Add(new ListObject(tag, cn));
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			return oTrunkList;
		}

		public static ArrayList GetAARList(CManager oLdap)
		{
			ArrayList oAarList = new ArrayList();
			try
			{
				ArrayList oEntryList = oLdap.searchDirectory("(objectClass=cmocAAR)", Common.PATH_AAR);
				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string tag = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
					string cn  = ((CAttribute)oEntry.Attributes["cn"]).Value;
					oAarList.Add(new ListObject(tag, cn));
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			return oAarList;
		}

		public static ArrayList GetRoutingList(CManager oLdap)
		{
			ArrayList oRoutingList = new ArrayList();
			try
			{
				ArrayList oEntryList = oLdap.searchDirectory("(objectClass=cmocRoutingList)", Common.PATH_ROUTING_LIST);
				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string tag = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
					string cn  = ((CAttribute)oEntry.Attributes["cn"]).Value;
					oRoutingList.Add(new ListObject(tag, cn));
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			return oRoutingList;
		}


		/// <summary>
		/// Reads the apatTotalCount attribute stored on the PATH_LOCATIONS entry itself; "42" gives
		/// 42. A missing attribute, a failed read or a non-numeric value all give 0, so the caller
		/// cannot tell these apart from an empty location list.
		/// </summary>
		public static int GetLocationTotalCount(CManager oLdap)
		{
			try
			{
				Hashtable oPropHash = oLdap.getProperty(Common.PATH_LOCATIONS);
				if (oPropHash.ContainsKey("apatTotalCount"))
				{
					string sCount = ((CAttribute)oPropHash["apatTotalCount"]).Value;
					return int.Parse(sCount);
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}

			return 0;
		}

		/// <summary>
		/// Location Id로 Location Name 구하기
		/// </summary>
		public static string getLocationName(CManager oLdap, string sLocationId)
		{
			try
			{
				// The location DN is built directly from the id, so no search is needed: id "7"
				// gives "apatTag=7," + PATH_LOCATIONS. A location without a cn returns "", while
				// lookup failures are rethrown.
				string sDn = "apatTag=" + sLocationId + "," + Common.PATH_LOCATIONS;
				Hashtable oPropHash = oLdap.getProperty(sDn);
				if (oPropHash.ContainsKey("cn"))
				{
					return ((CAttribute)oPropHash["cn"]).Value;
				}
				else
				{
					return "";
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Does not reorder rows; it rewrites the first cell of each row with its 1-based position,
		/// so after rows are inserted or removed the three remaining rows read 1, 2, 3. Each row is
		/// cast to RowItem.
		/// </summary>
		public static void SortingXPTableList(Table oList)
		{
			for(int i=0; i< oList.TableModel.Rows.Count; i++)
			{
				int subindex = i+1;
				RowItem oRowItem = oList.TableModel.Rows[i] as RowItem;
				oRowItem.Cells[0].Text = subindex.ToString();
			}
		}

		/// <summary>
		/// Media provider
		/// </summary>
		public static SscpMediaProvider GetUserOuPSProviderListForDn(MenuNode oServerNode, string sDn, int nServerType)
		{
			// Collects every address id under the organization sDn, then tries them in order and
			// returns the RBT media connection for the first address whose pool resolves to a cn.
			// An empty organization throws; an address whose pool name has no registered media
			// server throws instead of trying the next address; if no address has a pool with a
			// cn, the result is null.
			try
			{
				StringBuilder sbAddressId = new StringBuilder();
				// recursiveUser fills the builder with ids joined by commas, such as
				// "100,101,102", which the split below undoes.
				recursiveUser(ref sbAddressId, oServerNode, sDn);
				if (sbAddressId.Length != 0)
				{
					string[] oAddressIdFull = sbAddressId.ToString().Split(new char[]{','});
					for (int i=0 ; i < oAddressIdFull.Length ; i++)
					{
						string addressId = oAddressIdFull[i];
						Hashtable oProp1 = ((DServer)oServerNode.DS).Ldap.getProperty("cmatTag="+addressId+","+Common.PATH_PHONE_NUM);
	
						if (oProp1.ContainsKey("cmatAddrPoolId"))
						{
							string poolid = ((CAttribute)oProp1["cmatAddrPoolId"]).Value;

							Hashtable oProp2 = ((DServer)oServerNode.DS).Ldap.getProperty("cmatTag="+poolid+","+Common.PATH_MEDIA_ADDRESSPOOL);
						
							if (oProp2.ContainsKey("cn"))
							{
								string oPoolname = ((CAttribute)oProp2["cn"]).Value;
						
								// The media server is chosen by pool name, so the pool's cn must
								// match what GetMediaServerIpForAddressPool expects.
								SscpKey oSscpKey = GetMediaServerIpForAddressPool(oServerNode, oPoolname);
								if (oSscpKey != null)
								{
									SscpMediaProvider oSscpMediaProvider = ((DServer)oServerNode.DS).SscpConnector.getRbtSscpConnection(oSscpKey.ServerIp);
									return oSscpMediaProvider;
								}
								else
								{
									throw new Exception("Not exist media server registered in media server cluster.");
								}
							}
						}
					}
					return null;
				}
				else
				{
					throw new Exception("Not exist user in organization.");
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Resolves a comma-separated list of address ids to a connection, choosing the server kind
		/// by nServerType: 1 looks up a UMS server and 0 a media server. Unlike
		/// GetUserOuPSProviderListForDn, an address whose pool has no server key is skipped and the
		/// next id is tried; any other nServerType never finds a key, so the result is null.
		/// </summary>
		public static SscpProvider GetAddressListPSProviderList(MenuNode oServerNode, string sAddressString, int nServerType)
		{
			try
			{
				StringBuilder sbAddressId = new StringBuilder();
				string[] oAddressIdFull = sAddressString.ToString().Split(new char[]{','});
				for (int i=0 ; i < oAddressIdFull.Length ; i++)
				{
					string addressId = oAddressIdFull[i];
					Hashtable oProp1 = ((DServer)oServerNode.DS).Ldap.getProperty("cmatTag="+addressId+","+Common.PATH_PHONE_NUM);
	
					if (oProp1.ContainsKey("cmatAddrPoolId"))
					{
						string poolid = ((CAttribute)oProp1["cmatAddrPoolId"]).Value;

						Hashtable oProp2 = ((DServer)oServerNode.DS).Ldap.getProperty("cmatTag="+poolid+","+Common.PATH_MEDIA_ADDRESSPOOL);
						
						if (oProp2.ContainsKey("cn"))
						{
							string oPoolname = ((CAttribute)oProp2["cn"]).Value;
						
							SscpKey oSscpKey = null;
							if(nServerType == 1)
							{
								oSscpKey = GetUMSIpForAddressPoolName(oServerNode, oPoolname);
							}
							else if(nServerType == 0)
							{
								oSscpKey = GetMediaServerIpForAddressPool(oServerNode, oPoolname);
							}
							SscpProvider oSscpProvider = null;
							if (oSscpKey != null)
							{
								// A key found for type 0 opens an RBT connection, and a key found
								// for type 1 opens a UMS connection.
								if(nServerType == 0)
								{
									oSscpProvider = ((DServer)oServerNode.DS).SscpConnector.getRbtSscpConnection(oSscpKey.ServerIp);
								}
								else
								{
									oSscpProvider = ((DServer)oServerNode.DS).SscpConnector.getUmsSscpConnection(oSscpKey.ServerIp);
								}
								return oSscpProvider;
							}
						}
					}
				}
				return null;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Takes the DN of a single address entry and follows its pool to an RBT media connection.
		/// A missing pool id or pool cn gives null, while a pool with no registered server throws.
		/// </summary>
		public static SscpMediaProvider GetAddressPSProviderList(MenuNode oServerNode, string sDn, int nServerType)
		{
			try
			{
				Hashtable oProp1 = ((DServer)oServerNode.DS).Ldap.getProperty(sDn);
				if (oProp1.ContainsKey("cmatAddrPoolId"))
				{
					string addressid = ((CAttribute)oProp1["cmatAddrPoolId"]).Value;
					Hashtable oProp2 = ((DServer)oServerNode.DS).Ldap.getProperty("cmatTag="+addressid+","+Common.PATH_MEDIA_ADDRESSPOOL);
					if (oProp2.ContainsKey("cn"))
					{
						string oPoolname = ((CAttribute)oProp2["cn"]).Value;
						SscpKey oSscpKey = GetMediaServerIpForAddressPool(oServerNode, oPoolname);

						if (oSscpKey != null)
						{
							SscpMediaProvider oSscpMediaProvider = ((DServer)oServerNode.DS).SscpConnector.getRbtSscpConnection(oSscpKey.ServerIp);
							return oSscpMediaProvider;
						}
						else
						{
							throw new Exception("Not exist registered server in server cluster.");
						}
					}
				}
				return null;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Media Cluster List 구하기(Device Table 서버등록 정보)
		/// </summary>
		/// <param name="oPrefNameList">Media preference names</param>
		/// <returns>Media server providers of the preferences</returns>
		public static ArrayList GetMediaClusterList(MenuNode oServerNode, ArrayList oPrefNameList)
		{
			// Returns the open RBT media connections that serve the named media preferences. The
			// first pass builds a map from each media device profile's apatTag to an SscpKey
			// holding the device's chosen IP. The second pass reads each preference's mdatMSList,
			// splits it on '&', and for each listed tag found in the map adds every connection
			// whose Host equals that IP. A connection is added again for each listed tag or
			// preference that points to its IP.
			try
			{
				ArrayList ret = new ArrayList();
				Hashtable oHasthableServerId = new Hashtable();
				SscpMediaProvider[] oNodes = ((DServer)oServerNode.DS).SscpConnector.getRbtSscpConnections();

				string sFilter = "(&(objectClass=apocDevice)(|(apatModelT=1)(apatModelT=2)(apatModelT=11)(apatModelT=12)(apatModelT=13)(apatModelT=14)))";		
				ArrayList oEntryList = ((DServer)oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);
				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					int type = int.Parse(((CAttribute)oEntry.Attributes["apatModelT"]).Value);
					string ip = "";
					int port = 5061;
					string tag = "";

					if (oEntry.Attributes.ContainsKey("apatNetDomain"))
					{
						ArrayList oTokenList = ((CAttribute)oEntry.Attributes["apatNetDomain"]).getValues();
						// The first apatNetDomain value whose conn.def setting reads TRUE selects
						// the IPv4 address; failing that, a conn6.def of TRUE selects the IPv6
						// address. Either match ends the scan, even when the chosen address
						// attribute is absent.
						for (int j=0; j<oTokenList.Count;j++)
						{
							string sDomainString = oTokenList[j].ToString();
							CAttributeTokenizer oTokenObj = new CAttributeTokenizer(sDomainString, "&");
							if ( oTokenObj.GetKeyByValue("conn.def", "=").CompareTo("TRUE")==0)
							{

								if (oEntry.Attributes.ContainsKey("apatIpAddress"))
								{
									ip = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
								}

								break;
							}
							else if ( oTokenObj.GetKeyByValue("conn6.def", "=").CompareTo("TRUE")==0)
							{

								if (oEntry.Attributes.ContainsKey("apatIp6Address"))
								{
									ip = ((CAttribute)oEntry.Attributes["apatIp6Address"]).Value;
								}

								break;
							}
						}
					}
					// Devices with no selected IP are left out of the map, so preferences listing
					// their profiles match no connection.
					if (ip.CompareTo("") == 0)
					{
						continue;
					}

					if (oEntry.Attributes.ContainsKey("mdatProfileRef"))
					{
						string sProfileRef = ((CAttribute)oEntry.Attributes["mdatProfileRef"]).Value;
						Hashtable oProfileHash = ((DServer)oServerNode.DS).Ldap.getProperty(sProfileRef);
						if (oProfileHash.ContainsKey("apatTag"))
						{
							tag = ((CAttribute)oProfileHash["apatTag"]).Value;
						}
						// Only profiles with a signalling port are entered in the map. Two devices
						// sharing a profile tag make Add throw, and that exception is rethrown to
						// the caller.
						if (oProfileHash.ContainsKey("apatSigPort"))
						{
							port = int.Parse(((CAttribute)oProfileHash["apatSigPort"]).Value);

							SscpKey skey = new SscpKey(12, ip);
							oHasthableServerId.Add(tag, skey);
						}
					}
				}

				for(int i=0; i<oPrefNameList.Count; i++)
				{
					string sPrefName = (string)oPrefNameList[i];
					// The preference name is escaped before it goes into the filter, so characters
					// such as '(' or '*' match literally. Only the first result is used; a name
					// with no entry makes the index throw, and that exception reaches the caller.
					ArrayList oEntryList1 = ((DServer)oServerNode.DS).Ldap.searchDirectory("(cn="+EscapeLdapFilterValue(sPrefName)+")", Common.PATH_MEDIA_PREFERENCE);
					CLdapEntry oEntry = (CLdapEntry)oEntryList1[0];
					if (oEntry.Attributes.ContainsKey("mdatMSList"))
					{
						string sMSList = ((CAttribute)oEntry.Attributes["mdatMSList"]).Value;
						string[] arrclusters = sMSList.Split(new char[]{'&'});
						for (int j=0; j<arrclusters.Length; j++)
						{
							if (oHasthableServerId.ContainsKey(arrclusters[j].ToString()))
							{
								SscpKey skey = (SscpKey)oHasthableServerId[arrclusters[j].ToString()];
								for(int k=0; k<oNodes.Length; k++)
								{
									SscpMediaProvider oServerProvider = oNodes[k];
									// Matching is by exact string comparison of the connection's
									// Host with the stored IP, so different textual forms of the
									// same address do not match.
									if (oServerProvider.Host.CompareTo(skey.ServerIp) == 0)
									{
										ret.Add(oServerProvider);
									}
								}
							}
						}
					}
				}
				return ret;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}


		/// <summary>
		/// 재생 서버 연결정보 파악
		/// </summary>
		/// <param name="sPrefName">Media preference name</param>
		/// <returns>Server provider, or null if none is registered</returns>
		public static SscpProvider GetClusterPSProviderList(MenuNode oServerNode, string sPrefName, int nServerType, int nModelType)
		{
			// Asks GetServerIpForPref for the server key of the preference and model type; model
			// type 12 opens an RBT connection and any other model type a UMS connection. No key
			// gives null.
			try
			{
				SscpProvider oSscpProvider = null;
				StringBuilder sbAddressId = new StringBuilder();
				SscpKey skey = GetServerIpForPref(nModelType, oServerNode, sPrefName);
				if (skey != null)
				{
					if(nModelType == 12)
					{
						oSscpProvider = ((DServer)oServerNode.DS).SscpConnector.getRbtSscpConnection(skey.ServerIp);
					}
					else
					{
						oSscpProvider = ((DServer)oServerNode.DS).SscpConnector.getUmsSscpConnection(skey.ServerIp);
					}
					return oSscpProvider;
				}
				return null;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 폴더조직에 대하여 AddressId 구하기
		/// </summary>
		/// <param name="oSbAddressId">Collected address ids, comma separated</param>
		/// <param name="sDnPath">Organization to search</param>
		public static void recursiveUser(ref StringBuilder oSbAddressId, MenuNode oServerNode, string sDnPath)
		{
			// Walks the organization depth-first and appends every cmatAddressId value found to
			// oSbAddressId, comma-separated. Entries of type 1, apart from the built-in user OU
			// and "builtinGroups", are descended into; entries of type 0 contribute their ids and
			// are searched below as well. If the builder holds "100" and the next entry has ids
			// 101 and 102, it becomes "100,101,102". Any failure is rethrown and leaves the ids
			// appended so far in the builder.
			try
			{
				ArrayList oEntryList = ((DServer)oServerNode.DS).Ldap.searchDirectory("(objectClass=*)", sDnPath);
				for (int i=0 ; i < oEntryList.Count ; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];
					string rdn = GetParsedRdnValue(oEntry.getRdn());
					if (oEntry.getEntryType() == 1)
					{
						string userOuName = "";
						if (oEntry.Attributes.ContainsKey("st") == true)
						{
							userOuName = ((CAttribute)oEntry.Attributes["st"]).Value;
						}
						else
						{
							userOuName = GetParsedRdnValue(((CLdapEntry)oEntryList[i]).getRdn());
						}
						if(userOuName.CompareTo(Common.BUILT_IN_USER_NAME) == 0 || userOuName.CompareTo("builtinGroups") == 0)
						{
							continue;
						}
						
						recursiveUser(ref oSbAddressId, oServerNode, oEntry.getDn());
					}
					else if (oEntry.getEntryType() == 0)
					{
						if (oEntry.Attributes.ContainsKey("cmatAddressId"))
						{
							ArrayList addressIdList = ((CAttribute)oEntry.Attributes["cmatAddressId"]).getValues();
							for (int l=0; l<addressIdList.Count; l++)
							{								
								// The comma goes only between ids, so the result has no leading
								// separator when the builder started empty.
								if (oSbAddressId.Length == 0)
								{
									oSbAddressId.Append(addressIdList[l].ToString());
								}
								else
								{
									oSbAddressId.Append("," + addressIdList[l].ToString());
								}
							}
						}
						
						recursiveUser(ref oSbAddressId, oServerNode, oEntry.getDn());
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Send IP Phone Reset Notify
		/// </summary>
		/// <param name="sTerminalId">Terminal to reset</param>
		public static void IpPhoneResetNotify(MenuNode oServerNode, string sTerminalId)
		{
			// Sends the reset request for one terminal to each call manager host. A failure on one
			// host shows a warning naming that host and moves on to the next, so the others are
			// still notified; a failure to get the host list itself reaches the caller.
			DServer oDs = (DServer)oServerNode.DS;

			ArrayList hostList =null;
			hostList = GetCallManagerAllHost(oServerNode); 

			bool isHttps = true;
			for(int j=0; j<hostList.Count; j++)
			{
				string request = hostList[j].ToString();
				// Each host string is '&'-separated: token 0 is the host, token 1 the port (parsed
				// as int), tokens 2 and 3 are passed on to CSocketMgr, and an optional fifth token
				// of "FALSE" turns HTTPS off.
				string [] oToken = request.Split(new char[]{'&'});

				try
				{
					// Reset on each pass so that one host marked "FALSE" does not switch the hosts
					// after it to plain HTTP.
					isHttps = true;
					if (oToken.Length > 4 && oToken[4].CompareTo("FALSE") == 0)
					{
						isHttps = false;
					}

					CSocketMgr oSocketMgr = new CSocketMgr(oToken[0], int.Parse(oToken[1]), isHttps, oToken[2], oToken[3]);
					oSocketMgr.SendHttpCli("/configure/call-manager/sscp/notify/reset/" + sTerminalId);
				}
				catch (Exception ex)
				{
					MessageBox.Show("["+oToken[0]+"]" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    continue;
				}
			}
		}

		/// <summary>
		/// Send Call Manager Notify
		/// </summary>
		/// <param name="sCliCommand">Command to send</param>
		public static void SendOneCallManagerNotify(MenuNode oServerNode, string sCmProfileId, string sCliCommand)
		{
			// Sends one CLI command to the hosts of a single call manager profile. Each host is
			// tried even when an earlier one fails; failures are gathered as "(host:port)message"
			// lines, and after the loop they are thrown together as one exception, so the caller
			// sees every failed host at once.
			DServer oDs = (DServer)oServerNode.DS;

			StringBuilder sbErrorList = new StringBuilder();

			try
			{
				ArrayList hostList = GetCmProfileHostAndPort(oServerNode, sCmProfileId);

				bool isHttps = true;
				
				for(int j=0; j<hostList.Count; j++)
				{
					string request = hostList[j].ToString();
					string [] oToken = request.Split(new char[]{'&'});

					try
					{
						isHttps = true;
						if (oToken.Length > 4 && oToken[4].CompareTo("FALSE") == 0)
						{
							isHttps = false;
						}

						CSocketMgr oSocketMgr = new CSocketMgr(oToken[0], int.Parse(oToken[1]), isHttps, oToken[2], oToken[3]);
						CliResult oResult = oSocketMgr.SendCli(sCliCommand);

						// A result code of 2 is turned into an exception carrying the reason
						// string, so it is reported the same way as a connection failure.
						if (oResult.ResultCode == 2)
						{
							throw new Exception(oResult.ReasonString);
						}
					}
					catch (Exception ex)
					{
						sbErrorList.Append("(" + oToken[0] + ":" + oToken[1] + ")" + ex.Message).Append("\r\n");
						continue;
					}
				}

				if (sbErrorList.Length > 0)
				{
					throw new Exception(sbErrorList.ToString());
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}		


		/// <summary>
		/// Send Call Manager Notify
		/// </summary>
		/// <param name="sCliCommand">Command to send</param>
		public static void SendCallManagerNotify(MenuNode oServerNode, string sCliCommand)
		{
			// Same as SendOneCallManagerNotify, but the host list comes from GetCallManagerAllHost
			// rather than from one profile, so the command goes to each call manager host and
			// every failure is reported in one combined exception.
			DServer oDs = (DServer)oServerNode.DS;

			bool isHttps = true;

			StringBuilder sbErrorList = new StringBuilder();

			try
			{
				ArrayList hostList = GetCallManagerAllHost(oServerNode);

				for(int j=0; j<hostList.Count; j++)
				{
					string request = hostList[j].ToString();
					string [] oToken = request.Split(new char[]{'&'});

					try
					{
						isHttps = true;
						if (oToken.Length > 4 && oToken[4].CompareTo("FALSE") == 0)
						{
							isHttps = false;
						}

						CSocketMgr oSocketMgr = new CSocketMgr(oToken[0], int.Parse(oToken[1]), isHttps, oToken[2], oToken[3]);
						CliResult oResult = oSocketMgr.SendCli(sCliCommand);

						// A result code of 2 is reported through the same error list as connection
						// and parse failures.
						if (oResult.ResultCode == 2)
						{
							throw new Exception(oResult.ReasonString);
						}
					}
					catch (Exception ex)
					{
						sbErrorList.Append("(" + oToken[0] + ":" + oToken[1] + ")" + ex.Message).Append("\r\n");
						continue;
					}
				}

				// The combined message is thrown only after every host has been tried, so a
				// failure on an early host does not stop the later ones from receiving the
				// command.
				if (sbErrorList.Length > 0)
				{
					throw new Exception(sbErrorList.ToString());
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
