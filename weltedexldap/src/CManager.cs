/*
 * Wraps one authenticated LDAP connection from the Novell.Directory.Ldap library and offers reads,
 * searches, entry creation, moves, deletes and attribute edits on it. The constructor connects,
 * binds and checks the account before any other call can run. If that fails, it tears the
 * connection down and throws. Server results are turned into CLdapEntry and CAttribute objects,
 * and an entry's kind is taken from its first objectClass value. The search and modify methods
 * lock this instance so calls share the single connection one at a time. On CONNECT_ERROR most
 * operations rebuild the connection from the stored host, port, user DN and password and rerun
 * themselves; other LDAP failures reach callers as System.Exception carrying
 * CConstant.getErrorMsg's text for the result code and the server's message.
 */
using System;
using System.Collections;
using System.Diagnostics;
namespace weltedex.ldap
{	
	/// <summary>
	/// CManager is a core Object to use SMT_LDAP.
	/// It provides many functions to make a connection to Ldap server and manipulate Ldap server's DB.
	/// </summary>
	public class CManager
	{
		#region Private Member Variables
		/// <summary>
		/// Host and port are kept exactly as passed in. The port string goes through int.Parse at
		/// every connect and reconnect, so a non-numeric port throws FormatException at that point.
		/// </summary>
		private string					m_sServerIp;
		private string					m_sServerPort;
		/// <summary>
		/// Suffix for the fixed search bases in prvCheckUser and moveEntry, and passed into every
		/// CLdapEntry this class builds.
		/// </summary>
		private string					m_sBaseDn;
		/// <summary>
		/// The user DN and password are kept so that every reconnect block can bind again with the
		/// same identity.
		/// </summary>
		private string					m_sUserDn;
		private string					m_sPasswd;
		/// <summary>
		/// The one connection every method shares. Each reconnect replaces it with a new object,
		/// and Disconnect or a failed constructor sets it to null.
		/// </summary>
		private Novell.Directory.Ldap.LdapConnection	m_oConn;
		private CConstant				m_oConst;
		/// <summary>
		/// Applied to the constructor's connection and to every connection rebuilt in a reconnect
		/// block. It keeps the constructor's time limit, because setTimeout gives the live
		/// connection a new object instead of changing this one.
		/// </summary>
		private Novell.Directory.Ldap.LdapConstraints	m_oConstraints;
		/// <summary>
		/// Passed to every Search call. MaxResults caps each search at 1000 entries unless
		/// SearchLimitEnable(false) sets 0, and setTimeout changes its TimeLimit in place.
		/// </summary>
		private Novell.Directory.Ldap.LdapSearchConstraints	m_oSearchConstraints;
		#endregion

		#region Public Event Handler
		/// <summary>
		/// Event handler - for OnEventLogReceived
		/// </summary>
		public event EventLogHandler OnEventLogReceived;
		#endregion

		#region Public Method
		/// <summary>
		/// initialize and establish ldap server connection.
		/// </summary>
		/// <param name="sIp">Ldap server ip</param>
		/// <param name="sPort">Ldap server port</param>
		/// <param name="sBaseDn">base DN</param>
		/// <param name="sUserDn">user DN</param>
		/// <param name="sPwd">user password</param>
		/// <param name="nTimeout">time limit</param>
		public CManager(string sIp, string sPort, string sBaseDn, string sUserDn, string sPwd, int nTimeout)
		{
			try
			{
				// The constraints are built first so that the connection holds them before Connect
				// and Bind run.
				m_oConstraints = new Novell.Directory.Ldap.LdapConstraints();
				m_oConstraints.TimeLimit = nTimeout;				

				// Stored before connecting so that prvCheckUser's search base and the reconnect
				// blocks in other methods have them.
				m_sServerIp 	= sIp;
				m_sServerPort = sPort;
				m_sBaseDn 	= sBaseDn;
				m_sUserDn 	= sUserDn;
				m_sPasswd 	= sPwd;
				
				m_oConst   = new CConstant();

				// Creating connection object	
				m_oConn = new Novell.Directory.Ldap.LdapConnection();

				m_oConn.Constraints = m_oConstraints;
				
				// Connecting to LDAP server
				m_oConn.Connect(sIp, int.Parse(sPort));
	
				// Authenticate
				m_oConn.Bind(m_sUserDn, sPwd);
				
				if(OnEventLogReceived != null)
					OnEventLogReceived("[ldap] "+sIp+":"+sPort+" connected..");

				// These must exist before prvCheckUser runs, since it passes them to Search. The
				// 1000 cap is the same value SearchLimitEnable(true) restores.
				m_oSearchConstraints = new Novell.Directory.Ldap.LdapSearchConstraints();
				m_oSearchConstraints.MaxResults = 1000;
				m_oSearchConstraints.TimeLimit  = nTimeout;

				// Bind has already been sent at this point. In LDAP a simple bind with an empty
				// password can succeed as an unauthenticated bind, so an empty password is refused
				// here instead of being left to the server.
				if(sPwd == null || sPwd.Length == 0)
				{
					throw new System.Exception("Please enter your password !!");
				}
				else
				{
					// prvCheckUser either returns true or throws, so reaching the end of this try
					// means the bound account passed the check.
					bool bChk = prvCheckUser();
				}
							
			}
			catch(Novell.Directory.Ldap.LdapException ldapEx)
			{
				// Cleanup for an LDAP error: prvWaitReader runs before Disconnect, then the
				// connection and both constraint objects are dropped. The half-built instance is
				// then never handed back, because the constructor throws.
				if(m_oConn != null)
				{
					prvWaitReader();
					m_oConn.Disconnect();
					m_oConn = null;
				}

				if(m_oConstraints != null)
					m_oConstraints = null;

				if(m_oSearchConstraints != null)
					m_oSearchConstraints = null;

				// The LDAP error becomes a System.Exception whose message is the mapped text for
				// the result code, a CR LF line break, then the server's own message. Every method
				// in this class reports LDAP failures in this shape.
				throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
			}
			catch(System.Exception ex)
			{
				// Any other failure gets the same cleanup: the empty-password and invalid-user
				// exceptions, a bad port string, or a reconnect inside prvCheckUser. It is
				// rethrown carrying only its message text.
				if(m_oConn != null)
				{
					prvWaitReader();
					m_oConn.Disconnect();
					m_oConn = null;
				}

				if(m_oConstraints != null)
					m_oConstraints = null;

				if(m_oSearchConstraints != null)
					m_oSearchConstraints = null;

				throw new System.Exception(ex.Message);
			}
		}
		
		/// <summary>
		/// The library's reader thread hands a bind reply to this thread before it releases the
		/// bind's write lock; a disconnect in between releases that lock twice, and the reader
		/// thread's error ends the program. One more request through the same reader returns only
		/// once that reply is done.
		/// </summary>
		private void prvWaitReader()
		{
			try
			{
				// Reading the empty DN asks for the root DSE, a small request on the same
				// connection. Its result and any error are thrown away, because only the fact that
				// it has returned matters.
				m_oConn.Read("");
			}
			catch(System.Exception)
			{
			}
		}

		/// <summary>
		/// disconnect with ldap server.
		/// 
		/// </summary>
		public void Disconnect()
		{
			// Only a live connection is disconnected and logged, but m_oConn is cleared either
			// way. Afterwards searchDirectory and searchAllDirectory return an empty list and
			// getUid returns "1", because they test m_oConn for null; methods that call m_oConn
			// directly throw NullReferenceException.
			if(m_oConn != null && m_oConn.Connected == true)
			{
				m_oConn.Disconnect();
				if(OnEventLogReceived != null)
					OnEventLogReceived("[ldap] " + m_sServerIp + " disconnected..");
			}
			m_oConn = null;
		}

