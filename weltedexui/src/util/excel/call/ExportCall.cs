/*
 * Exports call-service configuration from the directory into an Excel workbook, one worksheet per
 * object kind. Every public export follows the same path: it adds a sheet, writes a bold header
 * row, names the sheet, searches under a directory path through the Ldap of the stored server
 * node, turns each entry's attributes into one row, reports progress to the ExcelExportImport form
 * and finally advances its category progress. Tag ids stored on an entry (partition, call class,
 * rule, group, pool) are mostly turned into readable names with Common.LoadNameForProperty, one
 * directory read per id. Two row schemes are used: earlier exports claim the next row before
 * reading an entry, while the group and service exports from the hunt group on write at row 2 and
 * advance only after a full write. The private helpers at the end each read a single entry by DN.
 * The TRACE define keeps the Trace.WriteLine calls in this file compiled in, since those calls are
 * conditional on that symbol.
 */
#define TRACE

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using System.ComponentModel;
using System.Diagnostics;
using static weltedex.debug.DebugView;
using weltedex.ldap;
using weltedex.share;
using weltedex.comm;
using weltedex.debug;

namespace weltedex.ui.util.excel.call
{
	/// <summary>
	/// Export Class for Call Service component
	/// </summary>
	public class ExportCall
	{
        /// <summary>
        /// In this class PARTITION serves only as a sheet name; each of the other constants names
        /// its sheet and is also passed to updateProgress as the progress label. Excel sheet names
        /// must be unique within a workbook, so running the same export twice on one workbook makes
        /// the rename throw outside the per-entry catch.
        /// </summary>
        public const string PARTITION = "partition";
        public const string PICKUP_GROUP = "pickup group";
        public const string PARK_GROUP = "park group";
        public const string PARK_ADDRESS_POOL = "park address pool";
        public const string HUNT_GROUP = "hunt group";
        public const string MUSIC_AND_ANNOUNCE = "music announce";
        public const string AUTO_ATTENDANT = "auto attendant";
        public const string VOICE_MAIL = "voice mail";
        public const string IVR_SERVICE = "ivr service";
        /// <summary>
        /// The only instance state: every export and helper casts its DS to DServer and reads
        /// through that Ldap, so a node whose DS is not a DServer fails on the first directory call
        /// of any method.
        /// </summary>
        private MenuNode m_oServerNode = null;

		/// <summary>
		/// Keeps the server node whose DS is cast to DServer on every directory call; each export
		/// reads through its Ldap.
		/// </summary>
		public ExportCall(MenuNode oServerNode)
		{
            // No check is made here; a null node only fails later, with a NullReferenceException,
            // when an export first reads m_oServerNode.DS.
            m_oServerNode = oServerNode;
		}

        //
        // Export Address data
        //
        public void exportAddress(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // Start and end markers for this export go to DebugView.Debug, while the per-entry
            // line near the end of the loop goes to Trace; the other exports here use Trace for
            // their markers.
            DebugView.Debug.println("################### " + "exportAddress Start");

            // Worksheets.Add inserts a new sheet before the active one and makes it active.
            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            // ActiveSheet is read back right after Add, which has just made the new sheet active,
            // so oWS still refers to it; the lookup by name on the next line fetches that same
            // sheet once more.
            oWS = (Excel.Worksheet)oWB.ActiveSheet;
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            // Header positions must stay in step with the data writes at the end of the loop:
            // column 1 is the tag, column 41 the on-hold callback, and each header sits over the
            // value written at the same column number.
            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "PhoneNum";
            oWS.Cells[1, 3] = "PickUpGroup";
            oWS.Cells[1, 4] = "ParkGroup";
            oWS.Cells[1, 5] = "FwdUnConditional";
            oWS.Cells[1, 6] = "FwdBusy";
            oWS.Cells[1, 7] = "FwdNoAnswer";
            oWS.Cells[1, 8] = "CallWaiting";
            oWS.Cells[1, 9] = "MultiGroupCall";
            oWS.Cells[1, 10] = "PhoneDesc";
            oWS.Cells[1, 11] = "CallingPartyPresentation";
            oWS.Cells[1, 12] = "CallerIDDN";
            oWS.Cells[1, 13] = "CallPriority";
            oWS.Cells[1, 14] = "PartitionAccessList";
            oWS.Cells[1, 15] = "Partition";
            oWS.Cells[1, 16] = "Emergency";
            oWS.Cells[1, 17] = "TransferFailMode";
            oWS.Cells[1, 18] = "TransferCallBackTime";
            // AAR Support
            oWS.Cells[1, 19] = "AARGroup";
            oWS.Cells[1, 20] = "ExternalPhoneNum";
            // Anywhere
            oWS.Cells[1, 21] = "SimutaneousCall";
            oWS.Cells[1, 22] = "IsAbsence";
            // Media Preference
            oWS.Cells[1, 23] = "RBT";
            oWS.Cells[1, 24] = "MoH";
            oWS.Cells[1, 25] = "CID";
            oWS.Cells[1, 26] = "RBTMode";
            oWS.Cells[1, 27] = "MoHMode";
            oWS.Cells[1, 28] = "CIDMode";
            oWS.Cells[1, 29] = "RBTEnable";
            oWS.Cells[1, 30] = "MoHEnable";
            oWS.Cells[1, 31] = "CIDEnable";
            oWS.Cells[1, 32] = "MediaFile";
            oWS.Cells[1, 33] = "Schedule";
            // Media Address Pool
            oWS.Cells[1,34] = "AddressPool";
            // UMS Preference
            oWS.Cells[1,35] = "MailPath";
            oWS.Cells[1,36] = "UsePersonal";
            oWS.Cells[1,37] = "UMSProps";
            // Extension
            oWS.Cells[1,38] = "ConnectedPartyPres";
            oWS.Cells[1,39] = "CallerIDName";
            oWS.Cells[1,40] = "AutoPickup";
            oWS.Cells[1,41] = "OnHoldCallBack";
            // "A1" to "AO1" spans the 41 header columns. AO is column 41 (26 + 15). If a column is
            // added, this range must grow with it.
            oWS.get_Range("A1", "AO1").Font.Bold = true;
            // The sheet is renamed only after the headers are in place; the rename throws if the
            // workbook already has a sheet called "phone num", and that exception reaches the
            // caller because it is outside the loop's catch.
            oWS.Name = "phone num";
            // Row 1 holds headers. The index is raised before each entry is written, so the first
            // entry goes to row 2.
            int index = 1;

            // These 38 row fields are declared once for the whole method and reset on every pass;
            // each holds the text of one cell for the entry being processed.
            String tag = "";
            String cmatAddressString = "";
            String description = "";
            String pgName = "";
            String parkGname = "";
            String descUnconn = "";
            String descBusy = "";
            String descNoAns = "";
            String callWaiting = "";
            String callClass = "";
            String cmatIsUseCallWaiting = "";
            String cmatCIDShowT = "";
            String cmatMyCID = "";
            String cmatCallPriority = "";
            String cmatIsEmergency = "";
            String transferFailMode = "";
            String transferCallBackTime = "";
            String partition = "";
            String aarId = "";
            String extPhoneNum = "";
            String simulCall = "";
            String isAbsence = "";
            String rbt = "";
            String moh = "";
            String cid = "";
            String rbtMode = "";
            String mohMode = "";
            String cidMode = "";
            String rbtEnable = "";
            String mohEnable = "";
            String cidEnable = "";
            String addrPool = "";
            String mailPath = "";
            String usePersonal = "";
            String umsProps = "";
            String connPartyPres = "";
            String cid_name = "";
            String apkUp = "";
            String onHoldCB = "";

            // descValue is reused for the three forwarding cells one after another, while
            // mediaList and scheduleList collect the comma-joined multi-valued media attributes.
            StringBuilder descValue = new StringBuilder();
            StringBuilder mediaList = new StringBuilder();
            StringBuilder scheduleList = new StringBuilder();

            // Attribute values list for serach.
            string filter = "(&(cmatAddressT=5)(objectClass=cmocAddress))";
			((DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(false);
            // With the size limit turned off just before this call, the search can return every
            // phone number entry; the finally block below turns the limit back on once the loop
            // ends, whether it ends normally or by an exception.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(filter, Common.GetSearchBaseDnText(Common.PATH_PHONE_NUM));

			// This try has no catch: it exists only so the finally restores the search limit,
			// while per-entry errors are caught inside the loop.
			try{
				// Entry i ends up on row i + 2, because index starts at 1 and is raised once per
				// entry; for example the tenth entry (i = 9) is on row 11, whether or not earlier
				// entries failed.
				for ( int i = 0; i < clist.Count; i++ )
				{
					try
					{
						// Every field is reset at the top of each entry. A missing attribute then
						// leaves an empty cell instead of the previous entry's value.
						tag = "";
						cmatAddressString = "";
						description = "";
						pgName = "";
						parkGname = "";
						descUnconn = "";
						descBusy = "";
						descNoAns = "";
						callWaiting = "";
						callClass = "";
						cmatIsUseCallWaiting = "";
						cmatCIDShowT = "";
						cmatMyCID = "";
						cmatCallPriority = "";
						cmatIsEmergency = "";
						transferFailMode = "";
						transferCallBackTime = "";
						partition = "";
						aarId = "";
						extPhoneNum = "";
						simulCall = "";
						isAbsence = "";
						rbt = "";
						moh = "";
						cid = "";
						rbtMode = "";
						mohMode = "";
						cidMode = "";
						rbtEnable = "";
						mohEnable = "";
						cidEnable = "";
						addrPool = "";
						mailPath = "";
						usePersonal = "";
						umsProps = "";
						connPartyPres = "";
						cid_name = "";
						apkUp = "";
						onHoldCB = "";

						// The reused builders are cleared the same way, because they carry text
						// across loop passes.
						descValue.Remove(0,descValue.Length);
						mediaList.Remove(0,mediaList.Length);
						scheduleList.Remove(0,scheduleList.Length);

						// The index is raised before any step that can throw. An entry that fails
						// part way leaves a blank or partly filled row, and the next entry still
						// gets its own row.
						index++;
						// A result item that is not a CLdapEntry makes this cast throw; since the
						// row was already claimed, that row stays blank.
						CLdapEntry cEntry = (CLdapEntry) clist[i];

						// Optional attributes all follow one pattern: ContainsKey, then a cast to
						// CAttribute and a read of Value; an absent attribute keeps the empty
						// string set at the top of the pass, so its cell is written empty.
						if(cEntry.Attributes.ContainsKey("cmatTag"))
						{
							tag = ((CAttribute) cEntry.Attributes["cmatTag"]).Value;
						}

						if(cEntry.Attributes.ContainsKey("cmatAddressString"))
						{
							cmatAddressString = ((CAttribute) cEntry.Attributes["cmatAddressString"]).Value;
						}

						// description
						if(cEntry.Attributes.ContainsKey("description"))
						{
							description = ((CAttribute) cEntry.Attributes["description"]).Value;
						}

						// IsUseCallWaiting
						if(cEntry.Attributes.ContainsKey("cmatIsUseCallWaiting"))
						{
							cmatIsUseCallWaiting = ((CAttribute) cEntry.Attributes["cmatIsUseCallWaiting"]).Value;
						}

						// Despite the field name, this value is written to column 9, headed
						// MultiGroupCall, while the CallWaiting column (8) takes
						// cmatIsUseCallWaiting.
						if(cEntry.Attributes.ContainsKey("cmatIsViewPGList"))
						{
							callWaiting = ((CAttribute) cEntry.Attributes["cmatIsViewPGList"]).Value;
						}

						// CIDShowType
						if(cEntry.Attributes.ContainsKey("cmatCIDShowT"))
						{
							// The caller-ID show type lands in column 11,
							// CallingPartyPresentation, written as it is stored.
							cmatCIDShowT = ((CAttribute) cEntry.Attributes["cmatCIDShowT"]).Value;
						}

						// CurMyCID
						if(cEntry.Attributes.ContainsKey("cmatMyCID"))
						{
							// The caller-ID number goes to column 12, CallerIDDN, and is written
							// through makeExcelTextData so a number with a leading zero keeps it.
							cmatMyCID =  ((CAttribute) cEntry.Attributes["cmatMyCID"]).Value;
						}

						if(cEntry.Attributes.ContainsKey("cmatCallPriority"))
						{
							// The value is parsed and re-formatted to strip leading zeros or a
							// sign, for example "007" becomes "7". A non-numeric value throws, and
							// this whole entry is lost to the per-entry catch.
							cmatCallPriority = int.Parse(((CAttribute) cEntry.Attributes["cmatCallPriority"]).Value).ToString();
						}

						if(cEntry.Attributes.ContainsKey("cmatIsEmergency"))
						{
							// Stored as it is, without the uppercasing the translation pattern
							// export applies to its emergency flag; it lands in column 16.
							cmatIsEmergency =  ((CAttribute) cEntry.Attributes["cmatIsEmergency"]).Value;
						}

						// PickupGroupName
						if(cEntry.Attributes.ContainsKey("cmatPickupGroupId"))
						{
							string value =  ((CAttribute) cEntry.Attributes["cmatPickupGroupId"]).Value;
							// The stored id is a cmatTag under the pickup group path. The cell
							// shows that object's cn instead of the raw id.
							pgName = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_PICKUPGROUPS);
						}

						// ParkGroupName
						if(cEntry.Attributes.ContainsKey("cmatParkGroupId"))
						{
							string value =  ((CAttribute) cEntry.Attributes["cmatParkGroupId"]).Value;
							// Same tag-to-cn lookup as for pickup groups, but under the park group
							// path; the name goes to column 4, ParkGroup.
							parkGname = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_PARKGROUPS);
						}

						if(cEntry.Attributes.ContainsKey("cmatCallClassId"))
						{
							string value =  ((CAttribute) cEntry.Attributes["cmatCallClassId"]).Value;
							// The call class cn goes to column 14, headed PartitionAccessList; the
							// partition access list export reads call-class objects too, so the
							// names in this column match the Name column of that sheet.
							callClass = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_CALLCLASSES);
						}

						if(cEntry.Attributes.ContainsKey("cmatPartitionId"))
						{
							string value =  ((CAttribute) cEntry.Attributes["cmatPartitionId"]).Value;
							// The lookup turns the stored partition tag into the partition's cn
							// for the sheet.
							partition = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_PARTITIONS);
						}

						// cmatForwards holds '&'-separated key=value pairs. Three cells are built
						// from it, for unconditional, busy and no-answer forwarding.
						if(cEntry.Attributes.ContainsKey("cmatForwards"))
						{
							// cmatForwards is split on '&' into key=value items and GetKeyByValue
							// fetches the value under a key; the code below treats an empty result
							// as an absent key.
							string cmatForwards =  ((CAttribute) cEntry.Attributes["cmatForwards"]).Value;
							CAttributeTokenizer oToken = new CAttributeTokenizer(cmatForwards, "&");
							String all = oToken.GetKeyByValue("all", "=");
							String busy = oToken.GetKeyByValue("busy", "=");
							String noanswer = oToken.GetKeyByValue("noanswer", "=");
							String vmail = oToken.GetKeyByValue("vmail", "=");
							// Each forward destination is split on '/'. Only the first two parts
							// are used below: the first part uppercased, the second defaulting to
							// "-1" when empty.
							String[] forwardAll = oToken.GetValueByList(all, "/");
							String[] forwardBusy = oToken.GetValueByList(busy, "/");
							String[] forwardNoAnswer = oToken.GetValueByList(noanswer, "/");

							String sDest = "";
							String sTmp = "";

							// The cell format is part0/part1/callclass/vmail, with "-1" standing
							// for an unset part or call class. For example, parts "tel" and ""
							// with no ccid and vmail "t/" give "TEL/-1/-1/T".
							descValue.Remove(0,descValue.Length);

							// Only parts 0 and 1 reach the cell; a destination split into three
							// parts such as "sip", "200" and "x" gives "SIP/200/" from this loop,
							// and a destination with a single part gives just its uppercased first
							// part and a slash.
							for (int j=0;j<forwardAll.Length;j++)
							{
								sTmp = "";
								sTmp = forwardAll[j];

								if (j == 0)
								{
									sTmp = sTmp.ToUpper();
									descValue.Append( sTmp + "/");
								}
								else if (j == 1)
								{
									if(sTmp == "")
										sTmp = "-1";
									descValue.Append( sTmp + "/");
								}
							}
							//
							sDest = "";
							// The call-class key is the forward type with ".ccid" appended, so the
							// unconditional, busy and no-answer cells each read their own class.
							sDest = oToken.GetKeyByValue("all.ccid", "=");
							// A ccid is stored as a call-class tag and is written as that class's
							// cn. With no ccid, "-1" keeps the slash positions stable.
							if (sDest.CompareTo("") != 0)
							{
								sTmp = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", sDest, "cn", Common.PATH_CALLCLASSES);
								descValue.Append( sTmp + "/");
							}
							else
							{
								descValue.Append("-1/");
							}
							//
							sDest = "";
							// For the unconditional and busy cells the vmail flag is the last
							// field, with no slash after it; a stored "t" is written as "T", and
							// an empty value leaves the cell ending in a slash.
							sDest = oToken.GetKeyByValue("all.vmail", "=");
							// Slashes are removed from the vmail value because '/' is the field
							// separator in this cell.
							sDest = sDest.Replace("/", "");
							sDest = sDest.ToUpper();
							descValue.Append(sDest);

							// If the parts are empty, the builder still holds "-1/" from the
							// call-class step. So this check always passes once cmatForwards
							// exists.
							if(descValue.Length > 0)
							{
								descUnconn = descValue.ToString();
							}

							//
							sDest = "";
							sTmp = "";

							// The builder is emptied before the busy cell is built; the busy cell
							// has the same four-field layout, driven by the busy, busy.ccid and
							// busy.vmail keys.
							descValue.Remove(0,descValue.Length);

							for (int j=0;j<forwardBusy.Length;j++)
							{
								sTmp = "";
								sTmp = forwardBusy[j];

								if (j == 0)
								{
									sTmp = sTmp.ToUpper();
									descValue.Append( sTmp + "/");
								}
								else if (j == 1)
								{
									if(sTmp == "")
										sTmp = "-1";
									descValue.Append( sTmp + "/");
								}
							}
							sDest = "";
							sDest = oToken.GetKeyByValue("busy.ccid", "=");
							if (sDest.CompareTo("") != 0)
							{
								sTmp = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", sDest, "cn", Common.PATH_CALLCLASSES);
								descValue.Append( sTmp + "/");
							}
							else
							{
								descValue.Append("-1/");
							}
							sDest = "";
							sDest = oToken.GetKeyByValue("busy.vmail", "=");
							sDest = sDest.Replace("/", "");
							sDest = sDest.ToUpper();
							descValue.Append(sDest);

							if(descValue.Length > 0)
							{
								descBusy = descValue.ToString();
							}

							//
							sDest = "";
							sTmp = "";

							// Emptied again for the no-answer cell, which reuses the same part,
							// class and vmail steps before its two timeout fields are added.
							descValue.Remove(0,descValue.Length);

							for (int j=0;j<forwardNoAnswer.Length;j++)
							{
								sTmp = "";
								sTmp = forwardNoAnswer[j];

								if (j == 0)
								{
									sTmp = sTmp.ToUpper();
									descValue.Append( sTmp + "/");
								}
								else if (j == 1)
								{
									if(sTmp == "")
										sTmp = "-1";
									descValue.Append( sTmp + "/");
								}
							}
							sDest = "";
							sDest = oToken.GetKeyByValue("noanswer.ccid", "=");
							if (sDest.CompareTo("") != 0)
							{
								sTmp = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", sDest, "cn", Common.PATH_CALLCLASSES);
								descValue.Append( sTmp + "/");
							}
							else
							{
								descValue.Append("-1/");
							}
							sDest = "";
							sDest = oToken.GetKeyByValue("noanswer.vmail", "=");
							sDest = sDest.Replace("/", "");
							sDest = sDest.ToUpper();
							// The no-answer cell adds two more fields: the timeout enable flag
							// (default "FALSE") and the timeout (default "-1"). That makes six
							// '/'-separated fields instead of four.
							descValue.Append(sDest + "/");
							// A worked case: parts "tel" and "100", no ccid, vmail "f", enable
							// "true" and timeout "20" give "TEL/100/-1/F/true/20"; note that the
							// enable flag is not uppercased, unlike the vmail field.
							String IsNoAnswerTimeoutEnable = oToken.GetKeyByValue("noanswer.timeout.enable", "=");
							if (IsNoAnswerTimeoutEnable == "") IsNoAnswerTimeoutEnable = "FALSE";
							descValue.Append(IsNoAnswerTimeoutEnable + "/");
							String NoAnswerTimeout = oToken.GetKeyByValue("noanswer.timeout", "=");
							if (NoAnswerTimeout == "") NoAnswerTimeout = "-1";
							descValue.Append(NoAnswerTimeout);
							if(descValue.Length > 0)
							{
								descNoAns = descValue.ToString();
							}

						}

						// for trans
						if( cEntry.Attributes.ContainsKey("cmatProps") )
						{
							// CAttributeToken gets the whole cmatProps text and exposes its keys
							// through Name; each key that is found is copied with ToString, and a
							// missing key leaves its field empty.
							string props = ((CAttribute) cEntry.Attributes["cmatProps"]).Value;
							CAttributeToken oCAttributeToken = new CAttributeToken(props);

							//1. trans fail mode
							if( oCAttributeToken.Name.ContainsKey("trans.fail.mode") )
							{
								// The transfer fail mode and the callback timer (next block) are
								// written as stored to columns 17 and 18.
								transferFailMode = oCAttributeToken.Name["trans.fail.mode"].ToString();
							}

							//2. trans timer
							if( oCAttributeToken.Name.ContainsKey("trans.timer") )
							{
								transferCallBackTime = oCAttributeToken.Name["trans.timer"].ToString();
							}

							// 3. AllowSimultaneousCall
							if( oCAttributeToken.Name.ContainsKey("allow.simul.call") )
							{
								// Flag-like values are uppercased so the sheet shows them in one
								// consistent case.
								simulCall = oCAttributeToken.Name["allow.simul.call"].ToString().ToUpper();
							}

							// 4. Connected Party Presentation
							if( oCAttributeToken.Name.ContainsKey("conn.presen.type") )
							{
								// The connected party presentation and the fixed caller name are
								// copied without case change, unlike the flag-like simul.call,
								// auto.pickup and onhold.callback values.
								connPartyPres = oCAttributeToken.Name["conn.presen.type"].ToString();
							}

							// 5. Caller ID Name
							if( oCAttributeToken.Name.ContainsKey("fixed.username") )
							{
								cid_name = oCAttributeToken.Name["fixed.username"].ToString();
							}

							// 6. Auto Pickup
							if( oCAttributeToken.Name.ContainsKey("auto.pickup") )
							{
								apkUp = oCAttributeToken.Name["auto.pickup"].ToString().ToUpper();
							}

							// 7. On Hold Call Back
							if( oCAttributeToken.Name.ContainsKey("onhold.callback") )
							{
								onHoldCB = oCAttributeToken.Name["onhold.callback"].ToString().ToUpper();
							}
						}

						if(cEntry.Attributes.ContainsKey("cmatAARId"))
						{
							string value =  ((CAttribute) cEntry.Attributes["cmatAARId"]).Value;
							// The AAR group tag is resolved to its cn under the AAR path and
							// written to column 19, AARGroup.
							aarId = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_AAR);
						}

						// The same lookup as above, done again. The result is identical, so only
						// one of the two blocks decides column 14.
						if(cEntry.Attributes.ContainsKey("cmatCallClassId"))
						{
							string value =  ((CAttribute) cEntry.Attributes["cmatCallClassId"]).Value;
							callClass = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_CALLCLASSES);
						}

