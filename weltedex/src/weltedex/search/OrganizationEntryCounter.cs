/*
 * Recomputes count and max-id attributes on directory branches and writes them back through the
 * CManager connection. The constructor fixes which Function is recounted. SyncAll lifts the search
 * limit, gathers the DNs to recount for that function and passes each one to Synchronize.
 * Synchronize searches beneath the DN, tallies entries and tags, and writes the results with
 * setPropertyMultiValue. The search limit is restored in a finally block, so it comes back on even
 * when SyncAll's own searches throw.
 */
using System;
using System.Collections;
using System.Diagnostics;

using weltedex.ldap;

namespace weltedex.search
{
	/// <summary>
	/// Recounts the counters (apatTotalCount, apatEntryCount, apatCurrentMaxId) that the console keeps on
	/// the users, devices, terminals, addresses and locations branches.
	/// </summary>
	public class OrganizationEntryCounter
	{
		private CManager m_oLdap;
		/// <summary>
		/// The fUser default is overwritten by the constructor. This value decides which branch
		/// both Synchronize and SyncAll take.
		/// </summary>
		private Function enFunction = Function.fUser;

		/// <summary>
		/// Only stores the connection and the function; no branch is loaded or locked. The operation mode and
		/// the DN are taken as the console's counter takes them; SyncAll does not need them.
		/// </summary>
		public OrganizationEntryCounter(CManager oLdap, Function oFunc, OperationMode oOperMode, string sOrgDn)
		{
			m_oLdap = oLdap;
			enFunction = oFunc;
		}