		/// <summary>
		/// check if current ldap connection is established or not.
		/// </summary>
		/// <returns></returns>
		public bool IsConnected()
		{
			// True only when a connection object exists and the library reports it connected, so
			// it turns false after Disconnect.
			if(m_oConn != null && m_oConn.Connected == true)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Get ldap server's host
		/// </summary>
		/// <returns></returns>
		public string GetLdapHost()
		{
			// The host string as given to the constructor.
			return m_sServerIp;
		}

		/// <summary>
		/// Get ldap server's port
		/// </summary>
		/// <returns></returns>
		public string GetLdapPort()
		{
			// The port as the original string, not the parsed integer.
			return m_sServerPort;
		}
		
		/// <summary>
		/// get all of an entry's attributes
		/// </summary>
		/// <param name="sDn"></param>
		/// <returns></returns>
		public Hashtable getProperty(string sDn)
		{
			// lock(this) makes calls on the shared connection take turns across threads. C#
			// monitors are re-entrant, so the recursive retry below and nested calls made from
			// moveEntry can take the lock again on the same thread.
			lock(this)
			{
				try
				{
					// The map goes from attribute name to a CAttribute holding that attribute's
					// string values, flag true and the ByteValue. The base-scope search with
					// (objectClass=*) and a null attribute list reads only the entry at sDn, with
					// all its user attributes and their values.
					Hashtable 		oHash	= new Hashtable();

					if(OnEventLogReceived != null)
						OnEventLogReceived("[ldap] get : "+sDn);

					// search	
					Novell.Directory.Ldap.LdapSearchResults results =  
						m_oConn.Search(sDn, 
						Novell.Directory.Ldap.LdapConnection.SCOPE_BASE, 
						"(objectClass=*)", null , false, m_oSearchConstraints);

					// next() is wrapped on its own because it can throw per entry. A CONNECT_ERROR
					// there rebuilds the connection and reruns the whole read with the same sDn.
					// Any other result code is mapped and thrown, and the outer
					// catch(System.Exception) passes it on.
					while ( results.hasMore()) 
					{
						Novell.Directory.Ldap.LdapEntry nextEntry = null;
						try 
						{
							nextEntry = results.next();
						}
						catch(Novell.Directory.Ldap.LdapException ldapEx)
						{
							// This inner catch sits inside the outer try. If Connect or Bind fails
							// during this reconnect, the LdapException falls to the outer
							// LdapException catch, which may try to reconnect once more.
							if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
							{
								//	reconnect
								if(m_oConn != null)
								{
									m_oConn.Disconnect();
									m_oConn = null;
		
									m_oConn = new Novell.Directory.Ldap.LdapConnection();

									m_oConn.Constraints = m_oConstraints;

									// Connecting to LDAP server
									m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

									// Authenticate
									m_oConn.Bind(m_sUserDn, m_sPasswd);
									
									return getProperty(sDn);
								}
									
							}
							throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
						}
						Novell.Directory.Ldap.LdapAttributeSet attributeSet = nextEntry.getAttributeSet();
						System.Collections.IEnumerator ienum = attributeSet.GetEnumerator();
						while (ienum.MoveNext()) 
						{
							Novell.Directory.Ldap.LdapAttribute attribute = (Novell.Directory.Ldap.LdapAttribute)ienum.Current;
							string attributeName = attribute.Name;

							CAttribute objAttribute = new CAttribute();
							objAttribute.setName(attributeName);
							ArrayList oValues = new ArrayList();
							// StringValueArray gives every value of the attribute as a string. The
							// ByteValue is also stored, so binary data stays available to callers.
							string[]  sValues = attribute.StringValueArray;
							for(int i=0; i<sValues.Length; i++)
							{
								oValues.Add(sValues[i]);
							}
							objAttribute.setValues(oValues);
							objAttribute.setFlag(true);
							objAttribute.SBytesValue = attribute.ByteValue;

							// Each attribute name in the entry's set becomes one key in the map.
							oHash.Add(attributeName, objAttribute);
						}
					}

					return oHash;
				}
				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					// Errors from Search itself arrive here. CONNECT_ERROR rebuilds the connection
					// and retries with the same sDn. An LdapException thrown by that reconnect
					// leaves the method unmapped, because the catch(System.Exception) next to this
					// one does not see exceptions raised inside a catch block.
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);	

							return getProperty(sDn);
						}

					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					// Both the mapped exceptions from the inner catch and non-LDAP errors pass
					// through here unchanged in type.
					throw ex;
				}	
			}	
		}

		/// <summary>
		/// get an entry's one of attribute.
		/// </summary>
		/// <param name="sDn"></param>
		/// <param name="sAttrName"></param>
		/// <returns></returns>
		public ArrayList getProperty(string sDn, string sAttrName)	// single
		{
			lock(this)
			{
				try
				{
					// Same base-scope read of the single entry at sDn as the one-argument
					// overload, but only one attribute's values are kept.
					if(OnEventLogReceived != null)
						OnEventLogReceived("[ldap] get : "+sDn);

					// search	
					Novell.Directory.Ldap.LdapSearchResults results =  
						m_oConn.Search(sDn, 
						Novell.Directory.Ldap.LdapConnection.SCOPE_BASE, 
						"(objectClass=*)", null , false, m_oSearchConstraints);

					// This list is filled only from the first attribute whose name matches. It
					// stays empty when the entry lacks the attribute, so an empty list means
					// absent rather than an error.
					ArrayList oValues = new ArrayList();				
					while ( results.hasMore()) 
					{					
						Novell.Directory.Ldap.LdapEntry nextEntry = null;
						try 
						{
							nextEntry = results.next();
						}
						catch(Novell.Directory.Ldap.LdapException ldapEx)
						{
							// A CONNECT_ERROR while reading the entry reruns the lookup with the
							// same DN and attribute name on a fresh connection.
							if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
							{
								//	reconnect
								if(m_oConn != null)
								{
									m_oConn.Disconnect();
									m_oConn = null;
		
									m_oConn = new Novell.Directory.Ldap.LdapConnection();

									m_oConn.Constraints = m_oConstraints;

									// Connecting to LDAP server
									m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

									// Authenticate
									m_oConn.Bind(m_sUserDn, m_sPasswd);
									
									return getProperty(sDn, sAttrName);
								}
									
							}
							throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
						}
						
						Novell.Directory.Ldap.LdapAttributeSet attributeSet = nextEntry.getAttributeSet();
					
						System.Collections.IEnumerator ienum=attributeSet.GetEnumerator();
						while (ienum.MoveNext()) 
						{
							Novell.Directory.Ldap.LdapAttribute attribute = (Novell.Directory.Ldap.LdapAttribute)ienum.Current;
							// CompareTo is case-sensitive, while LDAP treats attribute names
							// case-insensitively. sAttrName must therefore be spelled exactly as
							// the server returns it, e.g. "cn" does not match a returned "CN".
							if(attribute.Name.CompareTo(sAttrName) == 0)
							{
								string[] values = attribute.StringValueArray;
								
								
								// All values of the matched attribute are copied in server order,
								// and the method returns straight away without looking at later
								// attributes.
								for(int i=0; i<values.Length; i++)
								{
									oValues.Add(values[i]);
								}
								return oValues;
							}
						}//end while(ienum.MoveNext())
					}//end while(results.hasMore())
					return oValues;

				}
				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					// Retries the same lookup after a reconnect, as in the one-argument overload.
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);	

							return getProperty(sDn, sAttrName);
						}
					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					throw ex;
				}				
			}
		}

		/// <summary>
		/// search a directory.
		/// </summary>
		/// <param name="sFilter">search string</param>
		/// <param name="sDn">search base dn</param>
		/// <returns></returns>
		public ArrayList searchDirectory(string sFilter, string sDn)
		{
			try
			{
				// A null attribute list asks the server for all user attributes of each child
				// entry.
				return searchDirectory(sFilter, sDn, null);
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// search a directory.
		/// </summary>
		/// <param name="sSearchStr">search string</param>
		/// <param name="sDn">search base dn</param>
		/// <param name="sAttributeNames">if it is not null, return an array of attributes </param>
		/// <returns></returns>
		public ArrayList searchDirectory(string sSearchStr, string sDn, string[] sAttributeNames)
		{
			lock(this)
			{
				try
				{
					// The switch below overwrites this for every entry, and its default case
					// resets it to -1, so no kind carries over from one entry to the next.
					int nType = -1;
					ArrayList results = new ArrayList();
					// With no connection the method returns an empty list without contacting the
					// server.
					if(m_oConn != null)
					{
						if(OnEventLogReceived != null)
							OnEventLogReceived("[ldap] search : "+sDn+" \""+sSearchStr+"\"");

						// SCOPE_ONE returns only the direct children of sDn, not sDn itself or
						// deeper entries. When sAttributeNames is given it must include
						// objectClass: the kind is read from that attribute below, and a missing
						// one leaves getAttribute returning null, so reading StringValue throws.
						Novell.Directory.Ldap.LdapSearchResults logResults =  
							m_oConn.Search(sDn, 
							Novell.Directory.Ldap.LdapConnection.SCOPE_ONE, 
							sSearchStr, sAttributeNames , false, m_oSearchConstraints);
						
						if(OnEventLogReceived != null)
						{
							OnEventLogReceived("           -> search result: " + logResults.Count);
							OnEventLogReceived("---------------------------------------------------------------------");
						}

						while(logResults.hasMore()) 
						{
							Novell.Directory.Ldap.LdapEntry nextEntry = null;
							try 
							{
								nextEntry = logResults.next();
							}
							catch(Novell.Directory.Ldap.LdapException ldapEx)
							{
								// If the time limit runs out mid-search, the loop stops and the
								// entries already read are returned as a partial list without an
								// error. Only CONNECT_ERROR restarts the whole search.
								if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.TIME_LIMIT_EXCEEDED)
								{
									break;
								}
								else if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
								{
									//	reconnect
									if(m_oConn != null)
									{
										m_oConn.Disconnect();
										m_oConn = null;

										m_oConn = new Novell.Directory.Ldap.LdapConnection();

										m_oConn.Constraints = m_oConstraints;

										// Connecting to LDAP server
										m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

										// Authenticate
										m_oConn.Bind(m_sUserDn, m_sPasswd);
										
										return searchDirectory(sSearchStr, sDn, sAttributeNames);
									}
										
								}
								throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
							}
							Novell.Directory.Ldap.LdapAttributeSet attributeSet = nextEntry.getAttributeSet();

							Novell.Directory.Ldap.LdapAttribute objectClassAttribute = nextEntry.getAttribute("objectClass");

							// The kind comes from StringValue, the first objectClass value only,
							// so it depends on which class the server lists first. For example, a
							// first class of groupOfNames gives TYPE_GROUP, cmocDevice and
							// apocDevice both give TYPE_DEVICE, and top gives -1.
							switch(objectClassAttribute.StringValue)
							{
								case "cmocUser":
								case "apocUser":
								case "msocUser":
								case "organizationalPerson":
								case "inetOrgPerson":
								case "person" :
									nType = CLdapEntry.TYPE_USER;
									break;
								case "organizationalUnit":
								case "cmocUnit":
									nType = CLdapEntry.TYPE_OU;
									break;
								case "groupOfNames":
									nType = CLdapEntry.TYPE_GROUP;	
									break;
								case "cmocDevice":
									nType = CLdapEntry.TYPE_DEVICE;
									break;
								case "apocDevice":
									nType = CLdapEntry.TYPE_DEVICE;
									break;
								case "confocDevice":
									nType = CLdapEntry.TYPE_MCU_DEVICE;
									break;									
								default :
									nType = -1;
									break;
							}
							
								// create CLdapEntry
							string sentryDn = nextEntry.DN;
							// prvGetRdn keeps the text before the first comma, e.g. cn=alice from
							// cn=alice,ou=users,dc=example.
							string sentryRdn = prvGetRdn(sentryDn);
							// Each entry records the manager's base DN, its own RDN and full DN,
							// and the kind chosen above.
							CLdapEntry objEntry = new CLdapEntry(m_sBaseDn, sentryRdn, sentryDn, nType);
							
							string strTag = "";
							string strAddr = "";
							System.Collections.IEnumerator ienum = attributeSet.GetEnumerator();

							while (ienum.MoveNext()) 
							{
								Novell.Directory.Ldap.LdapAttribute attribute = (Novell.Directory.Ldap.LdapAttribute)ienum.Current;	
								ArrayList oValues = new ArrayList();
								// Every value is read as a string. The attribute's ByteValue is
								// stored as well, so binary attributes keep their bytes.
								System.Collections.IEnumerator valueIenum=attribute.StringValues;
								while(valueIenum.MoveNext()) 
								{
									string strValue = (string)valueIenum.Current;

									if(attribute.Name.CompareTo("cmatTag") == 0)	//device
										strTag = strValue;
									if(attribute.Name.CompareTo("cmatAddressString") == 0)	//address
										strAddr = strValue;

									oValues.Add(strValue);
								}
								// One CAttribute per attribute holds all of that attribute's
								// values in server order.
								CAttribute objAttr = new CAttribute(attribute.Name, oValues, true);
								objAttr.SBytesValue = attribute.ByteValue;
								objEntry.Attributes.Add(attribute.Name, objAttr);
							}

							results.Add(objEntry);
						}//end while(logResults.hasMore())
					}	
					return results;
				}
				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					// A CONNECT_ERROR from Search reruns the whole search with the same filter,
					// base and attribute list.
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);

							return searchDirectory(sSearchStr, sDn, sAttributeNames);
						}

					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// search with scope : sub
		/// </summary>
		/// <param name="sSearchStr"></param>
		/// <param name="sDn"></param>
		/// <returns></returns>
		public ArrayList searchAllDirectory(string sSearchStr, string sDn)
		{
			lock(this)
			{
				try
				{
					int nType = -1;
					ArrayList results = new ArrayList();
					if(m_oConn != null)
					{
						if(OnEventLogReceived != null)
							OnEventLogReceived("[ldap] search.all : "+sDn+" \""+sSearchStr+"\"");

						// SCOPE_SUB covers sDn itself and its whole subtree, always with all user
						// attributes. The cap from m_oSearchConstraints still applies unless
						// SearchLimitEnable(false) has lifted it.
						Novell.Directory.Ldap.LdapSearchResults logResults =  
							m_oConn.Search(sDn, 
							Novell.Directory.Ldap.LdapConnection.SCOPE_SUB, 
							sSearchStr, null , false, m_oSearchConstraints);
						
						if(OnEventLogReceived != null)
						{
							OnEventLogReceived("           -> search result: " + logResults.Count);
							OnEventLogReceived("---------------------------------------------------------------------");
						}

						while(logResults.hasMore()) 
						{
							Novell.Directory.Ldap.LdapEntry nextEntry = null;
							try 
							{
								nextEntry = logResults.next();
							}
							catch(Novell.Directory.Ldap.LdapException ldapEx)
							{
								// As in searchDirectory, a time limit returns the entries gathered
								// so far instead of failing.
								if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.TIME_LIMIT_EXCEEDED)
								{
									break;
								}
								else if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
								{
									//	reconnect
									if(m_oConn != null)
									{
										m_oConn.Disconnect();
										m_oConn = null;

										m_oConn = new Novell.Directory.Ldap.LdapConnection();

										m_oConn.Constraints = m_oConstraints;

										// Connecting to LDAP server
										m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

										// Authenticate
										m_oConn.Bind(m_sUserDn, m_sPasswd);
										
										return searchAllDirectory(sSearchStr, sDn);
									}
										
								}
								throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
							}
							Novell.Directory.Ldap.LdapAttributeSet attributeSet = nextEntry.getAttributeSet();

							Novell.Directory.Ldap.LdapAttribute objectClassAttribute = nextEntry.getAttribute("objectClass");

							// Same mapping as searchDirectory except that msocUser is not listed,
							// so an entry whose first class is msocUser gets -1 here.
							switch(objectClassAttribute.StringValue)
							{
								case "apocUser":
								case "cmocUser":
								case "organizationalPerson":
								case "inetOrgPerson":
								case "person" :
									nType = CLdapEntry.TYPE_USER;
									break;
								case "organizationalUnit":
								case "cmocUnit":
									nType = CLdapEntry.TYPE_OU;
									break;
								case "groupOfNames":
									nType = CLdapEntry.TYPE_GROUP;	
									break;
								case "cmocDevice":
									nType = CLdapEntry.TYPE_DEVICE;
									break;
								case "apocDevice":
									nType = CLdapEntry.TYPE_DEVICE;
									break;
								case "confocDevice":
									nType = CLdapEntry.TYPE_MCU_DEVICE;
									break;		
								default :
									nType = -1;
									break;
							}
							
								// create CLdapEntry
							string sentryDn = nextEntry.DN;
							// The RDN is the text before the first comma of the entry's DN, taken
							// with prvGetRdn.
							string sentryRdn = prvGetRdn(sentryDn);
							CLdapEntry objEntry = new CLdapEntry(m_sBaseDn, sentryRdn, sentryDn, nType);
							
							string strTag = "";
							string strAddr = "";
							System.Collections.IEnumerator ienum = attributeSet.GetEnumerator();

							while (ienum.MoveNext()) 
							{
								Novell.Directory.Ldap.LdapAttribute attribute = (Novell.Directory.Ldap.LdapAttribute)ienum.Current;

								strTag = "";
								strAddr = "";

								ArrayList oValues = new ArrayList();
								System.Collections.IEnumerator valueIenum=attribute.StringValues;
								while(valueIenum.MoveNext()) 
								{
									string strValue = (string)valueIenum.Current;

									if(attribute.Name.CompareTo("cmatTag") == 0)	//device
										strTag = strValue;
									if(attribute.Name.CompareTo("cmatAddressString") == 0)	//address
										strAddr = strValue;

									oValues.Add(strValue);
								}
								// One CAttribute per attribute with all its string values, plus
								// the ByteValue.
								CAttribute objAttr = new CAttribute(attribute.Name, oValues, true);
								objAttr.SBytesValue = attribute.ByteValue;
								objEntry.Attributes.Add(attribute.Name, objAttr);
							}

							results.Add(objEntry);
						}//end while(logResults.hasMore())
					}	
					return results;
				}
				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					// Retries the subtree search with the same arguments after a reconnect.
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);

							return searchAllDirectory(sSearchStr, sDn);
						}

					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// create a new organization entry.
		/// </summary>
		/// <param name="sDn"></param>
		/// <param name="sOUName"></param>
		/// <returns></returns>
		public CLdapEntry createOUEntry(string sDn, string sOUName)
		{
			// Unlike the search and modify methods, this one does not take lock(this).
			try
			{
				if(OnEventLogReceived != null)
				{
					OnEventLogReceived("[ldap] add : "+sDn);
					OnEventLogReceived("           attr -> ou:\t\t" + sOUName);
					OnEventLogReceived("---------------------------------------------------------------------");
				}

				// The new entry carries only ou, set to the name, and objectClass, with
				// organizationalUnit and cmocUnit.
				Novell.Directory.Ldap.LdapAttributeSet attributeSet = new Novell.Directory.Ldap.LdapAttributeSet();
				attributeSet.Add(new Novell.Directory.Ldap.LdapAttribute("ou", sOUName));

				string[] sValues = new string[]{"organizationalUnit", "cmocUnit"};
				attributeSet.Add(new Novell.Directory.Ldap.LdapAttribute("objectClass", sValues));

				// The DN is ou=<name> under sDn, e.g. sOUName Sales and sDn ou=users,dc=example
				// give ou=Sales,ou=users,dc=example. The three-argument overload rejects '=' and
				// '/' in the name; this one uses the name as given.
				string sEntryRdn= "ou=" + sOUName;
				string sEntryDn = sEntryRdn + "," + sDn;
				Novell.Directory.Ldap.LdapEntry enty = new Novell.Directory.Ldap.LdapEntry(sEntryDn, attributeSet);

				// Add must succeed before the return value is built, so a rejected add throws and
				// nothing is returned.
				m_oConn.Add(enty);

				// for return
				CLdapEntry oLdapEntry = new CLdapEntry(m_sBaseDn, sEntryRdn, sEntryDn, CLdapEntry.TYPE_OU);
				// The returned CLdapEntry is built from the local attribute set, not read back
				// from the server. It therefore holds only the attributes that were sent, marked
				// as TYPE_OU.
				Novell.Directory.Ldap.LdapAttributeSet attributeSet1 = enty.getAttributeSet();
				System.Collections.IEnumerator ienum = attributeSet1.GetEnumerator();
				while (ienum.MoveNext()) 
				{
					Novell.Directory.Ldap.LdapAttribute attribute = (Novell.Directory.Ldap.LdapAttribute)ienum.Current;
					string[] values = attribute.StringValueArray;
					ArrayList oValues = new ArrayList();
					for(int i=0; i<values.Length; i++)
						oValues.Add(values[i]);

					CAttribute objAttr = new CAttribute(attribute.Name, oValues, true);
					oLdapEntry.Attributes.Add(attribute.Name, objAttr);
				}
				return oLdapEntry;
			}
			catch(Novell.Directory.Ldap.LdapException ldapEx)
			{
				// A CONNECT_ERROR reruns the whole create with the same parent and name on a fresh
				// connection.
				if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
				{
					//	reconnect
					if(m_oConn != null)
					{
						m_oConn.Disconnect();
						m_oConn = null;

						m_oConn = new Novell.Directory.Ldap.LdapConnection();

						m_oConn.Constraints = m_oConstraints;

						// Connecting to LDAP server
						m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

						// Authenticate
						m_oConn.Bind(m_sUserDn, m_sPasswd);

						return createOUEntry(sDn, sOUName);
					}
				}
				throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
			}		
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// create a new organization entry with additional attributes.
		/// </summary>
		/// <param name="sDn"></param>
		/// <param name="sOUName"></param>
		/// <param name="oHash"></param>
		/// <returns></returns>
		public CLdapEntry createOUEntry(string sDn, string sOUName, Hashtable oHash)
		{
			try
			{
				if(OnEventLogReceived != null)
				{
					OnEventLogReceived("[ldap] add : "+sDn);
				}
			
				// A name containing '=' or '/' throws before any server call, with a message
				// starting INVALID_DN_SYNTAX.
				char[] invalidChars = new char[]{'=', '/'};
				if(sOUName.IndexOfAny(invalidChars) != -1)
				{
					throw new System.Exception("INVALID_DN_SYNTAX: invalid organization name.");
				}
				// ou name
				Novell.Directory.Ldap.LdapAttributeSet attributeSet = new Novell.Directory.Ldap.LdapAttributeSet();
				// Each hash entry becomes a single-valued attribute built from the key and the
				// value's ToString. ou and objectClass are added after the caller's attributes.
				foreach(DictionaryEntry de in oHash)
				{
					attributeSet.Add(new Novell.Directory.Ldap.LdapAttribute(de.Key.ToString(), de.Value.ToString()));
				}
				attributeSet.Add(new Novell.Directory.Ldap.LdapAttribute("ou", sOUName));
				string[] sValues = new string[]{"organizationalUnit", "cmocUnit"};
				attributeSet.Add(new Novell.Directory.Ldap.LdapAttribute("objectClass", sValues));

				// Same DN rule as the two-argument overload: ou=<name>,<sDn>.
				string sEntryRdn= "ou=" + sOUName;
				string sEntryDn = sEntryRdn + "," + sDn;
				Novell.Directory.Ldap.LdapEntry enty = new Novell.Directory.Ldap.LdapEntry(sEntryDn, attributeSet);

				m_oConn.Add(enty);

				// for return
				CLdapEntry oLdapEntry = new CLdapEntry(m_sBaseDn, sEntryRdn, sEntryDn, CLdapEntry.TYPE_OU);
				// The return value is copied from the attribute set just sent, and each value is
				// logged as it is copied.
				Novell.Directory.Ldap.LdapAttributeSet attributeSet1 = enty.getAttributeSet();
				System.Collections.IEnumerator ienum = attributeSet1.GetEnumerator();
				while (ienum.MoveNext()) 
				{
					Novell.Directory.Ldap.LdapAttribute attribute = (Novell.Directory.Ldap.LdapAttribute)ienum.Current;
					string[] values = attribute.StringValueArray;

					ArrayList oValues = new ArrayList();
					for(int i=0; i<values.Length; i++)
					{
						oValues.Add(values[i]);
						if(OnEventLogReceived != null)
							OnEventLogReceived("           attr -> " + attribute.Name + "\t\t" + values[i]);
					}

					CAttribute objAttr = new CAttribute(attribute.Name, oValues, true);
					oLdapEntry.Attributes.Add(attribute.Name, objAttr);
				}
				if(OnEventLogReceived != null)
					OnEventLogReceived("---------------------------------------------------------------------");
				
				return oLdapEntry;
			}
			catch(Novell.Directory.Ldap.LdapException ldapEx)
			{
				// Retries with the same parent, name and extra attributes after a reconnect.
				if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
				{
					//	reconnect
					if(m_oConn != null)
					{
						m_oConn.Disconnect();
						m_oConn = null;

						m_oConn = new Novell.Directory.Ldap.LdapConnection();

						m_oConn.Constraints = m_oConstraints;

						// Connecting to LDAP server
						m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

						// Authenticate
						m_oConn.Bind(m_sUserDn, m_sPasswd);

						return createOUEntry(sDn, sOUName, oHash);
					}
				}
				throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
			}		
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// create an entry
		/// </summary>
		/// <param name="sDn"></param>
		/// <param name="sRdnName"></param>
		/// <param name="sRdnValue"></param>
		/// <param name="sObjectClassName"></param>
		/// <param name="oHash"></param>
		/// <returns></returns>
		public CLdapEntry createCommonEntry(string sDn, string sRdnName, string sRdnValue, string sObjectClassName, Hashtable oHash)
		{
			// Wraps the single class name in a one-element array for the overload below.
			return createCommonEntry(sDn, sRdnName, sRdnValue, new string[]{sObjectClassName}, oHash);
		}

		/// <summary>
		/// create an LDAP entry
		/// </summary>
		/// <param name="sDn"></param>
		/// <param name="sRdnName"></param>
		/// <param name="sRdnValue"></param>
		/// <param name="sObjectClassName"></param>
		/// <param name="oHash"></param>
		public CLdapEntry createCommonEntry(string sDn, string sRdnName, string sRdnValue, string[] sObjectClassName, Hashtable oHash)
		{
			try
			{
				// Like createOUEntry, this method runs without lock(this).
				if(OnEventLogReceived != null)
				{
					OnEventLogReceived("[ldap] add : " + sDn);
				}

				Novell.Directory.Ldap.LdapAttributeSet attributeSet = new Novell.Directory.Ldap.LdapAttributeSet();
				ArrayList alValue = null;
				// oHash values must be CAttribute, or the cast throws InvalidCastException. The
				// attribute name sent is the hash key, not the CAttribute's own name, which
				// differs from createUser and addProperty.
				foreach(DictionaryEntry de in oHash)
				{
					CAttribute oAttr = (CAttribute)de.Value;
					// Byte-array attributes are sent as the raw SBytesValue; all others are sent
					// as their values' ToString strings.
					if(oAttr.ValueType == CAttribute.DT_BYTE_ARRAY)
					{
						attributeSet.Add(new Novell.Directory.Ldap.LdapAttribute(de.Key.ToString(), oAttr.SBytesValue));
					}
					else
					{
						alValue = oAttr.getValues();

						string[] stringArray = new String[alValue.Count];
						for (int i = 0; i < alValue.Count; i++)
						{
							stringArray[i] = alValue[i].ToString();
						}
						attributeSet.Add(new Novell.Directory.Ldap.LdapAttribute(de.Key.ToString(), stringArray));
					}
				}
				
				// objectClass is added last with every class from the array.
				attributeSet.Add(new Novell.Directory.Ldap.LdapAttribute("objectClass", sObjectClassName));

				// The DN is <sRdnName>=<sRdnValue>,<sDn>, e.g. cn, box1 and ou=devices,dc=example
				// give cn=box1,ou=devices,dc=example.
				string sEntryRdn= sRdnName + "=" + sRdnValue;
				string sEntryDn = sEntryRdn + "," + sDn;
				
				// The returned entry has kind -1 and bIsProfileReceived set to true. It is filled
				// from the local attribute set before anything is sent.
				CLdapEntry oLdapEntry = new CLdapEntry(m_sBaseDn, sEntryRdn, sEntryDn, -1);
				oLdapEntry.bIsProfileReceived = true;

				Novell.Directory.Ldap.LdapEntry enty = new Novell.Directory.Ldap.LdapEntry(sEntryDn, attributeSet);

				// fill up a member of return object
				Novell.Directory.Ldap.LdapAttributeSet attributeSet1 = enty.getAttributeSet();
				System.Collections.IEnumerator ienum = attributeSet1.GetEnumerator();
				while (ienum.MoveNext()) 
				{
					Novell.Directory.Ldap.LdapAttribute attribute = (Novell.Directory.Ldap.LdapAttribute)ienum.Current;
					string[] values = attribute.StringValueArray;
					ArrayList oValues = new ArrayList();
					for(int i=0; i<values.Length; i++)
					{
						oValues.Add(values[i]);
						if(OnEventLogReceived != null)
							OnEventLogReceived("           attr -> " + attribute.Name + "\t\t" + values[i]);
					}

					CAttribute objAttr = new CAttribute(attribute.Name, oValues, true);

					// If reading ByteValue fails, the failure goes to the debug output and the
					// attribute keeps only its strings.
					try
					{
						objAttr.SBytesValue = attribute.ByteValue;
					}
					catch(System.Exception ex)
					{
						Debug.WriteLine("Attribute Name : " + attribute.Name);
						Debug.WriteLine("Attribute Value : " + attribute.ByteValue);
					}

					oLdapEntry.Attributes.Add(attribute.Name, objAttr);
				}

				if(OnEventLogReceived != null)
					OnEventLogReceived("---------------------------------------------------------------------");

				// Add is the last step, so a rejected add throws and the entry built above is
				// thrown away.
				m_oConn.Add(enty);
				return oLdapEntry;
			}
			catch(Novell.Directory.Ldap.LdapException ldapEx)
			{
				// A CONNECT_ERROR reruns the create, including rebuilding the attribute set, with
				// the same arguments.
				if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
				{
					//	reconnect
					if(m_oConn != null)
					{
						m_oConn.Disconnect();
						m_oConn = null;

						m_oConn = new Novell.Directory.Ldap.LdapConnection();

						m_oConn.Constraints = m_oConstraints;

						// Connecting to LDAP server
						m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

						// Authenticate
						m_oConn.Bind(m_sUserDn, m_sPasswd);

						return createCommonEntry(sDn, sRdnName, sRdnValue, sObjectClassName, oHash);
					}
				}
				throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
			}		
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// remove an entry.
		/// 
		/// In case of organization entry, use deleteEntry(string sDn, bool isChildDelete)
		/// </summary>
		/// <param name="sDn">target dn to remove</param>
		public void deleteEntry(string sDn)
		{
			// With isChildDelete false only sDn itself is deleted. LDAP servers refuse to delete
			// an entry that still has children.
			deleteEntry(sDn, false);
		}

		/// <summary>
		/// delete an entry
		/// </summary>
		/// <param name="sDn"></param>
		/// <param name="isChildDelete"> if it is an organization entry, should be 'true'
		///							 otherwise, should be 'false'
		///</param>
		public void deleteEntry(string sDn, bool isChildDelete)
		{
			lock(this)
			{
				try
				{
					// Children are removed depth first. Each child found one level down is deleted
					// with isChildDelete true, which clears that child's own children first, so by
					// the time Delete(sDn) runs the entry should be a leaf.
					if(isChildDelete)
					{
						// typesOnly is true, so the server returns attribute names without values;
						// only each child's DN is used.
						Novell.Directory.Ldap.LdapSearchResults logResults =  
							m_oConn.Search(sDn, 
							Novell.Directory.Ldap.LdapConnection.SCOPE_ONE, 
							"objectClass=*", null , true, m_oSearchConstraints);

						while(logResults.hasMore())
						{
							Novell.Directory.Ldap.LdapEntry nextEntry = null;
							try 
							{
								nextEntry = logResults.next();
							}
							catch(Novell.Directory.Ldap.LdapException ldapEx)
							{
								// If the time limit cuts the child list short, the children not
								// yet returned stay in place. The final Delete then runs on an
								// entry that may still have children.
								if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.TIME_LIMIT_EXCEEDED)
								{
									break;
								}
								else if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
								{
									//	reconnect
									if(m_oConn != null)
									{
										m_oConn.Disconnect();
										m_oConn = null;

										m_oConn = new Novell.Directory.Ldap.LdapConnection();

										m_oConn.Constraints = m_oConstraints;

										// Connecting to LDAP server
										m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

										// Authenticate
										m_oConn.Bind(m_sUserDn, m_sPasswd);
										
										this.deleteEntry(sDn, isChildDelete);
										return;
									}
											
								}
								throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
							}

							// The recursive call takes the lock again on the same thread, which
							// re-entrant C# locks allow.
							deleteEntry(nextEntry.DN, true);
						}//end while(logResults.hasMore())		
					}//end if(isChildDelete)
					
					// The entry itself goes last, after all of its children.
					m_oConn.Delete(sDn);
				}
				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);

							// The retry keeps isChildDelete, so a subtree delete resumed here
							// also removes children.
							deleteEntry(sDn, isChildDelete);
							return;
						}
					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// create copy and remove original
		/// </summary>
		/// <param name="sSrcDn"></param>
		/// <param name="sDestDn"></param>
		/// <param name="nEntryType"></param>		
		public void moveEntry(string sSrcDn, string sDestDn, int nEntryType)
		{
			// The lock covers the whole move, including the nested setProperty, addProperty,
			// removeOneProperty, deleteEntry and moveEntry calls it makes.
			lock(this)
			{
				if(OnEventLogReceived != null)
					OnEventLogReceived("[ldap] move : source: " + sSrcDn + ", dest: " + sDestDn);
			
				try
				{
					// Reads the source entry with all attributes and values so that a copy can be
					// written under the new parent.
					Novell.Directory.Ldap.LdapSearchResults logResults =  
						m_oConn.Search(sSrcDn, 
						Novell.Directory.Ldap.LdapConnection.SCOPE_BASE, 
						"objectClass=*", null , false, m_oSearchConstraints);

					// Stays null when the base search returns no entry.
					Novell.Directory.Ldap.LdapAttributeSet attributeSet = null;
					if(logResults.hasMore()) 
					{
						Novell.Directory.Ldap.LdapEntry nextEntry = null;
						try 
						{
							nextEntry = logResults.next();
						}
						catch(Novell.Directory.Ldap.LdapException ldapEx)
						{
							if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
							{
								//	reconnect
								if(m_oConn != null)
								{
									m_oConn.Disconnect();
									m_oConn = null;

									m_oConn = new Novell.Directory.Ldap.LdapConnection();

									m_oConn.Constraints = m_oConstraints;

									// Connecting to LDAP server
									m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

									// Authenticate
									m_oConn.Bind(m_sUserDn, m_sPasswd);
									
									this.moveEntry(sSrcDn, sDestDn, nEntryType);
									return;
								}
									
							}
							// A read failure other than CONNECT_ERROR is mapped and passed on by
							// the final catch.
							throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
						}
						attributeSet = nextEntry.getAttributeSet();
					}

					// The copy keeps the source RDN under sDestDn, e.g. cn=bob,ou=a,dc=example
					// moved to ou=b,dc=example becomes cn=bob,ou=b,dc=example.
					string sRdnName = prvGetRdn(sSrcDn);
					string sDestEntryDn = sRdnName + "," + sDestDn;

					Novell.Directory.Ldap.LdapEntry newEntry = new Novell.Directory.Ldap.LdapEntry(sDestEntryDn, attributeSet);

					// Leaf entries are deleted after the copy is added, so a failed add keeps the
					// source entry; units are kept until their children have moved.
					m_oConn.Add(newEntry);

					if(nEntryType != CLdapEntry.TYPE_OU)
						deleteEntry(sSrcDn);

					// remove the reference, add new one
					if(nEntryType == CLdapEntry.TYPE_DEVICE || nEntryType == CLdapEntry.TYPE_MCU_DEVICE || nEntryType == CLdapEntry.TYPE_TERMINAL)
					{
						// For devices, each DN listed in cmatTerminalRef gets cmatOwner added or
						// replaced with the new DN. Each DN in the profile reference attributes
						// gets apatOwner the same way. A failure on one reference is traced and
						// the rest continue.
						System.Collections.IEnumerator ienum = attributeSet.GetEnumerator();
						while (ienum.MoveNext()) 
						{
							Novell.Directory.Ldap.LdapAttribute newAttribute = (Novell.Directory.Ldap.LdapAttribute)ienum.Current;
							if(newAttribute.Name.CompareTo("cmatTerminalRef") == 0)
							{
								System.Collections.IEnumerator valueIenum=newAttribute.StringValues;
								while(valueIenum.MoveNext()) 
								{
									string strValue = (string)valueIenum.Current;
									try
									{
										Hashtable oNew = new Hashtable();
										oNew.Add("cmatOwner", newEntry.DN);
										this.setProperty(strValue, oNew);
									}
									catch(System.Exception exx)
									{
										Trace.WriteLine("[ldap_moveEntry] terminal is not found! : " + exx.ToString());
									}
								}
							}

							else if(newAttribute.Name.CompareTo("confatProfileRef") == 0
								|| newAttribute.Name.CompareTo("psatProfileRef")  == 0
								|| newAttribute.Name.CompareTo("mdatProfileRef")  == 0
								|| newAttribute.Name.CompareTo("umatProfileRef")  == 0
								|| newAttribute.Name.CompareTo("cmatCmProfileRef") == 0
								|| newAttribute.Name.CompareTo("rpatProfileRef") == 0)
							{
								System.Collections.IEnumerator valueIenum=newAttribute.StringValues;
								while(valueIenum.MoveNext()) 
								{
									string strValue = (string)valueIenum.Current;
									try
									{
										Hashtable oNew = new Hashtable();
										oNew.Add("apatOwner", newEntry.DN);
										this.setProperty(strValue, oNew);
									}
									catch(System.Exception exx)
									{
										Trace.WriteLine("[ldap_moveEntry] profile is not found! : " + exx.ToString());
									}
								}
							}

						}//end while ienum
					} // device
					else if(nEntryType == CLdapEntry.TYPE_USER)
					{
						// For users, each cmatAddressId value names an entry under a fixed ou path
						// below the base DN. That entry's apatUserRef is switched from the old
						// user DN to the new one.
						System.Collections.IEnumerator ienum = attributeSet.GetEnumerator();
						while (ienum.MoveNext()) 
						{
							Novell.Directory.Ldap.LdapAttribute newAttribute = (Novell.Directory.Ldap.LdapAttribute)ienum.Current;
							if(newAttribute.Name.CompareTo("cmatAddressId") == 0)
							{
								System.Collections.IEnumerator valueIenum=newAttribute.StringValues;
								while(valueIenum.MoveNext()) 
								{
									string strAddrId = (string)valueIenum.Current;

									try
									{
										// For example, an address id of 1234 gives cmatTag=1234
										// followed by the fixed ou path and m_sBaseDn.
										string strDn = "cmatTag=" + strAddrId + ",ou=phone_num,ou=addresses,ou=domain,ou=APCM_C1," + m_sBaseDn;

										// remove user reference
										try
										{
											// The old reference is removed first and any failure
											// is ignored, so a missing old value does not stop the
											// new one from being added.
											this.removeOneProperty(strDn, "apatUserRef", sSrcDn);
										}
										catch(System.Exception)
										{
										}

										// set new user reference
										Hashtable oNew = new Hashtable();
										// addProperty sends this as an ADD of one value, which
										// appends to any values apatUserRef already holds.
										oNew.Add("apatUserRef", new CAttribute("apatUserRef", newEntry.DN, false));

										this.addProperty(strDn, oNew);
									}
									catch(System.Exception exx)
									{
										Trace.WriteLine("[ldap_moveEntry] terminal is not found! : " + exx.ToString());
									}
								}//end while(valueIenum.MoveNext()) 
							}//end if(newAttribute.Name.CompareTo("cmatAddressId") == 0)
						}//end while (ienum.MoveNext()) 
					}//end else if

					// A unit moves in three steps: copy it (already done above), move each direct
					// child under the new copy, then delete the emptied source.
					if(nEntryType == CLdapEntry.TYPE_OU)
					{
						int nEntryTypeInner = -1;
						
						// Lists the direct children of the source. The source still exists,
						// because units skip the delete after the copy.
						Novell.Directory.Ldap.LdapSearchResults results =  
							m_oConn.Search(sSrcDn, 
							Novell.Directory.Ldap.LdapConnection.SCOPE_ONE, 
							"objectClass=*", null , false, m_oSearchConstraints);
						
						while(results.hasMore()) 
						{
							Novell.Directory.Ldap.LdapEntry nextEntry = null;
							try 
							{
								nextEntry = results.next();
							}
							catch(Novell.Directory.Ldap.LdapException ldapEx)
							{
								if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.TIME_LIMIT_EXCEEDED)
								{
									break;
								}
								else if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
								{
									//	reconnect
									if(m_oConn != null)
									{
										m_oConn.Disconnect();
										m_oConn = null;

										m_oConn = new Novell.Directory.Ldap.LdapConnection();

										m_oConn.Constraints = m_oConstraints;

										// Connecting to LDAP server
										m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

										// Authenticate
										m_oConn.Bind(m_sUserDn, m_sPasswd);
										
										this.moveEntry(sSrcDn, sDestDn, nEntryType);
										return;
									} // recursive
										
								}
								// Rethrown as is, so the outer catch maps it, or reconnects and
								// restarts the move if it is a CONNECT_ERROR.
								throw ldapEx;
							}

							Novell.Directory.Ldap.LdapAttribute objectClassAttribute = nextEntry.getAttribute("objectClass");

							// Children are classified from the first objectClass value with a
							// narrower list than the searches use; only apocUser counts as a user
							// here. A child whose first class is not listed ends the loop, leaving
							// it and any later children under the source before the final delete.
							string sObjClassName = objectClassAttribute.StringValue;						
				
							if(sObjClassName.CompareTo("apocUser") == 0)
								nEntryTypeInner = CLdapEntry.TYPE_USER;
							else if(sObjClassName.CompareTo("organizationalUnit") == 0
								 || sObjClassName.CompareTo("cmocUnit") == 0)
								nEntryTypeInner = CLdapEntry.TYPE_OU;
							else if(sObjClassName.CompareTo("groupOfNames") == 0)
								nEntryTypeInner = CLdapEntry.TYPE_GROUP;
							else if(sObjClassName.CompareTo("apocDevice") == 0)
								nEntryTypeInner = CLdapEntry.TYPE_DEVICE;
							else if(sObjClassName.CompareTo("confocDevice") == 0)
								nEntryTypeInner = CLdapEntry.TYPE_MCU_DEVICE;
							else 
								break;
								
							// Each child moves recursively under sDestEntryDn, the new copy of
							// this unit, so a nested unit repeats the same copy, move-children and
							// delete steps.
							moveEntry(nextEntry.DN, sDestEntryDn, nEntryTypeInner);
						}//end while(results.hasMore())

						// The source unit is deleted without deleting children, so this succeeds
						// only once every child has moved out.
						this.deleteEntry(sSrcDn);
					}//end if(nEntryType == 1)
				
				}

				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					// A CONNECT_ERROR anywhere reruns the whole move from the start with the same
					// arguments, including the copy step.
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);

							this.moveEntry(sSrcDn, sDestDn, nEntryType);
							return;
						}
					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Search the biggest attribute value so far with sSearchStr using sName and add 1 to return.
		/// </summary>
		/// <param name="sDn"> search base dn</param>
		/// <param name="sSearchStr"> search string</param>
		/// <param name="sName">attribute name is used to search biggest value</param>
		/// <returns></returns>
		public string getUid(string sDn, string sSearchStr, string sName)
		{
			// The default form searches the whole subtree under sDn.
			return getUid(sDn, sSearchStr, sName, Novell.Directory.Ldap.LdapConnection.SCOPE_SUB);
		}

		/// <summary>
		/// getUid over the entries directly below sDn only (their children's values are not counted).
		/// </summary>
		public string getUidSubOne(string sDn, string sSearchStr, string sName)
		{
			return getUid(sDn, sSearchStr, sName, Novell.Directory.Ldap.LdapConnection.SCOPE_ONE);
		}

		/// <summary>
		/// Scans every entry matching sSearchStr within nScope, keeps the largest integer value of
		/// sName and returns it plus one as a string. For example, values 7, 42 and 15 give "43",
		/// and no matching entries or no connection give "1".
		/// </summary>
		private string getUid(string sDn, string sSearchStr, string sName, int nScope)
		{
			lock(this)
			{
				// Starting at 0 means negative values never lower the running maximum, so the
				// smallest result is 1.
				int nTmpUid = 0;

				try
				{				
					if(m_oConn != null)
					{
						if(OnEventLogReceived != null)
							OnEventLogReceived("[ldap] search.all : "+sDn+" \""+sSearchStr+"\"");

						Novell.Directory.Ldap.LdapSearchResults logResults =  
							m_oConn.Search(sDn, 
							nScope, 
							sSearchStr, null , false, m_oSearchConstraints);

						// Every value of sName on every entry counts, so a multi-valued attribute
						// takes part with all of its values.
						while(logResults.hasMore()) 
						{
							Novell.Directory.Ldap.LdapEntry nextEntry = null;
							try 
							{
								nextEntry = logResults.next();
							}
							catch(Novell.Directory.Ldap.LdapException ldapEx)
							{
								if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.TIME_LIMIT_EXCEEDED)
								{
									// When the search runs out of time the base is raised to at
									// least 10000, so the result is at least 10001 even when no
									// larger value was read before the break.
									if(nTmpUid < 10000)
										nTmpUid = 10000;
									break;
								}
								else if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
								{
									//	reconnect
									if(m_oConn != null)
									{
										m_oConn.Disconnect();
										m_oConn = null;

										m_oConn = new Novell.Directory.Ldap.LdapConnection();

										m_oConn.Constraints = m_oConstraints;

										// Connecting to LDAP server
										m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

										// Authenticate
										m_oConn.Bind(m_sUserDn, m_sPasswd);
										
										// A CONNECT_ERROR while reading entries restarts the scan
										// from zero on a fresh connection with the same scope.
										return getUid(sDn, sSearchStr, sName, nScope);
									}
											
								}
								throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
							}
							Novell.Directory.Ldap.LdapAttributeSet attributeSet = nextEntry.getAttributeSet();

							// An entry without sName is skipped; a non-numeric value throws.
							Novell.Directory.Ldap.LdapAttribute tempAttribute = attributeSet.getAttribute(sName);
							if(tempAttribute != null)
							{
								string[] sValues = tempAttribute.StringValueArray;
								for(int i=0; i<sValues.Length; i++)
								{
									// int.Parse accepts only values within the int range; a larger
									// number throws OverflowException, which the final catch
									// passes on.
									int nValue = int.Parse(sValues[i].ToString());

									if(nValue > nTmpUid)
										nTmpUid = nValue;

								}
							}
						}
					}
				}
				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);

							return getUid(sDn, sSearchStr, sName, nScope);
						}

					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					throw ex;
				}
				// The increment happens only after a scan with no error, e.g. a largest value of
				// 10000 after a time limit returns "10001".
				nTmpUid++;

				return nTmpUid.ToString();
			}
		}

		/// <summary>
		/// create a cmocUser or apocUser
		/// </summary>
		/// <param name="sDn"></param>
		/// <param name="oUser"></param>
		/// <returns></returns>
		public CLdapEntry createUser(string sDn, Hashtable oUser)
		{
			// The lock covers building, sending and copying back the new user.
			lock(this)
			{
				if(OnEventLogReceived != null)
				{
					OnEventLogReceived("[ldap] add : "+sDn);
				}

				try
				{
					Novell.Directory.Ldap.LdapAttributeSet attributeSet = new Novell.Directory.Ldap.LdapAttributeSet();
					// Attribute names come from each CAttribute's getName(), not from the hash
					// key. Byte-array values are sent raw, and all others as their values'
					// strings.
					foreach(DictionaryEntry de in oUser)
					{
						CAttribute oAttr = (CAttribute)de.Value;
						string sName = oAttr.getName();
						if(oAttr.ValueType == CAttribute.DT_BYTE_ARRAY)
						{
							Novell.Directory.Ldap.LdapAttribute attribute = new Novell.Directory.Ldap.LdapAttribute(sName, oAttr.SBytesValue);
							attributeSet.Add(attribute);
						}
						else
						{
							ArrayList alValues = oAttr.getValues();
							string[] sValues = new string[alValues.Count];
							for(int i=0; i<alValues.Count; i++)
							{
								sValues[i] = alValues[i].ToString();
							}
							Novell.Directory.Ldap.LdapAttribute attribute = new Novell.Directory.Ldap.LdapAttribute(sName, sValues);
							attributeSet.Add(attribute);
						}
					}
					
					// Every user created here carries the three classes apocUser, cmocUser and
					// msocUser. The searches classify it by whichever class the server returns
					// first.
					string[] sClassValues = new string[]{"apocUser", "cmocUser", "msocUser"};
					Novell.Directory.Ldap.LdapAttribute oAttr1 = new Novell.Directory.Ldap.LdapAttribute("objectClass", sClassValues);
					attributeSet.Add(oAttr1);
				
					// oUser must hold a CAttribute under the key cn, and its Value becomes the RDN
					// value. For example, Value alice under sDn ou=people,dc=example gives
					// cn=alice,ou=people,dc=example. A missing cn key throws
					// NullReferenceException before anything is sent.
					string sName1 = ((CAttribute)oUser["cn"]).Value;
					string sRdn = "cn=" + sName1;
					string sEntryDn = sRdn + "," + sDn;
					Novell.Directory.Ldap.LdapEntry enty = new Novell.Directory.Ldap.LdapEntry(sEntryDn, attributeSet);

					// The user is added before the return value is built, so a rejected add
					// returns nothing.
					m_oConn.Add(enty);

					// fill up a member of return object
					CLdapEntry oLdapEntry = new CLdapEntry(m_sBaseDn, sRdn, sEntryDn, CLdapEntry.TYPE_USER);
					Novell.Directory.Ldap.LdapAttributeSet attributeSet1 = enty.getAttributeSet();
					System.Collections.IEnumerator ienum = attributeSet1.GetEnumerator();
					while (ienum.MoveNext()) 
					{
						Novell.Directory.Ldap.LdapAttribute attribute = (Novell.Directory.Ldap.LdapAttribute)ienum.Current;
						string[] values = attribute.StringValueArray;
						ArrayList oValues = new ArrayList();
						for(int i=0; i<values.Length; i++)
						{
							oValues.Add(values[i]);
							if(OnEventLogReceived != null)
								OnEventLogReceived("           attr -> " + attribute.Name + "\t\t" + values[i]);
						}

						CAttribute objAttr = new CAttribute(attribute.Name, oValues, true);
						// As in createCommonEntry, a ByteValue failure is written to the debug
						// output and the attribute keeps only its strings.
						try
						{
							objAttr.SBytesValue = attribute.ByteValue;
						}
						catch(System.Exception ex)
						{
							Debug.WriteLine("Attribute Name : " + attribute.Name);
							Debug.WriteLine("Attribute Value : " + attribute.ByteValue);
						}
						oLdapEntry.Attributes.Add(attribute.Name, objAttr);
					}
					if(OnEventLogReceived != null)
						OnEventLogReceived("---------------------------------------------------------------------");

					return oLdapEntry;
				}
				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					// Retries the create with the same parent and attributes after a reconnect.
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);

							return createUser(sDn, oUser);
						}

					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					throw ex;
				}
			}
		}
				
		/// <summary>
		/// set one attribute's value as like(replace)
		/// </summary>
		/// <param name="sDn"></param>
		/// <param name="oHash">first parameter is attribute name, second one is a value to be replaced</param>
		public void setProperty(string sDn, Hashtable oHash)
		{
			lock(this)
			{
				try
				{
					// An empty hash returns before any read, log or server call.
					if(oHash.Count == 0)	return;

					if(OnEventLogReceived != null)
					{
						OnEventLogReceived("[ldap] modify : "+sDn);
					}

					// The entry is read first only to learn which attributes already exist. A DN
					// with no entry fails here with a mapped error.
					Novell.Directory.Ldap.LdapEntry enty = m_oConn.Read(sDn);

					Novell.Directory.Ldap.LdapAttributeSet oAttrSet = enty.getAttributeSet();
					ArrayList oModList = new ArrayList();

					foreach(DictionaryEntry de in oHash)
					{
						Novell.Directory.Ldap.LdapAttribute oFindAttr = oAttrSet.getAttribute(de.Key.ToString());
						
						// Each value is sent as one string from ToString, so an attribute ends up
						// holding just that one value. For example, {cmatOwner: cn=x,dc=example}
						// becomes an ADD if the entry has no cmatOwner and a REPLACE otherwise.
						Novell.Directory.Ldap.LdapAttribute oNewAttr = new Novell.Directory.Ldap.LdapAttribute(de.Key.ToString(), de.Value.ToString());
					
						// if not exist attribute - add attribute,
						// else - modify attribute
						if(oFindAttr == null)
							oModList.Add(new Novell.Directory.Ldap.LdapModification(Novell.Directory.Ldap.LdapModification.ADD, oNewAttr));
						else
							oModList.Add(new Novell.Directory.Ldap.LdapModification(Novell.Directory.Ldap.LdapModification.REPLACE, oNewAttr));

						if(OnEventLogReceived != null)
							OnEventLogReceived("           attr -> " + de.Key.ToString()+"\t\t"+de.Value.ToString());
					}
					if(OnEventLogReceived != null)
						OnEventLogReceived("---------------------------------------------------------------------");

					Novell.Directory.Ldap.LdapModification[] oModArray = new Novell.Directory.Ldap.LdapModification[oModList.Count];
					Type theType = Type.GetType("Novell.Directory.LdapModification");
					// ToArray with the element type produces the typed LdapModification[] that
					// Modify needs. All changes go in one Modify call, which LDAP applies as a
					// whole or not at all.
					oModArray = (Novell.Directory.Ldap.LdapModification[])oModList.ToArray(typeof(Novell.Directory.Ldap.LdapModification));

					m_oConn.Modify(sDn, oModArray);
				}
				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);

							// After a reconnect the call is retried, and a failed retry throws
							// its own error to the caller.
							this.setProperty(sDn, oHash);
							return;
						}
					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					throw ex;
				}	
			}
		}

		/// <summary>
		/// Like setProperty, but each hash value is a CAttribute that may carry several values, raw
		/// bytes or a delete request, and every value of an attribute replaces the old set.
		/// </summary>
		public void setPropertyMultiValue(string sDn, Hashtable oHash)
		{
			lock(this)
			{
				try
				{
					if(oHash.Count == 0)	return;

					if(OnEventLogReceived != null)
					{
						OnEventLogReceived("[ldap] modify : "+sDn);
					}

					Novell.Directory.Ldap.LdapEntry enty = m_oConn.Read(sDn);

					Novell.Directory.Ldap.LdapAttributeSet oAttrSet = enty.getAttributeSet();
					ArrayList oModList = new ArrayList();

					foreach(DictionaryEntry de in oHash)
					{
						// The existence check uses the hash key while the modification uses
						// getName(), so the key should equal the CAttribute's name.
						Novell.Directory.Ldap.LdapAttribute oFindAttr = oAttrSet.getAttribute(de.Key.ToString());
						
						CAttribute	oAttr = (CAttribute)de.Value;
						string sNameT = oAttr.getName();
						Novell.Directory.Ldap.LdapAttribute attribute = null;	

						// a cleared attribute: a REPLACE without values removes it
						if(oAttr.ModificationType == LdapModificationType.amtDelete)
						{
							// A delete request for an attribute the entry does not have adds no
							// modification and is skipped.
							if(oFindAttr != null)
								oModList.Add(new Novell.Directory.Ldap.LdapModification(Novell.Directory.Ldap.LdapModification.REPLACE, new Novell.Directory.Ldap.LdapAttribute(sNameT)));
							continue;
						}

						if(oAttr.ValueType == CAttribute.DT_BYTE_ARRAY)
						{
							attribute = new Novell.Directory.Ldap.LdapAttribute(sNameT, oAttr.SBytesValue);
						}
						else
						{
							ArrayList alValues = oAttr.getValues();
							string[] sValues = new string[alValues.Count];
							for(int i=0; i<alValues.Count; i++)
							{
								sValues[i] = alValues[i].ToString();
								if(OnEventLogReceived != null)
									OnEventLogReceived("           attr -> " + sNameT + "\t\t" + sValues[i]);
							}
							
							attribute = new Novell.Directory.Ldap.LdapAttribute(sNameT, sValues);
						}

						// A new attribute is sent as ADD; an existing one gets REPLACE with
						// exactly these values, dropping any others.
						if(oFindAttr == null)
							oModList.Add(new Novell.Directory.Ldap.LdapModification(Novell.Directory.Ldap.LdapModification.ADD, attribute));
						else
							oModList.Add(new Novell.Directory.Ldap.LdapModification(Novell.Directory.Ldap.LdapModification.REPLACE, attribute));
					}
	
					if(OnEventLogReceived != null)
						OnEventLogReceived("---------------------------------------------------------------------");

					Novell.Directory.Ldap.LdapModification[] oModArray = new Novell.Directory.Ldap.LdapModification[oModList.Count];
					Type theType = Type.GetType("Novell.Directory.LdapModification");
					oModArray = (Novell.Directory.Ldap.LdapModification[])oModList.ToArray(typeof(Novell.Directory.Ldap.LdapModification));

					// Sends all queued modifications in one Modify call.
					m_oConn.Modify(sDn, oModArray);
				}
				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);

							this.setPropertyMultiValue(sDn, oHash);
							return;
						}
					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					throw ex;
				}	
			}
		}

		/// <summary>
		/// add some attributes to an entry.
		/// </summary>
		/// <param name="sDn"></param>
		/// <param name="oHash"></param>
		public void addProperty(string sDn, Hashtable oHash)
		{
			lock(this)
			{
				try
				{
					// Unlike setProperty, this does not read the entry first. Every attribute is
					// sent as an ADD, which appends values to an existing attribute; a value
					// already present makes the server reject the whole Modify.
					if(oHash.Count == 0)	return;

					if(OnEventLogReceived != null)
					{
						OnEventLogReceived("[ldap] modify(attr add) : "+sDn);
					}

					ArrayList oModList = new ArrayList();

					foreach(DictionaryEntry de in oHash)
					{
						CAttribute	oAttr = (CAttribute)de.Value;
						// The attribute name comes from getName(); the hash key is not used.
						string sName = oAttr.getName();
						Novell.Directory.Ldap.LdapAttribute attribute = null;
						if(oAttr.ValueType == CAttribute.DT_BYTE_ARRAY)
						{
							attribute = new Novell.Directory.Ldap.LdapAttribute(sName, oAttr.SBytesValue);
						}
						else
						{
							ArrayList alValues = oAttr.getValues();
							string[] sValues = new string[alValues.Count];
							for(int i=0; i<alValues.Count; i++)
							{
								sValues[i] = alValues[i].ToString();
								if(OnEventLogReceived != null)
									OnEventLogReceived("           attr -> " + sName + "\t\t" + sValues[i]);
							}
							attribute = new Novell.Directory.Ldap.LdapAttribute(sName, sValues);
						}

						oModList.Add(new Novell.Directory.Ldap.LdapModification(Novell.Directory.Ldap.LdapModification.ADD, attribute));
					}

					if(OnEventLogReceived != null)
						OnEventLogReceived("---------------------------------------------------------------------");

					Novell.Directory.Ldap.LdapModification[] oModArray = new Novell.Directory.Ldap.LdapModification[oModList.Count];
					Type theType = Type.GetType("Novell.Directory.LdapModification");
					oModArray = (Novell.Directory.Ldap.LdapModification[])oModList.ToArray(typeof(Novell.Directory.Ldap.LdapModification));

					m_oConn.Modify(sDn, oModArray);
				}
				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);

							// Retries the same additions after a reconnect.
							this.addProperty(sDn, oHash);
							return;
						}
					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					throw ex;
				}	
			}
		}
		
		/// <summary>
		/// remove an attribute from an entry
		/// </summary>
		/// <param name="sDn"></param>
		/// <param name="sName"></param>
		/// <param name="sValue"></param>
		public void removeOneProperty(string sDn, string sName, string sValue)
		{
			lock(this)
			{
				try
				{
					if(OnEventLogReceived != null)
					{
						OnEventLogReceived("[ldap] modify(attr delete) : "+sDn);
						OnEventLogReceived("       -> attr: "+sName+", value: "+sValue);
					}
					
					// The call is also written to the trace output, whether or not a log handler
					// is attached.
					System.Diagnostics.Trace.WriteLine("removeOneProperty() dn: " + sDn + ", name: "
						+ sName + ", value: " + sValue);
					
					Novell.Directory.Ldap.LdapEntry enty = m_oConn.Read(sDn);

					Novell.Directory.Ldap.LdapAttributeSet oAttrSet = enty.getAttributeSet();
					
					// getAttribute returns null when the entry lacks sName. The next line then
					// throws NullReferenceException, which the last catch traces and rethrows.
					Novell.Directory.Ldap.LdapAttribute oLdapAttr = oAttrSet.getAttribute(sName);
					ArrayList oModList = new ArrayList();

					string[] oStrArr = oLdapAttr.StringValueArray;
					for(int i = 0; i < oStrArr.Length; i++)
					{
						// The match is exact and case-sensitive. A matching value is removed from
						// the local copy and a REPLACE with the remaining values is queued, e.g.
						// values {a, b, c} with sValue b send REPLACE {a, c}. Removing the only
						// value sends a REPLACE with no values, which deletes the attribute.
						if(oStrArr[i].CompareTo(sValue) == 0)
						{
							oLdapAttr.removeValue(oStrArr[i].ToString());
							oModList.Add(new Novell.Directory.Ldap.LdapModification(Novell.Directory.Ldap.LdapModification.REPLACE, oLdapAttr));
						}
					}

					Novell.Directory.Ldap.LdapModification[] oModArray = new Novell.Directory.Ldap.LdapModification[oModList.Count];
					Type theType = Type.GetType("Novell.Directory.LdapModification");
					oModArray = (Novell.Directory.Ldap.LdapModification[])oModList.ToArray(typeof(Novell.Directory.Ldap.LdapModification));

					// Sends the queued modifications in one Modify call.
					m_oConn.Modify(sDn, oModArray);
				}
				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);

							this.removeOneProperty(sDn, sName, sValue);
							return;
						}
					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					// Any failure that reaches this catch is traced before it is rethrown.
					System.Diagnostics.Trace.WriteLine(ex.ToString());
					throw ex;
				}	
			}
		}

		/// <summary>
		/// Remove the attribute list from an entry
		/// </summary>
		/// <param name="sDn"></param>
		/// <param name="oNameList">list of attribute name</param>
		public void removeProperties(string sDn, ArrayList oNameList)
		{
			lock(this)
			{
				try
				{						
					if(OnEventLogReceived != null)
					{
						OnEventLogReceived("[ldap] modify(attr delete) : "+sDn);
					}

					Novell.Directory.Ldap.LdapEntry enty = m_oConn.Read(sDn);

					Novell.Directory.Ldap.LdapAttributeSet oAttrSet = enty.getAttributeSet();
					ArrayList oModList = new ArrayList();

					// For each attribute on the entry whose name appears in oNameList, a DELETE
					// carrying all its current values is queued, which removes the whole
					// attribute. Listed names the entry lacks are ignored, and matching is
					// case-sensitive.
					foreach(Novell.Directory.Ldap.LdapAttribute oLdapAttr in oAttrSet)
					{
						foreach(string sName in oNameList)
						{
							if(oLdapAttr.Name.CompareTo(sName) == 0)
							{
								oModList.Add(new Novell.Directory.Ldap.LdapModification(Novell.Directory.Ldap.LdapModification.DELETE, oLdapAttr));
								if(OnEventLogReceived != null)
									OnEventLogReceived("           attr -> " + sName);
							}
						}
					}

					if(OnEventLogReceived != null)
						OnEventLogReceived("---------------------------------------------------------------------");

					Novell.Directory.Ldap.LdapModification[] oModArray = new Novell.Directory.Ldap.LdapModification[oModList.Count];
					Type theType = Type.GetType("Novell.Directory.LdapModification");
					oModArray = (Novell.Directory.Ldap.LdapModification[])oModList.ToArray(typeof(Novell.Directory.Ldap.LdapModification));

					// Sends the queued deletions in one Modify call.
					m_oConn.Modify(sDn, oModArray);
				}
				catch(Novell.Directory.Ldap.LdapException ldapEx)
				{
					if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
					{
						//	reconnect
						if(m_oConn != null)
						{
							m_oConn.Disconnect();
							m_oConn = null;

							m_oConn = new Novell.Directory.Ldap.LdapConnection();

							m_oConn.Constraints = m_oConstraints;

							// Connecting to LDAP server
							m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

							// Authenticate
							m_oConn.Bind(m_sUserDn, m_sPasswd);

							this.removeProperties(sDn, oNameList);
							return;
						}
					}
					throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
				}		
				catch(System.Exception ex)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// set a new connection timeout
		/// </summary>
		/// <param name="nTimeout">new time limit</param>
		public void setTimeout(int nTimeout)
		{
			try
			{
				// The live connection gets a new constraints object with the new limit.
				// m_oConstraints keeps the constructor's limit, and it is what every reconnect
				// block applies.
				Novell.Directory.Ldap.LdapConstraints newConstraints = new Novell.Directory.Ldap.LdapConstraints();
				newConstraints.TimeLimit = nTimeout;	
				// The shared search constraints are changed in place, so every later Search uses
				// the new limit, including searches made after a reconnect.
				m_oSearchConstraints.TimeLimit  = nTimeout;

				m_oConn.Constraints = newConstraints;				

			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// search records with sizeLimit = 0;
		/// </summary>
		/// <param name="bEnable">limit - 1000 : default, but if it is set as false, no limited. VERY HEAVY FAULT.</param>
		public void SearchLimitEnable(bool bEnable)
		{
			// true restores the 1000-entry cap, while false sets 0, which the library treats as no
			// client-side cap. The server's own size limit can still apply.
			if(bEnable)
			{
				m_oSearchConstraints.MaxResults = 1000;
			}
			else
			{
				m_oSearchConstraints.MaxResults = 0;
			}	
		}
		#endregion

		#region Private Method
		/// <summary>
		/// check if it is a valid user or not.
		/// </summary>
		/// <returns></returns>
		private bool prvCheckUser()
		{
			// Succeeds when the bound connection finds at least one entry of class person in the
			// subtree ou=_builtInUsers,ou=users under the base DN. Otherwise it throws "Invalid
			// user or password", which the constructor answers with cleanup and a rethrow.
			try
			{
				string msSearchDn;
				string msSearchFilter;

				msSearchDn		= "ou=_builtInUsers,ou=users,"+m_sBaseDn;

				msSearchFilter = "(objectClass=person)";

				Novell.Directory.Ldap.LdapSearchResults results =  
					m_oConn.Search(msSearchDn, Novell.Directory.Ldap.LdapConnection.SCOPE_SUB, 
					msSearchFilter, null , false, m_oSearchConstraints);

				if(results.hasMore()) return true;
				
				throw new System.Exception("Invalid user or password");
			}
			catch(Novell.Directory.Ldap.LdapException ldapEx)
			{
				if(ldapEx.ResultCode == Novell.Directory.Ldap.LdapException.CONNECT_ERROR)
				{
					//	reconnect
					if(m_oConn != null)
					{
						m_oConn.Disconnect();
						m_oConn = null;

						m_oConn = new Novell.Directory.Ldap.LdapConnection();

						m_oConn.Constraints = m_oConstraints;

						// Connecting to LDAP server
						m_oConn.Connect(m_sServerIp, int.Parse(m_sServerPort));

						// Authenticate
						m_oConn.Bind(m_sUserDn, m_sPasswd);

						// A CONNECT_ERROR during the check reconnects with the same credentials
						// and checks again.
						return prvCheckUser();
					}

				}
				throw new System.Exception(CConstant.getErrorMsg(ldapEx.ResultCode) + "\r\n" + ldapEx.LdapErrorMessage);
			}		
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Get RdnName from given DN.
		/// </summary>
		/// <param name="sDn"></param>
		/// <returns></returns>
		private string prvGetRdn(string sDn)
		{
			// Returns everything before the first comma, e.g. ou=Sales from ou=Sales,dc=example. A
			// DN with no comma gives -1 here, and Substring then throws
			// ArgumentOutOfRangeException.
			int nComma = sDn.IndexOf(",");
			
			return sDn.Substring(0,nComma); 	
		}

		#endregion

		/// <summary>
		/// encode XML Value
		/// </summary>
		/// <param name="sValue"></param>
		/// <returns></returns>
		public string encodeXml(string sValue)
		{
			// Replaces the five XML special characters with entity references and copies every
			// other character unchanged. For example, a<b & "c" becomes a&lt;b &amp;
			// &quot;c&quot;. A null sValue throws NullReferenceException at Length.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for(int i = 0; i < sValue.Length; ++i)
			{
				switch(sValue[i])
				{
					case '&': sb.Append("&amp;").ToString();   break;
					case '<': sb.Append("&lt;").ToString();    break;
					case '>': sb.Append("&gt;").ToString();    break;
					case '\'': sb.Append("&apos;").ToString(); break;
					case '"': sb.Append("&quot;").ToString();  break;
					default: sb.Append(sValue[i]).ToString(); break;
				}
			}
			return sb.ToString();
		}
	}
}