						if(cEntry.Attributes.ContainsKey("cmatExtPhoneNumber"))
						{
							// The external phone number goes to column 20 through
							// makeExcelTextData, so it stays text in the sheet.
							extPhoneNum =  ((CAttribute) cEntry.Attributes["cmatExtPhoneNumber"]).Value;
						}

						//for Anywhere
						// 1. IsAbsence
						if( cEntry.Attributes.ContainsKey("cmatIsAbsence") )
						{
							isAbsence = ((CAttribute) cEntry.Attributes["cmatIsAbsence"]).Value;
						}

						// for Media Preference
						// 1. RBT
						if( cEntry.Attributes.ContainsKey("mdatRBT") )
						{
							// The nine media preference values (tone, hold music and caller-ID,
							// each with mode and enable) are copied as stored and written as text
							// to columns 23 to 31.
							rbt = ((CAttribute) cEntry.Attributes["mdatRBT"]).Value;
						}

						// 2. MOH
						if( cEntry.Attributes.ContainsKey("mdatMoH") )
						{
							moh = ((CAttribute) cEntry.Attributes["mdatMoH"]).Value;
						}

                        // 3. CID
                        if (cEntry.Attributes.ContainsKey("mdatCID"))
						{
							cid = ((CAttribute) cEntry.Attributes["mdatCID"]).Value;
						}

						// 	4. RBTMode
						if( cEntry.Attributes.ContainsKey("mdatRBTMode") )
						{
							rbtMode = ((CAttribute) cEntry.Attributes["mdatRBTMode"]).Value;
						}

						// 5. MoHMode
						if( cEntry.Attributes.ContainsKey("mdatMoHMode") )
						{
							mohMode = ((CAttribute) cEntry.Attributes["mdatMoHMode"]).Value;
						}

						// 6. CIDMode
						if( cEntry.Attributes.ContainsKey("mdatCIDMode") )
						{
							cidMode = ((CAttribute) cEntry.Attributes["mdatCIDMode"]).Value;
						}

						// 7. RBTEnable
						if( cEntry.Attributes.ContainsKey("mdatRBTEnable") )
						{
							rbtEnable = ((CAttribute) cEntry.Attributes["mdatRBTEnable"]).Value;
						}

						// 8. MohEnable
						if( cEntry.Attributes.ContainsKey("mdatMoHEnable") )
						{
							mohEnable = ((CAttribute) cEntry.Attributes["mdatMoHEnable"]).Value;
						}

						// 9. CIDEnable
						if( cEntry.Attributes.ContainsKey("mdatCIDEnable") )
						{
							cidEnable = ((CAttribute) cEntry.Attributes["mdatCIDEnable"]).Value;
						}

						// 10. MediaFile
						if( cEntry.Attributes.ContainsKey("mdatMediaFile") )
						{
							// Multi-valued attributes are joined with ',' into one cell, for
							// example values "a" and "b" give "a,b".
							mediaList.Remove(0,mediaList.Length);
							ArrayList mediaValue = ((CAttribute) cEntry.Attributes["mdatMediaFile"]).getValues();
							for( int j = 0; j < mediaValue.Count; j++ )
							{
								if(mediaList.Length > 0)
								{
									mediaList.Append(",");
								}

								mediaList.Append(mediaValue[j].ToString());
							}
						}

						// 11. Schedule
						if( cEntry.Attributes.ContainsKey("mdatSchedule") )
						{
							scheduleList.Remove(0,scheduleList.Length);
							// Same comma join as the media file list; an attribute that is present
							// but has no values leaves the cell empty.
							ArrayList scheduleValue = ((CAttribute) cEntry.Attributes["mdatSchedule"]).getValues();
							for( int j = 0; j < scheduleValue.Count; j++ )
							{
								if(scheduleList.Length > 0)
								{
									scheduleList.Append(",");
								}

								scheduleList.Append(scheduleValue[j].ToString());
							}
						}

						// Media Address Pool
						if(cEntry.Attributes.ContainsKey("cmatAddrPoolId"))
						{
							string value =  ((CAttribute) cEntry.Attributes["cmatAddrPoolId"]).Value;
							// The media address pool tag is resolved under the media address pool
							// path, the same path the hunt group and park pool exports use for
							// their pools.
							addrPool = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_MEDIA_ADDRESSPOOL);
						}

						// UMS Preference
						// 1. umatMailPath
						if( cEntry.Attributes.ContainsKey("umatMailPath") )
						{
							// The three UMS values are copied raw; umsProps keeps its original
							// '&'-separated text in column 37 rather than being split into cells.
							mailPath = ((CAttribute) cEntry.Attributes["umatMailPath"]).Value;
						}

						// 2. umatUsePersonal
						if( cEntry.Attributes.ContainsKey("umatUsePersonal") )
						{
							usePersonal = ((CAttribute) cEntry.Attributes["umatUsePersonal"]).Value;
						}

						// 3. umatProps
						if( cEntry.Attributes.ContainsKey("umatProps") )
						{
							umsProps = ((CAttribute) cEntry.Attributes["umatProps"]).Value;
						}

						// makeExcelTextData is used for columns that hold digit strings, so Excel
						// keeps them as text and does not turn them into numbers (for example,
						// dropping leading zeros). Plain columns are written as they are.
						oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
						oWS.Cells[index, 2] = ExcelCommon.makeExcelTextData(cmatAddressString);
						// Resolved names and flag text from here to column 19 go in without the
						// text wrapper, since they are names or short words rather than digit
						// strings.
						oWS.Cells[index, 3] = pgName;
						oWS.Cells[index, 4] = parkGname;
						// The three forwarding cells hold the '/'-separated strings built from
						// cmatForwards above; they stay empty when the entry has no cmatForwards.
						oWS.Cells[index, 5] = descUnconn;
						oWS.Cells[index, 6] = descBusy;
						oWS.Cells[index, 7] = descNoAns;
						oWS.Cells[index, 8] = cmatIsUseCallWaiting;
						oWS.Cells[index, 9] = callWaiting;
						oWS.Cells[index, 10] = description;
						oWS.Cells[index, 11] = cmatCIDShowT;
						oWS.Cells[index, 12] = ExcelCommon.makeExcelTextData(cmatMyCID);
						oWS.Cells[index, 13] = cmatCallPriority;
						oWS.Cells[index, 14] = callClass;
						oWS.Cells[index, 15] = partition;
						oWS.Cells[index, 16] = cmatIsEmergency;
						oWS.Cells[index, 17] = transferFailMode;
						oWS.Cells[index, 18] = transferCallBackTime;
						oWS.Cells[index, 19] = aarId;
						oWS.Cells[index, 20] = ExcelCommon.makeExcelTextData(extPhoneNum);
						oWS.Cells[index, 21] = simulCall;
						oWS.Cells[index, 22] = isAbsence;
						oWS.Cells[index, 23] = ExcelCommon.makeExcelTextData(rbt);
						oWS.Cells[index, 24] = ExcelCommon.makeExcelTextData(moh);
						oWS.Cells[index, 25] = ExcelCommon.makeExcelTextData(cid);
						oWS.Cells[index, 26] = ExcelCommon.makeExcelTextData(rbtMode);
						oWS.Cells[index, 27] = ExcelCommon.makeExcelTextData(mohMode);
						oWS.Cells[index, 28] = ExcelCommon.makeExcelTextData(cidMode);
						oWS.Cells[index, 29] = ExcelCommon.makeExcelTextData(rbtEnable);
						oWS.Cells[index, 30] = ExcelCommon.makeExcelTextData(mohEnable);
						oWS.Cells[index, 31] = ExcelCommon.makeExcelTextData(cidEnable);
						// The media file and schedule cells take the builders' current text, which
						// was cleared at the top of the pass, so an entry without those attributes
						// gets empty cells.
						oWS.Cells[index, 32] = mediaList.ToString();
						oWS.Cells[index, 33] = scheduleList.ToString();
						oWS.Cells[index, 34] = addrPool;
						oWS.Cells[index, 35] = mailPath;
						oWS.Cells[index, 36] = usePersonal;
						oWS.Cells[index, 37] = umsProps;
						oWS.Cells[index, 38] = connPartyPres;
						oWS.Cells[index, 39] = cid_name;
						oWS.Cells[index, 40] = apkUp;
						oWS.Cells[index, 41] = onHoldCB;

						// The per-entry trace line is written only after every cell of the row, so
						// an entry that throws earlier leaves no trace line, only the exception
						// log.
						Trace.WriteLine("###### Address cmatTag=" + tag + ", cmatAddressString=" + cmatAddressString);

