/*
 * Upgrades an LDAP directory in place from an older data version to the current layout, with
 * prvUpgrade as the single entry point. prvUpgrade opens one CManager connection and passes it to
 * every step. Each step searches for entries and reads their attributes into local strings. It
 * then either deletes the entry and recreates it with a merged or renamed attribute set, or moves
 * it and rewrites the references that pointed at its old DN. The 8.41, 8.43 and 8.46 steps run
 * cumulatively, and cleanup and ID synchronisation follow them. Two static fields record the
 * current phase and the last DN handled, and the getters read them back.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;

namespace upgrade
{
	/// <summary>
	/// Holds no instance state. All progress lives in static fields, so a second run overwrites
	/// whatever the first one recorded there.
	/// </summary>
	public static class DataUpgrade
	{
		/// <summary>
		/// Phase marker returned by prvGetUpgradVersion. It starts as the four-letter text "null",
		/// not a null reference, so a caller asking before any run gets that string. prvUpgrade
		/// sets it to each version label as that phase begins, and to UPGRADE_VERSION_COMPLETE only
		/// after synchronisation. After an exception it keeps the last label set before the
		/// failure.
		/// </summary>
		private static string m_sUpgradeVersion = "null";
		/// <summary>
		/// Offsets added to an old device's numeric apatTag to form the tag of the profile entry
		/// split from it in prvIntegrateDevice. MCU_TAG is used for conference profiles, RBT_TAG
		/// for media profiles and UMS_TAG for UMS profiles. For example, a conference device with
		/// tag 7 gets a profile tagged 400007, while the device itself keeps tag 7.
		/// </summary>
		public const int MCU_TAG = 400000;
		public const int RBT_TAG = 100000;
		public const int UMS_TAG = 200000;
		public const int RTP_PROXY_TAG = 300000;
		
		/// <summary>
		/// Selectors for prvSubMoveDn. They choose the search base, the object-class key and how
		/// the filter is built, and they decide which references are repaired after each move.
		/// </summary>
		private const int MOVE_DN_ADDRESS = 0;
		private const int MOVE_DN_TERMINAL = 1;
		private const int MOVE_DN_DEVICE_POOL = 2;

		/// <summary>
		/// Labels stored in m_sUpgradeVersion and listed by prvGetUpgradeStatus. Each version label
		/// names the block that runs when the starting version is at or below it, and
		/// UPGRADE_VERSION_COMPLETE marks a run that got through synchronisation.
		/// </summary>
		private const string UPGRADE_VERSION_841 = "8.41";
		private const string UPGRADE_VERSION_843 = "8.43";
		private const string UPGRADE_VERSION_846 = "8.46";
		private const string UPGRADE_VERSION_COMPLETE = "Complete";

		/// <summary>
		/// Last DN handled by any step, overwritten after each processed entry. It is a DN from
		/// before any rename or recreation, except where a step stores the DN returned by a create
		/// call.
		/// </summary>
		private static string m_sUpgradeProgressString;

		public static string prvGetUpgradVersion()
		{
			return m_sUpgradeVersion;
		}

		/// <summary>
		/// Prefixes the last DN. Before any entry has been processed the field is null, and string
		/// concatenation treats null as empty, so the result is the prefix alone.
		/// </summary>
		public static string prvGetUpgradeProgressString()
		{
			return "[upgrade] " + m_sUpgradeProgressString;
		}

		/// <summary>
		/// Lists the labels prvUpgrade will pass through for a starting version, using the same
		/// cumulative &lt;= tests in the same order. The two stay in step only while both sets of
		/// thresholds match. For dVersion 8.43 the list is 8.43 and 8.46, for 8.40 it holds all
		/// three, and for 8.47 it is empty, in which case prvUpgrade runs only cleanup and
		/// synchronisation.
		/// </summary>
		public static ArrayList prvGetUpgradeStatus(double dVersion)
		{
			ArrayList arrUpgradeStatus = new ArrayList();

			if (dVersion <= 8.41 )
				arrUpgradeStatus.Add(UPGRADE_VERSION_841);

			if (dVersion <= 8.43)
				arrUpgradeStatus.Add(UPGRADE_VERSION_843);

			if (dVersion <= 8.46)
				arrUpgradeStatus.Add(UPGRADE_VERSION_846);

			return arrUpgradeStatus;
		}

		/// <summary>
		/// Runs the whole upgrade over one directory connection. The connection parameters go
		/// straight to the CManager constructor, with the timeout multiplied by 500 first, so a
		/// timeout of 20 is passed as 10000. Any exception from a step ends the run without undoing
		/// earlier steps. The directory is then left partly converted, and m_sUpgradeVersion keeps
		/// the label of the last phase started.
		/// </summary>
		public static void prvUpgrade(string sIp, string sPort, string sBaseDn, string sUserDn, string sPwd, int nTimeout, double dVersion)
		{
			try
			{
				weltedex.search.OrganizationEntryCounter counter = null;
				weltedex.ldap.CManager oLdap = new weltedex.ldap.CManager(sIp, sPort, sBaseDn, sUserDn, sPwd, nTimeout * 500);

				DateTime dtStart = DateTime.Now;
			
				// The version blocks are independent ifs, not else-ifs, so a lower starting
				// version runs every later block in order. A start of 8.41 runs all three blocks,
				// 8.42 runs 8.43 and 8.46, and 8.45 runs only 8.46.
				if (dVersion <= 8.41)
				{
					// Set before the phase's work, so that a failure inside the phase leaves this
					// label visible to callers.
					m_sUpgradeVersion = UPGRADE_VERSION_841;
					Trace.WriteLine("########### 8.41 시작 #############");
					// Merges each user with its two linked profiles. prvAddAddress later reads
					// cmatAddressId from the user entries themselves, and this step is what copies
					// that value onto the user from its call-manager profile.
					prvIntegrateUser(oLdap);
					Trace.WriteLine("########### 8.41 끝 #############");
				}
				if (dVersion <= 8.43)
				{
					m_sUpgradeVersion = UPGRADE_VERSION_843;

					DateTime dt = DateTime.Now;
					Trace.WriteLine("########### 8.43 시작 #############");

					// Order matters within 8.43. prvMoveDn places addresses and terminals under
					// type-specific paths, and the later passes of prvAddAddress search
					// PATH_TERMINAL, PATH_TRUNK_TERMINAL and PATH_PHONE_NUM, which that move
					// fills. prvOu and prvUpgradeServer follow and work on the users and devices
					// trees.
					prvMoveDn(oLdap);
					prvAddAddress(oLdap);
					prvOu(oLdap);
					prvUpgradeServer(oLdap);

					Trace.WriteLine("########### 8.43 끝 #############");
					DateTime dt2 = DateTime.Now;
					// TotalMinutes and TotalSeconds are each the whole span in their own unit, so
					// a 90-second phase traces as Miniute=1.5, Secondes=90, not as 1 minute 30.
					TimeSpan tsSpan =  dt2 - dt;
					Trace.WriteLine("########### 8.43 걸린 시간 : Miniute=" + tsSpan.TotalMinutes + ", Secondes=" + tsSpan.TotalSeconds + " #############");
				}
				if (dVersion <= 8.46)
				{
					m_sUpgradeVersion = UPGRADE_VERSION_846;
					DateTime dt = DateTime.Now;
					Trace.WriteLine("########### 8.46 시작 #############");

					// Within 8.46, built-in admin users are recreated first. Devices are then
					// split and merged by prvIntegrateDevice, and finally interpreter IVR
					// addresses get their profile id.
					prvAddAdminUserLevel(oLdap);
					prvIntegrateDevice(oLdap);
					prvAddIvrClusterId(oLdap);

					Trace.WriteLine("########### 8.46 끝 #############");
					DateTime dt2 = DateTime.Now;
					TimeSpan tsSpan =  dt2 - dt;
					Trace.WriteLine("########### 8.46 걸린 시간 : Miniute=" + tsSpan.TotalMinutes + ", Secondes=" + tsSpan.TotalSeconds + " #############");
				}			
				

				// Cleanup and synchronisation run after the version blocks whatever the starting
				// version was. Even a run that needs no version step deletes the listed containers
				// and resynchronises the three trees.
				prvDeleteOU(oLdap);
				Trace.WriteLine("########### Id Synchronize 시작 #############");
				// One counter per tree is built with omAdd and the path of the tree it covers,
				// then synchronised in turn: addresses first, users next, devices last.
				weltedex.search.OrganizationEntryCounter counterAddress = new weltedex.search.OrganizationEntryCounter(oLdap, weltedex.search.Function.fAddress, weltedex.search.OperationMode.omAdd, weltedex.comm.Common.PATH_ADDRESSES);
				counterAddress.SyncAll();
 
				weltedex.search.OrganizationEntryCounter counterUser = new weltedex.search.OrganizationEntryCounter(oLdap, weltedex.search.Function.fUser, weltedex.search.OperationMode.omAdd, weltedex.comm.Common.PATH_USERS);
				counterUser.SyncAll();
				
				if(counter == null)
				{
					counter = new weltedex.search.OrganizationEntryCounter(oLdap, weltedex.search.Function.fTerminal, weltedex.search.OperationMode.omAdd, weltedex.comm.Common.PATH_DEVICES);
				}				
				counter.SyncAll();
				Trace.WriteLine("########### Id Synchronize 끝 #############");
				// Reached only when every step and all three synchronisations returned without an
				// exception.
				m_sUpgradeVersion = UPGRADE_VERSION_COMPLETE;
				
				DateTime dtEnd = DateTime.Now;
				TimeSpan tsSpan2 =  dtEnd - dtStart;
				Trace.WriteLine("########### 전체 시작 시간 : " + dtStart.ToString());
				Trace.WriteLine("########### 전체 종료 시간 : " + dtEnd.ToString());
				Trace.WriteLine("########### 전체 걸린 시간 : Miniute=" + tsSpan2.TotalMinutes + ", Secondes=" + tsSpan2.TotalSeconds + " #############");
				Trace.WriteLine("########### 업그레이드 완료 #############");
			}
			catch(Exception e)
			{
				// Passes any step's exception on to the caller. Nothing here logs it or reverts
				// writes already made.
				throw e;
			}
		}

		/// <summary>
		/// Deletes a fixed set of containers found by search. These are the user_profiles,
		/// centrexgroups and route_filter entries under the old cluster subtree, user_profiles
		/// under the messenger subtree, and the apocModel, bell and devicepool entries under
		/// PATH_DEVICES. Every hit is passed to deleteEntry with true as its second argument. The
		/// first exception from any search or delete ends this method and the upgrade.
		/// </summary>
		private static void prvDeleteOU(weltedex.ldap.CManager oLdap)
		{
			try
			{
				Trace.WriteLine("########### prvDeleteOU 시작 #############");
				// The first and fourth searches use searchDirectory and the others
				// searchAllDirectory. The bases are built by prefixing fixed RDNs to DN_BASE.
				ArrayList arrUserProfileInMessenger = oLdap.searchDirectory("(ou=user_profiles)", "ou=domain, ou=APCM_C1, " + weltedex.comm.Common.DN_BASE);
				for(int i=0; i<arrUserProfileInMessenger.Count; i++)
				{
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)arrUserProfileInMessenger[i];
					oLdap.deleteEntry(oEntry.getDn(), true);
				}
				
				ArrayList arrCentrexGroups = oLdap.searchAllDirectory("(ou=centrexgroups)", "ou=APCM_C1, " + weltedex.comm.Common.DN_BASE);
				for(int i=0; i<arrCentrexGroups.Count; i++)
				{
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)arrCentrexGroups[i];
					oLdap.deleteEntry(oEntry.getDn(), true);
				}
				
				ArrayList arrRouteFilter = oLdap.searchAllDirectory("(ou=route_filter)", "ou=APCM_C1, " + weltedex.comm.Common.DN_BASE);
				for(int i=0; i<arrRouteFilter.Count; i++)
				{
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)arrRouteFilter[i];
					oLdap.deleteEntry(oEntry.getDn(), true);
				}
								
				ArrayList arrUserProfile = oLdap.searchDirectory("(ou=user_profiles)", "ou=messenger, " + weltedex.comm.Common.DN_BASE);
				for(int i=0; i<arrUserProfile.Count; i++)
				{
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)arrUserProfile[i];
					oLdap.deleteEntry(oEntry.getDn(), true);
				}
				
				// The devices-path deletions come after prvMoveDn has moved device pools out of
				// ou=devicepool in runs that include the 8.43 block. prvOu also skips OUs named
				// bell and devicepool, so it does not process these containers before they are
				// removed here.
				ArrayList arrModel = oLdap.searchDirectory("(objectclass=apocModel)", weltedex.comm.Common.PATH_DEVICES);
				for(int i=0; i<arrModel.Count; i++)
				{
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)arrModel[i];
					oLdap.deleteEntry(oEntry.getDn(), true);
				}
				
				ArrayList arrBell = oLdap.searchDirectory("(ou=bell)", weltedex.comm.Common.PATH_DEVICES);
				for(int i=0; i<arrBell.Count; i++)
				{
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)arrBell[i];
					oLdap.deleteEntry(oEntry.getDn(), true);
				}
				
				ArrayList arrDevicePool = oLdap.searchDirectory("(ou=devicepool)", weltedex.comm.Common.PATH_DEVICES);
				for(int i=0; i<arrDevicePool.Count; i++)
				{
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)arrDevicePool[i];
					oLdap.deleteEntry(oEntry.getDn(), true);
				}
				
				Trace.WriteLine("########### prvDeleteOU 끝 #############");
			}
			catch{throw;}
		}
		
		/// <summary>
		/// Turns each device of apatModelT 9 into a pair of entries. One is a cmocReference entry
		/// under PATH_UPGRADE_SERVER, tagged from a running counter and owned by the device. The
		/// other is a recreated apocDevice/cmocDevice entry that keeps the old apatTag and points
		/// back to the reference through cmatTerminalRef. Image-info values are rewritten so the
		/// file name sits in an fn= key instead of a url= key.
		/// </summary>
		private static void prvUpgradeServer(weltedex.ldap.CManager oLdap)
		{
			try
			{
				Trace.WriteLine("########### prvUpgradeServer 시작 #############");
				string sFilter = "(&(apatModelT=" + 9 + ")(objectClass=cmocDevice))";
				int i = 0;
				//Upgrade Server Tag
				int tag = int.Parse(oLdap.getUid(weltedex.comm.Common.PATH_UPGRADE_SERVER, "(cmatTag=*)", "cmatTag"));

				// The counter tag, read just above through getUid on the upgrade-server path, goes
				// through int.Parse, so a non-numeric result throws before any device is touched.
				// From there each converted device takes the next value.
				ArrayList  arrDevice = oLdap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);

				for(i=0; i<arrDevice.Count; i++)
				{
					
					Hashtable hash1 = new Hashtable();
					ArrayList vector = new ArrayList();
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrDevice[i];
					string apat_Tag, cn, apat_DevicePoolId, apat_LocationId, apat_IpAddress, 
						   apat_Model, apat_Props, apat_ModelT, value;
					apat_Tag = cn = apat_DevicePoolId = apat_LocationId = apat_IpAddress = 
						apat_Model = apat_Props = apat_ModelT = value = "";
					ArrayList vec = new ArrayList();
					bool bDeleted = false;
					
					try
					{
						// Attributes missing from the old entry stay as empty strings. The
						// CompareTo("") checks further down then leave them out of the new entry.
						if(entry.Attributes.ContainsKey("apatTag"))
						{
							apat_Tag = ((weltedex.ldap.CAttribute)entry.Attributes["apatTag"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatDevicePoolId"))
						{
							apat_DevicePoolId = ((weltedex.ldap.CAttribute)entry.Attributes["apatDevicePoolId"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatLocationId"))
						{
							apat_LocationId = ((weltedex.ldap.CAttribute)entry.Attributes["apatLocationId"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatIpAddress"))
						{
							apat_IpAddress = ((weltedex.ldap.CAttribute)entry.Attributes["apatIpAddress"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatModel"))
						{
							apat_Model = ((weltedex.ldap.CAttribute)entry.Attributes["apatModel"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatProps"))
						{
							apat_Props = ((weltedex.ldap.CAttribute)entry.Attributes["apatProps"]).Value;
						}

						if(entry.Attributes.ContainsKey("cn"))
						{
							cn = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatImageInfo"))
						{
							vec = ((weltedex.ldap.CAttribute)entry.Attributes["apatImageInfo"]).getValues();
						}

						if(entry.Attributes.ContainsKey("apatModelT"))
						{
							apat_ModelT = ((weltedex.ldap.CAttribute)entry.Attributes["apatModelT"]).Value;
						}

						// Only values that do not already contain fn= are rewritten and collected
						// into vector, which becomes the new apatImageInfo attribute.
						if(entry.Attributes.ContainsKey("apatImageInfo"))
						{
							ArrayList vec2 = ((weltedex.ldap.CAttribute)entry.Attributes["apatImageInfo"]).getValues();
					
							for(int j=0; j<vec2.Count; j++)
							{
								string tmp = vec2[j].ToString();
								if(tmp.IndexOf("fn=") == -1)
								{
									weltedex.comm.CAttributeTokenizer tokenizer = new weltedex.comm.CAttributeTokenizer(tmp, "&");

									string url = tokenizer.GetKeyByValue("url", "=");
							
									string str_new = url.Replace("http://", "");
									int k = str_new.IndexOf("/");
									str_new = str_new.Substring(k+1, str_new.Length - k - 1);
									str_new = str_new.Replace("upgrade/", "");
									value = tmp + "&fn=" + str_new;
									value = value.Replace("&url=" + url, "");
										vector.Add(value);
								}
							}
						}
							
						// The old entry is deleted before the new ones are created, so an error
						// after this point loses that device. The catch below rethrows it then, so
						// the upgrade ends as failed; before it, the device is only skipped.
						oLdap.deleteEntry(entry.getDn());
						bDeleted = true;
						
						// super_classes
						Hashtable hash_Super = new Hashtable();
						// The reference entry takes the current counter value as its RDN. Its
						// cmatOwner is built from the old apatTag and PATH_DEVICES, which matches
						// the place the device is recreated below.
						hash_Super.Add("cmatTag", new weltedex.ldap.CAttribute("cmatTag", tag.ToString(), true));
						hash_Super.Add("cmatOwner", new weltedex.ldap.CAttribute("cmatOwner", "apatTag=" + apat_Tag.ToString() + ", "+ weltedex.comm.Common.PATH_DEVICES, true));
						weltedex.ldap.CLdapEntry oEntry_super = oLdap.createCommonEntry(weltedex.comm.Common.PATH_UPGRADE_SERVER, "cmatTag", tag.ToString(), "cmocReference", hash_Super);

						// cmocDevice Prop Setting
						Hashtable hash_Reference = new Hashtable();
						// Old attributes are copied only when non-empty. apatTag and
						// cmatTerminalRef are always set, the latter to the DN returned for the
						// reference entry just created.
						if(apat_DevicePoolId.CompareTo("") != 0) hash_Reference.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", apat_DevicePoolId, false));
						if(apat_LocationId.CompareTo("") != 0) hash_Reference.Add("apatLocationId", new weltedex.ldap.CAttribute("apatLocationId", apat_LocationId, false));
						if(apat_IpAddress.CompareTo("") != 0) hash_Reference.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", apat_IpAddress, false));
						if(apat_Model.CompareTo("") != 0) hash_Reference.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", apat_Model, false));
						if(apat_Props.CompareTo("") != 0) hash_Reference.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", apat_Props, false));
						if(cn.CompareTo("") != 0) hash_Reference.Add("cn", new weltedex.ldap.CAttribute("cn", cn, false));
						if(apat_ModelT.CompareTo("") != 0) hash_Reference.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", apat_ModelT, false));
						if(vector.Count > 0) hash_Reference.Add("apatImageInfo", new weltedex.ldap.CAttribute("apatImageInfo", vector, false));
						hash_Reference.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", apat_Tag.ToString(), true));
						hash_Reference.Add("cmatTerminalRef", new weltedex.ldap.CAttribute("cmatTerminalRef", oEntry_super.getDn(), false));
						string[] vec_ObjClass = new string[2] {
							"apocDevice",
							"cmocDevice"};
						// The device is recreated directly under PATH_DEVICES with the old apatTag
						// as its RDN, whichever container the search found it in.
						oLdap.createCommonEntry(weltedex.comm.Common.PATH_DEVICES, "apatTag", apat_Tag, vec_ObjClass, hash_Reference);

						// Tags are consumed only on success.
						tag += 1;
						// The progress string gets the DN the device had before it was deleted.
						m_sUpgradeProgressString = entry.getDn();
					}
					catch(Exception e) {if(bDeleted) throw e; continue;}
				}
				Trace.WriteLine("########### prvUpgradeServer 끝 #############");
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Folds each user's two linked profile entries into the user. Attributes are read from the
		/// user, from the entry named by cmatUserProfileRef and from the entry named by
		/// msatUserProfileRef. All three entries are then deleted, and one user is created under
		/// the original parent with the merged set. Presence groups are created along the way, one
		/// per distinct msatPresGroup value.
		/// </summary>
		private static void prvIntegrateUser(weltedex.ldap.CManager oLdap)
		{
			try
			{
				Trace.WriteLine("########### prvIntegrateUser 시작 #############");
				// Maps a presence-group DN taken from a messenger profile to the msatTag given to
				// the group entry created for it, so users sharing a group reuse one entry.
				Hashtable ht = new Hashtable();
				// Next presence-group tag, kept as a string and advanced through int.Parse each
				// time a new group entry is created.
				string tag_PresGroup = oLdap.getUid(weltedex.comm.Common.PATH_PRESENCE_GROUPS, "(msatTag=*)", "msatTag");
				// Matches users carrying either object class, so a user with only one of them
				// still goes through the merge.
				ArrayList vec_user = oLdap.searchAllDirectory("(|(objectClass=cmocUser)(objectClass=msocUser))", weltedex.comm.Common.PATH_USERS);
				for(int i=0; i<vec_user.Count; i++)
				{
					string cn = "";
					string sn = "";
					string userPassword = "";
					string msatUserProfileRef = "";
					string telephoneNumber = "";
					string displayName = "";
					string mail = "";
					string description = "";
					string homePhone = "";
					string jpegPhoto = "";
					string mobile = "";
					string msatPhotoEncoded = "";
					string cmatUserProfileRef = "";
					string apatDisplayOrder = "";
					Hashtable hashUserAttr = new Hashtable();
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)vec_user[i];
					if(oEntry.Attributes.ContainsKey("cn"))
					{
						cn = ((weltedex.ldap.CAttribute)oEntry.Attributes["cn"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("sn"))
					{
						sn = ((weltedex.ldap.CAttribute)oEntry.Attributes["sn"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("userPassword"))
					{
						userPassword = ((weltedex.ldap.CAttribute)oEntry.Attributes["userPassword"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("msatUserProfileRef"))
					{
						msatUserProfileRef = ((weltedex.ldap.CAttribute)oEntry.Attributes["msatUserProfileRef"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("telephoneNumber"))
					{
						telephoneNumber = ((weltedex.ldap.CAttribute)oEntry.Attributes["telephoneNumber"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("displayName"))
					{
						displayName = ((weltedex.ldap.CAttribute)oEntry.Attributes["displayName"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("mail"))
					{
						mail = ((weltedex.ldap.CAttribute)oEntry.Attributes["mail"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("description"))
					{
						description = ((weltedex.ldap.CAttribute)oEntry.Attributes["description"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("homePhone"))
					{
						homePhone = ((weltedex.ldap.CAttribute)oEntry.Attributes["homePhone"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("jpegPhoto"))
					{
						jpegPhoto = ((weltedex.ldap.CAttribute)oEntry.Attributes["jpegPhoto"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("mobile"))
					{
						mobile = ((weltedex.ldap.CAttribute)oEntry.Attributes["mobile"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("msatPhotoEncoded"))
					{
						msatPhotoEncoded = ((weltedex.ldap.CAttribute)oEntry.Attributes["msatPhotoEncoded"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("cmatUserProfileRef"))
					{
						cmatUserProfileRef = ((weltedex.ldap.CAttribute)oEntry.Attributes["cmatUserProfileRef"]).Value;
					}
					if(oEntry.Attributes.ContainsKey("apatDisplayOrder"))
					{
						apatDisplayOrder = ((weltedex.ldap.CAttribute)oEntry.Attributes["apatDisplayOrder"]).Value;
					}


					// Reads the call-manager profile. Its uid value is kept in apatUserLevel and
					// written back to the user under the name uid.
					Hashtable ht_P = oLdap.getProperty(cmatUserProfileRef);
					string isCheckMailbox = "";
					string isUseCallWaiting = "";
					string addressString = "";
					string addressId = "";
					string pin = "";
					string apatUserLevel = "";

					if(ht_P.ContainsKey("cmatIsCheckMailBox")){
						isCheckMailbox = ((weltedex.ldap.CAttribute)ht_P["cmatIsCheckMailBox"]).Value;
					}

					if(ht_P.ContainsKey("cmatIsUseCallWaiting")){
						isUseCallWaiting = ((weltedex.ldap.CAttribute)ht_P["cmatIsUseCallWaiting"]).Value;
					}

					if(ht_P.ContainsKey("cmatAddressString")){
						addressString = ((weltedex.ldap.CAttribute)ht_P["cmatAddressString"]).Value;
					}

					if(ht_P.ContainsKey("cmatAddressId")){
						addressId = ((weltedex.ldap.CAttribute)ht_P["cmatAddressId"]).Value;
					}

					if(ht_P.ContainsKey("cmatPin")){
						pin = ((weltedex.ldap.CAttribute)ht_P["cmatPin"]).Value;
					}

					if(ht_P.ContainsKey("uid")){
						apatUserLevel = ((weltedex.ldap.CAttribute)ht_P["uid"]).Value;
					}

					// Reads the messenger profile for its status and presence-group DN.
					Hashtable ht_M = oLdap.getProperty(msatUserProfileRef);
					string msatStatus = "";
					string msatPresGroup = "";
					if(ht_M.ContainsKey("msatStatus"))
					{
						msatStatus = ((weltedex.ldap.CAttribute)ht_M["msatStatus"]).Value;
					}
					if(ht_M.ContainsKey("msatPresGroup"))
					{
						msatPresGroup = ((weltedex.ldap.CAttribute)ht_M["msatPresGroup"]).Value;
						Hashtable hashPresGroup = new Hashtable();
						// Example: with the counter at 10, the first user whose group DN is G
						// creates a group entry tagged 10, records G->10 and moves the counter to
						// 11. A later user with G takes the else branch and gets msatPresGroupId
						// 10, while a user with a new group H creates an entry tagged 11.
						if(!ht.ContainsKey(msatPresGroup))
						{
							string rdnPresGroup = weltedex.comm.Common.GetRdnValue(msatPresGroup);
		
							// The group cn is the value GetRdnValue returns for the group DN plus
							// _PresGroup, and the same DN is stored as both display and monitoring
							// reference.
							hashPresGroup.Add("cn", new weltedex.ldap.CAttribute("cn", rdnPresGroup + "_PresGroup", true));
							hashPresGroup.Add("msatDisplayOrgRef", new weltedex.ldap.CAttribute("msatDisplayOrgRef", msatPresGroup, false));
							hashPresGroup.Add("msatMonitoringOrgRef", new weltedex.ldap.CAttribute("msatMonitoringOrgRef", msatPresGroup, false));
							hashPresGroup.Add("msatTag", new weltedex.ldap.CAttribute("msatTag", tag_PresGroup, true));
							oLdap.createCommonEntry(weltedex.comm.Common.PATH_PRESENCE_GROUPS, "msatTag", tag_PresGroup, "msocPresGroup", hashPresGroup);

							ht.Add(msatPresGroup, tag_PresGroup);
							hashUserAttr.Add("msatPresGroupId", new weltedex.ldap.CAttribute("msatPresGroupId", tag_PresGroup, true));
							tag_PresGroup = Convert.ToString(int.Parse(tag_PresGroup) + 1);
						}
						else
						{
							string presTag = ht[msatPresGroup].ToString();
							hashUserAttr.Add("msatPresGroupId", new weltedex.ldap.CAttribute("msatPresGroupId", presTag, true));
						}
					}
	
					// Only non-empty values reach the new user, so attributes absent from all
					// three source entries are dropped.
					if(cn.CompareTo("") != 0) hashUserAttr.Add("cn", new weltedex.ldap.CAttribute("cn", cn, true));
					if(sn.CompareTo("") != 0) hashUserAttr.Add("sn", new weltedex.ldap.CAttribute("sn", sn, true));
					if(userPassword.CompareTo("") != 0) hashUserAttr.Add("userPassword", new weltedex.ldap.CAttribute("userPassword", userPassword, true));
					if(telephoneNumber.CompareTo("") != 0) hashUserAttr.Add("telephoneNumber", new weltedex.ldap.CAttribute("telephoneNumber", telephoneNumber, true));
					if(displayName.CompareTo("") != 0) hashUserAttr.Add("displayName", new weltedex.ldap.CAttribute("displayName", displayName, true));
					if(mail.CompareTo("") != 0) hashUserAttr.Add("mail", new weltedex.ldap.CAttribute("mail", mail, true));
					if(description.CompareTo("") != 0) hashUserAttr.Add("description", new weltedex.ldap.CAttribute("description", description, true));
					if(homePhone.CompareTo("") != 0) hashUserAttr.Add("homePhone", new weltedex.ldap.CAttribute("homePhone", homePhone, true));
					if(mobile.CompareTo("") != 0) hashUserAttr.Add("mobile", new weltedex.ldap.CAttribute("mobile", mobile, true));
					// jpegPhoto is copied from the original attribute's ByteValue, not from the
					// string read above. The string only decides whether a photo is present.
					if(jpegPhoto.CompareTo("") != 0) hashUserAttr.Add("jpegPhoto", new weltedex.ldap.CAttribute("jpegPhoto", ((weltedex.ldap.CAttribute)oEntry.Attributes["jpegPhoto"]).ByteValue, true));
					if(msatPhotoEncoded.CompareTo("") != 0) hashUserAttr.Add("msatPhotoEncoded", new weltedex.ldap.CAttribute("msatPhotoEncoded", msatPhotoEncoded, true));
					if(apatDisplayOrder.CompareTo("") != 0) hashUserAttr.Add("apatDisplayOrder", new weltedex.ldap.CAttribute("apatDisplayOrder", apatDisplayOrder, true));

					if(isCheckMailbox.CompareTo("") != 0) hashUserAttr.Add("cmatIsCheckMailBox", new weltedex.ldap.CAttribute("cmatIsCheckMailBox", isCheckMailbox, true));
					if(isUseCallWaiting.CompareTo("") != 0) hashUserAttr.Add("cmatIsUseCallWaiting", new weltedex.ldap.CAttribute("cmatIsUseCallWaiting", isUseCallWaiting, true));
					if(addressString.CompareTo("") != 0) hashUserAttr.Add("cmatAddressString", new weltedex.ldap.CAttribute("cmatAddressString", addressString, true));
					if(addressId.CompareTo("") != 0) hashUserAttr.Add("cmatAddressId", new weltedex.ldap.CAttribute("cmatAddressId", addressId, true));
					if(pin.CompareTo("") != 0) hashUserAttr.Add("cmatPin", new weltedex.ldap.CAttribute("cmatPin", pin, true));
					if(apatUserLevel.CompareTo("") != 0) hashUserAttr.Add("uid", new weltedex.ldap.CAttribute("uid", apatUserLevel, true));

					if(msatStatus.CompareTo("") != 0) hashUserAttr.Add("msatStatus", new weltedex.ldap.CAttribute("msatStatus", msatStatus, true));

					// Kept before deletion because the new user is created under this DN's parent.
					string parentDn = oEntry.getDn();
					// Deletion of the user and both profiles comes before createUser. If
					// createUser then throws, the old entries are already gone and the exception
					// ends the upgrade.
					oLdap.deleteEntry(oEntry.getDn());
					oLdap.deleteEntry(cmatUserProfileRef);
					oLdap.deleteEntry(msatUserProfileRef);
					
					// Cuts the DN at its first comma to get the parent: cn=user1, ou=sales, base
					// gives " ou=sales, base", with the leading space kept.
					parentDn = parentDn.Substring(parentDn.IndexOf(',') + 1);
					oLdap.createUser(parentDn, hashUserAttr);
					m_sUpgradeProgressString = oEntry.getDn();
				}
				Trace.WriteLine("########### prvIntegrateUser 끝 #############");
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		private static void prvAddUpgradeServer(weltedex.ldap.CManager oLdap)
		{
		}

		/// <summary>
		/// Walks every OU under the users tree and then the devices tree. Each OU's st attribute is
		/// written back with its own value, and the walk continues through recursiveOu. Under
		/// users, OUs named _builtInUsers, builtinGroups or users are skipped along with everything
		/// beneath them, because continue also bypasses the recursion.
		/// </summary>
		private static void prvOu(weltedex.ldap.CManager oLdap)
		{
			try
			{
				Trace.WriteLine("########### prvOu 시작 #############");
				string filter = "(|(objectClass=cmocUnit)(objectClass=organizationalUnit))";

				// UserProfiles DN Move
				ArrayList arrUserProfile = oLdap.searchAllDirectory(filter, weltedex.comm.Common.PATH_USERS);
				for(int i=0; i<arrUserProfile.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrUserProfile[i];

					// Taken before the type check. For an OU it becomes the first name in the DN
					// chain that recursiveOu builds.
					string parentRdn = weltedex.comm.Common.GetParsedRdnValue(entry.getRdn());
					
					// Only OU entries are processed here; the search also returns other entries,
					// which are ignored.
					if(entry.getEntryType() == weltedex.ldap.ENTRY_TYPE.ENTRY_TYPE_OU)
					{

						if(entry.Attributes.ContainsKey("ou"))
						{
							string rdn = ((weltedex.ldap.CAttribute)entry.Attributes["ou"]).Value;

							if(rdn.CompareTo("_builtInUsers") == 0 || rdn.CompareTo("builtinGroups") == 0 || rdn.CompareTo("users") == 0)
							{
								continue;
							}

							//소속값 부여.
							Hashtable hashChange = new Hashtable();
							// The st value is written back unchanged through
							// setPropertyMultiValue. An OU without st gets no write but is still
							// recursed into. An OU with no ou attribute skips both the name check
							// and the write and goes straight to recursion.
							if(entry.Attributes.ContainsKey("st"))
							{
								string deptType = ((weltedex.ldap.CAttribute)entry.Attributes["st"]).Value;
								hashChange.Add("st", new weltedex.ldap.CAttribute("st", deptType));
								oLdap.setPropertyMultiValue(entry.getDn(), hashChange);
							}

							m_sUpgradeProgressString = entry.getDn();
						}
						
						//DN 변경.
						recursiveOu(oLdap, parentRdn, weltedex.comm.Common.PATH_USERS);
					}
					
				}

				// The devices tree gets the same treatment with its own skip list. OUs named bell
				// and devicepool are left alone here, and prvDeleteOU removes them later.
				ArrayList arrDevice = oLdap.searchAllDirectory(filter, weltedex.comm.Common.PATH_DEVICES);
				for(int i=0; i<arrDevice.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrDevice[i];

					string parentRdn = weltedex.comm.Common.GetParsedRdnValue(entry.getRdn());
					
					if(entry.getEntryType() == weltedex.ldap.ENTRY_TYPE.ENTRY_TYPE_OU)
					{
						if(entry.Attributes.ContainsKey("ou"))
						{
							string rdn = ((weltedex.ldap.CAttribute)entry.Attributes["ou"]).Value;

							if(rdn.CompareTo("bell") == 0 || rdn.CompareTo("devicepool") == 0)
							{
								continue;
							}

							//소속값 부여.
							Hashtable hashChange = new Hashtable();
							if(entry.Attributes.ContainsKey("st"))
							{
								string deptType = ((weltedex.ldap.CAttribute)entry.Attributes["st"]).Value;
								hashChange.Add("st", new weltedex.ldap.CAttribute("st", deptType));
								oLdap.setPropertyMultiValue(entry.getDn(), hashChange);
							}

							m_sUpgradeProgressString = entry.getDn();
						}
						
						//DN 변경.
						recursiveOu(oLdap, parentRdn, weltedex.comm.Common.PATH_DEVICES);
					}
				}
				Trace.WriteLine("########### prvOu 끝 #############");
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Builds the DN of a nested OU from a chain of RDN values and repeats the st write-back
		/// for every OU below it. Example: called with sRdn sales and sPath P, it searches
		/// ou=sales,P. A child OU whose parsed RDN is east leads to a call with east,ou=sales,
		/// which searches ou=east,ou=sales,P.
		/// </summary>
		private static void recursiveOu(weltedex.ldap.CManager oLdap, string sRdn, string sPath)
		{
			string parentDn = "ou=" + sRdn + "," + sPath;
			ArrayList sub = null;
			try
			{
				// A failed search ends this branch quietly, so a subtree whose DN cannot be
				// reached this way is skipped without stopping the upgrade.
				sub = oLdap.searchAllDirectory("(objectClass=*)", parentDn);
			}
			catch(Exception)
			{
				return;
			}

			for(int i=0; i<sub.Count; i++)
			{
				weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)sub[i];

				// The parsed value of this child's RDN, prefixed to the current chain when
				// descending.
				string rdn = weltedex.comm.Common.GetParsedRdnValue(entry.getRdn());
				if(entry.getEntryType() == weltedex.ldap.ENTRY_TYPE.ENTRY_TYPE_OU)
				{
					if(entry.Attributes.ContainsKey("ou"))
					{
						string rdnTemp = ((weltedex.ldap.CAttribute)entry.Attributes["ou"]).Value;

						// One skip list serves both trees, so a nested OU named users under
						// devices, or bell under users, is skipped as well.
						if(rdnTemp.CompareTo("_builtInUsers") == 0 || rdnTemp.CompareTo("builtinGroups") == 0 || rdnTemp.CompareTo("users") == 0 || rdnTemp.CompareTo("bell") == 0 || rdnTemp.CompareTo("devicepool") == 0)
						{
							continue;
						}

						//소속값 부여.
						Hashtable hashChange = new Hashtable();
						if(entry.Attributes.ContainsKey("st"))
						{
							string deptType = ((weltedex.ldap.CAttribute)entry.Attributes["st"]).Value;
							hashChange.Add("st", new weltedex.ldap.CAttribute("st", deptType));
							oLdap.setPropertyMultiValue(entry.getDn(), hashChange);
						}

						m_sUpgradeProgressString = entry.getDn();
					}
					//DN 변경.
					recursiveOu(oLdap, rdn + ",ou=" + sRdn, sPath);
				}
			}
		}

		private static void prvAddDevice(weltedex.ldap.CManager oLdap)
		{
			try
			{
				Trace.WriteLine("########### prvAddDevice 시작 #############");
				string filter = "(&(|(apatModelT=" + 3 + ")(apatModelT=" + 4 + ")(apatModelT=" + 7 + ")(apatModelT=" + 8 + "))(objectClass=cmocDevice))";

				ArrayList arrTerminal = oLdap.searchAllDirectory(filter, weltedex.comm.Common.PATH_DEVICES);

				for(int i=0; i<arrTerminal.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrTerminal[i];
					string sTag = "";
					string sCn = "";
					string sModel = "";
					string sIpAddress = "";
					string sSigPort = "";
					string sModelT = "";
					string sDescription = "";
					string sDevProps = "";
					string sDevicePoolId = "";
					string sLocationId = "";
					string sDevProfileId = "";
					string sProtocol = "";
					string sDague = "";

					ArrayList addList = new ArrayList();
					ArrayList addIdList = new ArrayList();
					ArrayList terList = new ArrayList();

					if(entry.Attributes.ContainsKey("cmatAddressString") == false)
					{
						
						if(entry.Attributes.ContainsKey("cmatTerminalRef"))
						{
							terList = ((weltedex.ldap.CAttribute)entry.Attributes["cmatTerminalRef"]).getValues();
							for(int k=0; k<terList.Count; k++)
							{
								string sTerRef = terList[k].ToString();

								Hashtable hashTer = oLdap.getProperty(sTerRef);

								if(hashTer.ContainsKey("cmatAddressString"))
								{
									ArrayList vTemp = ((weltedex.ldap.CAttribute)hashTer["cmatAddressString"]).getValues();
									for(int h=0; h<vTemp.Count; h++)
									{
										string sTemp = vTemp[h].ToString();
										addList.Add(sTemp);
									}
								}

								if(hashTer.ContainsKey("cmatAddressId"))
								{
									ArrayList vTemp = ((weltedex.ldap.CAttribute)hashTer["cmatAddressId"]).getValues();
									for(int h=0; h<vTemp.Count; h++)
									{
										string sTemp = vTemp[h].ToString();
										addIdList.Add(sTemp);
									}
								}
							}
						}
						
						if(entry.Attributes.ContainsKey("apatTag"))
						{
							sTag = ((weltedex.ldap.CAttribute)entry.Attributes["apatTag"]).Value;
						}

						if(entry.Attributes.ContainsKey("cn"))
						{
							sCn = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatModel"))
						{
							sModel = ((weltedex.ldap.CAttribute)entry.Attributes["apatModel"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatIpAddress"))
						{
							sIpAddress = ((weltedex.ldap.CAttribute)entry.Attributes["apatIpAddress"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatSigPort"))
						{
							sSigPort = ((weltedex.ldap.CAttribute)entry.Attributes["apatSigPort"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatModelT"))
						{
							sModelT = ((weltedex.ldap.CAttribute)entry.Attributes["apatModelT"]).Value;
						}

						if(entry.Attributes.ContainsKey("description"))
						{
							sDescription = ((weltedex.ldap.CAttribute)entry.Attributes["description"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatProps"))
						{
							sDevProps = ((weltedex.ldap.CAttribute)entry.Attributes["apatProps"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatDevicePoolId"))
						{
							sDevicePoolId = ((weltedex.ldap.CAttribute)entry.Attributes["apatDevicePoolId"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatLocationId"))
						{
							sLocationId = ((weltedex.ldap.CAttribute)entry.Attributes["apatLocationId"]).Value;
						}

						if(entry.Attributes.ContainsKey("apatDevProfileId"))
						{
							sDevProfileId = ((weltedex.ldap.CAttribute)entry.Attributes["apatDevProfileId"]).Value;
						}

						if(entry.Attributes.ContainsKey("cmatNetProtocolT"))
						{
							sProtocol = ((weltedex.ldap.CAttribute)entry.Attributes["cmatNetProtocolT"]).Value;
						}

						if(entry.Attributes.ContainsKey("cmatCallClassId"))
						{
							sDague = ((weltedex.ldap.CAttribute)entry.Attributes["cmatCallClassId"]).Value;
						}
						
						// cmocDevice Prop Setting
						Hashtable hash_Reference = new Hashtable();
						if(sTag.CompareTo("") != 0) hash_Reference.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sTag));
						if(sCn.CompareTo("") != 0) hash_Reference.Add("cn", new weltedex.ldap.CAttribute("cn", sCn));
						if(sModel.CompareTo("") != 0) hash_Reference.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", sModel));
						if(sIpAddress.CompareTo("") != 0) hash_Reference.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", sIpAddress));
						if(sSigPort.CompareTo("") != 0) hash_Reference.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", sSigPort));
						if(sModelT.CompareTo("") != 0) hash_Reference.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", sModelT));
						if(sDescription.CompareTo("") != 0) hash_Reference.Add("description", new weltedex.ldap.CAttribute("description", sDescription));
						if(sDevProps.CompareTo("") != 0) hash_Reference.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", sDevProps));
						if(sDevicePoolId.CompareTo("") != 0) hash_Reference.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", sDevicePoolId));
						if(sLocationId.CompareTo("") != 0) hash_Reference.Add("apatLocationId", new weltedex.ldap.CAttribute("apatLocationId", sLocationId));
						if(sDevProfileId.CompareTo("") != 0) hash_Reference.Add("apatDevProfileId", new weltedex.ldap.CAttribute("apatDevProfileId", sDevProfileId));
						if(sProtocol.CompareTo("") != 0) hash_Reference.Add("cmatNetProtocolT", new weltedex.ldap.CAttribute("cmatNetProtocolT", sProtocol));
						if(sDague.CompareTo("") != 0) hash_Reference.Add("cmatCallClassId", new weltedex.ldap.CAttribute("cmatCallClassId", sDague));
						if(terList.Count > 0) hash_Reference.Add("cmatTerminalRef", new weltedex.ldap.CAttribute("cmatTerminalRef", terList));
						if(addList.Count > 0) hash_Reference.Add("cmatAddressString", new weltedex.ldap.CAttribute("cmatAddressString", addList));
						if(addIdList.Count > 0) hash_Reference.Add("cmatAddressId", new weltedex.ldap.CAttribute("cmatAddressId", addIdList));
						
						string[] vec_ObjClass = new string[2] {
																  "apocDevice",
																  "cmocDevice"};
						string dn = entry.getDn();

						oLdap.deleteEntry(entry.getDn());
						dn = dn.Substring(dn.IndexOf(',') + 1);

						oLdap.createCommonEntry(dn, "apatTag", sTag, vec_ObjClass, hash_Reference);
						m_sUpgradeProgressString = entry.getDn();

					}
				}
				Trace.WriteLine("########### prvAddDevice 끝 #############");
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Four passes over the moved address and terminal entries. Any exception ends the whole
		/// method and is rethrown, so the upgrade ends as failed.
		/// </summary>
		private static void prvAddAddress(weltedex.ldap.CManager oLdap)
		{
			try
			{
                Trace.WriteLine("########### prvAddAddress 시작 #############");
				string filter = "(|(cmatAddressT=" + 5 + ")(cmatAddressT=" + 3 + ")(cmatAddressT=" + 7 + "))";

				// 1. 전화번호가 cmocAddress 이기 때문에 mdocMediaAddr과 umocMailAddr 에 cmatAddrPoolId(None=1)를 설정하여준다.
				ArrayList arrPhnNum = oLdap.searchAllDirectory(filter, weltedex.comm.Common.PATH_ADDRESSES);

				// Addresses matching any of the three cmatAddressT values are each updated once,
				// in search order.
				for(int i=0; i<arrPhnNum.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrPhnNum[i];
					Hashtable hashAddrPool = new Hashtable();
					// The pool id and the three-value objectClass list go into one hash and are
					// written in a single setPropertyMultiValue call, so both change in the same
					// write.
					hashAddrPool.Add("cmatAddrPoolId", new weltedex.ldap.CAttribute("cmatAddrPoolId", "1"));
					ArrayList vec_ObjClass = new ArrayList();
					vec_ObjClass.Add("cmocAddress");
					vec_ObjClass.Add("mdocMediaAddr");
					vec_ObjClass.Add("umocMailAddr");
					hashAddrPool.Add("objectClass", new weltedex.ldap.CAttribute("objectClass", vec_ObjClass));
					oLdap.setPropertyMultiValue(entry.getDn(), hashAddrPool);
					m_sUpgradeProgressString = entry.getDn();
				}

				// 2. Terminal의 cmatRegT가 (CM = 1)인 경우 TerminalRef를 관리하고 있는 address의 regT를 CM Terminal로 설정하여준다.
				filter = "(|(cmatTerminalT=" + 3 + ")(cmatTerminalT=" + 5 + ")(cmatTerminalT=" + 11 + ")(cmatTerminalT=" + 12 + "))";

				// Searches PATH_TERMINAL, which prvMoveDn filled earlier in the same phase, for
				// terminals of types 3, 5, 11 and 12.
				ArrayList arrPhnTer = oLdap.searchAllDirectory(filter, weltedex.comm.Common.PATH_TERMINAL);

				for(int i=0; i<arrPhnTer.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrPhnTer[i];
					if(entry.Attributes.ContainsKey("cmatRegT"))
					{
						// int.Parse throws on a non-numeric cmatRegT, which ends this method and
						// the upgrade.
						int regT = int.Parse(((weltedex.ldap.CAttribute)entry.Attributes["cmatRegT"]).Value);

						if(regT == (int)weltedex.ldap.REG_T.RegT_CmTerm)
						{
							if(entry.Attributes.ContainsKey("cmatAddressId"))
							{
								ArrayList vec = ((weltedex.ldap.CAttribute)entry.Attributes["cmatAddressId"]).getValues();
								for(int j=0; j<vec.Count; j++)
								{
									// Each cmatAddressId value is used as a tag. The matching
									// entry under PATH_PHONE_NUM is given the same CM-terminal
									// registration type as the terminal that lists it.
									string tag = vec[j].ToString();
									filter = "(cmatTag=" + tag + ")";
									// Takes the first match without checking the count. If a tag
									// has no phone-number entry, an exception is thrown here and
									// ends the rest of prvAddAddress and the upgrade.
									ArrayList arrPhnList = oLdap.searchDirectory(filter, weltedex.comm.Common.PATH_PHONE_NUM);
									weltedex.ldap.CLdapEntry phnEntry = (weltedex.ldap.CLdapEntry)arrPhnList[0];
									Hashtable hashRegT = new Hashtable();
									hashRegT.Add("cmatRegT", new weltedex.ldap.CAttribute("cmatRegT", ((int)weltedex.ldap.REG_T.RegT_CmTerm).ToString()));
									oLdap.setPropertyMultiValue(phnEntry.getDn(), hashRegT);
									m_sUpgradeProgressString = phnEntry.getDn();
								}
							}
						}

					}
				}

				// 3. Trunk의 RegAddrRef에 TerminalRef를 설정하여준다.
				filter = "(cmatTerminalT=" + Convert.ToString((int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_GROUP_TERM) + ")";
				// Only group terminals under PATH_TRUNK_TERMINAL are read. Although the loop
				// variable is named tag, each cmatRegAddressRef value is used as a full DN and
				// receives this terminal's DN as cmatTerminalRef.
				ArrayList arrTterminal = oLdap.searchAllDirectory(filter, weltedex.comm.Common.PATH_TRUNK_TERMINAL);

				for(int i=0; i<arrTterminal.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrTterminal[i];
					if(entry.Attributes.ContainsKey("cmatRegAddressRef"))
					{
						ArrayList vec = ((weltedex.ldap.CAttribute)entry.Attributes["cmatRegAddressRef"]).getValues();
						for(int j=0; j<vec.Count; j++)
						{
							string tag = vec[j].ToString();
							Hashtable hashAddr = new Hashtable();
							hashAddr.Add("cmatTerminalRef", new weltedex.ldap.CAttribute("cmatTerminalRef", entry.getDn()));
							oLdap.setPropertyMultiValue(tag, hashAddr);
							m_sUpgradeProgressString = tag;
						}
					}
				}

				// 4. User의 cmatAddressId 에 cn에 해당하는 address_ref값을 설정하여준다.
                ArrayList arrUser = oLdap.searchAllDirectory("(objectClass=*)", weltedex.comm.Common.PATH_USERS);

				// Users are walked from the top of PATH_USERS. OU entries hand off to
				// recursiveUser, and leaf entries link every phone number in their cmatAddressId
				// back to themselves through apatUserRef.
				for(int i=0; i<arrUser.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrUser[i];
					string parentRdn = weltedex.comm.Common.GetParsedRdnValue(entry.getRdn());
				
					if(entry.getEntryType() == weltedex.ldap.ENTRY_TYPE.ENTRY_TYPE_OU)
					{
						string ou = "";

						// The skip test uses st when present and otherwise the parsed RDN. An OU
						// whose st holds _builtInUsers or builtinGroups is therefore skipped even
						// if its name differs, and one whose st holds anything else is walked even
						// if it is named that way.
						if(entry.Attributes.ContainsKey("st"))
						{
							ou = ((weltedex.ldap.CAttribute)entry.Attributes["st"]).Value;
						}
						else
						{
							ou = weltedex.comm.Common.GetParsedRdnValue(((weltedex.ldap.CLdapEntry)arrUser[i]).getRdn());
						}
						

						if(ou.CompareTo("_builtInUsers") == 0 || ou.CompareTo("builtinGroups") == 0)
						{
							continue;
						}
						//DN 변경.
						recursiveUser(oLdap, parentRdn);
					}
					else if(entry.getEntryType() == weltedex.ldap.ENTRY_TYPE.ENTRY_TYPE_LEAF)
					{
						if(entry.Attributes.ContainsKey("cmatAddressId"))
						{
							ArrayList vec = ((weltedex.ldap.CAttribute)entry.Attributes["cmatAddressId"]).getValues();
							for(int j=0; j<vec.Count; j++)
							{
								string tag = vec[j].ToString();
								Hashtable hashRegT = new Hashtable();
								hashRegT.Add("apatUserRef", new weltedex.ldap.CAttribute("apatUserRef", entry.getDn()));
								// The phone-number DN is built, not searched. Tag 12 gives
								// cmatTag=12, then a comma, a space and PATH_PHONE_NUM.
								oLdap.setPropertyMultiValue("cmatTag=" + tag + ", " + weltedex.comm.Common.PATH_PHONE_NUM, hashRegT);
								m_sUpgradeProgressString = "cmatTag=" + tag + ", " + weltedex.comm.Common.PATH_PHONE_NUM;
							}
						}
					}

				}
				Trace.WriteLine("########### prvAddAddress 끝 #############");
				
			}
			catch(Exception e)
			{
				throw e;
			}
		}
	
		/// <summary>
		/// Does the user part of prvAddAddress for nested OUs. DNs are built from an RDN chain as
		/// in recursiveOu, but always under PATH_USERS, and a failed search ends the branch
		/// quietly.
		/// </summary>
		private static void recursiveUser(weltedex.ldap.CManager oLdap, string sRdn)
		{
			string parentDn = "ou=" + sRdn + "," + weltedex.comm.Common.PATH_USERS;
			ArrayList sub = null;
			try
			{
                sub = oLdap.searchAllDirectory("(objectClass=*)", parentDn);
			}
			catch(Exception)
			{
				return;
			}

			for(int i=0; i<sub.Count; i++)
			{
				weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)sub[i];

				string rdn = weltedex.comm.Common.GetParsedRdnValue(entry.getRdn());
				if(entry.getEntryType() == weltedex.ldap.ENTRY_TYPE.ENTRY_TYPE_OU)
				{
					string ou = "";

					if(entry.Attributes.ContainsKey("st"))
					{
						ou = ((weltedex.ldap.CAttribute)entry.Attributes["st"]).Value;
					}
					else
					{
						ou = weltedex.comm.Common.GetParsedRdnValue(((weltedex.ldap.CLdapEntry)sub[i]).getRdn());
					}
					
					if(ou.CompareTo("_builtInUsers") == 0 || ou.CompareTo("builtinGroups") == 0)
					{
						continue;
					}
					//DN 변경.
					recursiveUser(oLdap, rdn + ",ou=" + sRdn);
				}
				else if(entry.getEntryType() == weltedex.ldap.ENTRY_TYPE.ENTRY_TYPE_LEAF)
				{
					// Leaf users under nested OUs are linked the same way as top-level ones. Each
					// cmatAddressId tag names a phone-number entry that gets apatUserRef set to
					// this user's DN.
					if(entry.Attributes.ContainsKey("cmatAddressId"))
					{
						ArrayList vec = ((weltedex.ldap.CAttribute)entry.Attributes["cmatAddressId"]).getValues();
						for(int j=0; j<vec.Count; j++)
						{
							string tag = vec[j].ToString();
							Hashtable hashUserRef = new Hashtable();
							hashUserRef.Add("apatUserRef", new weltedex.ldap.CAttribute("apatUserRef", entry.getDn()));
							oLdap.setPropertyMultiValue("cmatTag=" + tag + ", " + weltedex.comm.Common.PATH_PHONE_NUM, hashUserRef);
							m_sUpgradeProgressString = "cmatTag=" + tag + ", " + weltedex.comm.Common.PATH_PHONE_NUM;
						}
					}
					recursiveUser(oLdap, rdn + ",ou=" + sRdn);
				}
			}
		}

		/// <summary>
		/// Moves address, terminal and device-pool entries out of their shared containers into
		/// type-specific paths, with one prvSubMoveDn call per target. All address moves run before
		/// any terminal move. So when an address's terminal references are rewritten, the terminals
		/// still sit under PATH_TERMINALS, which is where that rewrite searches.
		/// </summary>
		private static void prvMoveDn(weltedex.ldap.CManager oLdap)
		{
			try
			{
				Trace.WriteLine("########### prvMoveDn 시작 #############");

				/* DN 구조 변경시 이곳 repath로 변경한다. */
				prvSubMoveDn(oLdap, MOVE_DN_ADDRESS, (int)weltedex.ldap.PHONE_NUM_TYPE.EC_PHONE_NUM_TYPE_SERVICE, "cmatTag", weltedex.comm.Common.PATH_ROUTE_PATTERN);
				prvSubMoveDn(oLdap, MOVE_DN_ADDRESS, (int)weltedex.ldap.PHONE_NUM_TYPE.EC_PHONE_NUM_TYPE_TRANSLATION, "cmatTag", weltedex.comm.Common.PATH_TRANSLATION_PATTERN);
				prvSubMoveDn(oLdap, MOVE_DN_ADDRESS, (int)weltedex.ldap.PHONE_NUM_TYPE.EC_PHONE_NUM_TYPE_HUNT_GROUP, "cmatTag", weltedex.comm.Common.PATH_HUNT_GROUP);
				// IVR_SERVICE is passed twice. prvSubMoveDn tells the two calls apart by target
				// path: entries whose cmatIvrServiceName is dial go to PATH_DIAL_SERVICE and the
				// rest go to PATH_SERVICE.
				prvSubMoveDn(oLdap, MOVE_DN_ADDRESS, (int)weltedex.ldap.PHONE_NUM_TYPE.EC_PHONE_NUM_TYPE_IVR_SERVICE, "cmatTag", weltedex.comm.Common.PATH_SERVICE);
				prvSubMoveDn(oLdap, MOVE_DN_ADDRESS, (int)weltedex.ldap.PHONE_NUM_TYPE.EC_PHONE_NUM_TYPE_PARK_POOL, "cmatTag", weltedex.comm.Common.PATH_PARK_POOL);
				prvSubMoveDn(oLdap, MOVE_DN_ADDRESS, (int)weltedex.ldap.PHONE_NUM_TYPE.EC_PHONE_NUM_TYPE_DIGITMAP, "cmatTag", weltedex.comm.Common.PATH_DIGIT_MAP);
				prvSubMoveDn(oLdap, MOVE_DN_ADDRESS, (int)weltedex.ldap.PHONE_NUM_TYPE.EC_PHONE_NUM_TYPE_USER, "cmatTag", weltedex.comm.Common.PATH_PHONE_NUM);
				prvSubMoveDn(oLdap, MOVE_DN_ADDRESS, (int)weltedex.ldap.PHONE_NUM_TYPE.EC_PHONE_NUM_TYPE_IVR_SERVICE, "cmatTag", weltedex.comm.Common.PATH_DIAL_SERVICE);

				// prvSubMoveDn groups terminal types. The trunk call also takes route and group
				// terminals, and the single-terminal call also takes the IPSCTETERM, H323TERM and
				// SIPTERM types.
				prvSubMoveDn(oLdap, MOVE_DN_TERMINAL, (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_USER, "cmatTag", weltedex.comm.Common.PATH_CM_TERMINAL);
				prvSubMoveDn(oLdap, MOVE_DN_TERMINAL, (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_TRUNK, "cmatTag", weltedex.comm.Common.PATH_TRUNK_TERMINAL);
				prvSubMoveDn(oLdap, MOVE_DN_TERMINAL, (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_SINGLETERM, "cmatTag", weltedex.comm.Common.PATH_TERMINAL);

				// For device pools nType is ignored; they are matched by object class only.
				prvSubMoveDn(oLdap, MOVE_DN_DEVICE_POOL, 0, "apatTag", weltedex.comm.Common.PATH_DEVICE_POOL);

				Trace.WriteLine("########### prvMoveDn 끝 #############");
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		
		/// <summary>
		/// Moves every entry matching one type to sNewPath, then repairs references to it. For
		/// addresses, terminals whose cmatRegAddressRef equals the old DN get the new DN. For
		/// terminals other than USER, every device listing the old DN in cmatTerminalRef is rebuilt
		/// with the new DN. Device pools and USER terminals get no reference repair here.
		/// </summary>
		private static void prvSubMoveDn(weltedex.ldap.CManager oLdap, int nMoveDnType, int nType, string sAttr, string sNewPath)
		{
			string path = "", key = "", filter = "";
			try
			{
				if (nMoveDnType == MOVE_DN_ADDRESS)
				{
					path = weltedex.comm.Common.PATH_ADDRESSES;
					key = "(objectClass=cmocAddress)";

					if(nType == (int)weltedex.ldap.PHONE_NUM_TYPE.EC_PHONE_NUM_TYPE_IVR_SERVICE)
					{
						if(sNewPath.CompareTo(weltedex.comm.Common.PATH_SERVICE) == 0)
						{
							// Example with IVR type n: for PATH_SERVICE the filter is
							// (&(cmataddressT=n)(!(cmatIvrServiceName=dial))(objectClass=cmocAddress)),
							// and for PATH_DIAL_SERVICE it is the same without the negation. The
							// two filters split the IVR addresses with no overlap.
							filter = "(&(cmataddressT=" + nType + ")(!(cmatIvrServiceName=dial))" + key + ")";
						}
						else if(sNewPath.CompareTo(weltedex.comm.Common.PATH_DIAL_SERVICE) == 0)
						{
							filter = "(&(cmataddressT=" + nType + ")(cmatIvrServiceName=dial)" + key + ")";
						}
					}
					else
					{
						filter = "(&(cmataddressT=" + nType + ")" + key + ")";
					}

				}
				else if (nMoveDnType == MOVE_DN_TERMINAL)
				{
					// Terminals come from PATH_TERMINALS. The USER filter keeps the object-class
					// key, while the trunk and single-terminal filters match on terminal type
					// alone.
					path = weltedex.comm.Common.PATH_TERMINALS;
					key = "(objectClass=cmocTerminal)";

					if(nType == (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_USER)
					{
						filter = "(&(cmatTerminalT=" + (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_USER + ")" + key + ")";
					}
					else if(nType == (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_TRUNK)
					{
						filter = "(|(cmatTerminalT=" + (int) weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_TRUNK + ")(cmatTerminalT=" + (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_ROUTE_TERM + ")(cmatTerminalT=" + (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_GROUP_TERM + "))";
					}
					else if(nType == (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_SINGLETERM)
					{
						filter = "(|(cmatTerminalT=" + (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_SINGLETERM + ")(cmatTerminalT=" + (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_IPSCTETERM + ")(cmatTerminalT=" + (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_H323TERM + ")(cmatTerminalT=" + (int)weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_SIPTERM + "))";
					}
				}
				else if(nMoveDnType == MOVE_DN_DEVICE_POOL)
				{
					// Pools are read from ou=devicepool under PATH_DEVICES, the container that
					// prvDeleteOU removes at the end of the run.
					path = "ou=" + "devicepool" + ", " + weltedex.comm.Common.PATH_DEVICES;
					key = "(objectClass=cmocDevicePool)";
					filter = key;
				}

				// The search base comes from the selector, not from sNewPath, and entries are
				// moved one at a time in search order.
				ArrayList arrEntry = oLdap.searchDirectory(filter, path);
				for(int i = 0; i < arrEntry.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrEntry[i];
					Trace.WriteLine("old : " + entry.getDn());
					Trace.WriteLine("new : " + sNewPath);

					// 이전의 Device Pool 중에 "Default"라는 명칭은 ou=Devicepool, ou=Devices에 "Default"라는 명칭의 Device Pool이 생성돼 있으므로 무시한다.
					if (nMoveDnType == MOVE_DN_DEVICE_POOL)
					{
						// The cn is compared case-sensitively, so only a pool whose cn is exactly
						// the lowercase default stays in ou=devicepool and is not moved.
						if(entry.Attributes.ContainsKey("cn"))
						{
							string sName = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;
							if(sName.CompareTo("default") == 0)
								continue;
						}
					}

					// Move Entry를 한다, 이동에 실패한 Entry는 System.Diagnostics.Trace.WriteLine() 해서
					// 콘솔에 디버그 스트링을 넘기고 Exception을 다시 Throw한다.
					string oldDn = entry.getDn();
					// A failed move is traced and rethrown, so references are not rewritten to a
					// DN the entry never reached, and the upgrade ends as failed.
					try
					{
						oLdap.moveEntry(entry.getDn(), sNewPath, entry.getEntryType());
					}
					catch(Exception)
					{
						Trace.WriteLine("###############################################");
						Trace.WriteLine("Exception : " + entry.getDn());
						Trace.WriteLine("###############################################");
						throw;
					}

					if (nMoveDnType == MOVE_DN_ADDRESS)
					{
						Trace.WriteLine("cmatRegAddressRef : " + oldDn);
						// The equality filter matches on the full old DN, so a terminal is found
						// only if its stored reference matches that DN as the filter compares it.
						filter = "(cmatRegAddressRef=" + oldDn + ")";
						ArrayList vec = oLdap.searchAllDirectory(filter, weltedex.comm.Common.PATH_TERMINALS);

						for(int j=0; j<vec.Count; j++)
						{
							weltedex.ldap.CLdapEntry oldEntry = (weltedex.ldap.CLdapEntry)vec[j];
							Hashtable hash = new Hashtable();
							// The new reference is the RDN text of the old DN followed by a comma,
							// a space and sNewPath. For example, cmatTag=12 under the old
							// container becomes cmatTag=12, then sNewPath.
							hash.Add("cmatRegAddressRef", new weltedex.ldap.CAttribute("cmatRegAddressRef", weltedex.comm.Common.GetRdnText(oldDn) + ", " + sNewPath));
							Trace.WriteLine("cmatRegAddressRef 변경: " + oldEntry.getDn());
							oLdap.setPropertyMultiValue(oldEntry.getDn(), hash);
						}
					}
					else if (nMoveDnType == MOVE_DN_TERMINAL)
					{
						// USER terminals are moved without touching devices; every other terminal
						// type rebuilds each device that references it.
						if(nType != (int) weltedex.ldap.TERMINAL_TYPE.EC_TERMINAL_TYPE_USER)
						{
							filter = "(cmatTerminalRef=" + oldDn + ")";
							ArrayList vec = oLdap.searchAllDirectory(filter, weltedex.comm.Common.PATH_DEVICES);

							for(int j=0; j<vec.Count; j++)
							{
								weltedex.ldap.CLdapEntry oldEntry = (weltedex.ldap.CLdapEntry)vec[j];

								string apatTag, cn, apatModel, apatSigPort, apatModelT, description, 
									   apatProps, apatDevicePoolId, apatLocationId, apatDevProfileId, 
									   apatProtocol, apatCallClassId;
								// Device attributes are copied into strings as in the other steps.
								// apatIpAddress is not read from the device, because the moved
								// terminal's cmatUserInputIp takes its place below.
								apatTag = cn = apatModel = apatSigPort = apatModelT = description = 
								apatProps = apatDevicePoolId = apatLocationId = apatDevProfileId = 
								apatProtocol = apatCallClassId = "";
								ArrayList cmatTerminalRef = new ArrayList();

								if(oldEntry.Attributes.ContainsKey("apatTag"))
								{
									apatTag = ((weltedex.ldap.CAttribute)oldEntry.Attributes["apatTag"]).Value;
								}
								if(oldEntry.Attributes.ContainsKey("cn"))
								{
									cn = ((weltedex.ldap.CAttribute)oldEntry.Attributes["cn"]).Value;
								}
								if(oldEntry.Attributes.ContainsKey("apatModel"))
								{
									apatModel = ((weltedex.ldap.CAttribute)oldEntry.Attributes["apatModel"]).Value;
								}
								if(oldEntry.Attributes.ContainsKey("apatSigPort"))
								{
									apatSigPort = ((weltedex.ldap.CAttribute)oldEntry.Attributes["apatSigPort"]).Value;
								}
								if(oldEntry.Attributes.ContainsKey("apatModelT"))
								{
									apatModelT = ((weltedex.ldap.CAttribute)oldEntry.Attributes["apatModelT"]).Value;
								}
								if(oldEntry.Attributes.ContainsKey("description"))
								{
									description = ((weltedex.ldap.CAttribute)oldEntry.Attributes["description"]).Value;
								}
								if(oldEntry.Attributes.ContainsKey("apatProps"))
								{
									apatProps = ((weltedex.ldap.CAttribute)oldEntry.Attributes["apatProps"]).Value;
								}
								if(oldEntry.Attributes.ContainsKey("apatDevicePoolId"))
								{
									apatDevicePoolId = ((weltedex.ldap.CAttribute)oldEntry.Attributes["apatDevicePoolId"]).Value;
								}
								if(oldEntry.Attributes.ContainsKey("apatLocationId"))
								{
									apatLocationId = ((weltedex.ldap.CAttribute)oldEntry.Attributes["apatLocationId"]).Value;
								}
								if(oldEntry.Attributes.ContainsKey("apatDevProfileId"))
								{
									apatDevProfileId = ((weltedex.ldap.CAttribute)oldEntry.Attributes["apatDevProfileId"]).Value;
								}
								if(oldEntry.Attributes.ContainsKey("cmatNetProtocolT"))
								{
									apatProtocol = ((weltedex.ldap.CAttribute)oldEntry.Attributes["cmatNetProtocolT"]).Value;
								}
								if(oldEntry.Attributes.ContainsKey("cmatCallClassId"))
								{
									apatCallClassId = ((weltedex.ldap.CAttribute)oldEntry.Attributes["cmatCallClassId"]).Value;
								}
								
								if(oldEntry.Attributes.ContainsKey("cmatTerminalRef"))
								{
									ArrayList cmatTerminalRefTemp = ((weltedex.ldap.CAttribute)oldEntry.Attributes["cmatTerminalRef"]).getValues();

									// The reference list keeps every value except the old DN and
									// appends the new one: references A, old, B become A, B, new.
									for(int k=0; k<cmatTerminalRefTemp.Count; k++)
									{
										string sTemp = cmatTerminalRefTemp[k].ToString();
										if(sTemp.CompareTo(oldDn) != 0)
										{
											cmatTerminalRef.Add(cmatTerminalRefTemp[k]);
										}
									}

									cmatTerminalRef.Add(weltedex.comm.Common.GetRdnText(oldDn) + ", " + sNewPath);
								}
								
								// Holds the terminal's new DN whenever the device's reference list
								// was read; it is used to read that terminal back.
								string StringByAddress = "";
								if(cmatTerminalRef.Count > 0)
								{
									StringByAddress = weltedex.comm.Common.GetRdnText(oldDn) + ", " + sNewPath;
								}

								string sUserInputIp = "";
								string sVersion = "";
								// Reads the terminal at its new DN, which is why this comes after
								// moveEntry. It supplies cmatUserInputIp and apatVersion for the
								// rebuilt device.
								Hashtable devProps = oLdap.getProperty(StringByAddress);
								if(devProps.ContainsKey("cmatUserInputIp"))
								{
									sUserInputIp = ((weltedex.ldap.CAttribute)devProps["cmatUserInputIp"]).Value;
								}

								if(devProps.ContainsKey("apatVersion"))
								{
									sVersion = ((weltedex.ldap.CAttribute)devProps["apatVersion"]).Value;
								}

								// super_classes
								Hashtable hash = new Hashtable();
								if(apatTag.CompareTo("") != 0) hash.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", apatTag));
								if(cn.CompareTo("") != 0) hash.Add("cn", new weltedex.ldap.CAttribute("cn", cn));
								if(apatModel.CompareTo("") != 0) hash.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", apatModel));
								// The device's IP address comes from the terminal's
								// cmatUserInputIp. When the terminal has none, the rebuilt device
								// gets no apatIpAddress.
								if(sUserInputIp.CompareTo("") != 0) hash.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", sUserInputIp));
								if(apatSigPort.CompareTo("") != 0) hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", apatSigPort));
								if(apatModelT.CompareTo("") != 0) hash.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", apatModelT));
								if(description.CompareTo("") != 0) hash.Add("description", new weltedex.ldap.CAttribute("description", description));
								if(apatProps.CompareTo("") != 0) hash.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", apatProps));
								if(apatDevicePoolId.CompareTo("") != 0) hash.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", apatDevicePoolId));
								if(apatLocationId.CompareTo("") != 0) hash.Add("apatLocationId", new weltedex.ldap.CAttribute("apatLocationId", apatLocationId));
								if(apatDevProfileId.CompareTo("") != 0) hash.Add("apatDevProfileId", new weltedex.ldap.CAttribute("apatDevProfileId", apatDevProfileId));
								if(apatProtocol.CompareTo("") != 0) hash.Add("cmatNetProtocolT", new weltedex.ldap.CAttribute("cmatNetProtocolT", apatProtocol));
								if(apatCallClassId.CompareTo("") != 0) hash.Add("cmatCallClassId", new weltedex.ldap.CAttribute("cmatCallClassId", apatCallClassId));
								if(sVersion.CompareTo("") != 0) hash.Add("apatVersion", new weltedex.ldap.CAttribute("apatVersion", sVersion));
								if(cmatTerminalRef.Count > 0) hash.Add("cmatTerminalRef", new weltedex.ldap.CAttribute("cmatTerminalRef", cmatTerminalRef));
								
								string[] vec_ObjClass = new string[2] {
																		  "apocDevice",
																		  "cmocDevice"};

								// The device is recreated under the parent of its own DN, found by
								// cutting at the first comma, with apocDevice and cmocDevice as
								// classes. The delete comes first, so a failed create ends the
								// upgrade with the device gone.
								string parentDn = oldEntry.getDn();
								oLdap.deleteEntry(oldEntry.getDn());
								parentDn = parentDn.Substring(parentDn.IndexOf(',') + 1);
								oLdap.createCommonEntry(parentDn, "apatTag", apatTag, vec_ObjClass, hash);
							}
						}
						
					}

					// Progress records the entry's DN from before the move.
					m_sUpgradeProgressString = oldDn;
				}

			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Recreates each built-in person entry that has a password as an apocUser with
		/// apatUserLevel set to NiceAdmin. Only userPassword, description, sn and cn are carried
		/// over, and cn becomes the new entry's RDN. The search base is DN_BUILT_IN_USER and the
		/// create path is PATH_BUILTIN_USER.
		/// </summary>
		private static void prvAddAdminUserLevel(weltedex.ldap.CManager oLdap)
		{
			try
			{
				Trace.WriteLine("########### prvAddAdminUserLevel 시작 #############");

				//1. Object Class가 "person"이고 userPassword를 가지고 있는 Entry를 검색한다.
				string filter = "(&(userPassword=*)(objectClass=person))";
				// Person entries without any userPassword do not match and are left untouched.
				ArrayList arrEntry = oLdap.searchDirectory(filter, weltedex.comm.Common.DN_BUILT_IN_USER);

				// 모든 Entry에 대하여
				for(int i=0; i<arrEntry.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrEntry[i];
					
					string userPassword, description, sn, cn;
					userPassword = description = sn = cn = "";

					if(entry.Attributes.ContainsKey("userPassword"))
					{
						userPassword = ((weltedex.ldap.CAttribute)entry.Attributes["userPassword"]).Value;
					}
					if(entry.Attributes.ContainsKey("description"))
					{
						description = ((weltedex.ldap.CAttribute)entry.Attributes["description"]).Value;
					}
					if(entry.Attributes.ContainsKey("sn"))
					{
						sn = ((weltedex.ldap.CAttribute)entry.Attributes["sn"]).Value;
					}
					if(entry.Attributes.ContainsKey("cn"))
					{
						cn = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;
					}

					Hashtable hash = new Hashtable();
					if(userPassword.CompareTo("") != 0) hash.Add("userPassword", new weltedex.ldap.CAttribute("userPassword", userPassword));
					if(description.CompareTo("") != 0) hash.Add("description", new weltedex.ldap.CAttribute("description", description));
					if(sn.CompareTo("") != 0) hash.Add("sn", new weltedex.ldap.CAttribute("sn", sn));
					if(cn.CompareTo("") != 0) hash.Add("cn", new weltedex.ldap.CAttribute("cn", cn));
					// Every recreated entry gets NiceAdmin; no previous level is read.
					hash.Add("apatUserLevel", new weltedex.ldap.CAttribute("apatUserLevel", ((int)weltedex.ldap.USER_LEVEL.NiceAdmin).ToString()));

					// The delete precedes the create, and a create failure ends the upgrade after
					// the old entry is gone.
					oLdap.deleteEntry(entry.getDn());
					oLdap.createCommonEntry(weltedex.comm.Common.PATH_BUILTIN_USER, "cn", cn, "apocUser", hash);

					m_sUpgradeProgressString = entry.getDn();
				}

				Trace.WriteLine("########### prvAddAdminUserLevel 끝 #############");
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Rebuilds devices in sections selected by model type or class. Plain devices are
		/// recreated with apocDevice and cmocDevice. A second set also collects addresses from
		/// their terminals. Conference, presence, media and UMS devices are each split into a
		/// profile entry and a device pointing at it. CM profiles found by MAC become a new profile
		/// plus a new device with fresh tags. nStart supplies those fresh tags and is used only in
		/// the CM section.
		/// </summary>
		private static void prvIntegrateDevice(weltedex.ldap.CManager oLdap)
		{
			try
			{
				Trace.WriteLine("########### prvIntegrateDevice 시작 #############");
				// getUid over apatTag under PATH_DEVICES gives the first CM tag. int.Parse throws
				// if it is not numeric, before any device is changed.
				int nStart = int.Parse(oLdap.getUid(weltedex.comm.Common.PATH_DEVICES, "(apatTag=*)", "apatTag"));

//1. Device Integrate
				// IP Phone(99), Analog(5), Softphone(6)
				string sFilter = "(&(|(apatModelT=" + 99 + ")(apatModelT=" + 5 + ")(apatModelT=" + 6 + "))(objectClass=cmocDevice))";

				// Each matched device is recreated under the same parent with the same tag,
				// carrying only the listed attributes and the classes apocDevice and cmocDevice.
				// Attributes not listed are not carried over.
				ArrayList  arrDevice = oLdap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);

				for(int i=0; i<arrDevice.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrDevice[i];
					string sTag, cn, model, ipAddress, sigPort, modelT, description;
					string apatProps, apatDevicePoolId, apatLocationId, apatDevProfileId, sTerRef, apatProtocol, apatDague;
					// Missing attributes stay empty and are dropped from the recreated entry. Here
					// cmatTerminalRef is read as a single Value, while the next section reads all
					// of its values.
					sTag = cn = model = ipAddress = modelT = description = apatDevicePoolId = apatLocationId = apatDevProfileId = sTerRef = sigPort 
						= apatProtocol = apatDague = apatProps = "";

					if(entry.Attributes.ContainsKey("apatTag"))
					{
						sTag = ((weltedex.ldap.CAttribute)entry.Attributes["apatTag"]).Value;
					}
					if(entry.Attributes.ContainsKey("cn"))
					{
						cn = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatModel"))
					{
						model = ((weltedex.ldap.CAttribute)entry.Attributes["apatModel"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatIpAddress"))
					{
						ipAddress = ((weltedex.ldap.CAttribute)entry.Attributes["apatIpAddress"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatSigPort"))
					{
						sigPort = ((weltedex.ldap.CAttribute)entry.Attributes["apatSigPort"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatModelT"))
					{
						modelT = ((weltedex.ldap.CAttribute)entry.Attributes["apatModelT"]).Value;
					}
					if(entry.Attributes.ContainsKey("description"))
					{
						description = ((weltedex.ldap.CAttribute)entry.Attributes["description"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatProps"))
					{
						apatProps = ((weltedex.ldap.CAttribute)entry.Attributes["apatProps"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatDevicePoolId"))
					{
						apatDevicePoolId = ((weltedex.ldap.CAttribute)entry.Attributes["apatDevicePoolId"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatLocationId"))
					{
						apatLocationId = ((weltedex.ldap.CAttribute)entry.Attributes["apatLocationId"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatDevProfileId"))
					{
						apatDevProfileId = ((weltedex.ldap.CAttribute)entry.Attributes["apatDevProfileId"]).Value;
					}
					if(entry.Attributes.ContainsKey("cmatTerminalRef"))
					{
						sTerRef = ((weltedex.ldap.CAttribute)entry.Attributes["cmatTerminalRef"]).Value;
					}
					if(entry.Attributes.ContainsKey("cmatNetProtocolT"))
					{
						apatProtocol = ((weltedex.ldap.CAttribute)entry.Attributes["cmatNetProtocolT"]).Value;
					}
					if(entry.Attributes.ContainsKey("cmatCallClassId"))
					{
						apatDague = ((weltedex.ldap.CAttribute)entry.Attributes["cmatCallClassId"]).Value;
					}

					// super_classes
					Hashtable hash_Super = new Hashtable();
					if(sTag.CompareTo("") != 0) hash_Super.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sTag));
					if(cn.CompareTo("") != 0) hash_Super.Add("cn", new weltedex.ldap.CAttribute("cn", cn));
					if(model.CompareTo("") != 0) hash_Super.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", model));
					if(ipAddress.CompareTo("") != 0) hash_Super.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", ipAddress));
					if(sigPort.CompareTo("") != 0) hash_Super.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", sigPort));
					if(modelT.CompareTo("") != 0) hash_Super.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", modelT));
					if(description.CompareTo("") != 0) hash_Super.Add("description", new weltedex.ldap.CAttribute("description", description));
					if(apatProps.CompareTo("") != 0) hash_Super.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", apatProps));
					if(apatDevicePoolId.CompareTo("") != 0) hash_Super.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", apatDevicePoolId));
					if(apatLocationId.CompareTo("") != 0) hash_Super.Add("apatLocationId", new weltedex.ldap.CAttribute("apatLocationId", apatLocationId));
					if(apatDevProfileId.CompareTo("") != 0) hash_Super.Add("apatDevProfileId", new weltedex.ldap.CAttribute("apatDevProfileId", apatDevProfileId));
					if(sTerRef.CompareTo("") != 0) hash_Super.Add("cmatTerminalRef", new weltedex.ldap.CAttribute("cmatTerminalRef", sTerRef));
					if(apatProtocol.CompareTo("") != 0) hash_Super.Add("cmatNetProtocolT", new weltedex.ldap.CAttribute("cmatNetProtocolT", apatProtocol));
					if(apatDague.CompareTo("") != 0) hash_Super.Add("cmatCallClassId", new weltedex.ldap.CAttribute("cmatCallClassId", apatDague));
						
					// cmocDevice Prop Setting					
					string[] vec_ObjClass = new string[2] {
															  "apocDevice",
															  "cmocDevice"};	
					// The parent is found by cutting the DN at its first comma, so the device goes
					// back where it was found.
					string dn = entry.getDn();
					oLdap.deleteEntry(entry.getDn());
					dn = dn.Substring(dn.IndexOf(',') + 1);

					oLdap.createCommonEntry(dn, "apatTag", sTag, vec_ObjClass, hash_Super);
					m_sUpgradeProgressString = entry.getDn();
				}

//2. IP Phone and Analog Terminal Integrate
				sFilter = "(&(|(apatModelT=" + 3 + ")(apatModelT=" + 4 + ")(apatModelT=" + 7 + ")(apatModelT=" + 8 + "))(objectClass=cmocDevice))";

				// For these model types, addresses are gathered from every terminal the device
				// references. All cmatAddressString and cmatAddressId values are appended in
				// terminal order, duplicates included, and stored on the device together with
				// apatRegT and apatVersion.
				ArrayList  arrTerminal = oLdap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);

				for(int i=0; i<arrTerminal.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrTerminal[i];
					string sTag, cn, model, ipAddress, sigPort, modelT, description;
					string apatProps, apatDevicePoolId, apatLocationId, apatDevProfileId, apatProtocol, apatDague;
					string sRegT, sVersion;
					sTag = cn = model = ipAddress = modelT = description = apatProps = apatDevicePoolId = apatLocationId = apatDevProfileId = sigPort
						= apatProtocol = apatDague = ""; 

					sRegT = sVersion = "";

					ArrayList vec_Addr = new ArrayList();
					ArrayList vec_AddrId = new ArrayList();
					ArrayList vec_Ter = new ArrayList();

					if(entry.Attributes.ContainsKey("apatTag"))
					{
						sTag = ((weltedex.ldap.CAttribute)entry.Attributes["apatTag"]).Value;
					}
					if(entry.Attributes.ContainsKey("cn"))
					{
						cn = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatRegT"))
					{
						sRegT = ((weltedex.ldap.CAttribute)entry.Attributes["apatRegT"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatModel"))
					{
						model = ((weltedex.ldap.CAttribute)entry.Attributes["apatModel"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatIpAddress"))
					{
						ipAddress = ((weltedex.ldap.CAttribute)entry.Attributes["apatIpAddress"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatVersion"))
					{
						sVersion = ((weltedex.ldap.CAttribute)entry.Attributes["apatVersion"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatSigPort"))
					{
						sigPort = ((weltedex.ldap.CAttribute)entry.Attributes["apatSigPort"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatModelT"))
					{
						modelT = ((weltedex.ldap.CAttribute)entry.Attributes["apatModelT"]).Value;
					}
					if(entry.Attributes.ContainsKey("description"))
					{
						description = ((weltedex.ldap.CAttribute)entry.Attributes["description"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatProps"))
					{
						apatProps = ((weltedex.ldap.CAttribute)entry.Attributes["apatProps"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatDevicePoolId"))
					{
						apatDevicePoolId = ((weltedex.ldap.CAttribute)entry.Attributes["apatDevicePoolId"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatLocationId"))
					{
						apatLocationId = ((weltedex.ldap.CAttribute)entry.Attributes["apatLocationId"]).Value;
					}
					if(entry.Attributes.ContainsKey("apatDevProfileId"))
					{
						apatDevProfileId = ((weltedex.ldap.CAttribute)entry.Attributes["apatDevProfileId"]).Value;
					}
					if(entry.Attributes.ContainsKey("cmatTerminalRef"))
					{
						vec_Ter = ((weltedex.ldap.CAttribute)entry.Attributes["cmatTerminalRef"]).getValues();
						for(int j=0; j<vec_Ter.Count; j++)
						{
							string tmpRef = vec_Ter[j].ToString();
							Hashtable ht_Ter = oLdap.getProperty(tmpRef);
							if(ht_Ter.ContainsKey("cmatAddressString"))
							{
								ArrayList vec = ((weltedex.ldap.CAttribute)ht_Ter["cmatAddressString"]).getValues();
								for(int k=0; k<vec.Count; k++)
								{
									string tmpStr = vec[k].ToString();
									vec_Addr.Add(tmpStr);
								}
							}
							if(ht_Ter.ContainsKey("cmatAddressId"))
							{
								ArrayList vec = ((weltedex.ldap.CAttribute)ht_Ter["cmatAddressId"]).getValues();
								for(int k=0; k<vec.Count; k++)
								{
									string tmpStr = vec[k].ToString();
									vec_AddrId.Add(tmpStr);
								}
							}
						}
					}
					if(entry.Attributes.ContainsKey("cmatNetProtocolT"))
					{
						apatProtocol = ((weltedex.ldap.CAttribute)entry.Attributes["cmatNetProtocolT"]).Value;
					}
					if(entry.Attributes.ContainsKey("cmatCallClassId"))
					{
						apatDague = ((weltedex.ldap.CAttribute)entry.Attributes["cmatCallClassId"]).Value;
					}

					// super_classes
					Hashtable hash_Super = new Hashtable();
					if(sTag.CompareTo("") != 0) hash_Super.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sTag));
					if(cn.CompareTo("") != 0) hash_Super.Add("cn", new weltedex.ldap.CAttribute("cn", cn));
					if(sVersion.CompareTo("") != 0) hash_Super.Add("apatVersion", new weltedex.ldap.CAttribute("apatVersion", sVersion));
					if(sRegT.CompareTo("") != 0) hash_Super.Add("apatRegT", new weltedex.ldap.CAttribute("apatRegT", sRegT));
					if(model.CompareTo("") != 0) hash_Super.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", model));
					if(ipAddress.CompareTo("") != 0) hash_Super.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", ipAddress));
					if(sigPort.CompareTo("") != 0) hash_Super.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", sigPort));
					if(modelT.CompareTo("") != 0) hash_Super.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", modelT));
					if(description.CompareTo("") != 0) hash_Super.Add("description", new weltedex.ldap.CAttribute("description", description));
					if(apatProps.CompareTo("") != 0) hash_Super.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", apatProps));
					if(apatDevicePoolId.CompareTo("") != 0) hash_Super.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", apatDevicePoolId));
					if(apatLocationId.CompareTo("") != 0) hash_Super.Add("apatLocationId", new weltedex.ldap.CAttribute("apatLocationId", apatLocationId));
					if(apatDevProfileId.CompareTo("") != 0) hash_Super.Add("apatDevProfileId", new weltedex.ldap.CAttribute("apatDevProfileId", apatDevProfileId));
					if(vec_Ter.Count > 0) hash_Super.Add("cmatTerminalRef", new weltedex.ldap.CAttribute("cmatTerminalRef", vec_Ter));
					if(apatProtocol.CompareTo("") != 0) hash_Super.Add("cmatNetProtocolT", new weltedex.ldap.CAttribute("cmatNetProtocolT", apatProtocol));
					if(apatDague.CompareTo("") != 0) hash_Super.Add("cmatCallClassId", new weltedex.ldap.CAttribute("cmatCallClassId", apatDague));
					if(vec_Addr.Count > 0) hash_Super.Add("cmatAddressString", new weltedex.ldap.CAttribute("cmatAddressString", vec_Addr));
					if(vec_AddrId.Count > 0) hash_Super.Add("cmatAddressId", new weltedex.ldap.CAttribute("cmatAddressId", vec_AddrId));
						
					// cmocDevice Prop Setting
					string[] vec_ObjClass = new string[2] {
						"apocDevice",
						"cmocDevice"};	
					string dn = entry.getDn();
					oLdap.deleteEntry(entry.getDn());
					dn = dn.Substring(dn.IndexOf(',') + 1);

					oLdap.createCommonEntry(dn, "apatTag", sTag, vec_ObjClass, hash_Super);
					m_sUpgradeProgressString = entry.getDn();
				}

				// MCU Integrate
				sFilter = "(&(apatModelT=" + 2 + ")(objectClass=confocDevice))";
				// Conference devices: the linked terminal, a single cmatTerminalRef value,
				// supplies cmatProps and cmatIsEnable and is then deleted. A profile tagged
				// MCU_TAG plus the device tag is created under PATH_CONFERENCE_RESOURCE, and the
				// device is recreated under PATH_DEVICES with confatProfileRef pointing to it.
				ArrayList arrMcu = oLdap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);
				
				for(int i=0; i<arrMcu.Count; i++)
				{ 
					string oldDevicePoolId, apatModel, ipAddress, ip6Address, sigPort, name, modelT, sTerRef;
					oldDevicePoolId = apatModel = ipAddress = ip6Address = sigPort = name = modelT = sTerRef = "";
					
					weltedex.ldap.CLdapEntry oldDev = (weltedex.ldap.CLdapEntry)arrMcu[i];

					// Read without a ContainsKey check and parsed with int.Parse below, so each
					// matched device is expected to carry a numeric apatTag.
					string sDevice = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatTag"]).Value;

					if(oldDev.Attributes.ContainsKey("apatDevicePoolId"))
						oldDevicePoolId = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatDevicePoolId"]).Value;

					if(oldDev.Attributes.ContainsKey("apatModel"))
						apatModel = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatModel"]).Value;

					if(oldDev.Attributes.ContainsKey("apatIpAddress"))
						ipAddress = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatIpAddress"]).Value;

					if(oldDev.Attributes.ContainsKey("apatIp6Address"))
						ip6Address = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatIp6Address"]).Value;

					if(oldDev.Attributes.ContainsKey("cn"))
						name = ((weltedex.ldap.CAttribute)oldDev.Attributes["cn"]).Value;

					if(oldDev.Attributes.ContainsKey("apatModelT"))
						modelT = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatModelT"]).Value;

					if(oldDev.Attributes.ContainsKey("cmatTerminalRef"))
						sTerRef = ((weltedex.ldap.CAttribute)oldDev.Attributes["cmatTerminalRef"]).Value;

					string apatProps = "";
					string sIsEnable = "";
					Hashtable hashTerminal = oLdap.getProperty(sTerRef);
					if(hashTerminal.ContainsKey("cmatProps"))
					{
						apatProps = ((weltedex.ldap.CAttribute)hashTerminal["cmatProps"]).Value;
					}
					if(hashTerminal.ContainsKey("cmatIsEnable"))
					{
						sIsEnable = ((weltedex.ldap.CAttribute)hashTerminal["cmatIsEnable"]).Value;
					}

					// Terminal
					Hashtable hash = new Hashtable();
					if(oldDevicePoolId.CompareTo("") != 0) hash.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", oldDevicePoolId));
					// The signalling port is fixed at 5081 on both the profile and the device; the
					// old device's port is not read.
					hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", "5081"));
					if(sIsEnable.CompareTo("") != 0) hash.Add("apatServiceEnable", new weltedex.ldap.CAttribute("apatServiceEnable", sIsEnable));
					hash.Add("cmatIsEnable", new weltedex.ldap.CAttribute("cmatIsEnable", "TRUE"));

					// Example: device tag 7 gives profile tag 400007. The profile's apatOwner
					// names apatTag=7 under PATH_DEVICES, the DN where the device is recreated
					// below.
					int apattag = MCU_TAG + int.Parse(sDevice);
					hash.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", apattag.ToString())); 
					hash.Add("apatOwner", new weltedex.ldap.CAttribute("apatOwner", "apatTag=" + sDevice + ", " +
						weltedex.comm.Common.PATH_DEVICES));

					string[] vec_Profile = new string[2] {
						"apocProfile",
						"confocMcuProfile"};

					oLdap.deleteEntry(sTerRef);

					// 필수 Property는 이전의 것 그대로 들어가고, 이외의 Prop들(현재 Data Version에서는 IP6_ADDR Property)은
					// Ldif를 처리하기 이전에 Ldif를 Update하여 추가되기 때문에 이전의 정보와 함께 보정된다.
					weltedex.ldap.CLdapEntry newMCU = oLdap.createCommonEntry(weltedex.comm.Common.PATH_CONFERENCE_RESOURCE, "apatTag", apattag.ToString(), vec_Profile, hash);
					m_sUpgradeProgressString = newMCU.getDn();

					Hashtable hash2 = new Hashtable();
					hash2.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", "5081"));
					if(name.CompareTo("") != 0) hash2.Add("cn", new weltedex.ldap.CAttribute("cn", name));
					if(ipAddress.CompareTo("") != 0) hash2.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", ipAddress));
					if(ip6Address.CompareTo("") != 0)	hash2.Add("apatIp6Address", new weltedex.ldap.CAttribute("apatIp6Address", ip6Address));
					// The terminal's cmatProps move to the device with &svr.type=PUBLIC appended,
					// so a=1&b=2 becomes a=1&b=2&svr.type=PUBLIC.
					if(apatProps.CompareTo("") != 0) hash2.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", apatProps + "&svr.type=PUBLIC")); 
					if(apatModel.CompareTo("") != 0) hash2.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", apatModel));
					if(modelT.CompareTo("") != 0) hash2.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", modelT));
					if(oldDevicePoolId.CompareTo("") != 0) hash2.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", oldDevicePoolId));
					hash2.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sDevice.ToString()));
					hash2.Add("confatProfileRef", new weltedex.ldap.CAttribute("confatProfileRef", newMCU.getDn()));

					string[] vec_ObjClass = new string[2] {
						"apocDevice",
						"confocDevice"};	

					// The old device is deleted only after its profile exists, and just before the
					// replacement with the same apatTag is created.
					oLdap.deleteEntry(oldDev.getDn());
					weltedex.ldap.CLdapEntry device = oLdap.createCommonEntry(weltedex.comm.Common.PATH_DEVICES, "apatTag", sDevice, vec_ObjClass, hash2);
					m_sUpgradeProgressString = device.getDn();
				}

				// PRESENCE Integrate
				sFilter = "(&(apatModelT=" + 11 + ")(objectClass=apocDevice))";
				// Presence devices: unlike the conference section, the profile tag equals the
				// device tag with no offset. The old device is deleted before the profile is
				// created.
				ArrayList arrPresence = oLdap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);
				
				for(int i=0; i<arrPresence.Count; i++)
				{ 
					string oldDevicePoolId, apatModel, ipAddress, ip6Address, sigPort, name, modelT, apatProps;
					oldDevicePoolId = apatModel = ipAddress = ip6Address = sigPort = name = modelT = apatProps = "";
					
					weltedex.ldap.CLdapEntry oldDev = (weltedex.ldap.CLdapEntry)arrPresence[i];

					string sDevice = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatTag"]).Value;

					string httpPort, httpID, httpPwd, httpAuth;
					httpPort = httpID = httpPwd = httpAuth = "";

					if(oldDev.Attributes.ContainsKey("apatDevicePoolId"))
						oldDevicePoolId = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatDevicePoolId"]).Value;

					if(oldDev.Attributes.ContainsKey("apatModel"))
						apatModel = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatModel"]).Value;

					if(oldDev.Attributes.ContainsKey("apatIpAddress"))
						ipAddress = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatIpAddress"]).Value;

					if(oldDev.Attributes.ContainsKey("apatIp6Address"))
						ip6Address = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatIp6Address"]).Value;

					if(oldDev.Attributes.ContainsKey("cn"))
						name = ((weltedex.ldap.CAttribute)oldDev.Attributes["cn"]).Value;

					if(oldDev.Attributes.ContainsKey("apatModelT"))
						modelT = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatModelT"]).Value;

					if(oldDev.Attributes.ContainsKey("apatProps"))
						apatProps = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatProps"]).Value;

					// Only the four http keys are kept from the old props. If the text contains
					// user.input.ip anywhere, that key's value replaces the stored IP address.
					if(apatProps.CompareTo("") != 0)
					{
						weltedex.comm.CAttributeTokenizer tokenizer = new weltedex.comm.CAttributeTokenizer(apatProps, "&");
						httpPort = tokenizer.GetKeyByValue("http.port", "=");
						httpID = tokenizer.GetKeyByValue("http.id", "=");
						httpPwd = tokenizer.GetKeyByValue("http.pwd", "=");
						httpAuth = tokenizer.GetKeyByValue("http.auth", "=");

						if(apatProps.Contains("user.input.ip"))
						{
							ipAddress = tokenizer.GetKeyByValue("user.input.ip", "=");
						}
					}

					// Terminal
					Hashtable hash = new Hashtable();
					hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", "5051"));
					int apattag = int.Parse(sDevice);
					hash.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", apattag.ToString()));
					hash.Add("apatServiceEnable", new weltedex.ldap.CAttribute("apatServiceEnable", "TRUE")); 
					hash.Add("apatOwner", new weltedex.ldap.CAttribute("apatOwner", "apatTag=" + sDevice + ", " +
						weltedex.comm.Common.PATH_DEVICES));

					string[] vec_Profile = new string[2] {
						"apocProfile",
						"psocPresenceProfile"};

					oLdap.deleteEntry(oldDev.getDn());

					// 필수 Property는 이전의 것 그대로 들어가고, 이외의 Prop들(현재 Data Version에서는 IP6_ADDR Property)은
					// Ldif를 처리하기 이전에 Ldif를 Update하여 추가되기 때문에 이전의 정보와 함께 보정된다.
					weltedex.ldap.CLdapEntry newPS = oLdap.createCommonEntry(weltedex.comm.Common.PATH_PS_PROFILES, "apatTag", apattag.ToString(), vec_Profile, hash);
					m_sUpgradeProgressString = newPS.getDn();

					Hashtable hash2 = new Hashtable();
					hash2.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", "5051"));
					if(name.CompareTo("") != 0) hash2.Add("cn", new weltedex.ldap.CAttribute("cn", name));
					if(ipAddress.CompareTo("") != 0) hash2.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", ipAddress));
					if(ip6Address.CompareTo("") != 0)	hash2.Add("apatIp6Address", new weltedex.ldap.CAttribute("apatIp6Address", ip6Address));
					// The new props are always written, even when the old entry had none. In that
					// case every value is empty, giving http.port=&http.id=&http.pwd=&http.auth=.
					string apatPropsAdd = "http.port=" + httpPort + "&http.id=" + httpID + "&http.pwd=" + httpPwd + "&http.auth=" + httpAuth;
					hash2.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", apatPropsAdd));
					if(apatModel.CompareTo("") != 0) hash2.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", apatModel));
					if(modelT.CompareTo("") != 0) hash2.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", modelT));
					if(oldDevicePoolId.CompareTo("") != 0) hash2.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", oldDevicePoolId));
					hash2.Add("psatProfileRef", new weltedex.ldap.CAttribute("psatProfileRef", newPS.getDn()));
					hash2.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sDevice.ToString()));

					string[] vec_ObjClass = new string[2] {
						"apocDevice",
						"psocDevice"};	

					weltedex.ldap.CLdapEntry device = oLdap.createCommonEntry(weltedex.comm.Common.PATH_DEVICES, "apatTag", sDevice, vec_ObjClass, hash2);
					m_sUpgradeProgressString = device.getDn();
				}

				// MoIP Integrate
				sFilter = "(&(apatModelT=" + 12 + ")(objectClass=apocDevice))";
				// Media devices: the profile tag is RBT_TAG plus the device tag, so tag 7 gives
				// 100007. cmatMediaClusterId moves from the device to the profile, and the
				// ftp.port value is written back under the key ftp.ctrl.port.
				ArrayList arrMoIP = oLdap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);
				
				for(int i=0; i<arrMoIP.Count; i++)
				{ 
					string oldDevicePoolId, apatModel, ipAddress, ip6Address, sigPort, name, modelT, apatProps;
					oldDevicePoolId = apatModel = ipAddress = ip6Address = sigPort = name = modelT = apatProps = "";
					string sMediaTag = "";
					
					weltedex.ldap.CLdapEntry oldDev = (weltedex.ldap.CLdapEntry)arrMoIP[i];

					string sDevice = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatTag"]).Value;

					if(oldDev.Attributes.ContainsKey("apatDevicePoolId"))
						oldDevicePoolId = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatDevicePoolId"]).Value;

					if(oldDev.Attributes.ContainsKey("apatModel"))
						apatModel = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatModel"]).Value;

					if(oldDev.Attributes.ContainsKey("apatIpAddress"))
						ipAddress = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatIpAddress"]).Value;

					if(oldDev.Attributes.ContainsKey("apatIp6Address"))
						ip6Address = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatIp6Address"]).Value;

					if(oldDev.Attributes.ContainsKey("apatSigPort"))
						sigPort = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatSigPort"]).Value;

					if(oldDev.Attributes.ContainsKey("cn"))
						name = ((weltedex.ldap.CAttribute)oldDev.Attributes["cn"]).Value;

					if(oldDev.Attributes.ContainsKey("apatModelT"))
						modelT = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatModelT"]).Value;

					if(oldDev.Attributes.ContainsKey("apatProps"))
						apatProps = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatProps"]).Value;

					if(oldDev.Attributes.ContainsKey("cmatMediaClusterId"))
						sMediaTag = ((weltedex.ldap.CAttribute)oldDev.Attributes["cmatMediaClusterId"]).Value;

					string ftpID, ftpPwd, ftpPort, ftpPassive, isEnable;
					ftpID = ftpPwd = ftpPort = ftpPassive = isEnable = "";
					if(apatProps.CompareTo("") != 0)
					{
						weltedex.comm.CAttributeTokenizer tokenizer = new weltedex.comm.CAttributeTokenizer(apatProps, "&");
						ftpID = tokenizer.GetKeyByValue("ftp.id", "=");
						ftpPwd = tokenizer.GetKeyByValue("ftp.pwd", "=");
						ftpPort = tokenizer.GetKeyByValue("ftp.port", "=");
						ftpPassive = tokenizer.GetKeyByValue("ftp.passive", "=");
						isEnable = tokenizer.GetKeyByValue("is.enable", "=");
					}

					// Terminal
					Hashtable hash = new Hashtable();
					if(sigPort.CompareTo("") != 0) hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", sigPort));
					int apattag = RBT_TAG + int.Parse(sDevice);
					hash.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", apattag.ToString()));
					// apatServiceEnable takes the old is.enable value and is left out when that
					// key was absent or empty.
					if(isEnable.CompareTo("") != 0) hash.Add("apatServiceEnable", new weltedex.ldap.CAttribute("apatServiceEnable", isEnable)); 
					if(sMediaTag.CompareTo("") != 0) hash.Add("cmatMediaClusterId", new weltedex.ldap.CAttribute("cmatMediaClusterId", sMediaTag));
					hash.Add("apatOwner", new weltedex.ldap.CAttribute("apatOwner", "apatTag=" + sDevice + ", " +
						weltedex.comm.Common.PATH_DEVICES));

					string[] vec_Profile = new string[2] {
						"apocProfile",
						"mdocMediaProfile"};

					oLdap.deleteEntry(oldDev.getDn());

					// 필수 Property는 이전의 것 그대로 들어가고, 이외의 Prop들(현재 Data Version에서는 IP6_ADDR Property)은
					// Ldif를 처리하기 이전에 Ldif를 Update하여 추가되기 때문에 이전의 정보와 함께 보정된다.
					weltedex.ldap.CLdapEntry newMS = oLdap.createCommonEntry(weltedex.comm.Common.PATH_MEDIA_PROFILES, "apatTag", apattag.ToString(), vec_Profile, hash);
					m_sUpgradeProgressString = newMS.getDn();

					Hashtable hash2 = new Hashtable();
					if(sigPort.CompareTo("") != 0) hash2.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", sigPort));
					if(name.CompareTo("") != 0) hash2.Add("cn", new weltedex.ldap.CAttribute("cn", name));
					if(ipAddress.CompareTo("") != 0) hash2.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", ipAddress));
					if(ip6Address.CompareTo("") != 0)	hash2.Add("apatIp6Address", new weltedex.ldap.CAttribute("apatIp6Address", ip6Address));
					string apatPropsAdd = "ftp.id=" + ftpID + "&ftp.pwd=" + ftpPwd + "&ftp.ctrl.port=" + ftpPort + "&ftp.passive=" + ftpPassive;
					hash2.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", apatPropsAdd + "&svr.type=PUBLIC"));
					if(apatModel.CompareTo("") != 0) hash2.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", apatModel));
					if(modelT.CompareTo("") != 0) hash2.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", modelT));
					if(oldDevicePoolId.CompareTo("") != 0) hash2.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", oldDevicePoolId));
					hash2.Add("mdatProfileRef", new weltedex.ldap.CAttribute("mdatProfileRef", newMS.getDn()));
					hash2.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sDevice.ToString()));

					string[] vec_ObjClass = new string[2] {
						"apocDevice",
						"mdocDevice"};	

					weltedex.ldap.CLdapEntry device = oLdap.createCommonEntry(weltedex.comm.Common.PATH_DEVICES, "apatTag", sDevice, vec_ObjClass, hash2);
					m_sUpgradeProgressString = device.getDn();
				}

				// UMS Integrate
				sFilter = "(&(apatModelT=" + 13 + ")(objectClass=apocDevice))";
				// UMS devices: the profile tag is UMS_TAG plus the device tag, so tag 7 gives
				// 200007. The device keeps only the email and SMTP keys of its props.
				ArrayList arrUMS = oLdap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);
				
				for(int i=0; i<arrUMS.Count; i++)
				{ 
					string oldDevicePoolId, apatModel, ipAddress, ip6Address, sigPort, name, modelT, apatProps;
					oldDevicePoolId = apatModel = ipAddress = ip6Address = sigPort = name = modelT = apatProps = "";

					weltedex.ldap.CLdapEntry oldDev = (weltedex.ldap.CLdapEntry)arrUMS[i];

					string sDevice = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatTag"]).Value;
					string sUMSTag = "";

					if(oldDev.Attributes.ContainsKey("apatDevicePoolId"))
						oldDevicePoolId = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatDevicePoolId"]).Value;

					if(oldDev.Attributes.ContainsKey("apatModel"))
						apatModel = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatModel"]).Value;

					if(oldDev.Attributes.ContainsKey("apatIpAddress"))
						ipAddress = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatIpAddress"]).Value;

					if(oldDev.Attributes.ContainsKey("apatIp6Address"))
						ip6Address = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatIp6Address"]).Value;

					if(oldDev.Attributes.ContainsKey("apatSigPort"))
						sigPort = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatSigPort"]).Value;

					if(oldDev.Attributes.ContainsKey("cn"))
						name = ((weltedex.ldap.CAttribute)oldDev.Attributes["cn"]).Value;

					if(oldDev.Attributes.ContainsKey("apatModelT"))
						modelT = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatModelT"]).Value;

					if(oldDev.Attributes.ContainsKey("apatProps"))
						apatProps = ((weltedex.ldap.CAttribute)oldDev.Attributes["apatProps"]).Value;

					if(oldDev.Attributes.ContainsKey("cmatUMSClusterId"))
						sUMSTag = ((weltedex.ldap.CAttribute)oldDev.Attributes["cmatUMSClusterId"]).Value;

					string sEmail, sSMTPIP, sSMTPPort, isEnable;
					sEmail = sSMTPIP = sSMTPPort = isEnable = "";
					if(apatProps.CompareTo("") != 0)
					{
						weltedex.comm.CAttributeTokenizer tokenizer = new weltedex.comm.CAttributeTokenizer(apatProps, "&");
						sEmail = tokenizer.GetKeyByValue("email.account", "=");
						sSMTPIP = tokenizer.GetKeyByValue("smtp.ip", "=");
						sSMTPPort = tokenizer.GetKeyByValue("smtp.port", "=");
						isEnable = tokenizer.GetKeyByValue("is.enable", "=");
					}

					// Terminal
					Hashtable hash = new Hashtable();
					if(sigPort.CompareTo("") != 0) hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", sigPort));
					int apattag = UMS_TAG + int.Parse(sDevice);
					hash.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", apattag.ToString()));
					if(isEnable.CompareTo("") != 0) hash.Add("apatServiceEnable", new weltedex.ldap.CAttribute("apatServiceEnable", isEnable)); 
					// The UMS cluster id moves from the old device to the new profile and is not
					// written to the recreated device.
					if(sUMSTag.CompareTo("") != 0) hash.Add("cmatUMSClusterId", new weltedex.ldap.CAttribute("cmatUMSClusterId", sUMSTag));
					hash.Add("apatOwner", new weltedex.ldap.CAttribute("apatOwner", "apatTag=" + sDevice + ", " +
						weltedex.comm.Common.PATH_DEVICES));

					string[] vec_Profile = new string[2] {
						"apocProfile",
						"umocUmsProfile"};

					oLdap.deleteEntry(oldDev.getDn());

					// 필수 Property는 이전의 것 그대로 들어가고, 이외의 Prop들(현재 Data Version에서는 IP6_ADDR Property)은
					// Ldif를 처리하기 이전에 Ldif를 Update하여 추가되기 때문에 이전의 정보와 함께 보정된다.
					weltedex.ldap.CLdapEntry newMS = oLdap.createCommonEntry(weltedex.comm.Common.PATH_UMS_PROFILES, "apatTag", apattag.ToString(), vec_Profile, hash);
					m_sUpgradeProgressString = newMS.getDn();

					Hashtable hash2 = new Hashtable();
					if(sigPort.CompareTo("") != 0) hash2.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", sigPort));
					if(name.CompareTo("") != 0) hash2.Add("cn", new weltedex.ldap.CAttribute("cn", name));
					if(ipAddress.CompareTo("") != 0) hash2.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", ipAddress));
					if(ip6Address.CompareTo("") != 0)	hash2.Add("apatIp6Address", new weltedex.ldap.CAttribute("apatIp6Address", ip6Address));
					string apatPropsAdd = "email.account=" + sEmail + "&smtp.ip=" + sSMTPIP + "&smtp.port=" + sSMTPPort;
					hash2.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", apatPropsAdd));
					if(apatModel.CompareTo("") != 0) hash2.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", apatModel));
					if(modelT.CompareTo("") != 0) hash2.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", modelT));
					if(oldDevicePoolId.CompareTo("") != 0) hash2.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", oldDevicePoolId));
					hash2.Add("umatProfileRef", new weltedex.ldap.CAttribute("umatProfileRef", newMS.getDn()));
					hash2.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sDevice.ToString()));

					string[] vec_ObjClass = new string[2] {
						"apocDevice",
						"umocDevice"};	

					weltedex.ldap.CLdapEntry device = oLdap.createCommonEntry(weltedex.comm.Common.PATH_DEVICES, "apatTag", sDevice, vec_ObjClass, hash2);
					m_sUpgradeProgressString = device.getDn();
				}

				// CM Integrate
				sFilter = "(&(cmatMac=*)(objectClass=cmocCmProfile))";
				// CM profiles with any cmatMac are read from the old cluster subtree. For each
				// one, a new profile and a new device share the tag nStart, so three profiles
				// starting at 50 get 50, 51 and 52.
				ArrayList arrCM = oLdap.searchAllDirectory(sFilter, "ou=cm_profiles, ou=APCM_C1, " + weltedex.comm.Common.DN_BASE);
				
				for(int i=0; i<arrCM.Count; i++)
				{ 
					string oldCn, agentInfo, ssm, timeoutInfo, cidShow, bellSet, defaultLang, sip, cmd, lac, updateTimeout;
					string oldMac, props, sipPort;
					oldCn = agentInfo = ssm = timeoutInfo = cidShow = bellSet = defaultLang = sip = cmd = lac = 
						updateTimeout = oldMac = props = sipPort = "";
					
					weltedex.ldap.CLdapEntry oldCM = (weltedex.ldap.CLdapEntry)arrCM[i];

					if(oldCM.Attributes.ContainsKey("cn"))
						oldCn = ((weltedex.ldap.CAttribute)oldCM.Attributes["cn"]).Value;

					if(oldCM.Attributes.ContainsKey("cmatAgentInfo"))
						agentInfo = ((weltedex.ldap.CAttribute)oldCM.Attributes["cmatAgentInfo"]).Value;

					if(oldCM.Attributes.ContainsKey("apatSscpSrvConf"))
						ssm = ((weltedex.ldap.CAttribute)oldCM.Attributes["apatSscpSrvConf"]).Value;

					if(oldCM.Attributes.ContainsKey("cmatTimeoutInfo"))
						timeoutInfo = ((weltedex.ldap.CAttribute)oldCM.Attributes["cmatTimeoutInfo"]).Value;

					if(oldCM.Attributes.ContainsKey("cmatCIDShowT"))
						cidShow = ((weltedex.ldap.CAttribute)oldCM.Attributes["cmatCIDShowT"]).Value;

					if(oldCM.Attributes.ContainsKey("cmatBellSet"))
						bellSet = ((weltedex.ldap.CAttribute)oldCM.Attributes["cmatBellSet"]).Value;

					if(oldCM.Attributes.ContainsKey("cmatDefaultLang"))
						defaultLang = ((weltedex.ldap.CAttribute)oldCM.Attributes["cmatDefaultLang"]).Value;

					if(oldCM.Attributes.ContainsKey("apatSipSrvConf"))
						sip = ((weltedex.ldap.CAttribute)oldCM.Attributes["apatSipSrvConf"]).Value;

					if(oldCM.Attributes.ContainsKey("cmatCmdConf"))
						cmd = ((weltedex.ldap.CAttribute)oldCM.Attributes["cmatCmdConf"]).Value;

					if(oldCM.Attributes.ContainsKey("cmatLACTime"))
						lac = ((weltedex.ldap.CAttribute)oldCM.Attributes["cmatLACTime"]).Value;

					if(oldCM.Attributes.ContainsKey("cmatUpdateTimeout"))
						updateTimeout = ((weltedex.ldap.CAttribute)oldCM.Attributes["cmatUpdateTimeout"]).Value;

					if(oldCM.Attributes.ContainsKey("cmatMac"))
						oldMac = ((weltedex.ldap.CAttribute)oldCM.Attributes["cmatMac"]).Value;

					if(oldCM.Attributes.ContainsKey("cmatProps"))
						props = ((weltedex.ldap.CAttribute)oldCM.Attributes["cmatProps"]).Value;

					if(oldCM.Attributes.ContainsKey("cmatSipPort"))
						sipPort = ((weltedex.ldap.CAttribute)oldCM.Attributes["cmatSipPort"]).Value;

					// The old cmatProps are split. The four call keys stay on the profile, and the
					// http and ftp keys move to the new device's apatProps, with ftp.port renamed
					// to ftp.ctrl.port.
					string sMaxRecent, sOffnet, sCac, sSaveRecent, httpPort, httpID, httpPwd, httpAuth, 
						ftpPort, ftpID, ftpPwd, ftpPassive;
					sMaxRecent = sOffnet = sCac = sSaveRecent = httpPort = httpID = httpPwd = httpAuth = 
						ftpPort = ftpID = ftpPwd = ftpPassive = "";
					if(props.CompareTo("") != 0)
					{
						weltedex.comm.CAttributeTokenizer tokenizer = new weltedex.comm.CAttributeTokenizer(props, "&");
						sMaxRecent = tokenizer.GetKeyByValue("max.recent.call", "=");
						sOffnet = tokenizer.GetKeyByValue("enable.offnet.transfer", "=");
						sCac = tokenizer.GetKeyByValue("cac.mode", "=");
						sSaveRecent = tokenizer.GetKeyByValue("recent.call.save", "=");

						httpPort = tokenizer.GetKeyByValue("http.port", "=");
						httpID = tokenizer.GetKeyByValue("http.id", "=");
						httpPwd = tokenizer.GetKeyByValue("http.pwd", "=");
						httpAuth = tokenizer.GetKeyByValue("http.auth", "=");

						ftpPort = tokenizer.GetKeyByValue("ftp.port", "=");
						ftpID = tokenizer.GetKeyByValue("ftp.id", "=");
						ftpPwd = tokenizer.GetKeyByValue("ftp.pwd", "=");
						ftpPassive = tokenizer.GetKeyByValue("ftp.passive", "=");
					}

					Hashtable hash = new Hashtable();
					if(sipPort.CompareTo("") != 0) hash.Add("cmatSipPort", new weltedex.ldap.CAttribute("cmatSipPort", sipPort));
					string sPropsAdd = "max.recent.call=" + sMaxRecent + "&enable.offnet.transfer=" + sOffnet + 
						"&cac.mode=" + sCac + "&recent.call.save=" + sSaveRecent;
					if(sPropsAdd.CompareTo("") != 0) hash.Add("cmatProps", new weltedex.ldap.CAttribute("cmatProps", sPropsAdd));
					if(updateTimeout.CompareTo("") != 0) hash.Add("cmatUpdateTimeout", new weltedex.ldap.CAttribute("cmatUpdateTimeout", updateTimeout));
					if(defaultLang.CompareTo("") != 0) hash.Add("cmatDefaultLang", new weltedex.ldap.CAttribute("cmatDefaultLang", defaultLang));
					if(bellSet.CompareTo("") != 0) hash.Add("cmatBellSet", new weltedex.ldap.CAttribute("cmatBellSet", bellSet));
					if(cidShow.CompareTo("") != 0) hash.Add("cmatCIDShowT", new weltedex.ldap.CAttribute("cmatCIDShowT", cidShow));
					if(timeoutInfo.CompareTo("") != 0) hash.Add("cmatTimeoutInfo", new weltedex.ldap.CAttribute("cmatTimeoutInfo", timeoutInfo));
					if(agentInfo.CompareTo("") != 0) hash.Add("cmatAgentInfo", new weltedex.ldap.CAttribute("cmatAgentInfo", agentInfo));
					// sipPort is stored twice on the profile, as cmatSipPort and as apatSigPort,
					// and again on the device as apatSigPort.
					if(sipPort.CompareTo("") != 0) hash.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", sipPort));
					if(oldCn.CompareTo("") != 0) hash.Add("cn", new weltedex.ldap.CAttribute("cn", oldCn));
					if(sip.CompareTo("") != 0) hash.Add("apatSipSrvConf", new weltedex.ldap.CAttribute("apatSipSrvConf", sip));
					if(ssm.CompareTo("") != 0) hash.Add("apatSscpSrvConf", new weltedex.ldap.CAttribute("apatSscpSrvConf", ssm));
					if(cmd.CompareTo("") != 0) hash.Add("cmatCmdConf", new weltedex.ldap.CAttribute("cmatCmdConf", cmd));
					if(lac.CompareTo("") != 0) hash.Add("cmatLACTime", new weltedex.ldap.CAttribute("cmatLACTime", lac));
					hash.Add("apatServiceEnable", new weltedex.ldap.CAttribute("apatServiceEnable", "TRUE"));
					hash.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", nStart.ToString()));
					// Set to the DN expected for the device created further down. Once that device
					// exists, its returned DN is written to apatOwner again through
					// setPropertyMultiValue.
					hash.Add("apatOwner", new weltedex.ldap.CAttribute("apatOwner", "apatTag=" + nStart + ", " 
						+ weltedex.comm.Common.PATH_DEVICES));

					string[] vec_Profile = new string[2] {
						"apocProfile",
						"cmocCmProfile"};		

					// The old profile is deleted with true as the second argument before the new
					// profile is created under PATH_CM_PROFILES.
					oLdap.deleteEntry(oldCM.getDn(), true);

					weltedex.ldap.CLdapEntry newCm = oLdap.createCommonEntry(weltedex.comm.Common.PATH_CM_PROFILES, "apatTag", nStart.ToString(), vec_Profile, hash);
					string cmatDn = newCm.getDn();
					m_sUpgradeProgressString = newCm.getDn();

					// sFilter is reused for the per-profile terminal search. Every terminal under
					// PATH_CM_TERMINAL with the same MAC gets cmatOwner set to the new profile's
					// DN.
					sFilter = "(&(cmatMac=" + oldMac + ")(objectClass=cmocTerminal))";
					ArrayList vCmTer = oLdap.searchDirectory(sFilter, weltedex.comm.Common.PATH_CM_TERMINAL);

					StringBuilder addrIdBuf = new StringBuilder();

					for(int j=0; j<vCmTer.Count; j++)
					{
						// Terminal Integrate
						weltedex.ldap.CLdapEntry TerminalEntry = (weltedex.ldap.CLdapEntry)vCmTer[j];
						if(TerminalEntry.Attributes.ContainsKey("cmatTag"))
						{
							string sCmatTag = ((weltedex.ldap.CAttribute)TerminalEntry.Attributes["cmatTag"]).Value;

							if(addrIdBuf.Length != 0)
							{
								addrIdBuf.Append("&");
							}
							addrIdBuf.Append(sCmatTag);
						}


						Hashtable hash2 = new Hashtable();
						hash2.Add("cmatOwner", new weltedex.ldap.CAttribute("cmatOwner", cmatDn));
						oLdap.setPropertyMultiValue(TerminalEntry.getDn(), hash2);
						m_sUpgradeProgressString = TerminalEntry.getDn();
					}

					// device integrate
					Hashtable ht = new Hashtable();
					if(sipPort.CompareTo("") != 0) ht.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", sipPort));
					if(oldCn.CompareTo("") != 0) ht.Add("cn", new weltedex.ldap.CAttribute("cn", oldCn));
					if(oldMac.CompareTo("") != 0) ht.Add("apatMac", new weltedex.ldap.CAttribute("apatMac", oldMac));
					ht.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", nStart.ToString()));
					ht.Add("cmatCmProfileRef", new weltedex.ldap.CAttribute("cmatCmProfileRef", cmatDn));
					string apatProps = "http.port=" + httpPort + "&http.id=" + httpID + "&http.pwd=" + httpPwd + 
						"&http.auth=" + httpAuth + "&ftp.ctrl.port=" + ftpPort +  "&ftp.id=" + ftpID + 
						"&ftp.pwd=" + ftpPwd + "&ftp.passive=" + ftpPassive;
					ht.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", apatProps));
					// The device is created with model type 1, a fixed model DN under PATH_DEVICES
					// and device pool 1, not with values from the old profile.
					ht.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", "1"));
					ht.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", "cn=IPNEXT50," + weltedex.comm.Common.PATH_DEVICES));
					ht.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", "1"));
					
					string[] vec_ObjClass2 = new string[2] {
						"apocDevice",
						"cmocDevice"};
					weltedex.ldap.CLdapEntry oEntryCm = oLdap.createCommonEntry(weltedex.comm.Common.PATH_DEVICES, "apatTag", nStart.ToString(), vec_ObjClass2, ht);
						
					m_sUpgradeProgressString = oEntryCm.getDn();

					// Profile and device now point at each other: the device through
					// cmatCmProfileRef and the profile through apatOwner.
					Hashtable ht2 = new Hashtable();
					ht2.Add("apatOwner", new weltedex.ldap.CAttribute("apatOwner", oEntryCm.getDn()));
					oLdap.setPropertyMultiValue(newCm.getDn(), ht2);
					m_sUpgradeProgressString = newCm.getDn();

					// Advanced once per CM profile, after its device and owner link are written.
					nStart += 1;
				}

				Trace.WriteLine("########### prvIntegrateDevice 끝 #############");
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Gives each address under PATH_ADDRESSES whose cmatIvrServiceName is interpreter a
		/// cmatPrefProfileId of 1, written through setPropertyMultiValue. No other attribute is
		/// touched.
		/// </summary>
		private static void prvAddIvrClusterId(weltedex.ldap.CManager oLdap)
		{
			try
			{
				Trace.WriteLine("########### prvAddIvrClusterId 시작 #############");
				// ALL-IN-ONE이 아닌 경우 Interpreter 호가 존재하므로 Interpreter IVR 호의 경우 cmatPrefProfileId를 1로 설정해준다.
				ArrayList arrEntry = oLdap.searchDirectory("(cmatIvrServiceName=interpreter)", weltedex.comm.Common.PATH_ADDRESSES);

				for(int i=0; i<arrEntry.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)arrEntry[i];
					Hashtable hash = new Hashtable();
					hash.Add("cmatPrefProfileId", new weltedex.ldap.CAttribute("cmatPrefProfileId", "1"));
										
					oLdap.setPropertyMultiValue(entry.getDn(), hash);
					m_sUpgradeProgressString = entry.getDn();
				}
				Trace.WriteLine("########### prvAddIvrClusterId 끝 #############");
			}
			catch(Exception e)
			{
				throw e;
			}
		}
	}
}