		/// <summary>
		/// Recounts and writes back the counters of sDn. Errors are traced and swallowed, as in the console's.
		/// </summary>
		private void Synchronize(string sDn)
		{
			try
			{
				Hashtable attrs = new Hashtable();
				if(enFunction == Function.fUser)
				{
					if(comm.Common.PATH_USERS.CompareTo(sDn) == 0)
					{
						int nEntryCount = 0;
						ArrayList oEntries = m_oLdap.searchAllDirectory("(objectClass=cmocUser)", comm.Common.PATH_USERS);

						for(int i =0;i<oEntries.Count;i++)
						{
							CLdapEntry oEntry = (CLdapEntry)oEntries[i];
							// The parent DN is the text after the first comma. Only entries
							// directly below sDn add to apatEntryCount, while apatTotalCount
							// counts every match the search returns.
							string sDn1 = oEntry.getDn().Substring(oEntry.getDn().IndexOf(',')+1);
							if(sDn1.CompareTo(sDn)==0)
							{
								nEntryCount++;
							}
						}

						attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", oEntries.Count.ToString(), false));
						attrs.Add("apatEntryCount", new CAttribute("apatEntryCount", nEntryCount.ToString(), false));
						m_oLdap.setPropertyMultiValue(sDn, attrs);
					}
					else if(sDn.IndexOf(comm.Common.PATH_USERS) != -1)
					{
						ArrayList oEntries = m_oLdap.searchDirectory("(objectClass=cmocUser)", sDn);
						attrs.Add("apatEntryCount", new CAttribute("apatEntryCount", oEntries.Count.ToString(), false));
						m_oLdap.setPropertyMultiValue(sDn, attrs);
					}
				}
				else if(enFunction == Function.fTerminal)
				{
					// True when PATH_DEVICES starts with sDn, for example when sDn equals it.
					if(comm.Common.PATH_DEVICES.IndexOf(sDn) == 0)
					{
						int nEntryCount = 0;
						int nTotalCount = 0;
						int nMaxId = 0;

						ArrayList oDevices = m_oLdap.searchAllDirectory("(|(objectClass=apocDevice)(objectClass=cmocDevice))", comm.Common.PATH_DEVICES);

						for(int i =0;i<oDevices.Count;i++)
						{
							CLdapEntry oEntry = (CLdapEntry)oDevices[i];
							string sDn1 = oEntry.getDn().Substring(oEntry.getDn().IndexOf(',')+1);
							if(sDn1.CompareTo(sDn)==0)
							{
								nEntryCount++;
							}
							nTotalCount++;
							// A device without apatTag, or with a non-numeric tag, throws here.
							// The catch below then traces it, and nothing is written for this DN
							// because attrs is only sent at the end. Example: tags 3, 7 and 5 give
							// apatCurrentMaxId 7; no devices give 0.
							int nTag = int.Parse(((CAttribute)(oEntry.Attributes["apatTag"])).Value);
							if(nTag > nMaxId)
							{
								nMaxId = nTag;
							}
						}

						attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nMaxId.ToString(), false));
						attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", nTotalCount.ToString(), false));
						attrs.Add("apatEntryCount", new CAttribute("apatEntryCount", nEntryCount.ToString(), false));
						m_oLdap.setPropertyMultiValue(sDn, attrs);
					}
					else if(sDn.IndexOf(comm.Common.PATH_DEVICES) != -1)
					{
						// Unlike the root devices branch, this filter matches only apocDevice, not
						// cmocDevice.
						ArrayList oDevices = m_oLdap.searchDirectory("(objectClass=apocDevice)", sDn);
						attrs.Add("apatEntryCount", new CAttribute("apatEntryCount", oDevices.Count.ToString(), false));
						m_oLdap.setPropertyMultiValue(sDn, attrs);
					}
					else if(comm.Common.PATH_TERMINALS.CompareTo(sDn) == 0)
					{
						int nMaxId = 0;
						ArrayList oEntries = m_oLdap.searchAllDirectory("(objectClass=cmocTerminal)", sDn);
						for(int i =0;i<oEntries.Count;i++)
						{
							CLdapEntry oEntry = (CLdapEntry)oEntries[i];
							int nTag = int.Parse(((CAttribute)(oEntry.Attributes["cmatTag"])).Value);
							if(nTag > nMaxId)
							{
								nMaxId = nTag;
							}
						}
						// Only the max id is written for the terminals branch; its count
						// attributes are left as they are.
						attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nMaxId.ToString(), false));
						m_oLdap.setPropertyMultiValue(sDn, attrs);
					}
				}
				else if(enFunction == Function.fAddress)
				{
					int nMaxId = 0;
					int nTotalCount =0;

					// Every entry with cmatTag counts toward the max id; only phone numbers (cmatAddressT 5)
					// toward the total.
					ArrayList addresss = m_oLdap.searchAllDirectory("(&(objectClass=*)(cmatTag=*))", sDn);

					for(int i = 0;i<addresss.Count;i++)
					{
						CLdapEntry oEntry = (CLdapEntry)addresss[i];

						// An entry without cmatAddressT is still read for its cmatTag below, so it
						// can still raise the max id.
						if(oEntry.Attributes.ContainsKey("cmatAddressT"))
						{
							int nType = int.Parse(((CAttribute)oEntry.Attributes["cmatAddressT"]).Value);
							if(nType == 5)
							{
								nTotalCount++;
							}
						}
						int nTag = int.Parse(((CAttribute)(oEntry.Attributes["cmatTag"])).Value);
						if(nTag > nMaxId)
						{
							nMaxId = nTag;
						}
					}
					// No apatEntryCount is written for addresses, only the max id and the
					// phone-number total.
					attrs.Add("apatCurrentMaxId", new CAttribute("apatCurrentMaxId", nMaxId.ToString(), false));
					attrs.Add("apatTotalCount", new CAttribute("apatTotalCount", nTotalCount.ToString(), false));
					m_oLdap.setPropertyMultiValue(sDn, attrs);
				}
			}
			catch(Exception oExp)
			{
				Trace.WriteLine(oExp.ToString());
			}
		}

		/// <summary>
		/// 서버 조직구조 카운터값 동기화
		/// </summary>
		public void SyncAll()
		{
			try
			{
				// The limit is turned off so the searches return every entry and the counts are
				// complete. The finally block turns it back on.
				m_oLdap.SearchLimitEnable(false);
				if(enFunction == Function.fUser)
				{
					ArrayList oRoot = m_oLdap.searchAllDirectory("(objectClass=cmocUnit)", comm.Common.PATH_USERS);
					for(int i= 0;i<oRoot.Count;i++)
					{
						// A unit that fails is traced inside Synchronize, and the loop moves on to
						// the next unit.
						Synchronize(((CLdapEntry)oRoot[i]).getDn());
					}
				}
				else if(enFunction == Function.fTerminal)
				{
					// The devicepool and bell units are left out of the per-OU recount.
					string sCommand = "(&(objectClass=cmocUnit)(!(ou=devicepool))(!(ou=bell)))";
					ArrayList oRoot = m_oLdap.searchAllDirectory(sCommand, comm.Common.PATH_DEVICES);
					for(int i= 0;i<oRoot.Count;i++)
					{
						Synchronize(((CLdapEntry)oRoot[i]).getDn());
					}
					// The terminals branch is recounted once, after the device units. It is
					// reached by its own path rather than by the unit search under PATH_DEVICES.
					Synchronize(comm.Common.PATH_TERMINALS);
				}
				else if(enFunction == Function.fAddress)
				{
					// For addresses, a single call recounts the whole PATH_ADDRESSES subtree, with
					// no per-unit pass.
					Synchronize(comm.Common.PATH_ADDRESSES);
				}
			}
			finally
			{
				m_oLdap.SearchLimitEnable(true);
			}
		}
	}
}