						// Progress is reported for entries 0, 50, 100 and so on, to keep UI
						// updates rare on large result sets. The count passed is i + 1.
						if((i % 50) == 0)
						{
							oFrm.updateProgress("Data Export", "Address", clist.Count, i + 1, cEntry.getDn());
						}
					}
					catch(Exception oException)
					{
						// The exception is logged and shown through the form, then the loop goes
						// on to the next entry; the form's ExceptionMessageBox is called once for
						// each failing entry.
						DebugView.Debug.println(oException.ToString());
						oFrm.ExceptionMessageBox(oException);
					}
				}//for-end
			}
			finally{
				((DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(true);
			}

	        // Category progress moves forward once, after all entries, even if some of them
	        // failed.
	        oFrm.updateCategoryProgress("Export", "Call");
            // Reached after the finally block has turned the search limit back on.
            DebugView.Debug.println("################### " + "exportAddress End");
        }

        // Export Routing Pattern data
        public void exportRoutingPattern(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // From here on, start and end markers go through Trace.WriteLine, which the TRACE
            // define keeps active in this file.
            Trace.WriteLine("################### " + "exportRoutingPattern Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            // Here the sheet is fetched back by the name of the object Add returned, without
            // reading ActiveSheet first as the phone number export does.
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Pattern";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "Partition";
            oWS.Cells[1, 5] = "CalledNumberRule";
            oWS.Cells[1, 6] = "CallingNumberRule";
            oWS.Cells[1, 7] = "RoutingMode";
            oWS.Cells[1, 8] = "Emergency";
            oWS.Cells[1, 9] = "OutSideDialTone";
            oWS.Cells[1, 10] = "BlockThisPattern";
            oWS.Cells[1, 11] = "Trunk/RoutingList";
            oWS.Cells[1, 12] = "DisplayType";
            oWS.Cells[1, 13] = "DisplayValue";
            // AAR Support
            oWS.Cells[1, 14] = "AARGroup";
            // Anywhere
            oWS.Cells[1, 15] = "RemoteAnswer";
            oWS.Cells[1, 16] = "RemoteBusy";
            oWS.Cells[1, 17] = "RemoteService";

            // Q is the 17th column letter, matching the 17 headers above; the range has to grow if
            // a header is added.
            oWS.get_Range("A1", "Q1").Font.Bold = true;
            oWS.Name = "route pattern";
            // Row 1 is the header, and index is raised before each entry is read, so entry i ends
            // up on row i + 2.
            int index = 1;

            // These 17 fields map one-to-one to the 17 columns and are all reset at the top of
            // each pass.
            String tag = "";
            String pattern = "";
            String description = "";
            String partition = "";
            String cmatCalledNumberRule = "";
            String cmatCallingNumberRule = "";
            String cmatRoutingMode = "";
            String cmatIsEmergency = "";
            String outsideTone = "";
            String block = "";
            String trunk_routinglist = "";
            String displayType = "";
            String displayValue = "";
            String aarGroup = "";
            String onNoFirstAns = "";
            String onNoFirstBusy = "";
            String onNoFirstSvc = "";

            // A cmatAddressT value picks the kind of address. Each export filters on its own
            // value.
            string filter = "(&(cmatAddressT=6)(objectClass=cmocAddress))"; // 6: route pattern

            // This search does not turn off the size limit the way the phone number export does,
            // so a very large set may come back cut short.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(filter, Common.GetSearchBaseDnText(Common.PATH_ROUTE_PATTERN));
            for ( int i = 0; i < clist.Count; i++ ) {
				try{
                    tag = "";
					pattern = "";
					description = "";
					partition = "";
					cmatCalledNumberRule  = "";
					cmatCallingNumberRule = "";
					cmatRoutingMode  = "";
					cmatIsEmergency  = "";
					outsideTone  = "";
					block  = "";
					trunk_routinglist  = "";
					displayType  = "";
					displayValue  = "";
					aarGroup  = "";
					onNoFirstAns  = "";
					onNoFirstBusy  = "";
					onNoFirstSvc  = "";
					// The row is claimed before any attribute is read, so an entry that throws
					// leaves its row blank or partly filled and the next entry still gets a row of
					// its own.
					index++;

					CLdapEntry cEntry = (CLdapEntry)clist[i];

					// cmatTag
					if(cEntry.Attributes.ContainsKey("cmatTag"))
					{
						tag = ((CAttribute)cEntry.Attributes["cmatTag"]).Value;
					}

					// description
					if(cEntry.Attributes.ContainsKey("description"))
					{
						description=((CAttribute)cEntry.Attributes["description"]).Value;
					}

					// partition
					if(cEntry.Attributes.ContainsKey("cmatPartitionId"))
					{
						string value =  ((CAttribute) cEntry.Attributes["cmatPartitionId"]).Value;
						// The partition tag is turned into the partition cn for column 4, the same
						// lookup used by the phone number export.
						partition = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_PARTITIONS);
					}

					// RouteCalled
					if (cEntry.Attributes.ContainsKey("cmatTranslation")) {
                        // cmatTranslation holds '&'-separated key=value items, where "called" and
                        // "calling" carry translation rule tags.
                        string sTranslation = ((CAttribute)cEntry.Attributes["cmatTranslation"]).Value;
                        CAttributeTokenizer oRtCalled = new CAttributeTokenizer(sTranslation, "&");
						string translationCalled = oRtCalled.GetKeyByValue("called", "=");
						string translationCalling = oRtCalled.GetKeyByValue("calling", "=");

						// Translation rule ids of "" and "-1" both mean no rule. Only other ids
						// are resolved to a rule cn.
						if(translationCalled.CompareTo("")!=0 && translationCalled.CompareTo("-1")!=0)
							cmatCalledNumberRule = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", translationCalled, "cn", Common.PATH_TRANSLATION_RULES);

						// The calling rule is resolved the same way as the called rule above; it
						// lands in column 6, and the called rule in column 5.
						if(translationCalling.CompareTo("")!=0 && translationCalling.CompareTo("-1")!=0)
							cmatCallingNumberRule = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", translationCalling, "cn", Common.PATH_TRANSLATION_RULES);
                    }

					// cmatRouteModeT
					if(cEntry.Attributes.ContainsKey("cmatRouteModeT"))
					{
						// The stored mode is turned into the sheet's code: 1 gives "0" and 2 gives
						// "1". Any other number leaves the cell empty. Non-numeric text throws and
						// skips the entry.
						int routemode = int.Parse(((CAttribute)cEntry.Attributes["cmatRouteModeT"]).Value);
						// A worked case: a stored "2" gives "1" in column 7, a stored "1" gives
						// "0", and a stored "3" leaves the cell empty.
						if(routemode == 1)
						{
							cmatRoutingMode = "0"; //don't care
						}
						else if(routemode == 2)
						{
							cmatRoutingMode="1";
						}
					}

					// The address string becomes the Pattern column, written as text so a pattern
					// made only of digits is not turned into a number.
					if(cEntry.Attributes.ContainsKey("cmatAddressString"))
					{
						string addressString = ((CAttribute)cEntry.Attributes["cmatAddressString"]).Value;
						// pattern is always reset to empty before this point, so in practice the
						// address string is copied as it is.
						if(pattern.CompareTo("")==0)
						{
							pattern = addressString;
						}
						else
							pattern = pattern + addressString;
					}

					// cmatIsEmergency
					if(cEntry.Attributes.ContainsKey("cmatIsEmergency"))
					{
						// The emergency flag is written as stored, without case change.
						cmatIsEmergency = ((CAttribute)cEntry.Attributes["cmatIsEmergency"]).Value;
					}

					// cmatProps
					if(cEntry.Attributes.ContainsKey("cmatProps"))
					{
						String cmatProps = ((CAttribute)cEntry.Attributes["cmatProps"]).Value;
						CAttributeTokenizer oToken = new CAttributeTokenizer(cmatProps, "&");
						// Outside dial tone and block are uppercased, so a stored "true" is
						// written as "TRUE".
						outsideTone = oToken.GetKeyByValue("outside.tone", "=").ToUpper();
						block = oToken.GetKeyByValue("block", "=").ToUpper();

						// The display type is written as stored; the branches below compare it
						// with the lower-case words "cid" and "rule" exactly.
						displayType = oToken.GetKeyByValue("dis.type", "=");

						// The display value depends on dis.type. "cid" shows the entry's
						// cmatMyCID, "rule" shows the name of the translation rule in rule.value,
						// and any other type leaves it empty.
						if(displayType.CompareTo("cid")==0)
						{
							if(cEntry.Attributes.ContainsKey("cmatMyCID"))
							{
								displayValue = ((CAttribute)cEntry.Attributes["cmatMyCID"]).Value;
							}
						}
						else if(displayType.CompareTo("rule")==0)
						{
							// Unlike the translation ids above, rule.value is not checked for ""
							// or "-1" before the lookup, so the lookup runs with whatever value is
							// there.
							string value = oToken.GetKeyByValue("rule.value", "=");
							displayValue = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_TRANSLATION_RULES);
						}

						try
						{
							// for Anywhere
							// 1. OnNoAnswerRemoteDestinations
							onNoFirstAns = oToken.GetKeyByValue("remote.no.answer", "=");
							// 2. OnBusyRemoteDestinations
							onNoFirstBusy = oToken.GetKeyByValue("remote.no.busy", "=");
							// 3. OnNoServiceRemoteDestinations
							onNoFirstSvc = oToken.GetKeyByValue("remote.no.service", "=");
						}
						catch(Exception)
						{
							// If the remote keys throw, continue skips the row writes and the
							// progress update for this entry. Its row stays blank, because the
							// index has already been raised.
							continue;
						}
					}

					// A trunk id takes precedence over a routing list id. Trunks are named by
					// cmatOwnerName, routing lists by cn.
					if(cEntry.Attributes.ContainsKey("cmatTrunkId"))
					{
						// The trunk tag is resolved to cmatOwnerName under the trunk terminal
						// path, the same path the routing group export uses for its trunk list.
						string value =  ((CAttribute) cEntry.Attributes["cmatTrunkId"]).Value;
						trunk_routinglist = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cmatOwnerName", Common.PATH_TRUNK_TERMINAL);
					}
					else if(cEntry.Attributes.ContainsKey("cmatRoutingListId"))
					{
						string value =  ((CAttribute) cEntry.Attributes["cmatRoutingListId"]).Value;
						trunk_routinglist = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_ROUTING_LIST);
					}

					// AAR Support
					if(cEntry.Attributes.ContainsKey("cmatAARId"))
					{
						string value =  ((CAttribute) cEntry.Attributes["cmatAARId"]).Value;
						// The AAR group tag is resolved under the AAR path, as in the phone number
						// export.
						aarGroup = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_AAR);
					}

					// write date to data
					oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
					// The pattern is written as text for the same reason as the tag: it is a digit
					// string.
					oWS.Cells[index, 2] = ExcelCommon.makeExcelTextData(pattern);
					oWS.Cells[index, 3] = description;
					oWS.Cells[index, 4] = partition;
					oWS.Cells[index, 5] = cmatCalledNumberRule;
					oWS.Cells[index, 6] = cmatCallingNumberRule;
					oWS.Cells[index, 7] = cmatRoutingMode;
					oWS.Cells[index, 8] = cmatIsEmergency;
					oWS.Cells[index, 9] = outsideTone;
					oWS.Cells[index, 10] = block;
					oWS.Cells[index, 11] = trunk_routinglist;
					oWS.Cells[index, 12] = displayType;
					oWS.Cells[index, 13] = displayValue;
					oWS.Cells[index, 14] = aarGroup;
					oWS.Cells[index, 15] = onNoFirstAns;
					oWS.Cells[index, 16] = onNoFirstBusy;
					oWS.Cells[index, 17] = onNoFirstSvc;

					// Progress is reported for every entry here, not every 50th as in the phone
					// number export.
					oFrm.updateProgress("Data Export", "Routing Pattern", clist.Count, i + 1, cEntry.getDn());
				}catch(Exception oException) {
					Trace.WriteLine(oException.ToString());
					oFrm.ExceptionMessageBox(oException);
				}
			}//for-end

	        // Category progress moves once after the loop, whether or not any entry failed.
	        oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### " + "exportRoutingPattern End");
        }

        /// <summary>
        /// Builds the route filter sheet from cmocRFilter entries: the tag, name and description,
        /// the barred values joined with '/', and the call-class names joined with '/'.
        /// </summary>
        public void exportRoutingFilter(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm) {
            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "OutBoundCallBar";
            oWS.Cells[1, 5] = "CallClass";
            // E is the fifth column letter, matching the five headers.
            oWS.get_Range("A1", "E1").Font.Bold = true;
            oWS.Name = "route filter";
            int index = 1;

            String tag = "";
            String name = "";
            String description = "";
            // Both builders live for the whole method and are cleared at the top of each pass, so
            // one filter's lists never run into the next.
            StringBuilder sDeniedList = new StringBuilder();
            StringBuilder sDeniedAddressList = new StringBuilder();

            // Route filters are found by object class alone, with no cmatAddressT condition, under
            // the route filter path.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocRFilter)", Common.GetSearchBaseDnText(Common.PATH_ROUTEFILTER));
            for ( int i = 0; i < clist.Count; i++ ) {

				try{
					tag = "";
					name = "";
					description = "";
					// Clearing both builders here is what keeps a filter without cmatRFilter or
					// cmatCallClassId from showing the previous filter's lists.
					sDeniedList.Remove(0,sDeniedList.Length);
					sDeniedAddressList.Remove(0,sDeniedAddressList.Length);

					index++;

					CLdapEntry cEntry = (CLdapEntry)clist[i];
					// tag
					if(cEntry.Attributes.ContainsKey("cmatTag"))
					{
						tag = ((CAttribute)cEntry.Attributes["cmatTag"]).Value;
					}

					// name
					if(cEntry.Attributes.ContainsKey("cn"))
					{
						name = ((CAttribute)cEntry.Attributes["cn"]).Value;
					}

					// description
					if(cEntry.Attributes.ContainsKey("description"))
					{
						description=((CAttribute)cEntry.Attributes["description"]).Value;
					}

					if (cEntry.Attributes.ContainsKey("cmatRFilter"))
					{
						ArrayList lists = ((CAttribute) cEntry.Attributes["cmatRFilter"]).getValues();
						// The barred list starts with an apostrophe, so Excel treats the
						// '/'-joined values as text. Values are joined with no separator after the
						// last one, for example "'1/2/3".
						sDeniedList.Append("'");
						// The last value is appended bare and the others with a trailing slash; an
						// attribute present with no values gives a cell holding just the
						// apostrophe.
						for (int j=0;j<lists.Count;j++)
						{
							if (j == lists.Count - 1)
								sDeniedList.Append(lists[j]);
							else
								sDeniedList.Append(lists[j] + "/");
						}
					}

					if(cEntry.Attributes.ContainsKey("cmatCallClassId"))
					{
						// cmatCallClassId is read as a multi-valued list here, while other exports
						// read it as one value through Value.
						ArrayList lists = ((CAttribute) cEntry.Attributes["cmatCallClassId"]).getValues();

						// Call-class ids are resolved to names one by one and joined with '/'.
						for (int j=0;j<lists.Count;j++)
						{
							// Each call-class id costs one directory lookup, so a filter with many
							// classes makes as many reads.
							string value = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", lists[j].ToString(), "cn", Common.PATH_CALLCLASSES);

							if (j == lists.Count - 1)
								sDeniedAddressList.Append(value);
							else
								sDeniedAddressList.Append(value + "/");
						}
					}

					oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
					// The name and description go in unchanged; the barred list is not passed
					// through makeExcelTextData because it already starts with its own apostrophe.
					oWS.Cells[index, 2] = name;
					oWS.Cells[index, 3] = description;
					oWS.Cells[index, 4] = sDeniedList.ToString();
					oWS.Cells[index, 5] = sDeniedAddressList.ToString();

					// Progress is reported after each successful row, with the entry's DN as the
					// detail text.
					oFrm.updateProgress("Data Export", "Routing Filter", clist.Count, i + 1, cEntry.getDn());
				}catch(Exception oException) {
					Trace.WriteLine(oException.ToString());
					oFrm.ExceptionMessageBox(oException);
				}

			}//for-end

	        // The route filter export reports the "Call" category, like most exports in this
	        // class.
	        oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### " + "exportRoutingFilter End");
        }

        //[1] !!!!!!!!!!!!!!!!!!exportPartition!!!!!!!!!!!!!!!!!!
        public void exportPartition(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
		{
            // The partition sheet has three columns: tag, cn and description, all read directly
            // from the partition entry.
            Trace.WriteLine("################### " + "exportPartition Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.get_Range("A1", "C1").Font.Bold = true;
            // The sheet takes its name from the PARTITION constant; the other flat exports name
            // their sheet with string literals.
            oWS.Name = PARTITION;

            int index = 1;
            String tag = "";
            String name = "";
            String description = "";

			// All cmocPartition entries under the partitions path are exported, with no further
			// filter.
			ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS));

			for ( int i = 0; i < clist.Count; i++ ) {
				try{
					tag = "";
					name = "";
					description = "";
					// The row is claimed before any read, following the same scheme as the other
					// early exports.
					index++;

					CLdapEntry cEntry = (CLdapEntry)clist[i];

					// tag
					if(cEntry.Attributes.ContainsKey("cmatTag"))
					{
						tag = ((CAttribute)cEntry.Attributes["cmatTag"]).Value;
					}

					// name
					if(cEntry.Attributes.ContainsKey("cn"))
					{
						name = ((CAttribute)cEntry.Attributes["cn"]).Value;
					}

					// description
					if(cEntry.Attributes.ContainsKey("description"))
					{
						description=((CAttribute)cEntry.Attributes["description"]).Value;
					}

					// Only the tag is wrapped as text; a partition name made only of digits would
					// be stored by Excel as a number.
					oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
					oWS.Cells[index, 2] = name;
					oWS.Cells[index, 3] = description;

					// The progress detail is the DN of the entry just written.
					oFrm.updateProgress("Data Export", "Partition", clist.Count, i + 1, cEntry.getDn());
				}catch(Exception oException) {
					Trace.WriteLine(oException.ToString());
					oFrm.ExceptionMessageBox(oException);
				}
			}//for-end

	        oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### " + "exportPartition End");
        }


        //[23] !!!!!!!!!!!!!!!!!!exportPartitionAccessList!!!!!!!!!!!!!!!!!!
        public void exportPartitionAccessList(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The partition access list sheet has four columns; the fourth lists partition names
            // for each call class.
            Trace.WriteLine("################### " + "exportPartitionAccessList Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "PartitionList";

            oWS.get_Range("A1", "D1").Font.Bold = true;
            oWS.Name = "partition access list";
            int index = 1;

            String tag = "";
            String name = "";
            String description = "";
            String partition = "";

            // Despite its name, this builder collects partition names, joined with '/', for the
            // current call class.
            StringBuilder sb_callclass = new StringBuilder();

            // The partition access list sheet is built from call-class objects: each call class
            // carries a cmatPartitionList.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocCallClass)", Common.GetSearchBaseDnText(Common.PATH_CALLCLASSES));

            for ( int i = 0; i < clist.Count; i++ ) {
				try{
					tag = "";
					name = "";
					description = "";
					partition = "";
					// Cleared at the top of each pass, so a call class without cmatPartitionList
					// gets an empty fourth cell.
					sb_callclass.Remove(0,sb_callclass.Length);
					index++;

					CLdapEntry cEntry = (CLdapEntry)clist[i];

					// tag
					if(cEntry.Attributes.ContainsKey("cmatTag"))
					{
						// Only the first value of each attribute is read here. An attribute with
						// no values throws and skips the entry.
						tag = (string) ((CAttribute)cEntry.Attributes["cmatTag"]).getValues()[0];
					}

					// name
					if(cEntry.Attributes.ContainsKey("cn"))
					{
						// Each value read here is cast to string; a first value of another type
						// makes the cast throw and the entry is skipped.
						name = (string) ((CAttribute)cEntry.Attributes["cn"]).getValues()[0];
					}

					// description
					if(cEntry.Attributes.ContainsKey("description"))
					{
						description=(string) ((CAttribute)cEntry.Attributes["description"]).getValues()[0];
					}

					// value
					if(cEntry.Attributes.ContainsKey("cmatPartitionList"))
					{
						// Only the first value of cmatPartitionList is used; any further values of
						// the attribute are not exported.
						string id_cmatPartitionList = (string) ((CAttribute)cEntry.Attributes["cmatPartitionList"]).getValues()[0];

						// The stored list is '/'-separated partition tags. Each tag is resolved to
						// a cn and the names are joined with '/' again, keeping the same order.
						string[] lists = id_cmatPartitionList.Split('/');

						// Splitting an empty list gives one empty part, so a present but empty
						// cmatPartitionList still makes one lookup with an empty tag; "1//2" gives
						// three parts, the middle one empty.
						for (int j=0;j<lists.Length;j++)
						{
							// Each tag costs one lookup; for example, tags "3/7" whose partitions
							// are named "in" and "out" give the cell "in/out".
							partition = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", lists[j].ToString(), "cn", Common.PATH_PARTITIONS);

							if (j == lists.Length - 1)
								sb_callclass.Append(partition);
							else
								sb_callclass.Append(partition + "/");
						}
					}

					oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
					oWS.Cells[index, 2] = name;
					oWS.Cells[index, 3] = description;
					// The joined names are written without the text wrapper.
					oWS.Cells[index, 4] = sb_callclass.ToString();

					oFrm.updateProgress("Data Export", "Partition Access List", clist.Count, i + 1, cEntry.getDn());
				}catch(Exception oException) {
					Trace.WriteLine(oException.ToString());
					oFrm.ExceptionMessageBox(oException);
				}
			}//for-end

	        oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### " + "exportPartitionAccessList End");
        }

        public void exportTranslationRule(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The translation rule sheet lists each rule set with its in/out pairs joined into one
            // text cell.
            Trace.WriteLine("################### " + "exportTranslationRule Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "TranslationRule";

            oWS.get_Range("A1", "D1").Font.Bold = true;
            oWS.Name = "translation rule";
            int index = 1;

            String tag = "";
            String name = "";
            String description = "";
            // Holds the joined "in,out" pairs of the current rule set and is cleared at the top of
            // each pass.
            StringBuilder translation_rule = new StringBuilder();
            String value = "";

            // All cmocTranslationRuleSet entries under the translation rules path are exported.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocTranslationRuleSet)", Common.GetSearchBaseDnText(Common.PATH_TRANSLATION_RULES));

            for ( int i = 0; i < clist.Count; i++ ) {
				try{
					tag = "";
					name = "";
					description = "";
					value = "";
					translation_rule.Remove(0,translation_rule.Length);
					index++;

					CLdapEntry cEntry = (CLdapEntry)clist[i];

					// tag
					if(cEntry.Attributes.ContainsKey("cmatTag"))
					{
						// The tag, name and description here are read as the first element of
						// getValues, like in the partition access list export.
						tag = (string) ((CAttribute)cEntry.Attributes["cmatTag"]).getValues()[0];
					}

					// name
					if(cEntry.Attributes.ContainsKey("cn"))
					{
						name = (string) ((CAttribute)cEntry.Attributes["cn"]).getValues()[0];
					}

					// description
					if(cEntry.Attributes.ContainsKey("description"))
					{
						description=(string) ((CAttribute)cEntry.Attributes["description"]).getValues()[0];
					}

					// value
					if(cEntry.Attributes.ContainsKey("cmatTranslationRule"))
					{
						// Every value of cmatTranslationRule is one rule; their order in the list
						// gives their order in the cell.
						ArrayList lists = ((CAttribute)cEntry.Attributes["cmatTranslationRule"]).getValues();

						// Each rule value has the form in=…&out=… and becomes "in,out". An empty
						// or "-1" side becomes "-1", and rules are joined with '/', for example
						// "12,-1/3,4".
						for (int j=0;j<lists.Count;j++)
						{
							// Each rule value is cast to string before it is tokenized; a value of
							// another type throws and the rule set is skipped.
							value = (string)lists[j];

							CAttributeTokenizer oToken = new CAttributeTokenizer(value, "&");
							// values[0] holds the in side and values[1] the out side, and they are
							// written in that order with a comma between them.
							string[] values = new string[2];
							values[0] = oToken.GetKeyByValue("in", "=");
							values[1] = oToken.GetKeyByValue("out", "=");

							// Both branches apply the same defaults. They differ only in whether a
							// trailing '/' is added.
							if (j == lists.Count - 1)
							{
								if(values[0] == "" || values[0] == "-1")
									values[0] = "-1";

								if(values[1] == "" || values[1] == "-1")
									values[1] = "-1";

								translation_rule.Append(values[0] + "," + values[1]);
							}
							else
							{
								if(values[0] == "" || values[0] == "-1")
									values[0] = "-1";

								if(values[1] == "" || values[1] == "-1")
									values[1] = "-1";

								translation_rule.Append(values[0] + "," + values[1] + "/");
							}
						}
					}

					oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
					// Unlike the other sheets, the name is also written as text here, so a rule
					// set named only with digits keeps that form.
					oWS.Cells[index, 2] = ExcelCommon.makeExcelTextData(name);
					oWS.Cells[index, 3] = description;
					// The joined rules are written as text as well, so the cell keeps the exact
					// "in,out/in,out" string.
					oWS.Cells[index, 4] = ExcelCommon.makeExcelTextData(translation_rule.ToString());

					// The progress label here is "Number Translation Rule", not the sheet name.
					oFrm.updateProgress("Data Export", "Number Translation Rule", clist.Count, i + 1, cEntry.getDn());
				}catch(Exception oException) {
					Trace.WriteLine(oException.ToString());
					oFrm.ExceptionMessageBox(oException);
				}
			}//for-end

	        oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### " + "exportTranslationRule End");
        }

        // [15] !!!!!!!!!!!!!!!!!!exportRoutingList!!!!!!!!!!!!!!!!!!
        public void exportRoutingList(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The routing list sheet has the group list in column 4 and the three remote settings
            // in columns 5 to 7.
            Trace.WriteLine("################### " + "exportRoutingList Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "RoutingGroupList";

            // Anywhere
            oWS.Cells[1, 5] = "RemoteAnswer";
            oWS.Cells[1, 6] = "RemoteBusy";
            oWS.Cells[1, 7] = "RemoteService";

            oWS.get_Range("A1", "G1").Font.Bold = true;
            oWS.Name = "routing list";
            int index = 1;

            String tag = "";
            String name = "";
            String description = "";
            // Holds the "group,calling,called" items of the current list, joined with '/', and is
            // cleared at the top of each pass.
            StringBuilder rtGroupList = new StringBuilder();
            // Anywhere
            String onNoFirstAns = "";
            String onNoFirstBusy = "";
            String onNoFirstSvc = "";

            // All cmocRoutingList entries under the routing list path are exported.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocRoutingList)", Common.GetSearchBaseDnText(Common.PATH_ROUTING_LIST));

            for ( int i = 0; i < clist.Count; i++ ) {
				try{
					tag = "";
					name = "";
					description = "";
					onNoFirstAns = "";
					onNoFirstBusy = "";
					onNoFirstSvc = "";
					// Clearing the builder here keeps a list without cmatRoutingGroupList from
					// showing the previous list's groups.
					rtGroupList.Remove(0,rtGroupList.Length);
					index++;

					CLdapEntry cEntry = (CLdapEntry)clist[i];

					// tag
					if(cEntry.Attributes.ContainsKey("cmatTag"))
					{
						tag = ((CAttribute)cEntry.Attributes["cmatTag"]).Value;
					}

					// name
					if(cEntry.Attributes.ContainsKey("cn"))
					{
						name = ((CAttribute)cEntry.Attributes["cn"]).Value;
					}

					// description
					if(cEntry.Attributes.ContainsKey("description"))
					{
						description=((CAttribute)cEntry.Attributes["description"]).Value;
					}

					// apatProps
					if(cEntry.Attributes.ContainsKey("apatProps"))
					{
						// The variable keeps the name cmatProps, but it holds the apatProps value.
						String cmatProps = ((CAttribute)cEntry.Attributes["apatProps"]).Value;
						CAttributeTokenizer oToken = new CAttributeTokenizer(cmatProps, "&");
						// In this export the remote settings come from apatProps and are
						// uppercased. The routing pattern export reads them from cmatProps as they
						// are.
						onNoFirstAns = oToken.GetKeyByValue("remote.no.answer", "=").ToUpper();
						onNoFirstBusy = oToken.GetKeyByValue("remote.no.busy", "=").ToUpper();
						onNoFirstSvc = oToken.GetKeyByValue("remote.no.service", "=").ToUpper();
					}

					if (cEntry.Attributes.ContainsKey("cmatRoutingGroupList"))
					{
						// The whole group list is one '/'-separated value read through Value.
						string groupList = ((CAttribute)cEntry.Attributes["cmatRoutingGroupList"]).Value;

						string[] values;
						char[] chDelimiter = {'/'};
						// The group list is '/'-separated entries of the form
						// gid=…&calling=…&called=…. Empty parts between slashes are skipped.
						values = groupList.Split(chDelimiter);

						// If the list ends with a slash, the last part is empty and skipped, so
						// the item before it was already written with a trailing '/' and the cell
						// ends with one; for example "a/" gives "…,…,…/".
						for ( int j = 0; j < values.Length; j++ )
						{
							if(values[j].CompareTo("") != 0)
							{
								CAttributeTokenizer oToken = new CAttributeTokenizer( values[j], "&" );
								// The values are read in gid, calling, called order, and the cell
								// writes them in that same order.
								String groupId = oToken.GetKeyByValue("gid", "=");
								String statRuleId = oToken.GetKeyByValue("calling", "=");
								String endRuleId = oToken.GetKeyByValue("called", "=");

								// The group name is looked up even when gid is empty; what an
								// empty tag resolves to depends on LoadNameForProperty.
								String groupName = Common.LoadNameForProperty( ((DServer)m_oServerNode.DS).Ldap, "cmatTag", groupId, "cn", Common.PATH_ROUTING_GROUP );

								// Calling and called rule ids are resolved to names only when
								// present. An id that resolves to nothing ends up as an empty
								// string here.
								if ( statRuleId != "" ) statRuleId = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", statRuleId, "cn", Common.PATH_TRANSLATION_RULES);
								if ( endRuleId != "" ) endRuleId = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", endRuleId, "cn", Common.PATH_TRANSLATION_RULES);

								// For the last entry, both "" and "-1" become "-1". For earlier
								// entries only "" does. Each entry is written as
								// group,calling,called.
								if(j == values.Length - 1)
								{
									if(endRuleId == "" || endRuleId == "-1")
										endRuleId = "-1";

									if(statRuleId == "" || statRuleId == "-1")
										statRuleId = "-1";

									// A worked case: two groups named G1 and G2 with no rule ids
									// give "G1,-1,-1/G2,-1,-1".
									rtGroupList.Append( groupName + "," + statRuleId + "," + endRuleId );
								}
								else
								{
									if(endRuleId == "")
										endRuleId = "-1";

									if(statRuleId == "")
										statRuleId = "-1";

									rtGroupList.Append( groupName + "," + statRuleId + "," + endRuleId + "/");
								}
							}
						}
					}

					// write to Excel
					oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
					oWS.Cells[index, 2] = name;
					oWS.Cells[index, 3] = description;
					// The group list is written without the text wrapper.
					oWS.Cells[index, 4] = rtGroupList.ToString();
					oWS.Cells[index, 5] = onNoFirstAns;
					oWS.Cells[index, 6] = onNoFirstBusy;
					oWS.Cells[index, 7] = onNoFirstSvc;

					// Progress is reported per successful entry with its DN.
					oFrm.updateProgress("Data Export", "Routing List", clist.Count, i + 1, cEntry.getDn());
				}catch(Exception oException) {
					Trace.WriteLine(oException.ToString());
					oFrm.ExceptionMessageBox(oException);
				}
			}//for-end

	        oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### " + "exportRoutingList End");
        }

        public void exportRoutingGroup(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The routing group sheet has the trunk names in column 4.
            Trace.WriteLine("################### " + "exportRoutingGroup Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "TrunkDeviceList";

            oWS.get_Range("A1", "D1").Font.Bold = true;
            oWS.Name = "routing group";
            int index = 1;

            String tag = "";
            String name = "";
            String description = "";
            // Holds the trunk names of the current group and is cleared at the top of each pass.
            StringBuilder trunkDeviceList = new StringBuilder();

            // All cmocRoutingGroup entries under the routing group path are exported.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocRoutingGroup)", Common.GetSearchBaseDnText(Common.PATH_ROUTING_GROUP));
            for ( int i = 0; i < clist.Count; i++ ) {
				try{
					tag = "";
					name = "";
					description = "";
					trunkDeviceList.Remove(0,trunkDeviceList.Length);
					index++;

					CLdapEntry cEntry = (CLdapEntry)clist[i];

					// tag
					if(cEntry.Attributes.ContainsKey("cmatTag"))
					{
						tag = ((CAttribute)cEntry.Attributes["cmatTag"]).Value;
					}

					// name
					if(cEntry.Attributes.ContainsKey("cn"))
					{
						name = ((CAttribute)cEntry.Attributes["cn"]).Value;
					}

					// description
					if(cEntry.Attributes.ContainsKey("description"))
					{
						description=((CAttribute)cEntry.Attributes["description"]).Value;
					}

					if(cEntry.Attributes.ContainsKey("cmatTrunkList"))
					{
						string values = ((CAttribute)cEntry.Attributes["cmatTrunkList"]).Value;
						// Splitting on '/' gives the trunk tags in their stored order, and that
						// order is kept in the cell.
						string[] tempValue = values.Split('/');
						string trunkName = "";

						for (int j = 0; j < tempValue.Length; j++)
						{
							// Trunk tags are resolved to cmatOwnerName under the trunk terminal
							// path.
							trunkName = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", tempValue[j], "cmatOwnerName", Common.PATH_TRUNK_TERMINAL);

							// A trunk whose name comes back empty is left out, except in the last
							// position, where it is appended even when empty.
							if (j == tempValue.Length - 1)
								trunkDeviceList.Append(trunkName);
							else
							{
								// A worked case: tags "1/2/3" where only tag 2 resolves to "" give
								// "T1/T3"; if instead tag 3 resolves to "", the result is
								// "T1/T2/", ending in a slash.
								if(trunkName != "")
									trunkDeviceList.Append(trunkName + "/");
							}
						}
					}

					// write to Excel
					oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
					oWS.Cells[index, 2] = name;
					oWS.Cells[index, 3] = description;
					// The trunk list is written without the text wrapper.
					oWS.Cells[index, 4] = trunkDeviceList.ToString();

					oFrm.updateProgress("Data Export", "Routing Group", clist.Count, i + 1, cEntry.getDn());
				}catch(Exception oException) {
					Trace.WriteLine(oException.ToString());
					oFrm.ExceptionMessageBox(oException);
				}
			}//for-end

	        oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### " + "exportRoutingGroup End");
        }

        //[6] !!!!!!!!!!!!!!!!!!exportTranslationPattern!!!!!!!!!!!!!!!!!!
        public void exportTranslationPattern(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The translation pattern sheet has ten columns, and the search here runs before the
            // header is made bold and the sheet is named; that order has no effect on the result.
            Trace.WriteLine("################### " + "exportTranslationPattern Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "TranslationPattern";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "Partition";
            oWS.Cells[1, 5] = "PartitionAccessList";
            oWS.Cells[1, 6] = "CalledNumber";
            oWS.Cells[1, 7] = "CallingNumber";
            oWS.Cells[1, 8] = "OutsideDialTone";
            oWS.Cells[1, 9] = "Emergency";
            oWS.Cells[1, 10] = "BlockThisPattern";

            // Attribute values list for serach.
            string filter = "(&(objectClass=cmocAddress)(cmatAddressT=8))";

            // Translation patterns are cmocAddress entries with cmatAddressT=8 under the
            // translation pattern path.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(filter, Common.GetSearchBaseDnText(Common.PATH_TRANSLATION_PATTERN));

            oWS.get_Range("A1", "J1").Font.Bold = true;
            oWS.Name = "translation pattern";
            int index = 1;

            // These ten fields map to the ten columns and are reset at the top of each pass.
            String tag = "";
            String cmatAddressString = "";
            String description = "";
            String partition = "";
            String callClass = "";
            String rtCalling = "";
            String rtCalled = "";
            String outsideTone = "";
            String emergency = "";
            String block = "";

            for ( int i = 0; i < clist.Count; i++ )
            {
                try{
                    tag = "";
                    cmatAddressString = "";
                    description = "";
                    partition = "";
                    callClass = "";
                    rtCalling = "";
                    rtCalled = "";
                    outsideTone="";
                    emergency="";
                    block="";

                    // Here index is raised just after the cast, so a result item that fails the
                    // cast claims no row, while any later failure leaves a blank or partial row.
                    CLdapEntry cEntry = (CLdapEntry)clist[i];
                    index++;

                    // tag
                    if(cEntry.Attributes.ContainsKey("cmatTag"))
                    {
                        tag = ((CAttribute)cEntry.Attributes["cmatTag"]).Value;
                    }

                    if(cEntry.Attributes.ContainsKey("cmatAddressString"))
                    {
                        cmatAddressString = ((CAttribute)cEntry.Attributes["cmatAddressString"]).Value;
                    }

                    // description
                    if(cEntry.Attributes.ContainsKey("description"))
                    {
                        description = ((CAttribute)cEntry.Attributes["description"]).Value;
                    }

                    // partition
                    if(cEntry.Attributes.ContainsKey("cmatPartitionId"))
                    {
                        // The partition id is parsed as an int before the lookup, which normalizes
                        // a form such as "05" to "5". A non-numeric id throws and skips the entry.
                        int value = int.Parse(((CAttribute)cEntry.Attributes["cmatPartitionId"]).Value);
                        partition = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value.ToString(), "cn", Common.PATH_PARTITIONS);
                    }

                    // callClass
                    if(cEntry.Attributes.ContainsKey("cmatCallClassId"))
                    {
                        // Like the partition id, the call-class id is parsed as an int first, so
                        // "05" is looked up as "5".
                        int value = int.Parse(((CAttribute)cEntry.Attributes["cmatCallClassId"]).Value);
                        callClass = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value.ToString(), "cn", Common.PATH_CALLCLASSES);
                    }

                    if(cEntry.Attributes.ContainsKey("cmatTranslation"))
                    {
                        string sTranslation = ((CAttribute)cEntry.Attributes["cmatTranslation"]).Value;
                        // The calling and called rule ids come from the same '&'-separated
                        // cmatTranslation value as in the routing pattern export.
                        CAttributeTokenizer oRtCalled = new CAttributeTokenizer(sTranslation, "&");

                        String sCalling = "";
                        String sCalled  = "";

                        sCalling = oRtCalled.GetKeyByValue("calling", "=");

                        if(sCalling.CompareTo("")!=0 && sCalling.CompareTo("-1")!=0)
                        {
                            rtCalling = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", sCalling, "cn", Common.PATH_TRANSLATION_RULES);
                        }

                        sCalled = oRtCalled.GetKeyByValue("called", "=");
                        if(sCalled.CompareTo("")!=0 && sCalled.CompareTo("-1")!=0)
                        {
                            rtCalled = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", sCalled, "cn", Common.PATH_TRANSLATION_RULES);
                        }
                    }

                    // cmatIsEmergency
                    if(cEntry.Attributes.ContainsKey("cmatIsEmergency"))
                    {
                        string value = ((CAttribute)cEntry.Attributes["cmatIsEmergency"]).Value;
                        // Emergency is uppercased here, so "true" is written as "TRUE"; the phone
                        // number and routing pattern exports keep it as stored.
                        emergency = value.ToUpper();
                    }

                    // cmatProps
                    if(cEntry.Attributes.ContainsKey("cmatProps"))
                    {
                        String cmatProps = ((CAttribute)cEntry.Attributes["cmatProps"]).Value;
                        CAttributeTokenizer oToken = new CAttributeTokenizer(cmatProps, "&");
                        // Outside tone and block are read and uppercased the same way as in the
                        // routing pattern export.
                        outsideTone = oToken.GetKeyByValue("outside.tone", "=").ToUpper();
                        block = oToken.GetKeyByValue("block", "=").ToUpper();
                    }

                    // write to Excel
                    oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
                    oWS.Cells[index, 2] = ExcelCommon.makeExcelTextData(cmatAddressString);
                    oWS.Cells[index, 3] = description;
                    oWS.Cells[index, 4] = partition;
                    // The call class name is written under the PartitionAccessList header, as in
                    // the phone number export.
                    oWS.Cells[index, 5] = callClass;
                    // The column headers list CalledNumber before CallingNumber, so called goes in
                    // column 6 and calling in column 7.
                    oWS.Cells[index, 6] = rtCalled;
                    oWS.Cells[index, 7] = rtCalling;
                    oWS.Cells[index, 8] = outsideTone;
                    oWS.Cells[index, 9] = emergency;
                    oWS.Cells[index, 10] = block;

                    // Progress is reported per successful entry with its DN.
                    oFrm.updateProgress("Data Export", "Translation Pattern", clist.Count, i + 1, cEntry.getDn());
                }catch(Exception oException) {
                    Trace.WriteLine(oException.ToString());
                    oFrm.ExceptionMessageBox(oException);
                }
            }//for-end

	        oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### " + "exportTranslationPattern End");
        }

        // [13] !!!!!!!!!!!!!!!!!!exportServiceCode!!!!!!!!!!!!!!!!!!
        public void exportServiceCode(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The service code sheet writes its cells while it parses, rather than collecting
            // fields first.
            Trace.WriteLine("################### " + "exportServiceCode Start");
            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Park";
            oWS.Cells[1, 3] = "Pickup";
            oWS.Cells[1, 4] = "DirectPickup";
            oWS.Cells[1, 5] = "CWActivation";
            oWS.Cells[1, 6] = "CWDeactivation";
            oWS.Cells[1, 7] = "CFwdAllRegister";
            oWS.Cells[1, 8] = "CFwdBusyRegister";
            oWS.Cells[1, 9] = "CFwdNoAnswerRegister";
            oWS.Cells[1, 10] = "CFwdCancel";
            oWS.Cells[1, 11] = "CFwdAllActivation";
            oWS.Cells[1, 12] = "CFwdAllDeactivation";
            oWS.Cells[1, 13] = "CFwdBusyActivation";
            oWS.Cells[1, 14] = "CFwdBusyDeactivation";
            oWS.Cells[1, 15] = "CFwdNoAnswerActivation";
            oWS.Cells[1, 16] = "CFwdNoAnswerDeactivation";
            oWS.Cells[1, 17] = "CCBSRegistration";
            oWS.Cells[1, 18] = "CCBSCancel";
            oWS.Cells[1, 19] = "AbsenceActivation";
            oWS.Cells[1, 20] = "DoNotDisturbActivation";
            oWS.Cells[1, 21] = "CallRejectDeactivation";

            // U is the 21st column letter, matching the 21 headers.
            oWS.get_Range("A1", "U1").Font.Bold = true;
            oWS.Name = "service code";
            int index = 1;

            String tag = "";
            String cmatCmdConf = "";
            // These two arrays are reused across entries; each split replaces them completely.
            String[] cmatCmdConfToken = null;
            String[] onCmd = null;

            // cmocFeatureCodes entries under the feature codes path are exported, one row for each
            // entry.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocFeatureCodes)", Common.GetSearchBaseDnText(Common.PATH_FEATURE_CODES));
            for ( int i = 0; i < clist.Count; i++ ) {
				try{
					tag = "";
					cmatCmdConf = "";
					// Only tag and cmatCmdConf are reset per pass; the code cells are written
					// straight into the row, so there is nothing else to carry over.
					index++;

					CLdapEntry cEntry = (CLdapEntry)clist[i];
					// tag
					if(cEntry.Attributes.ContainsKey("cmatTag"))
					{
						tag = ((CAttribute)cEntry.Attributes["cmatTag"]).Value;
						// The tag is written raw here, not through makeExcelTextData, unlike the
						// other sheets.
						oWS.Cells[index, 1] = tag;
					}

					// cmatCmdConf
					if(cEntry.Attributes.ContainsKey("cmatCmdConf"))
					{
						// The raw configuration text is kept in cmatCmdConf, and sTag below is the
						// same string under another name.
						cmatCmdConf = ((CAttribute)cEntry.Attributes["cmatCmdConf"]).Value;

						//
						String sTag = cmatCmdConf;
						// An empty cmatCmdConf splits into one empty item, which matches no case
						// and never reads onCmd[1], so the row keeps just its tag.
						cmatCmdConfToken = sTag.Split( '&' );

						for( int j = 0; j < cmatCmdConfToken.Length; j++ )
						{
							// An item such as "a=b=c" splits into three parts; only "b" is used as
							// the value and the rest is dropped.
							String sValue = cmatCmdConfToken[j];
							// cmatCmdConf is '&'-separated code=value pairs, and each known code
							// fills its own column. A pair with no '=' throws an index error,
							// which stops this entry's remaining codes.
							onCmd = sValue.Split( '=' );

							// Unknown codes are ignored. If a code repeats, its last value is the
							// one that stays.
							switch( onCmd[0] ) // code=value
							{
								// Each case label maps a stored code to its header column; for
								// example fwd.busy.reg goes to column 8, CFwdBusyRegister, and
								// crej.disable to column 21.
								case "park":
									oWS.Cells[index, 2] = onCmd[1];
									break;
								case "pickup":
									oWS.Cells[index, 3] = onCmd[1];
									break;
								case "dpickup":
									oWS.Cells[index, 4] = onCmd[1];
									break;
								case "wait.reg":
									oWS.Cells[index, 5] = onCmd[1];
									break;
								case "wait.cancel":
									oWS.Cells[index, 6] = onCmd[1];
									break;
								case "fwd.all.reg":
									oWS.Cells[index, 7] = onCmd[1];
									break;
								case "fwd.busy.reg":
									oWS.Cells[index, 8] = onCmd[1];
									break;
								case "fwd.noanswer.reg":
									oWS.Cells[index, 9] = onCmd[1];
									break;
								case "fwd.cancel":
									oWS.Cells[index, 10] = onCmd[1];
									break;
								case "fwd.all.enable":
									oWS.Cells[index, 11] = onCmd[1];
									break;
								case "fwd.all.disable":
									oWS.Cells[index, 12] = onCmd[1];
									break;
								case "fwd.busy.enable":
									oWS.Cells[index, 13] = onCmd[1];
									break;
								case "fwd.busy.disable":
									oWS.Cells[index, 14] = onCmd[1];
									break;
								case "fwd.noanswer.enable":
									oWS.Cells[index, 15] = onCmd[1];
									break;
								case "fwd.noanswer.disable":
									oWS.Cells[index, 16] = onCmd[1];
									break;
								case "ccbs.reg":
									oWS.Cells[index, 17] = onCmd[1];
									break;
								case "ccbs.cancel":
									oWS.Cells[index, 18] = onCmd[1];
									break;
								case "crej.abs.enable":
									oWS.Cells[index, 19] = onCmd[1];
									break;
								case "crej.dnd.enable":
									oWS.Cells[index, 20] = onCmd[1];
									break;
								case "crej.disable":
									oWS.Cells[index, 21] = onCmd[1];
									break;
							}
						}//for-end
					}

					// Progress is reported even for entries without cmatCmdConf; such entries keep
					// a row with only their tag.
					oFrm.updateProgress("Data Export", "Service Code", clist.Count, i + 1, cEntry.getDn());
				}catch(Exception oException) {
					Trace.WriteLine(oException.ToString());
					oFrm.ExceptionMessageBox(oException);
				}
			}//for-end

	        // This method reports the "Event" category, while most methods in this file report
	        // "Call".
	        oFrm.updateCategoryProgress("Export", "Event");
            Trace.WriteLine("################### " + "exportServiceCode End");
        }

        //[16] !!!!!!!!!!!!!!!!!!exportAddressPool!!!!!!!!!!!!!!!!!!
        public void exportAddressPool(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The address pool sheet resolves both cluster ids to names under their own preference
            // paths.
            Trace.WriteLine("################### " + "exportAddressPool Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "MediaCluster";
            oWS.Cells[1, 5] = "UMSCluster";
            oWS.get_Range("A1", "E1").Font.Bold = true;
            // The sheet is named "address pool", separate from the "park address pool" sheet that
            // the PARK_ADDRESS_POOL constant names.
            oWS.Name = "address pool";

            int index = 1;

            String tag = "";
            String name = "";
            String description = "";
            String mediaClusterId = "";
            String umsClusterId = "";

            // All cmocAddressPool entries under the media address pool path are exported.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocAddressPool)", Common.GetSearchBaseDnText(Common.PATH_MEDIA_ADDRESSPOOL));
            for ( int i = 0; i < clist.Count; i++ ) {
				try{
                    tag = "";
					name = "";
					description = "";
					mediaClusterId = "";
					umsClusterId = "";
					index++;

					CLdapEntry cEntry = (CLdapEntry)clist[i];
					// tag
					if(cEntry.Attributes.ContainsKey("cmatTag"))
					{
						tag = ((CAttribute)cEntry.Attributes["cmatTag"]).Value;
					}

					// name
					if(cEntry.Attributes.ContainsKey("cn"))
					{
						name = ((CAttribute)cEntry.Attributes["cn"]).Value;
					}

					// description
					if(cEntry.Attributes.ContainsKey("description"))
					{
						description=((CAttribute)cEntry.Attributes["description"]).Value;
					}

					// mediaClusterId
					if(cEntry.Attributes.ContainsKey("cmatMediaClusterId"))
					{
						string value = ((CAttribute)cEntry.Attributes["cmatMediaClusterId"]).Value;
						// Media and UMS cluster ids are looked up by mdatTag and umatTag, not by
						// cmatTag, under their own preference paths.
						mediaClusterId = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "mdatTag", value, "cn", Common.PATH_MEDIA_PREFERENCE);
					}

					// umsClusterId
					if(cEntry.Attributes.ContainsKey("cmatUMSClusterId"))
					{
						string value = ((CAttribute)cEntry.Attributes["cmatUMSClusterId"]).Value;
						// The UMS cluster tag is matched against umatTag under the UMS preference
						// path, just as the media cluster is matched against mdatTag.
						umsClusterId = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "umatTag", value, "cn", Common.PATH_UMS_PREFERENCE);
					}

					oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
					oWS.Cells[index, 2] = name ;
					oWS.Cells[index, 3] = description;
					oWS.Cells[index, 4] = mediaClusterId;
					// This loop reports no per-entry progress. Only the category step below moves.
					oWS.Cells[index, 5] = umsClusterId;
				}catch(Exception oException) {
					Trace.WriteLine(oException.ToString());
					oFrm.ExceptionMessageBox(oException);
				}
			}//for-end

	        // This export and the next three report the "Messenger" category rather than "Call".
	        oFrm.updateCategoryProgress("Export", "Messenger");
            Trace.WriteLine("################### " + "exportAddressPool End");
        }

        // [3] !!!!!!!!!!!!!!!!!!exportInboundAccessRule!!!!!!!!!!!!!!!!!!
        public void exportInboundAccessRule(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The inbound access rule sheet lists each rule entry with its rule values joined in
            // one cell.
            Trace.WriteLine("################### " + "exportInboundAccessRule Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Description";
            oWS.Cells[1, 4] = "InboundAccessRule";
            oWS.get_Range("A1", "D1").Font.Bold = true;
            oWS.Name = "inbound access rule";

            int index = 1;

            String tag = "";
            String name = "";
            String description = "";
            // Holds the joined rule values and is cleared at the top of each pass.
            StringBuilder value = new StringBuilder();

            // All cmocAccessRule entries under the inbound access rules path are exported.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocAccessRule)", Common.GetSearchBaseDnText(Common.PATH_INBOUND_ACCESS_RULES));

            for ( int i = 0; i < clist.Count; i++ ) {
				try{
					tag = "";
					name = "";
					description = "";
					value.Remove(0,value.Length);
					index++;

					CLdapEntry cEntry = (CLdapEntry)clist[i];

					// tag
					if(cEntry.Attributes.ContainsKey("cmatTag"))
					{
						tag = ((CAttribute)cEntry.Attributes["cmatTag"]).Value;
					}

					// name
					if(cEntry.Attributes.ContainsKey("cn"))
					{
						name = ((CAttribute)cEntry.Attributes["cn"]).Value;
					}

					// description
					if(cEntry.Attributes.ContainsKey("description"))
					{
						description=((CAttribute)cEntry.Attributes["description"]).Value;
					}

					if (cEntry.Attributes.ContainsKey("cmatInboundAccessRule"))
					{
						// The values of this multi-valued attribute are joined with '/', and a
						// separator goes in only after the first value.
						ArrayList lists = ((CAttribute) cEntry.Attributes["cmatInboundAccessRule"]).getValues();
						for (int j=0;j<lists.Count;j++)
						{
							// An empty first value adds nothing, so the next value goes in without
							// a leading slash; values "", "b" give "b".
							string sTmp = (string)lists[j];
							if (value.Length != 0)
							{
								value.Append("/"+sTmp);
							}else {
								value.Append(sTmp);
							}
						}
					}

					oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
					oWS.Cells[index, 2] = name;
					oWS.Cells[index, 3] = description;
					// The joined rules are written without the text wrapper.
					oWS.Cells[index, 4] = value.ToString();

					oFrm.updateProgress("Data Export", "InboundAccessRule", clist.Count, i + 1, cEntry.getDn());
				}catch(Exception oException) {
					Trace.WriteLine(oException.ToString());
					oFrm.ExceptionMessageBox(oException);
				}
			}//for-end

	        // Category "Messenger", like the address pool export.
	        oFrm.updateCategoryProgress("Export", "Messenger");
            Trace.WriteLine("################### " + "exportInboundAccessRule End");
        }

        // 1. DayTemplate
        public void exportDayTemplate(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            // The day template sheet joins every child schedule entry of a template into one
            // '/'-separated cell.
            Trace.WriteLine("################### " + "exportDayTemplate Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Description";
            oWS.Cells[1, 4] = "TemplateList";
            oWS.get_Range("A1", "D1").Font.Bold = true;
            oWS.Name = "day template";
            int index = 1;

            String tag = "";
            String name = "";
            String description = "";
            // Holds the joined child entries of the current template and is cleared at the top of
            // each pass.
            StringBuilder value = new StringBuilder();

            // Any entry with an sn under the day template path is a template. Its cn is the tag
            // and its sn is the name.
            ArrayList dtlist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("sn=*", Common.GetSearchBaseDnText(Common.PATH_DAY_TEMPLATE));

            for ( int i = 0; i < dtlist.Count; i++ ) {
				try{
					tag = "";
					name = "";
					description = "";
					value.Remove(0,value.Length);
					index++;

					// The entry is taken from dtlist, and progress below counts against
					// dtlist.Count.
					CLdapEntry cEntry = (CLdapEntry)dtlist[i];

					// tag
					if(cEntry.Attributes.ContainsKey("cn"))
					{
						// Here the tag column comes from cn and the name column from sn, unlike
						// the other sheets, which use cmatTag and cn.
						tag = ((CAttribute)cEntry.Attributes["cn"]).Value;
					}

					// name
					if(cEntry.Attributes.ContainsKey("sn"))
					{
						name = ((CAttribute)cEntry.Attributes["sn"]).Value;
					}

					// description
					if(cEntry.Attributes.ContainsKey("description"))
					{
						description=((CAttribute)cEntry.Attributes["description"]).Value;
					}

					// TemplateList
					ArrayList dtSchlist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocDayTemplate)", Common.GetSearchBaseDnText(cEntry.getDn()));

					// A second directory search is made under each template's own DN, so the
					// number of searches grows with the number of templates.
					for ( int j = 0; j < dtSchlist.Count; j++ )
					{
						CLdapEntry cEntry2 = (CLdapEntry)dtSchlist[j];

						// Child entries are joined with '/', and each one is written as
						// '&'-separated key=value pairs in a fixed key order. The first pair has
						// no leading '&' only when apatTag is present.
						if (value.Length != 0)
						{
							value.Append("/");
						}

						if(cEntry2.Attributes.ContainsKey("apatTag"))
						{
							// A worked case: a child with apatTag "1" and apatDtplType "2" gives
							// "apatTag=1&apatDtplType=2", and a second child adds "/" plus its own
							// pairs.
							value.Append("apatTag=" + ((CAttribute)cEntry2.Attributes["apatTag"]).Value);
						}

						if(cEntry2.Attributes.ContainsKey("apatDtplED"))
						{
							value.Append("&apatDtplED=" + ((CAttribute)cEntry2.Attributes["apatDtplED"]).Value);
						}

						if(cEntry2.Attributes.ContainsKey("apatDtplSD"))
						{
							value.Append("&apatDtplSD=" + ((CAttribute)cEntry2.Attributes["apatDtplSD"]).Value);
						}

						if(cEntry2.Attributes.ContainsKey("apatDtplType"))
						{
							value.Append("&apatDtplType=" + ((CAttribute)cEntry2.Attributes["apatDtplType"]).Value);
						}

						if(cEntry2.Attributes.ContainsKey("apatDtplName"))
						{
							value.Append("&apatDtplName=" + ((CAttribute)cEntry2.Attributes["apatDtplName"]).Value);
						}

						if(cEntry2.Attributes.ContainsKey("apatDtplWeekly"))
						{
							value.Append("&apatDtplWeekly=" + ((CAttribute)cEntry2.Attributes["apatDtplWeekly"]).Value);
						}

						if(cEntry2.Attributes.ContainsKey("apatDtplIsED"))
						{
							value.Append("&apatDtplIsED=" + ((CAttribute)cEntry2.Attributes["apatDtplIsED"]).Value);
						}

						if(cEntry2.Attributes.ContainsKey("apatDtplMonthly"))
						{
							value.Append("&apatDtplMonthly=" + ((CAttribute)cEntry2.Attributes["apatDtplMonthly"]).Value);
						}

						if(cEntry2.Attributes.ContainsKey("description"))
						{
							value.Append("&description=" + ((CAttribute)cEntry2.Attributes["description"]).Value);
						}

						if(cEntry2.Attributes.ContainsKey("apatDtplIsSpecific"))
						{
							value.Append("&apatDtplIsSpecific=" + ((CAttribute)cEntry2.Attributes["apatDtplIsSpecific"]).Value);
						}

						if(cEntry2.Attributes.ContainsKey("apatDtplDuration"))
						{
							value.Append("&apatDtplDuration=" + ((CAttribute)cEntry2.Attributes["apatDtplDuration"]).Value);
						}
					}

					// The tag, here the cn, is written as text; the joined template list goes in
					// unchanged.
					oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
					oWS.Cells[index, 2] = name;
					oWS.Cells[index, 3] = description;
					oWS.Cells[index, 4] = value.ToString();

					// Progress counts against the template list, not the child entries.
					oFrm.updateProgress("Data Export", "DayTemplate", dtlist.Count, i + 1, cEntry.getDn());
				}catch(Exception oException) {
					Trace.WriteLine(oException.ToString());
					oFrm.ExceptionMessageBox(oException);
				}
			}//for-end

	        // Category "Messenger".
	        oFrm.updateCategoryProgress("Export", "Messenger");
            Trace.WriteLine("################### " + "exportDayTemplate End");
        }

        // 2. ScheduleTemplate
        public void exportScheduleTemplate(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### " + "exportInboundAccessRule Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Description";
            oWS.Cells[1, 4] = "ScheduleList";
            oWS.get_Range("A1", "D1").Font.Bold = true;
            oWS.Name = "schedule template";

            int index = 1;

            String tag = "";
            String name = "";
            String description = "";
            StringBuilder value = new StringBuilder();

            // Any entry with an sn under the schedule template path is a template, and as in the
            // day template export its cn is the tag and its sn the name.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(sn=*)", Common.GetSearchBaseDnText(Common.PATH_SCHEDULE_TEMPLATE));
            for ( int i = 0; i < clist.Count; i++ ) {
				try{
					tag = "";
					name = "";
					description = "";
					value.Remove(0,value.Length);
					// The row is claimed before any read, in the same way as the earlier exports.
					index++;

					CLdapEntry cEntry = (CLdapEntry)clist[i];

					// tag
					if(cEntry.Attributes.ContainsKey("cn"))
					{
						tag = ((CAttribute)cEntry.Attributes["cn"]).Value;
					}

					// name
					if(cEntry.Attributes.ContainsKey("sn"))
					{
						name = ((CAttribute)cEntry.Attributes["sn"]).Value;
					}

					// description
					if(cEntry.Attributes.ContainsKey("description"))
					{
						description=((CAttribute)cEntry.Attributes["description"]).Value;
					}

					// ScheduleList
					if (cEntry.Attributes.ContainsKey("apatSchedule"))
					{
						// Each apatSchedule value is appended in list order, with a '/' before
						// every value after the first non-empty one.
						ArrayList lists = ((CAttribute) cEntry.Attributes["apatSchedule"]).getValues();

						for (int j=0;j<lists.Count;j++)
						{
							string sTmp = (string)lists[j];
							if (value.Length != 0)
							{
								value.Append("/"+sTmp);
							}else {
								value.Append(sTmp);
							}
						}
					}

					oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
					oWS.Cells[index, 2] = name;
					oWS.Cells[index, 3] = description;
					// The joined schedules are written without the text wrapper.
					oWS.Cells[index, 4] = value.ToString();

					oFrm.updateProgress("Data Export", "ScheduleTemplate", clist.Count, i + 1, cEntry.getDn());
				}catch(Exception oException) {
					Trace.WriteLine(oException.ToString());
					oFrm.ExceptionMessageBox(oException);
				}
			}//for-end

	        // Category "Messenger".
	        oFrm.updateCategoryProgress("Export", "Messenger");
            Trace.WriteLine("################### " + "exportScheduleTemplate End");
        }

        //[2] !!!!!!!!!!!!!!!!!!exportHuntGroup!!!!!!!!!!!!!!!!!!
        public void exportHuntGroup(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### " + "exportHuntGroup Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            // Hunt groups are cmocAddress entries with cmatAddressT=3 under the hunt group path;
            // the search runs before the header row is written.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(objectClass=cmocAddress)(cmatAddressT=3))", Common.GetSearchBaseDnText(Common.PATH_HUNT_GROUP));
                // This export and the ones after it start at row 2 and raise the index only after
                // a successful write. A failed entry therefore leaves no gap, and its partial
                // cells are overwritten by the next entry.
                int index = 2;
                oWS.Cells[1, 1] = "TagId";
                oWS.Cells[1, 2] = "Number";
                oWS.Cells[1, 3] = "Desc";
                oWS.Cells[1, 4] = "Mode";
                oWS.Cells[1, 5] = "Group Chain";
                oWS.Cells[1, 6] = "Phone Number";
                oWS.Cells[1, 7] = "Partition";
                oWS.Cells[1, 8] = "AddressPartition";
                oWS.Cells[1, 9] = "Call Diversion";
                oWS.Cells[1, 10] = "Address Pool";

                oWS.get_Range("A1", "J1").Font.Bold = true;
                // The sheet name comes from HUNT_GROUP, which is also the progress label below.
                oWS.Name = HUNT_GROUP;

                string huntAddTagId = "";
                String huntAddId = "";
                String desc = "";
                String mode = "";
                String hunt_groups = "";
                // Here cmatAddressString holds the number of a chained hunt group found among the
                // members, not the number of the entry being exported.
                String cmatAddressString = "";
                String cmatPartitionId = "";
                String addressPartition = "";
                String isDiversion = "";
                String addrPool = "";
                String[] cmatHuntGroup = null;
                String[] cmatHuntGroupToken = null;
                int modeIndex = 0;
                Hashtable ht_value;
                String dn; String hunt_AddressString = "";
                for ( int i = 0; i < clist.Count; i++ ) {
                    try{
                        CLdapEntry cEntry = (CLdapEntry)clist[i];

                        // The tag, address string and cmatHuntModeT are read without a presence
                        // check. An entry that lacks any of them throws and is skipped.
                        huntAddTagId = ((CAttribute) cEntry.Attributes["cmatTag"]).Value;
                        huntAddId = ((CAttribute) cEntry.Attributes["cmatAddressString"]).Value;
                        // Presence is tested by comparing the attribute with null instead of
                        // ContainsKey; desc is set in both branches, so no previous entry's text
                        // carries over.
                        if ((CAttribute) cEntry.Attributes["description"] != null)
                        {
                            desc = ((CAttribute) cEntry.Attributes["description"]).Value;
                        }
                        else
                        {
                            desc = "";
                        }

                       // The group's own partition goes to column 7, Partition; the members'
                       // partitions are collected separately for column 8, AddressPartition.
                       if((CAttribute)cEntry.Attributes["cmatPartitionId"]!=null)
                       {
                            cmatPartitionId = ((CAttribute)cEntry.Attributes["cmatPartitionId"]).Value;
                            addressPartition = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", cmatPartitionId, "cn", Common.PATH_PARTITIONS);
                        }
                        else
                        {
                        addressPartition = "";
                        }
                        // These three are reset only after the required tag and number have been
                        // read; an entry that fails earlier never reaches its row writes, so their
                        // old values are not written.
                        addrPool = "";
                        isDiversion = "";
                        hunt_groups = "";

						// AddresPool
						if(cEntry.Attributes.ContainsKey("cmatAddrPoolId"))
						{
							string value = ((CAttribute)cEntry.Attributes["cmatAddrPoolId"]).Value;
							addrPool = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_MEDIA_ADDRESSPOOL);
						}

                        // CallDiversion
                        if(cEntry.Attributes.ContainsKey("cmatProps"))
                        {
                            string value = ((CAttribute) cEntry.Attributes["cmatProps"]).Value;
                    		CAttributeTokenizer oToken = new CAttributeTokenizer(value, "&");

                            // The diversion flag is written as stored, without case change.
                            isDiversion = oToken.GetKeyByValue("is.div.enable", "=");
                    	}

                        mode = ((CAttribute) cEntry.Attributes["cmatHuntModeT"]).Value;
                        if(cEntry.Attributes.Contains("cmatHuntGroups"))
                        {
                            hunt_groups = ((CAttribute) cEntry.Attributes["cmatHuntGroups"]).Value;
                        }

                        // Both builders are created fresh for each entry, so member numbers and
                        // partitions never mix between groups.
                        StringBuilder sbHuntValue = new StringBuilder();
                        StringBuilder sbPartitionValue = new StringBuilder();
						// Reset per entry, so a chain found for a previous group does not appear
						// in this row.
						cmatAddressString = "";

                        // Members are stored as tag=type pairs joined with '&'. Type "100" marks a
                        // chained hunt group, and any other type is a phone number.
                        if (hunt_groups != "")
                        {
                            // With several members, each is looked up under the path for its type.
                            // The member numbers fill the Phone Number column, and a "100" member
                            // fills Group Chain.
                            if (hunt_groups.IndexOf("&") != -1)
                            {
                                cmatHuntGroupToken = hunt_groups.Split('&');
                                for (int k = 0; k < cmatHuntGroupToken.Length; k++)
                                {
                                    String sTag = cmatHuntGroupToken[k];
                                    // Each member splits into its tag (part 0) and its type (part
                                    // 1); the type picks the directory path for the member lookup.
                                    cmatHuntGroup = sTag.Split('=');

                                    // A member without '=' makes index 1 go out of range, and the
                                    // whole entry is skipped.
                                    if (cmatHuntGroup[1].CompareTo("100") != 0)
                                        dn = "cmatTag=" + cmatHuntGroup[0] + "," + Common.PATH_PHONE_NUM;
                                    else
                                        dn = "cmatTag=" + cmatHuntGroup[0] + "," + Common.PATH_HUNT_GROUP;

                                    // One directory read per member; the returned table holds the
                                    // member entry's attributes by name.
                                    ht_value = ((DServer)m_oServerNode.DS).Ldap.getProperty(dn);
                                    if (ht_value.ContainsKey("cmatPartitionId"))
                                    {
                                        String tempPatition = ((CAttribute) ht_value["cmatPartitionId"]).Value;
                                        String strPatition = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", tempPatition, "cn", Common.PATH_PARTITIONS);
                                        // Member partitions are joined in member order. A member
                                        // with no partition adds a lone "/", so positions may not
                                        // line up with the number list.
                                        if (k == 0)
                                        {
                                            sbPartitionValue.Append(strPatition);
                                        }
                                        else
                                        {
                                            sbPartitionValue.Append("/" + strPatition);
                                        }
                                    }
                                    else
                                    {
                                        sbPartitionValue.Append("/");
                                    }
                                    // A member entry without cmatAddressString makes this line
                                    // throw, and the whole hunt group is skipped.
                                    hunt_AddressString = ((CAttribute) ht_value["cmatAddressString"]).Value;

                                    // Position k is counted over all members, chained groups
                                    // included; members "5=100&7=1" put the chain in Group Chain
                                    // and give the Phone Number cell "/" followed by the number of
                                    // member 7.
                                    if (cmatHuntGroup[1].CompareTo("100") != 0)
                                    {
                                        if (k == 0)
                                        {
                                            sbHuntValue.Append(hunt_AddressString);
                                        }
                                        else
                                        {
                                            sbHuntValue.Append("/" + hunt_AddressString);
                                        }
                                    }
                                    else
                                    {
                                        // If several "100" members appear, the last one found is
                                        // the one that stays in Group Chain.
                                        cmatAddressString = hunt_AddressString;
                                    }
                                }
                            }
                            else
                            {
                                // A single member is looked up under the path for its type, as above.
                                String sTag = hunt_groups;
                                // With a single member, a missing '=' makes index 1 go out of
                                // range and the entry is skipped, as in the multi-member branch.
                                cmatHuntGroup = sTag.Split('=');

                                if (cmatHuntGroup[1].CompareTo("100") != 0)
                                    dn = "cmatTag=" + cmatHuntGroup[0] + "," + Common.PATH_PHONE_NUM;
                                else
                                    dn = "cmatTag=" + cmatHuntGroup[0] + "," + Common.PATH_HUNT_GROUP;

                                ht_value = ((DServer)m_oServerNode.DS).Ldap.getProperty(dn);
                                if (ht_value.ContainsKey("cmatPartitionId"))
                                {
                                    String tempPatition = ((CAttribute) ht_value["cmatPartitionId"]).Value;
                                    String strPatition = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", tempPatition, "cn", Common.PATH_PARTITIONS);
                                    // A single member without a partition adds nothing here, where
                                    // the multi-member branch adds a lone "/".
                                    sbPartitionValue.Append(strPatition);

                                }

                                hunt_AddressString = ((CAttribute) ht_value["cmatAddressString"]).Value;

                                // A single member's number goes to Phone Number even when its type
                                // is "100", so Group Chain stays empty; members "9=100" put the
                                // number of group 9 in column 6.
                                sbHuntValue.Append(hunt_AddressString);

                            }
                        }

                        // Modes are stored 1-based, and HUNT_MODE is indexed from 0. Mode 1 maps
                        // to HUNT_MODE[0]; a value out of range throws and skips the entry.
                        modeIndex = int.Parse(mode) - 1;
                        // write to Excel
                        oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(huntAddTagId);
                        // The group's own number is written as text, as are its tag and the chain
                        // number below.
                        oWS.Cells[index, 2] = ExcelCommon.makeExcelTextData(huntAddId);
                        oWS.Cells[index, 3] = desc;
                        oWS.Cells[index, 4] = ExcelCommon.HUNT_MODE[modeIndex];

                        // The group chain cell is written only when a "100" member was found.
                        if (cmatAddressString.Length > 0)
                        {
                            oWS.Cells[index, 5] = ExcelCommon.makeExcelTextData(cmatAddressString);
                        }
                        oWS.Cells[index, 6] = sbHuntValue.ToString();
                        oWS.Cells[index, 7] = addressPartition;
                        oWS.Cells[index, 8] = sbPartitionValue.ToString();
                        oWS.Cells[index, 9] = isDiversion;
                        oWS.Cells[index, 10] = addrPool;
                        // The row advances only here, after every cell of the entry has been
                        // written.
                        index++;

                        // The progress detail is the group's own number rather than its DN.
                        oFrm.updateProgress("Get", HUNT_GROUP, clist.Count, i + 1, huntAddId);
                    }catch(Exception oException) {
                        Trace.WriteLine(oException.ToString());
                        oFrm.ExceptionMessageBox(oException);
                    }
                }//for-end

	        // Category "Call".
	        oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### " + "exportHuntGroup End");
        }


        // [9] !!!!!!!!!!!!!!!!!!exportPickupGroup!!!!!!!!!!!!!!!!!!
        public void exportPickupGroup(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### " + "exportPickupGroup Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            // All cmocPickupGroup entries under the pickup groups path are exported.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPickupGroup)", Common.GetSearchBaseDnText(Common.PATH_PICKUPGROUPS));

                // As in the hunt group export, the first data row is 2 and index advances only
                // after a complete row.
                int index = 2;
                oWS.Cells[1, 1] = "TagId";
                oWS.Cells[1, 2] = "Name";
                oWS.Cells[1, 3] = "Number";
                oWS.Cells[1, 4] = "Desc";
                oWS.Cells[1, 5] = "Partition";
                oWS.get_Range("A1", "E1").Font.Bold = true;
                oWS.Name = PICKUP_GROUP;

                // Only the description and partition have else branches; the tag, name and number
                // are set on every successful pass, so nothing stale is written.
                string pgTagId = "";
                String pgGroupName = "";
                String pgGroupId = "";
                String dObject = "";
                String cmatPartitionId = "";
                String pgPartition = "";

                for ( int i = 0; i < clist.Count; i++ ) {
                    try{
                        CLdapEntry cEntry = (CLdapEntry)clist[i];

                        // The tag, cn and cmatAddressString are required. If one is missing, the
                        // entry is skipped without a row.
                        pgTagId = ((CAttribute) cEntry.Attributes["cmatTag"]).Value ;
                        pgGroupName = ((CAttribute) cEntry.Attributes["cn"]).Value ;
                        if ((CAttribute) cEntry.Attributes["description"] != null)
                        {
                            dObject = ((CAttribute) cEntry.Attributes["description"]).Value;
                        }
                        else
                        {
                            dObject = "";
                        }
                        // The partition is resolved only when the attribute is present, and set to
                        // "" otherwise.
                        if((CAttribute)cEntry.Attributes["cmatPartitionId"]!=null)
                        {
                            cmatPartitionId = ((CAttribute)cEntry.Attributes["cmatPartitionId"]).Value;
                            pgPartition = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", cmatPartitionId, "cn", Common.PATH_PARTITIONS);
                        }
                        else
                        {
                            pgPartition = "";
                        }

                        // The number is read after the partition lookup; if it is missing, that
                        // lookup has already run and the entry ends with no row.
                        pgGroupId = ((CAttribute) cEntry.Attributes["cmatAddressString"]).Value;
                        // write to Excel
                        oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(pgTagId) ;
                        oWS.Cells[index, 2] = pgGroupName  ;
                        oWS.Cells[index, 3] = ExcelCommon.makeExcelTextData(pgGroupId)  ;
                        oWS.Cells[index, 4] = dObject ;
                        // index++ shares the line with the last cell write, so it runs only when
                        // all five cells were written.
                        oWS.Cells[index, 5] = pgPartition ;index++;

                        // The progress detail is the group's cn.
                        oFrm.updateProgress("Get", PICKUP_GROUP, clist.Count, i + 1, pgGroupName);
                    }catch(Exception oException) {
                        Trace.WriteLine(oException.ToString());
                        oFrm.ExceptionMessageBox(oException);
                    }
                }//for-end

                oFrm.updateCategoryProgress("Export", "Call");
                Trace.WriteLine("################### " + "exportPickupGroup End");
        }

        // [1000] !!!!!!!!!!!!!!!!!!exportParkAddressPool!!!!!!!!!!!!!!!!!!
        public void exportParkAddressPool(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### " + "exportParkAddressPool Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
                // Rows start at 2 and advance only after a full row, following the same scheme as
                // the hunt group export.
                int index = 2;
                //
                ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(objectclass=cmocAddress)(cmatAddressT=7))", Common.GetSearchBaseDnText(Common.PATH_PARK_POOL));

                // Park address pool entries are cmocAddress objects with cmatAddressT=7 under the
                // park pool path; LDAP attribute names are matched without regard to case, so the
                // lower-case objectclass in the filter works the same.
                oWS.Cells[1, 1] = "TagId";
                oWS.Cells[1, 2] = "Number";
                oWS.Cells[1, 3] = "Desc";
                oWS.Cells[1, 4] = "Partition";
                oWS.Cells[1, 5] = "Address Pool";
                oWS.get_Range("A1", "E1").Font.Bold = true;
                oWS.Name = PARK_ADDRESS_POOL;

                string PppTagId = "";
                String parkGroupId = "";
                String dObject = "";
                String cmatPartitionId = "";
                String ppPartition = "";
                String addrPool = "";

                for ( int i = 0; i < clist.Count; i++ )
                {
                    try{
                        CLdapEntry cEntry = (CLdapEntry)clist[i];

                        // The tag and number are required, and a missing one skips the entry with
                        // no row.
                        PppTagId = ((CAttribute) cEntry.Attributes["cmatTag"]).Value ;
                        parkGroupId = ((CAttribute) cEntry.Attributes["cmatAddressString"]).Value ;
                        if ((CAttribute) cEntry.Attributes["description"] != null)
                        {
                            dObject = ((CAttribute) cEntry.Attributes["description"]).Value;
                        }
                        else
                        {
                            dObject = "";
                        }
                        if((CAttribute)cEntry.Attributes["cmatPartitionId"]!=null) 
                        {
                            cmatPartitionId = ((CAttribute)cEntry.Attributes["cmatPartitionId"]).Value;
                            ppPartition = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", cmatPartitionId, "cn", Common.PATH_PARTITIONS);
                        }
                        else
                        {
                            ppPartition = "";
                        }
                        // Reset here before the optional lookup, so a pool from a previous entry
                        // is not carried over.
                        addrPool = "";

						// AddresPool
						if(cEntry.Attributes.ContainsKey("cmatAddrPoolId"))
						{
							string value = ((CAttribute)cEntry.Attributes["cmatAddrPoolId"]).Value;
							addrPool = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", value, "cn", Common.PATH_MEDIA_ADDRESSPOOL);
		
						}

                        oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(PppTagId) ;
                        // The park number is written as text, so a leading zero survives.
                        oWS.Cells[index, 2] = ExcelCommon.makeExcelTextData(parkGroupId) ;
                        oWS.Cells[index, 3] = dObject ;
                        oWS.Cells[index, 4] = ppPartition ;
						oWS.Cells[index, 5] = addrPool ; index++;

                        // The progress detail is the park number.
                        oFrm.updateProgress("Get", PARK_ADDRESS_POOL, clist.Count, i + 1, parkGroupId);
                    }catch(Exception oException) {
                        Trace.WriteLine(oException.ToString());
                        oFrm.ExceptionMessageBox(oException);
                    }
                }//for-end

                oFrm.updateCategoryProgress("Export", "Call");
                Trace.WriteLine("################### " + "exportParkAddressPool End");
        }

        // [1001] !!!!!!!!!!!!!!!!!!exportParkGroup!!!!!!!!!!!!!!!!!!
        public void exportParkGroup(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### " + "exportParkGroup Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
                // Rows start at 2 and advance only after the three cells have been written.
                int index = 2;
                oWS.Cells[1, 1] = "TagId";
                oWS.Cells[1, 2] = "Name";
                oWS.Cells[1, 3] = "Desc";
                oWS.get_Range("A1", "C1").Font.Bold = true;
                oWS.Name = PARK_GROUP;
                // This search passes the path directly, not through GetSearchBaseDnText as most
                // searches here do.
                ArrayList lstPGEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocParkGroup)",Common.PATH_PARKGROUPS);

                // These three are also reset at the top of each pass below, before the required
                // reads.
                string ppgTagId = "";
                String parkGroupName = "";
                String dObject = "";

                for ( int i = 0; i < lstPGEntries.Count; i++ ) {
                    try{
                        ppgTagId = "";
                        parkGroupName = "";
                        dObject = "";

                        CLdapEntry cEntry = (CLdapEntry)lstPGEntries[i];

                        // The tag and cn are required; an entry lacking either is skipped without
                        // a row.
                        ppgTagId = ((CAttribute) cEntry.Attributes["cmatTag"]).Value ;
                        parkGroupName = ((CAttribute) cEntry.Attributes["cn"]).Value ;
                        if ((CAttribute) cEntry.Attributes["description"] != null)
                        {
                            dObject = ((CAttribute) cEntry.Attributes["description"]).Value;
                        }
                        else
                        {
                            dObject = "";
                        }

                        oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(ppgTagId) ;
                        oWS.Cells[index, 2] = parkGroupName ;
                        // index++ shares the line with the last write, so it runs only after a
                        // complete row.
                        oWS.Cells[index, 3] = dObject ;index++;

                        // The progress detail is the park group's cn.
                        oFrm.updateProgress("Get", PARK_GROUP, lstPGEntries.Count, i + 1, parkGroupName);
                    }catch(Exception oException) {
                        Trace.WriteLine(oException.ToString());
                        oFrm.ExceptionMessageBox(oException);
                    }
                }//for-end

                oFrm.updateCategoryProgress("Export", "Call");
                Trace.WriteLine("################### " + "exportParkGroup End");
        }

        // [4] !!!!!!!!!!!!!!!!!!exportMusicAnnounce!!!!!!!!!!!!!!!!!!
        public void exportMusicAnnounce(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### " + "exportMusicAnnounce Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            // Rows start at 2, as in the other group and service exports.
            int index = 2;
                oWS.Cells[1, 1] = "TagId";
                oWS.Cells[1, 2] = "ServiceEnable";
                oWS.Cells[1, 3] = "Codec";
                oWS.Cells[1, 4] = "DialTonePolicy";
                oWS.Cells[1, 5] = "FramePerPacket";
                oWS.Cells[1, 6] = "PlayAnnouncementWhenCallFail";

                oWS.get_Range("A1", "F1").Font.Bold = true;
                oWS.Name = MUSIC_AND_ANNOUNCE;
                // IVR-type addresses (cmatAddressT=4) are split by cmatIvrServiceName. This sheet
                // takes only "dial".
                ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(&(objectclass=cmocAddress)(cmatAddressT=4))(cmatIvrServiceName=dial))", Common.PATH_DIAL_SERVICE);

                string diTagId = "";
                String enable = "";
                String siProps = "";
                String[] values = null;
                String[] value = null;
                // Holds the parsed dial tone policy of the current property item.
                int iTemp = 0;

                for ( int i = 0; i < clist.Count; i++ ) {
                    try{
                        CLdapEntry cEntry = (CLdapEntry)clist[i];

                        // The tag and cmatEnable are required; an entry without either is skipped
                        // before anything is written.
                        diTagId = ((CAttribute) cEntry.Attributes["cmatTag"]).Value;
                        enable = ((CAttribute) cEntry.Attributes["cmatEnable"]).Value;

                        // write to Excel
                        oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(diTagId);
                        // The tag and enable cells are written before the properties are parsed,
                        // so an entry that fails in the properties leaves these two cells behind.
                        oWS.Cells[index, 2] = enable;

                        if(cEntry.Attributes.ContainsKey("cmatProps"))
                        {
                            siProps = ((CAttribute) cEntry.Attributes["cmatProps"]).Value;
                            //install info props are splited as '&'.
                            //
                            String sTag = siProps;
                            // cmatProps is split on '&' into property=value items; items whose
                            // property is not listed in the switch are ignored.
                            values = sTag.Split( '&' );

                            for( int j = 0; j < values.Length; j++ )
                            {
                                String sValue = values[j];

                                // An item such as "default.codec" with no '=' makes value[1] go
                                // out of range if its property matches a case.
                                value = sValue.Split( '=' );

                                switch( value[0] ) // property=value
                                {
                                    // A worked mapping: "default.codec=…" goes to column 3,
                                    // "frame.packet=…" to column 5 and "cause.all=…" to column 6.
                                    case "default.codec":
                                        oWS.Cells[index, 3] = value[1];
                                        break;
                                    case "dialtone.policy":
                                        // Dial tone policy is stored 1-based and shown through
                                        // MUSIC_SERVICE from index 0. Policy 1 maps to
                                        // MUSIC_SERVICE[0]; a bad value throws and ends the entry
                                        // before index++.
                                        iTemp = int.Parse( value[1] );
                                        iTemp --;
                                        oWS.Cells[index, 4] = ExcelCommon.MUSIC_SERVICE[iTemp];
                                        break;
                                    case "frame.packet":
                                        oWS.Cells[index, 5] = value[1];
                                        break;
                                    case "cause.all":
                                        oWS.Cells[index, 6] = value[1];
                                        break;
                                }
                            }//for-end
                        }//if-end
                        // The index is raised only after the whole entry has been written. A
                        // failure part way leaves partial cells, which the next entry overwrites.
                        index++;

                        // The progress detail is the fixed MUSIC_AND_ANNOUNCE text rather than a
                        // value from the entry.
                        oFrm.updateProgress("Get", MUSIC_AND_ANNOUNCE, clist.Count, i + 1, MUSIC_AND_ANNOUNCE);

                    }catch(Exception oException) {
                        Trace.WriteLine(oException.ToString());
                        oFrm.ExceptionMessageBox(oException);
                    }
                }//for-end

                oFrm.updateCategoryProgress("Export", "Call");
                Trace.WriteLine("################### " + "exportMusicAnnounce End");
        }


        // [5] !!!!!!!!!!!!!!!!!!exportAutoAttendant!!!!!!!!!!!!!!!!!!
        public void exportAutoAttendant(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### " + "exportAutoAttendant Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            // Rows start at 2 and advance only after the entry has been fully written.
            int index = 2;

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "ServiceEnable";
            oWS.Cells[1, 3] = "AttendantNumber";
            oWS.Cells[1, 4] = "OperatorNumber";
            oWS.Cells[1, 5] = "Codec";
            oWS.Cells[1, 6] = "FramePerPacket";
            oWS.Cells[1, 7] = "Partition";

            oWS.get_Range("A1", "G1").Font.Bold = true;
            oWS.Name = AUTO_ATTENDANT;
            // Only the "attendant" IVR service is exported here.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(&(objectclass=cmocAddress)(cmatAddressT=4))(cmatIvrServiceName=attendant))", Common.PATH_SERVICE);

            string aaTagId = "";
            String enable = "";
            String cmatAddressString = "";
            String partition="";
            String siProps = "";
            String cmatPartitionId = "";
            String[] values = null;
            String[] value = null;

            for ( int i = 0; i < clist.Count; i++ ) {
                try{
                    CLdapEntry cEntry = (CLdapEntry)clist[i];

                    // The tag, cmatEnable and cmatAddressString are required; an entry missing any
                    // of them is skipped before any cell is written.
                    aaTagId = ((CAttribute) cEntry.Attributes["cmatTag"]).Value;
                    enable = ((CAttribute) cEntry.Attributes["cmatEnable"]).Value;

                    cmatAddressString = ((CAttribute) cEntry.Attributes["cmatAddressString"]).Value;
                    // The partition is looked up only when present, and set to "" otherwise.
                    if((CAttribute)cEntry.Attributes["cmatPartitionId"]!=null)
                    {
                        cmatPartitionId = ((CAttribute)cEntry.Attributes["cmatPartitionId"]).Value;
                        partition = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", cmatPartitionId, "cn", Common.PATH_PARTITIONS);
                    }
                    else
                    {
                        partition = "";
                    }
                    // write to Excel
                    oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(aaTagId) ;
                    oWS.Cells[index, 2] = enable;
                    oWS.Cells[index, 3] = ExcelCommon.makeExcelTextData(cmatAddressString);
                    // The partition goes to column 7 before the properties are parsed; columns 4
                    // to 6 are filled only from cmatProps.
                    oWS.Cells[index, 7] = partition;

                    if(cEntry.Attributes.ContainsKey("cmatProps"))
                    {
                        siProps = ((CAttribute) cEntry.Attributes["cmatProps"]).Value;
                        //install info props are splited as '&'.
                        //
                        String sTag = siProps;
                        values = sTag.Split( '&' );

                        for( int j = 0; j < values.Length; j++ )
                        {
                            String sValue = values[j];

                            value = sValue.Split( '=' );
                            // Only operator.number, default.codec and frame.packet are used; any
                            // other property is ignored.
                            switch( value[0] ) // property=value
                            {
                                case "operator.number":
                                    oWS.Cells[index, 4] = value[1];
                                    break;
                                case "default.codec":
                                    oWS.Cells[index, 5] = value[1];
                                    break;
                                case "frame.packet":
                                    oWS.Cells[index, 6] = value[1];
                                    break;
                            }
                        }//for-end
                    }//if-end

                    // Reached only when the whole entry has been written, so the row moves on only
                    // after success.
                    index++;
                    // The progress detail is the fixed AUTO_ATTENDANT text.
                    oFrm.updateProgress("Get", AUTO_ATTENDANT, clist.Count, i + 1, AUTO_ATTENDANT);
                }catch(Exception oException) {
                    Trace.WriteLine(oException.ToString());
                    oFrm.ExceptionMessageBox(oException);
                }
            }//for-end

            oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### " + "exportAutoAttendant End");
        }

       // [6] !!!!!!!!!!!!!!!!!!exportVoiceMail!!!!!!!!!!!!!!!!!!
        public void exportVoiceMail(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### " + "exportVoiceMail Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            // Rows start at 2 and advance only after a written row, so skipped services leave no
            // gaps.
            int index = 2;

            string filter = "(&(cmatAddressT=4)(objectClass=cmocAddress))";
            // Every IVR-type address is fetched, and the loop keeps only the three voice-mail
            // service names.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(filter, Common.GetSearchBaseDnText(Common.PATH_SERVICE));

            // The header row is written after the search here; the order has no effect on the
            // result.
            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "ServiceEnable";
            oWS.Cells[1, 3] = "VoiceMailNumber";
            oWS.Cells[1, 4] = "Codec";
            oWS.Cells[1, 5] = "FramePerPacket";
            oWS.Cells[1, 6] = "Partition";
            oWS.Cells[1, 7] = "VideoCodec";
            oWS.Cells[1, 8] = "ServiceType";

            oWS.get_Range("A1", "H1").Font.Bold = true;
            oWS.Name = VOICE_MAIL;

            string vmTagId = "";
            String enable = "";
            String cmatAddressString = "";
            String partition="";
            String siProps = "";
            String cmatPartitionId = "";
            String[] values = null;
            String[] value = null;

            for ( int i = 0; i < clist.Count; i++ ) {
                try{
                    CLdapEntry cEntry = (CLdapEntry)clist[i];

                    // An entry without cmatIvrServiceName throws and is skipped. Entries of other
                    // services are skipped without a row or a progress update.
                    String ivrServiceName = ((CAttribute) cEntry.Attributes["cmatIvrServiceName"]).Value;

                    // A worked case: entries named vmail, vmail_rec and vmail_noauth each get a
                    // row, while an entry named dial gets none.
                    if(ivrServiceName.CompareTo("vmail_rec") == 0 || ivrServiceName.CompareTo("vmail") == 0 || ivrServiceName.CompareTo("vmail_noauth") == 0)
                    {
                        // Inside this branch the tag, cmatEnable and cmatAddressString are
                        // required, and a missing one skips the entry.
                        vmTagId = ((CAttribute) cEntry.Attributes["cmatTag"]).Value;

                        enable = ((CAttribute) cEntry.Attributes["cmatEnable"]).Value;

                        cmatAddressString = ((CAttribute) cEntry.Attributes["cmatAddressString"]).Value;

                        if((CAttribute)cEntry.Attributes["cmatPartitionId"]!=null)

                        {
                            cmatPartitionId = ((CAttribute)cEntry.Attributes["cmatPartitionId"]).Value;
                            // The partition DN is built directly from the tag and the partitions
                            // path, without GetSearchBaseDnText.
                            string dn = "cmatTag="+cmatPartitionId+","+Common.PATH_PARTITIONS;
                            // The partition is read straight by DN here, not through
                            // LoadNameForProperty. A missing partition object or cn throws and
                            // skips the entry.
                            Hashtable props = ((DServer)m_oServerNode.DS).Ldap.getProperty(dn);
                            partition = ((CAttribute)props["cn"]).Value;
                        }
                        else
                        {
                            partition = "";
                        }
                        // write to Excel
                        oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(vmTagId) ;
                        oWS.Cells[index, 2] = enable;
                        oWS.Cells[index, 3] = ExcelCommon.makeExcelTextData(cmatAddressString);
                        // The partition cell is written before the properties are parsed, and
                        // columns 4, 5 and 7 come only from cmatProps.
                        oWS.Cells[index, 6] = partition;

                        if(cEntry.Attributes.ContainsKey("cmatProps"))
                        {
                            siProps = ((CAttribute) cEntry.Attributes["cmatProps"]).Value;
                        //install info props are splited as '&'.
                        //
                            String sTag = siProps;
                            values = sTag.Split( '&' );

                            for( int j = 0; j < values.Length; j++ )
                            {
                                String sValue = values[j];

                                value = sValue.Split( '=' );
                                // Only default.codec, frame.packet and video.codec are used; the
                                // video codec goes to column 7.
                                switch( value[0] ) // property=value
                                {
                                    case "default.codec":
                                        oWS.Cells[index, 4] = value[1];
                                        break;
                                    case "frame.packet":
                                        oWS.Cells[index, 5] = value[1];
                                        break;
                                    case "video.codec":
                                        oWS.Cells[index, 7] = value[1];
                                        break;
                                }
                            }//for-end
                        }//if-end
                        // The service name was already read above, so this condition holds for
                        // every entry that gets here; column 8 shows which of the three services
                        // the row belongs to.
                        if(cEntry.Attributes.ContainsKey("cmatIvrServiceName"))
                        {
                            oWS.Cells[index, 8] = ((CAttribute)cEntry.Attributes["cmatIvrServiceName"]).Value;
                        }
                        index++;
                        // The progress detail is the fixed VOICE_MAIL text.
                        oFrm.updateProgress("Get", VOICE_MAIL, clist.Count, i + 1, VOICE_MAIL);
                    }
                }catch(Exception oException) {
                    Trace.WriteLine(oException.ToString());
                    oFrm.ExceptionMessageBox(oException);
                }
            }//for-end

	        oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### " + "exportVoiceMail End");
        }

        // [7] !!!!!!!!!!!!!!!!!!exportIvrService!!!!!!!!!!!!!!!!!!
        public void exportIvrService(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### " + "exportIvrService Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            // Rows start at 2 and advance only after the whole entry has been written.
            int index = 2;

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "Number";
            oWS.Cells[1, 5] = "Codec";
            oWS.Cells[1, 6] = "ScenarioFolder";
            oWS.Cells[1, 7] = "EnableService";
            oWS.Cells[1, 8] = "FramePerPacket";
            oWS.Cells[1, 9] = "Partition";
            oWS.Cells[1, 10] = "ServiceName";
            oWS.Cells[1, 11] = "Schedule";

            oWS.get_Range("A1", "K1").Font.Bold = true;
            oWS.Name = IVR_SERVICE;
            // Only the "interpreter" IVR service is exported here.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(&(objectclass=cmocAddress)(cmatAddressT=4))(cmatIvrServiceName=interpreter))", Common.PATH_SERVICE);

            string iTagId = "";
            String enable = "";
            String desc = "";
            String cmatAddressString = "";
            String siProps = "";
            String partition="";
            String cmatPartitionId = "";
            // scenarioName is not reset for each entry. The progress text may show the previous
            // entry's scenario when scen.name is missing.
            String scenarioName = "";
            // Holds the '/'-joined schedule values of the current entry.
            StringBuilder sBuildList = new StringBuilder();
            String[] values = null;
            String[] value = null;
            for ( int i = 0; i < clist.Count; i++ ) {
                try{
                    // check service name
                    sBuildList.Remove(0,sBuildList.Length);

                    CLdapEntry cEntry = (CLdapEntry)clist[i];
                    // The tag, cmatEnable and cmatAddressString are required and read before any
                    // cell is written.
                    iTagId = ((CAttribute) cEntry.Attributes["cmatTag"]).Value;

                    enable = ((CAttribute) cEntry.Attributes["cmatEnable"]).Value;

                    cmatAddressString = ((CAttribute) cEntry.Attributes["cmatAddressString"]).Value;

                    // Column 3 is written only when a description exists; desc is not cleared
                    // otherwise, but since the write sits inside this branch its old value is not
                    // written.
                    if (cEntry.Attributes["description"] != null)
                    {
                        desc = ((CAttribute) cEntry.Attributes["description"]).Value;
                        oWS.Cells[index, 3] = desc;
                    }

                    // The partition is read by DN as in the voice mail export, and set to "" when
                    // absent.
                    if((CAttribute)cEntry.Attributes["cmatPartitionId"]!=null)
                    {
                        cmatPartitionId = ((CAttribute)cEntry.Attributes["cmatPartitionId"]).Value;
                        string dn = "cmatTag="+cmatPartitionId+","+Common.PATH_PARTITIONS;
                        Hashtable props = ((DServer)m_oServerNode.DS).Ldap.getProperty(dn);
                        partition = ((CAttribute)props["cn"]).Value;
                    }
                    else
                    {
                        partition = "";
                    }
                    // Column 9 is written on every successful pass, empty when there is no
                    // partition.
                    oWS.Cells[index, 9] = partition;

                    if(cEntry.Attributes.ContainsKey("cmatProps"))
                    {
                        siProps = ((CAttribute) cEntry.Attributes["cmatProps"]).Value;
                        //install info props are splited as '&'.
                        //
                        String sTag = siProps;
                        // cmatProps is split into property=value items; the scenario name, folder,
                        // codec, frame count and service name each fill their own column.
                        values = sTag.Split( '&' );

                        for( int j = 0; j < values.Length; j++ )
                        {
                            String sValue = values[j];

                            value = sValue.Split( '=' );

                            switch( value[0] ) // property=value
                            {
                                case "default.codec":
                                    oWS.Cells[index, 5] = value[1];
                                    break;
                                // Besides filling column 2, the scenario name becomes the progress
                                // detail for this entry.
                                case "scen.name":
                                    scenarioName = value[1];
                                    oWS.Cells[index, 2] = scenarioName;
                                    break;
                                case "scen.folder":
                                    oWS.Cells[index, 6] = value[1];
                                    break;
                                case "frame.packet":
                                    oWS.Cells[index, 8] = value[1];
                                    break;
                                // service.name goes to column 10, ServiceName; it comes from
                                // cmatProps, not from the cmatIvrServiceName used by the search
                                // filter.
                                case "service.name":
                                    oWS.Cells[index, 10] = value[1];
                                    break;
                            }
                        }//for-end
                    }//if-end

                    if(cEntry.Attributes.ContainsKey("cmatIvrSchedule"))
                    {
                        // Schedule values are joined with '/'. The builder is cleared at the start
                        // of each entry.
                        ArrayList lists = ((CAttribute) cEntry.Attributes["cmatIvrSchedule"]).getValues();
                        for ( int j = 0; j < lists.Count; j++ )
                        {
                            String temp = lists[j].ToString();

                            if(sBuildList.Length > 0)
                            {
                                sBuildList.Append("/");
                            }

                            sBuildList.Append(temp);
                        }
                    }

                    // write to Excel
                    oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(iTagId) ;
                    // The service number is written as text, like the tag.
                    oWS.Cells[index, 4] = ExcelCommon.makeExcelTextData(cmatAddressString);
                    // The enable flag goes to column 7, EnableService, after the property columns.
                    oWS.Cells[index, 7] = enable;
                    oWS.Cells[index, 11] = sBuildList.ToString();
                    // Reached only after every cell of the entry has been written.
                    index++;

                    oFrm.updateProgress("Get", IVR_SERVICE, clist.Count, i + 1, scenarioName);
                }catch(Exception oException) {
                    Trace.WriteLine(oException.ToString());
                    oFrm.ExceptionMessageBox(oException);
                }
            }//for-end

            oFrm.updateCategoryProgress("Export", "Call");
            Trace.WriteLine("################### " + "exportIvrService End");
        }

		// [19] !!!!!!!!!!!!!!!!!!exportAARGroup!!!!!!!!!!!!!!!!!!
		public void exportAARGroup(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
		{
			// Unlike the other exports, this one has no per-entry catch. The first failing entry
			// ends the whole method, and the exception goes back to the caller.
			try{
				Trace.WriteLine("################### " + "exportAARGroup Start");

				// The sheet setup is inside the try as well, so any failure in it also reaches the
				// caller.
				Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
				oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];

				oWS.Cells[1, 1] = "TagId";
				oWS.Cells[1, 2] = "GroupName";
				oWS.Cells[1, 3] = "Desc";
				oWS.Cells[1, 4] = "Prefix";
				oWS.Cells[1, 5] = "KeyNumber";
				oWS.Cells[1, 6] = "ConnectTimer";
				oWS.Cells[1, 7] = "TwoStageDialingMode";

				oWS.get_Range("A1", "G1").Font.Bold = true;
				oWS.Name = "aar group";
				// Rows start at 1 and index is raised before each entry, like the earlier exports,
				// so entry i lands on row i + 2.
				int index = 1;

				String tag = "";
				String name = "";
				String description = "";
				String prefix = "";
				String keyNumber = "";
				String connect_timer = "";
				String is_2_stage = "";

				// All cmocAAR entries under the AAR path are exported.
				ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocAAR)", Common.GetSearchBaseDnText(Common.PATH_AAR));

				for (int i = 0; i < clist.Count; i++)
				{
					tag = "";
					name = "";
					description = "";
					prefix = "";
					keyNumber = "";
					connect_timer = "";
					is_2_stage = "";
					// With no per-entry catch here, a failure after this point ends the export
					// with this row blank or partial and no later rows.
					index++;

					CLdapEntry cEntry = (CLdapEntry)clist[i];
					// tag
					if (cEntry.Attributes.ContainsKey("cmatTag"))
					{
						tag = ((CAttribute)cEntry.Attributes["cmatTag"]).Value;
					}

					// name
					if (cEntry.Attributes.ContainsKey("cn"))
					{
						name = ((CAttribute)cEntry.Attributes["cn"]).Value;
					}

					// description
					if (cEntry.Attributes.ContainsKey("description"))
					{
						description = ((CAttribute)cEntry.Attributes["description"]).Value;
					}

					// prefix
					if (cEntry.Attributes.ContainsKey("cmatPrefix"))
					{
						// The prefix and key number are optional; each is written as text, so
						// digit strings keep their leading zeros.
						prefix = ((CAttribute)cEntry.Attributes["cmatPrefix"]).Value;
					}

					// keyNumber
					if (cEntry.Attributes.ContainsKey("cmatAddressString"))
					{
						keyNumber = ((CAttribute)cEntry.Attributes["cmatAddressString"]).Value;
					}

					if (cEntry.Attributes.ContainsKey("cmatProps"))
					{
						String cmatMapInfo = ((CAttribute)cEntry.Attributes["cmatProps"]).Value; ;

						// The AAR properties are read through CAttributeToken and its Name lookup,
						// as the phone number export does for cmatProps.
						CAttributeToken oCAttributeToken = new CAttributeToken(cmatMapInfo);

						//1. connect timer
						if (oCAttributeToken.Name.ContainsKey("con.timer"))
						{
							// The connect timer is copied as stored and written as text in column
							// 6.
							connect_timer = oCAttributeToken.Name["con.timer"].ToString();
						}

						//2. Is 2 Stage Dialing Mode
						if (oCAttributeToken.Name.ContainsKey("is.2stage"))
						{
							// The two-stage flag is uppercased, so "true" becomes "TRUE".
							is_2_stage = oCAttributeToken.Name["is.2stage"].ToString().ToUpper();
						}
					}

					oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(tag);
					oWS.Cells[index, 2] = name;
					oWS.Cells[index, 3] = description;
					oWS.Cells[index, 4] = ExcelCommon.makeExcelTextData(prefix);
					oWS.Cells[index, 5] = ExcelCommon.makeExcelTextData(keyNumber);
					oWS.Cells[index, 6] = ExcelCommon.makeExcelTextData(connect_timer);
					oWS.Cells[index, 7] = is_2_stage;

					// Progress is reported after each row with the entry's DN.
					oFrm.updateProgress("Data Export", "AAR Group", clist.Count, i + 1, cEntry.getDn());
				}//for-end

				// This export reports the "Event" category.
				oFrm.updateCategoryProgress("Export", "Event");
				Trace.WriteLine("################### " + "exportAARGroup End");
			}catch(Exception oException) {
					// Rethrowing with throw oException starts the stack trace at this line, so the
					// caller sees this method as the throw point rather than the original one.
					throw oException;
			}
		}

        // [14] !!!!!!!!!!!!!!!!!!exportPhoneNumberDigitMap!!!!!!!!!!!!!!!!!!
        public void exportPhoneNumberDigitMap(Microsoft.Office.Interop.Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### " + "exportPhoneNumberDigitMap Start");

            Excel.Worksheet oWS = (Excel.Worksheet)oWB.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            // Rows start at 2 and advance only after a complete row.
            int index = 2;

            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "DigitPattern";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "Partition";
            oWS.get_Range("A1", "D1").Font.Bold = true;
            oWS.Name = "digit map";

            string filter = "(&(objectClass=cmocAddress)(cmatAddressT=9))";

            // Digit map entries are cmocAddress objects with cmatAddressT=9 under the digit map
            // path.
            ArrayList clist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(filter, Common.GetSearchBaseDnText(Common.PATH_DIGIT_MAP));

            string dmTagId = "";
            String desc = "";
            String cmatAddressString = "";
            String dmPartition = "";
            String cmatPartitionId = "";

            for ( int i = 0; i < clist.Count; i++ ) {
                try{
                    CLdapEntry cEntry = (CLdapEntry)clist[i];

                    // The tag and digit pattern are required; a missing one skips the entry
                    // without a row.
                    dmTagId = ((CAttribute) cEntry.Attributes["cmatTag"]).Value ;
                    cmatAddressString = ((CAttribute) cEntry.Attributes["cmatAddressString"]).Value;

                    // desc is set in both branches, so a previous entry's description never
                    // carries over.
                    if (cEntry.Attributes["description"] != null)
                    {
                        desc = ((CAttribute) cEntry.Attributes["description"]).Value;
                    }
                    else
                    {
                        desc = "";
                    }
                    // The partition is resolved only when present, and set to "" otherwise.
                    if((CAttribute)cEntry.Attributes["cmatPartitionId"]!=null)
                    {
                        cmatPartitionId =((CAttribute)cEntry.Attributes["cmatPartitionId"]).Value;
                        dmPartition = Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", cmatPartitionId, "cn", Common.PATH_PARTITIONS);
                    }
                    else
                    {
                        dmPartition = "";
                    }
                    // write to Excel
                    oWS.Cells[index, 1] = ExcelCommon.makeExcelTextData(dmTagId) ;
                    // The digit pattern is written without makeExcelTextData, so Excel may read a
                    // pattern made only of digits as a number.
                    oWS.Cells[index, 2] = cmatAddressString ;
                    oWS.Cells[index, 3] = desc ;
                    // index++ shares the line with the last write, so it runs only after all four
                    // cells have been written.
                    oWS.Cells[index, 4] = dmPartition ;index++;

                    // The progress detail is the digit pattern itself.
                    oFrm.updateProgress("Get", "digit map", clist.Count, i + 1, cmatAddressString);
                }catch(Exception oException) {
                    Trace.WriteLine(oException.ToString());
                    oFrm.ExceptionMessageBox(oException);
                }
            }//for-end

            // Category "Event", like the service code and AAR exports.
            oFrm.updateCategoryProgress("Export", "Event");
            Trace.WriteLine("################### " + "exportPhoneNumberDigitMap End");
        }

		/// <summary>
		/// Returns the cmatAddressString of the address with this tag, or "" when the entry has
		/// none. Directory errors are rethrown.
		/// </summary>
		private string loadRoutingPattern(string sAddressId)
		{
			try
			{
				// The DN is built as cmatTag=<id> under the addresses path and passed through
				// GetSearchBaseDnText before the single-entry read.
				Hashtable ht_value = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("cmatTag=" + sAddressId + "," + Common.PATH_ADDRESSES));

				if (ht_value.ContainsKey("cmatAddressString"))
			    {
			        // Only the first attribute asked for is returned; the rest of the entry's
			        // attributes are ignored.
			        return ((CAttribute) ht_value["cmatAddressString"]).Value;
				}
			}
			catch(Exception e)
			{
				// Any directory error is passed on to the caller; only a missing attribute turns
				// into the empty string below.
				throw e;
			}
			return "";
		}

		/// <summary>
		/// Returns the cn of the routing list with this tag, or "" when it has none.
		/// </summary>
		private string getRoutingList(string sRoutingListId)
        {
			try
			{
				// Same single-entry read as loadRoutingPattern, under the routing list path,
				// returning the cn.
				Hashtable ht_value = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("cmatTag=" + sRoutingListId + "," + Common.PATH_ROUTING_LIST));

				if (ht_value.ContainsKey("cn"))
				{
					return ((CAttribute) ht_value["cn"]).Value;
				}
			}
			catch(Exception e)
			{
				throw e;
			}
            return "";
        }

        /// <summary>
        /// Returns the cn of the partition with this tag, or "" when it has none.
        /// </summary>
        private string getPartitionName(string sPartitionId)
        {
			try
			{
				// Same single-entry read, under the partitions path; the exports above resolve
				// partitions through LoadNameForProperty instead.
				Hashtable ht_value = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("cmatTag=" + sPartitionId + "," + Common.PATH_PARTITIONS));

				if (ht_value.ContainsKey("cn"))
				{
					return ((CAttribute) ht_value["cn"]).Value;
				}
			}
			catch(Exception e)
			{
				throw e;
			}
            return "";
        }

        /// <summary>
        /// Returns the cn of the call class with this tag, or "" when it has none.
        /// </summary>
        private string getCallClassName(string sCallClassId)
        {
			try
			{
				// Same single-entry read, under the call classes path.
				Hashtable ht_value = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("cmatTag=" + sCallClassId + "," + Common.PATH_CALLCLASSES));

				if (ht_value.ContainsKey("cn"))
				{
					return ((CAttribute) ht_value["cn"]).Value;
				}
			}
			catch(Exception e)
			{
				throw e;
			}
            return "";
        }

        /// <summary>
        /// Returns the cn of the routing group with this tag, or "" when it has none.
        /// </summary>
        private string getRoutingGroupName(string sRoutingGroupId)
        {
			try
			{
				// Same single-entry read, under the routing group path.
				Hashtable ht_value = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("cmatTag=" + sRoutingGroupId + "," + Common.PATH_ROUTING_GROUP));

				if (ht_value.ContainsKey("cn"))
				{
					return ((CAttribute) ht_value["cn"]).Value;
				}
			}
			catch(Exception e)
			{
				throw e;
			}
            return "";
        }

        /// <summary>
        /// Returns the cmatOwnerName of the terminal with this tag, or "" when it has none.
        /// </summary>
        private string getDeviceName(string sDeviceId)
        {
			try
			{
				// This reads under PATH_TERMINAL and returns cmatOwnerName, while the routing
				// exports resolve trunk names under PATH_TRUNK_TERMINAL.
				Hashtable ht_value = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("cmatTag=" + sDeviceId + "," + Common.PATH_TERMINAL));

				if (ht_value.ContainsKey("cmatOwnerName"))
				{
					return ((CAttribute) ht_value["cmatOwnerName"]).Value;
				}
			}
			catch(Exception e)
			{
				throw e;
			}
            return "";
        }

        /// <summary>
        /// Returns the cn of the translation rule with this tag, or "" when it has none.
        /// </summary>
        private string getTranslationRuleName(string sTranslationRuleId)
        {
			try
			{
				// Same single-entry read, under the translation rules path.
				Hashtable ht_value = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("cmatTag=" + sTranslationRuleId + "," + Common.PATH_TRANSLATION_RULES));

				if (ht_value.ContainsKey("cn"))
				{
					return ((CAttribute) ht_value["cn"]).Value;
				}
			}
			catch(Exception e)
			{
				throw e;
			}
            return "";
        }

        /// <summary>
        /// Appends to sbPartition and returns its full text, including anything the caller had
        /// already put in it.
        /// </summary>
        private string loadPartitionList(string sPartitionId, StringBuilder sbPartition)
        {
			try
			{
				string sValue = "";
				int temp = 0;
				int type = 5;
				// The user list is fetched once per call and used to map a cmatuid to a name for
				// display.
				System.Collections.Hashtable user_values = Common.GetUserList(((DServer)m_oServerNode.DS).Ldap);
			
				// The DN's first component uses cmatPartitionId=<id> rather than cmatTag, under
				// the addresses path.
				Hashtable lstAttributes = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("cmatPartitionId=" + sPartitionId + "," + Common.PATH_ADDRESSES));

				// The loop runs once per attribute of the single entry that was fetched. Each pass
				// reads the same keys, so the same value is appended Count times, joined with '/'.
				for (int i = 0; i < lstAttributes.Count; i++)
				{
					// A non-numeric cmatTag makes this parse throw, and the outer catch passes the
					// error on to the caller.
					temp = int.Parse(((CAttribute) lstAttributes["cmatTag"]).Value);
					if(lstAttributes.ContainsKey("cmatuid"))
					{
						try
						{
							// A number is shown with its user's name from GetUserList, for example
							// "100 (name)". If the lookup fails, the error is logged and the
							// previous sValue is used.
							sValue = ((CAttribute) lstAttributes["cmatAddressString"]).Value + " (" + (string)user_values[((CAttribute) lstAttributes["cmatuid"]).Value] + ")";
						}
						catch(Exception e)
						{
							DebugView.Debug.println(e.ToString());
						}
					}
					else
					{
						sValue = ((CAttribute) lstAttributes["cmatAddressString"]).Value;
					}
					// A missing or non-numeric cmatAddressT throws here as well, and that also
					// ends the call.
					type = int.Parse(((CAttribute) lstAttributes["cmatAddressT"]).Value);
					if (i == lstAttributes.Count - 1)
					{
						sbPartition.Append(sValue);
					}
					else
					{
						sbPartition.Append(sValue + "/");
					}
				}
				// The returned text includes whatever the builder held before the call.
				return sbPartition.ToString();
			}
			catch(Exception e)
			{
				// Errors are rethrown to the caller, starting the stack trace at this line.
				throw e;
			}
        }

        /// <summary>
        /// Appends to sbPhoneNumber and returns its full text, in the same way as loadPartitionList
        /// but keyed on the call-class id.
        /// </summary>
        private string loadCallClassAddressList(string sCallClassId, StringBuilder sbPhoneNumber)
        {
			try
			{
				string sValue = "";
				int temp = 0;
				int type = 5;
				// As in loadPartitionList, the user list is fetched once per call for the
				// number-to-name display.
				System.Collections.Hashtable user_values = Common.GetUserList(((DServer)m_oServerNode.DS).Ldap);
				// The DN's first component uses cmatCallClassId=<id> under the addresses path.
				Hashtable lstAttributes = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("cmatCallClassId=" + sCallClassId + "," + Common.PATH_ADDRESSES));

				for (int i = 0; i < lstAttributes.Count; i++)
				{
					temp = int.Parse(((CAttribute) lstAttributes["cmatTag"]).Value);
					if(lstAttributes.ContainsKey("cmatuid"))
					{
						try
						{
							sValue = ((CAttribute) lstAttributes["cmatAddressString"]).Value + " (" + (string)user_values[((CAttribute) lstAttributes["cmatuid"]).Value] + ")";
						}
						catch(Exception e)
						{
							DebugView.Debug.println(e.ToString());
						}
					}
					else
					{
						sValue = ((CAttribute) lstAttributes["cmatAddressString"]).Value;
					}
					// A missing or non-numeric cmatAddressT throws here and ends the call through
					// the outer catch.
					type = int.Parse(((CAttribute) lstAttributes["cmatAddressT"]).Value);
					if (i == lstAttributes.Count - 1)
					{
						sbPhoneNumber.Append(sValue);
					}
					else
					{
						sbPhoneNumber.Append(sValue + "/");
					}
				}
				// The returned text includes any content the builder held before the call.
				return sbPhoneNumber.ToString();
			}
			catch(Exception e)
			{
				throw e;
			}
        }
    }
}
