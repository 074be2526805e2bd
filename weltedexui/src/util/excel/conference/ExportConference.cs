/*
 * Writes conference data from the server's directory into new sheets of an Excel workbook: one
 * sheet of conference rooms, one of media classes and one of schedules. Each export adds a sheet,
 * writes a bold header row and searches the directory under its own path. It then writes one row
 * per entry, starting at row 2, and reports each row and a final category step through the
 * ExcelExportImport form. Tag references are turned into names by further directory lookups. The
 * conference export also unpacks '&'-separated key=value strings into separate columns. A failing
 * entry is reported, and the loop goes on with the next one.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using weltedex.comm;
using weltedex.ldap;
using Excel = Microsoft.Office.Interop.Excel;

namespace weltedex.ui.util.excel.conference
{
	public class ExportConference
	{
		/// <summary>
		/// Server node whose data source is cast to DServer for every directory call; all three
		/// exports read the same server.
		/// </summary>
		private weltedex.share.MenuNode	m_oServerNode;

		/// <summary>
		/// Name of the conference room sheet, also passed as the label of each progress update for
		/// it.
		/// </summary>
		public const string	CONFERENCE_ROOMS = "conference";
		public const string MCUS	= "mcu";

        public const string CONFERENCE_DEFAULT = "Ad-Hoc Defaults";

		public ExportConference(weltedex.share.MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
		}

		//====================================================================//
		// export Conference //
		public void exportConferenceRoom(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
            System.Diagnostics.Trace.WriteLine("################### exportConferenceRoom Start");
			// Worksheets.Add with every argument missing inserts a new sheet before the active
			// one.
			Excel.Worksheet oConferenceWS = (Excel.Worksheet)oWB.Worksheets.Add(
				Missing.Value, Missing.Value, Missing.Value, Missing.Value);

			oConferenceWS = (Excel.Worksheet)oWB.Worksheets.get_Item(oConferenceWS.Name);		
			int nIndex = 2;

			// Every later cell write in this method uses the column numbers set here. Columns 9
			// and 12 to 15 get no header and are never written.
			oConferenceWS.Cells[1, 1]  = "TagId";
			oConferenceWS.Cells[1, 2]  = "ConfAddressId";
			oConferenceWS.Cells[1, 3]  = "Name";
			oConferenceWS.Cells[1, 4]  = "Desc";
			oConferenceWS.Cells[1, 5]  = "Number";
			oConferenceWS.Cells[1, 6]  = "Type";
			oConferenceWS.Cells[1, 7]  = "Partition";
			oConferenceWS.Cells[1, 8]  = "MediaType";
			oConferenceWS.Cells[1, 10] = "CloseOnChairOut";
			oConferenceWS.Cells[1, 11] = "Participants";
			oConferenceWS.Cells[1, 16] = "VideoEndTargetRate";
			oConferenceWS.Cells[1, 17] = "VideoEndFrameRate";
			oConferenceWS.Cells[1, 18] = "VideoEndPictureSize";
			oConferenceWS.Cells[1, 19] = "VideoDynCtrl";
			oConferenceWS.Cells[1, 20] = "VideoType";
			oConferenceWS.Cells[1, 21] = "VideoConfLayout";
			oConferenceWS.Cells[1, 22] = "SecretRoom";
			oConferenceWS.Cells[1, 23] = "SecretPasswd";
			oConferenceWS.Cells[1, 24] = "MaxParty";
            oConferenceWS.Cells[1, 25] = "AddressPartition";
			oConferenceWS.Cells[1, 26] = "LayoutMode";
			oConferenceWS.Cells[1, 27] = "LayoutType";
			oConferenceWS.Cells[1, 28] = "ArrangeMode";
			oConferenceWS.Cells[1, 29] = "FloorFullScreenSymetric";
			oConferenceWS.Cells[1, 30] = "FloorFullScreenAsymmetric";
			oConferenceWS.Cells[1, 31] = "MicOffMute";
			oConferenceWS.Cells[1, 32] = "BorderEnable";
			oConferenceWS.Cells[1, 33] = "FloorEnable";
			oConferenceWS.Cells[1, 34] = "BackgroundEnable";
			oConferenceWS.Cells[1, 35] = "BorderColor.Y";
			oConferenceWS.Cells[1, 36] = "BorderColor.CR";
			oConferenceWS.Cells[1, 37] = "BorderColor.CB";
			oConferenceWS.Cells[1, 38] = "FloorColor.Y";
			oConferenceWS.Cells[1, 39] = "FloorColor.CR";
			oConferenceWS.Cells[1, 40] = "FloorColor.CB";
			oConferenceWS.Cells[1, 41] = "BackgroundColor.Y";
			oConferenceWS.Cells[1, 42] = "BackgroundColor.CR";
			oConferenceWS.Cells[1, 43] = "BackgroundColor.CB";
			oConferenceWS.Cells[1, 44] = "DisplayNameEnable";
			oConferenceWS.Cells[1, 45] = "DisplayNameLayout";
			oConferenceWS.Cells[1, 46] = "FloorAssignMode";
			oConferenceWS.Cells[1, 47] = "VirtualAudienceInfo";
			oConferenceWS.Cells[1, 48] = "DisplayNameSize";
			oConferenceWS.Cells[1, 49] = "MediaClass";
			oConferenceWS.Cells[1, 50] = "CallPriority";
			oConferenceWS.Cells[1, 51] = "EncryptionMode";
			oConferenceWS.Cells[1, 52] = "AllowNoneSecurityCall";
            oConferenceWS.Cells[1, 53] = "SecondaryMediaClass";
            oConferenceWS.Cells[1, 54] = "ThirdMediaClass";
            oConferenceWS.Cells[1, 55] = "SpeakMode";
            oConferenceWS.Cells[1, 56] = "VoiceSwitching";

			// A1:BJ1 spans columns 1 to 62, wider than the 56 used, so the bold style covers every
			// header cell.
			oConferenceWS.get_Range("A1", "BJ1").Font.Bold = true;
			oConferenceWS.Name = CONFERENCE_ROOMS;

            // Every conference entry under the rooms path; each one becomes one row.
            ArrayList oConferenceListClone = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( "(objectClass=cmocConference)", weltedex.comm.Common.PATH_CONFERENCE_ROOMS );
			int nMax = 0;

			string	sConferenceTagID = "";
			string	sConferenceAddressID = "";
			string	sConferenceName = "";
			string	sConferenceType = "";
			string	sConferenceNumber = "";
			string	sConferencePartyInfo = "";
			string	sConferenceMicOffMute = "";
			string	sConferenceDesc = "";
			string	sConferenceSessionInfo = "";
			string  sConferencePartition = "";
			string	sConferenceMediaClass = "";			
			string	sConferenceCallPriority = "";			
			string	sConferenceProps = "";
			string	sConferenceVirtualAudienceInfo = "";			
			
			string []	t_str;
			string []	t_str2;
			int			nIndex2 = 0;
			
			StringBuilder		sbParticipants = null;
            StringBuilder       sbPartitions = null;
            ArrayList objParticipantList = null;
            ArrayList objVirtualAudienceList = null;
            StringBuilder strbVirtualAudienceInfo = null;

            // Maps partition tag to partition name. It is built once so that each participant's
            // partition can be named without a search per participant. If two partitions share a
            // tag, the first one found keeps it.
            Hashtable hashPartition = new Hashtable();
            ArrayList listPartition = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( "(objectClass=cmocPartition)", weltedex.comm.Common.GetSearchBaseDnText( weltedex.comm.Common.PATH_PARTITIONS ) );

            for( int k=0; k<listPartition.Count; k++)
            {
                CLdapEntry obj_ldapentry = (CLdapEntry)listPartition[k];

                string strPartitionTag = ((CAttribute)obj_ldapentry.Attributes["cmatTag"]).Value;
                string strPartitionName = ((CAttribute)obj_ldapentry.Attributes["cn"]).Value;
                if ( !hashPartition.ContainsKey( strPartitionTag ) )
                {
                    hashPartition.Add( strPartitionTag, strPartitionName );
                }
            }

			// Each entry runs in its own try block. An exception, such as a missing cmatTag or
			// cmatConferenceT or a type that does not parse, is shown through oFrm and skips
			// nIndex++. The next conference is then written into the same row.
			for (int i = 0;i < oConferenceListClone.Count; i++)
			{	
                try
                {
				    CLdapEntry entry = (CLdapEntry)oConferenceListClone[i];
                    string strConferenceDn = entry.getDn();

				    // Cleared per entry so that a value from the previous conference cannot carry
				    // into a row whose entry lacks that attribute.
				    sConferenceTagID = ""; 	
				    sConferenceAddressID = "";
				    sConferenceName = ""; 	
				    sConferenceType = "";
				    sConferenceNumber = ""; 			
				    sConferencePartyInfo = "";
				    sConferenceMicOffMute = "";
				    sConferenceDesc = "";
				    sConferenceSessionInfo = "";
				    sConferencePartition = "";
				    sConferenceMediaClass = ""; 	
				    sConferenceCallPriority = ""; 			
				    sConferenceProps = "";

				    sConferenceName = ((CAttribute)entry.Attributes["cn"]).Value;     
                    // Fresh empty lists and builders per entry. When an attribute is absent, the
                    // loops below over it run zero times.
                    objParticipantList = new ArrayList();           
                    objVirtualAudienceList = new ArrayList();

                    strbVirtualAudienceInfo = new StringBuilder();
                    sbParticipants = new StringBuilder();
                    sbPartitions = new StringBuilder();

				    sConferenceTagID = ((CAttribute)entry.Attributes["cmatTag"]).Value;     
				    sConferenceType  = ((CAttribute)entry.Attributes["cmatConferenceT"]).Value;
				
				    if (entry.Attributes["cmatConfAddressId"] != null)
					    sConferenceAddressID = ((CAttribute)entry.Attributes["cmatConfAddressId"]).Value;

				    if(entry.Attributes["cmatConfAddressString"] != null)
					    sConferenceNumber = ((CAttribute)entry.Attributes["cmatConfAddressString"]).Value;
				
				    if (entry.Attributes["confatParticipantInfo"] != null)
					    objParticipantList = ((CAttribute)entry.Attributes["confatParticipantInfo"]).getValues();

				    if (entry.Attributes["confatPartyInfo"] != null)
					    sConferencePartyInfo = ((CAttribute)entry.Attributes["confatPartyInfo"]).Value;
				
				    if (entry.Attributes["description"] != null)
					    sConferenceDesc = ((CAttribute)entry.Attributes["description"]).Value;

				    if(entry.Attributes["confatSessionInfo"] != null)
					    sConferenceSessionInfo = ((CAttribute)entry.Attributes["confatSessionInfo"]).Value;

				    if(entry.Attributes["confatVitualAudienceInfo"] != null)
					    objVirtualAudienceList = ((CAttribute)entry.Attributes["confatVitualAudienceInfo"]).getValues();

				    if (entry.Attributes["cmatProps"] != null)
					    sConferenceProps = ((CAttribute)entry.Attributes["cmatProps"]).Value;

                    // Columns 49 and 50 are written as soon as they are read, before the main
                    // columns, and only when the attribute exists; otherwise the cells stay empty.
                    // The media class tag is turned into a name by LoadNameForProperty, which
                    // matches cmatTag and asks for cn.
                    if ( entry.Attributes["confatMediaClassId"] != null )
                    {
                        string strMediaClassId = ((CAttribute)entry.Attributes["confatMediaClassId"]).Value;
                        sConferenceMediaClass = weltedex.comm.Common.LoadNameForProperty( ((DServer)m_oServerNode.DS).Ldap, 
                            "cmatTag", strMediaClassId, "cn", Common.PATH_CONFERENCE_MEDIA_CLASS );
                        oConferenceWS.Cells[nIndex, 49] = sConferenceMediaClass;
                    }

                    if ( entry.Attributes["cmatCallPriority"] != null )
                    {
                        sConferenceCallPriority = ((CAttribute)entry.Attributes["cmatCallPriority"]).Value;
                        oConferenceWS.Cells[nIndex, 50] = sConferenceCallPriority;
                    }

					oConferenceWS.Cells[nIndex, 1] = ExcelCommon.makeExcelTextData(sConferenceTagID); 	
					oConferenceWS.Cells[nIndex, 2] = ExcelCommon.makeExcelTextData(sConferenceAddressID); 	
					oConferenceWS.Cells[nIndex, 3] = sConferenceName; 	
				
					if (sConferenceDesc != null)
						oConferenceWS.Cells[nIndex, 4] = sConferenceDesc; 			
				
					oConferenceWS.Cells[nIndex, 5] = ExcelCommon.makeExcelTextData(sConferenceNumber); 

					// The stored type is 1-based: type "1" picks CONF_TYPE[0]. A value outside the
					// table throws and ends the row in the catch.
					nIndex2 = int.Parse(sConferenceType) - 1; 	
					oConferenceWS.Cells[nIndex, 6] = ExcelCommon.CONF_TYPE[nIndex2]; 
			
        			
					// The conference's address entry is the one whose cmatOwner equals the
					// conference DN, escaped for the filter. Only the first match is used. Column
					// 7 gets the cn of the partition its cmatPartitionId refers to, and stays
					// empty when the address has no partition.
					ArrayList oPhoneNumberList_ch = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(cmatOwner="+ EscapeFilterValue( strConferenceDn ) +")", weltedex.comm.Common.PATH_CONFERENCE_ADDRESS);
					if (oPhoneNumberList_ch.Count > 0)
					{
						entry = (CLdapEntry)oPhoneNumberList_ch[0];
						if (entry.Attributes.ContainsKey("cmatPartitionId"))
						{
							sConferencePartition = ((CAttribute)entry.Attributes["cmatPartitionId"]).Value;
							ArrayList oPartitionList_t = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( "(cmatTag=" + EscapeFilterValue( sConferencePartition ) + ")", weltedex.comm.Common.PATH_PARTITIONS);
							entry = (CLdapEntry)oPartitionList_t[0];
							if (entry.Attributes["cn"] != null)
								sConferencePartition = ((CAttribute)entry.Attributes["cn"]).Value;
							else
								sConferencePartition = "";
						
							oConferenceWS.Cells[nIndex, 7] = sConferencePartition; 
						}
					}

					// cmatProps is a '&'-separated list of key=value pairs, and only the secondary
					// and third media class ids are used, each turned into a class name. For
					// example, "secondary.mclass.id=5&x=1" puts the name of media class 5 in
					// column 53. An empty string splits into one empty key and matches nothing.
					string temp_prop = sConferenceProps;
					
					t_str = temp_prop.Split('&');
					for (int j = 0; j < t_str.Length; j++)
					{
						string str = t_str[j];
						t_str2 =str.Split('=');
						switch (t_str2[0])
						{
                            case "secondary.mclass.id":
                                {
                                    string strSecondaryMediaClassId = t_str2[1];
                                    string strSecondaryMediaClass = weltedex.comm.Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", strSecondaryMediaClassId,
                                        "cn", Common.PATH_CONFERENCE_MEDIA_CLASS);
                                    oConferenceWS.Cells[nIndex, 53] = strSecondaryMediaClass;
                                    break;
                                }
                            case "third.mclass.id":
                                {
                                    string strThirdMediaClassId = t_str2[1];
                                    string strThirdMediaClass = weltedex.comm.Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", strThirdMediaClassId,
                                        "cn", Common.PATH_CONFERENCE_MEDIA_CLASS);
                                    oConferenceWS.Cells[nIndex, 54] = strThirdMediaClass;
                                    break;
                                }
							default:
							{
								break;
							}
						}
					}

				
					// Of the party info pairs, only the video.e.* keys reach the sheet, in columns
					// 16 to 19, with the dynamic control value uppercased. The codec values are
					// still parsed as integers, so a non-numeric codec throws. All other keys are
					// passed over.
					temp_prop = sConferencePartyInfo;
			
					t_str = temp_prop.Split('&');
					for (int j = 0; j < t_str.Length; j++)
					{
						string str = t_str[j];
						t_str2 =str.Split('=');
				
						switch (t_str2[0])
						{
							case "audio.codec":
								nIndex2 = int.Parse(t_str2[1]) - 1;	break;		
							case "video.codec":
								nIndex2 = int.Parse(t_str2[1]) - 1;	break;		
							case "video.target.rate":
								break;				
							case "video.frame.rate":
								break;			
							case "video.picture.size":
								break;

							case "video.e.target.rate":
								oConferenceWS.Cells[nIndex, 16] = t_str2[1]; break;		
							case "video.e.frame.rate":
								oConferenceWS.Cells[nIndex, 17] = t_str2[1]; break;		
							case "video.e.picture.size":
								oConferenceWS.Cells[nIndex, 18] = t_str2[1]; break;
							case "video.e.dyn.ctrl":
								oConferenceWS.Cells[nIndex, 19] = t_str2[1].ToUpper(); break;
						}
				
					}
			
     
					// Session info pairs map one-to-one onto the header columns. media.type is
					// 1-based into CONF_MEDIA_TYPE, like the conference type. chair.out.close and
					// allow.none.sec.call are uppercased, so "true" becomes "TRUE". Keys not
					// listed are ignored.
					temp_prop = sConferenceSessionInfo;
			
					t_str = temp_prop.Split('&');
					for (int j = 0; j < t_str.Length; j++)
					{
						string str = t_str[j];
						t_str2 =str.Split('=');
				
						switch (t_str2[0])
						{
							case "media.type":			
								nIndex2 = int.Parse(t_str2[1]) - 1;					
								oConferenceWS.Cells[nIndex, 8] = ExcelCommon.CONF_MEDIA_TYPE[nIndex2]; 				
								break;		
							case "chair.out.close":     
								oConferenceWS.Cells[nIndex, 10] = t_str2[1].ToUpper(); 			
								break;
							case "video.type":			
								oConferenceWS.Cells[nIndex, 20] = t_str2[1];  		
								break;	
							case "video.conf.layout":	
								oConferenceWS.Cells[nIndex, 21] = t_str2[1];  	
								break;		
							case "secret.room":			
								oConferenceWS.Cells[nIndex, 22] = t_str2[1];   		
								break;	
							case "secret.pass":			
								oConferenceWS.Cells[nIndex, 23] = t_str2[1];   		
								break;	
							case "max.party":			
								oConferenceWS.Cells[nIndex, 24] = t_str2[1];   		
								break;
							case "layout.mode":			
								oConferenceWS.Cells[nIndex, 26] = t_str2[1];   		
								break;	
							case "layout.type":			
								oConferenceWS.Cells[nIndex, 27] = t_str2[1];   		
								break;	
							case "layout.arrange":		
								oConferenceWS.Cells[nIndex, 28] = t_str2[1];   		
								break;	
							case "floor.full.sym":		
								oConferenceWS.Cells[nIndex, 29] = t_str2[1];   		
								break;	
							case "floor.full.asym":		
								oConferenceWS.Cells[nIndex, 30] = t_str2[1];   		
								break;	
							case "invisible.mute":		
								oConferenceWS.Cells[nIndex, 31] = t_str2[1];   		
								break;	
							case "border.enable":		
								oConferenceWS.Cells[nIndex, 32] = t_str2[1];   		
								break;
							case "floor.enable":		
								oConferenceWS.Cells[nIndex, 33] = t_str2[1];   		
								break;	
							case "bg.border.enable":	
								oConferenceWS.Cells[nIndex, 34] = t_str2[1];   		
								break;	
							case "border.color.y":		
								oConferenceWS.Cells[nIndex, 35] = t_str2[1];   		
								break;	
							case "border.color.cr":		
								oConferenceWS.Cells[nIndex, 36] = t_str2[1];   		
								break;
							case "border.color.cb":		
								oConferenceWS.Cells[nIndex, 37] = t_str2[1];   		
								break;	
							case "floor.color.y":		
								oConferenceWS.Cells[nIndex, 38] = t_str2[1];   		
								break;	
							case "floor.color.cr":		
								oConferenceWS.Cells[nIndex, 39] = t_str2[1];   		
								break;	
							case "floor.color.cb":		
								oConferenceWS.Cells[nIndex, 40] = t_str2[1];   		
								break;		
							case "bg.color.y":			
								oConferenceWS.Cells[nIndex, 41] = t_str2[1];   		
								break;	
							case "bg.color.cr":			
								oConferenceWS.Cells[nIndex, 42] = t_str2[1];   		
								break;	
							case "bg.color.cb":			
								oConferenceWS.Cells[nIndex, 43] = t_str2[1];		
								break;	
							case "dis.name.enable":		
								oConferenceWS.Cells[nIndex, 44] = t_str2[1];  	
								break;	
							case "dis.name.pos":		
								oConferenceWS.Cells[nIndex, 45] = t_str2[1];   		
								break;		
							case "floor.assign.mode":	
								oConferenceWS.Cells[nIndex, 46] = t_str2[1];   		
								break;
							case "dis.name.size":		
								oConferenceWS.Cells[nIndex, 48] = t_str2[1];    	
								break;	
							case "encrypt.mode":		
								oConferenceWS.Cells[nIndex, 51] = t_str2[1];    	
								break;		
							case "allow.none.sec.call":
								oConferenceWS.Cells[nIndex, 52] = t_str2[1].ToUpper();  
								break;
                            case "speak.mode":
                                oConferenceWS.Cells[nIndex, 55] = t_str2[1];
                                break;
                            case "voice.switching":
                                oConferenceWS.Cells[nIndex, 56] = t_str2[1];
                                break;
						}				
					}
			
					// Each virtual audience value is a '&'-separated list. The first pair's value
					// holds a DN that names a device, and the values of the remaining pairs are
					// copied as they are. Within a value the parts are joined with ',', and the
					// values are joined with '/'.
					for (int j = 0; j < objVirtualAudienceList.Count; j++)
					{
						sConferenceVirtualAudienceInfo = objVirtualAudienceList[j].ToString();
				
						temp_prop = sConferenceVirtualAudienceInfo;

						t_str = temp_prop.Split('&');
						for (int jj = 0; jj < t_str.Length; jj++)
						{
							string str = t_str[jj];
							t_str2 =str.Split('=');

							if (jj ==0)
							{
								// Splitting on '=' cuts the DN at its next '=', so t_str2[1] is
								// the first RDN value plus the next attribute name. The text after
								// '$' in the part before ',' is the device tag. For example,
								// "k=cn$7,ou=d&s=2" gives tag "7", and the cell reads "<name of
								// device 7>,2". Without a '$', IndexOf gives -1, so the whole part
								// is used as the tag.
								string strdn2 = t_str2[1];
								string[] t_str22 = strdn2.Split(',');
								int nidx = t_str22[0].IndexOf("$") + 1;
								string strtag = t_str22[0].Substring(nidx);
								string strdeviceName = GetDeviceName(strtag);
								strbVirtualAudienceInfo.Append(strdeviceName);
							}
							else
								strbVirtualAudienceInfo.Append(t_str2[1]);

							if (jj != t_str.Length - 1)
								strbVirtualAudienceInfo.Append(",");
						}
						if (j != objVirtualAudienceList.Count - 1)
							strbVirtualAudienceInfo.Append("/");
					}
			
					// Column 47 is always written, blank when the conference has no virtual
					// audience.
					if (strbVirtualAudienceInfo.Length > 0)
						oConferenceWS.Cells[nIndex, 47] = strbVirtualAudienceInfo.ToString();
					else
						oConferenceWS.Cells[nIndex, 47] = "";

					// The participant column holds one '/'-separated item per participant. An item
					// containing '&' is parsed as key=value pairs, and one without it is copied as
					// it stands. The first participant is handled on its own so that no '/' comes
					// before it.
					if (objParticipantList.Count > 0)
					{
						
						sConferenceMicOffMute = (string)objParticipantList[0];
						if (sConferenceMicOffMute.IndexOf("&") != -1)
						{

							temp_prop = sConferenceMicOffMute;
				
							t_str = temp_prop.Split('&');
							for (int j = 0; j < t_str.Length; j++)
							{
								string str = t_str[j];
								t_str2 =str.Split('=');
					
								switch (t_str2[0])
								{
									// Fields are appended in the order the pairs are stored, each
									// led by ',' except the Internal or External mark. For
									// example, "addr.id=9&addrNum=100&class=1" gives
									// "Internal,100,1". start.auth and unknown keys are dropped.
									case "addrNum":				
											sbParticipants.Append("," + t_str2[1]);break;
									case "start.auth":			
										break;
									case "addr.id":				
											// A non-empty address id marks an internal
											// participant. Its entry is read with getProperty on
											// the DN cmatTag=<id> under the phone number path. Its
											// partition name goes to the partition builder when
											// hashPartition knows that tag. An empty id gives
											// External and adds no partition.
											if (t_str2[1] != "")
											{
												string strdn22 = Common.PATH_PHONE_NUM;
												string strfilter02 = "cmatTag=" + t_str2[1] + "," + strdn22;
												Hashtable hashIndiTemp = ((DServer)m_oServerNode.DS).Ldap.getProperty( strfilter02 );
												if ( hashIndiTemp.ContainsKey( "cmatPartitionId" ) )
												{
													string strPartitionId = ((CAttribute)(hashIndiTemp["cmatPartitionId"])).Value;
													if ( hashPartition.ContainsKey( strPartitionId ) )
													{
														string strPartitionName = hashPartition[ strPartitionId ].ToString();
														sbPartitions.Append( strPartitionName );
													}
												}
												sbParticipants.Append("Internal"); 
											}
											else
												sbParticipants.Append("External");
											break;				
									case "class":				
										sbParticipants.Append("," + t_str2[1]);break;
									case "media.type":			
										sbParticipants.Append("," + t_str2[1]);break;
									case "seat.pos":			
										sbParticipants.Append("," + t_str2[1]);break;
									case "display.name":		
										sbParticipants.Append("," + t_str2[1]);break;
									case "media.class":			
									{
										string strmclass2 = t_str2[1];
										string strmclass3 = weltedex.comm.Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", strmclass2, 
											"cn", Common.PATH_CONFERENCE_MEDIA_CLASS);
										sbParticipants.Append("," + strmclass3);break;
									}
									default:					
										break;
								}
							}
						}
						else
						{
							sbParticipants.Append(sConferenceMicOffMute);
						}
			
						// Each later participant adds '/' to both builders, so column 25 keeps one
						// slot per participant, aligned with column 11. A slot is empty for an
						// external participant or an unknown partition, as in "P1//P2".
						for (int i2 = 1; i2 < objParticipantList.Count; i2++)
						{
							sConferenceMicOffMute = (string)objParticipantList[i2];

							sbParticipants.Append("/");
                            sbPartitions.Append("/");

							// Parsed exactly like the first participant above.
							if (sConferenceMicOffMute.IndexOf("&") != -1)
							{

								temp_prop = sConferenceMicOffMute;
				
								t_str = temp_prop.Split('&');
								for (int j = 0; j < t_str.Length; j++)
								{
									string str = t_str[j];
									t_str2 =str.Split('=');
						
									switch (t_str2[0])
									{
										case "addrNum":				
											sbParticipants.Append("," + t_str2[1]);break;
										case "start.auth":			
											break;
										case "addr.id":				
											if (t_str2[1] != "")
											{
												string strdn22 = Common.PATH_PHONE_NUM;
												string strfilter02 = "cmatTag=" + t_str2[1] + "," + strdn22;
                                                Hashtable hashIndiTemp = ((DServer)m_oServerNode.DS).Ldap.getProperty( strfilter02 );
                                                if ( hashIndiTemp.ContainsKey( "cmatPartitionId" ) )
                                                {
                                                    string strPartitionId = ((CAttribute)(hashIndiTemp["cmatPartitionId"])).Value;
                                                    if ( hashPartition.ContainsKey( strPartitionId ) )
                                                    {
                                                        string strPartitionName = hashPartition[ strPartitionId ].ToString();
                                                        sbPartitions.Append( strPartitionName );
                                                    }
                                                }
												sbParticipants.Append("Internal"); 
											}
											else
												sbParticipants.Append("External");
											break;				
										case "class":				
											sbParticipants.Append("," + t_str2[1]);break;
										case "media.type":			
											sbParticipants.Append("," + t_str2[1]);break;
										case "seat.pos":			
											sbParticipants.Append("," + t_str2[1]);break;
										case "display.name":		
											sbParticipants.Append("," + t_str2[1]);break;
										case "media.class":			
										{
											string strmclass2 = t_str2[1];
											string strmclass3 = weltedex.comm.Common.LoadNameForProperty(((DServer)m_oServerNode.DS).Ldap, "cmatTag", strmclass2,
												 "cn", Common.PATH_CONFERENCE_MEDIA_CLASS);
											sbParticipants.Append("," + strmclass3);break;
										}
										default:					
											break;
									}
								}
							}
							else
							{
								sbParticipants.Append(sConferenceMicOffMute);
							}					
						}
						// Columns 11 and 25 are written only when the conference has at least one
						// participant.
						oConferenceWS.Cells[nIndex, 11] = sbParticipants.ToString();
                        oConferenceWS.Cells[nIndex, 25] = sbPartitions.ToString();

					}

					nIndex++;	

					// Reported after the row is complete. A failing entry never reaches this call
					// and is shown through ExceptionMessageBox instead.
					oFrm.updateProgress("Get", CONFERENCE_ROOMS, oConferenceListClone.Count, i + 1, sConferenceName);
				}
				catch (Exception ex)
				{
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
					oFrm.ExceptionMessageBox(ex);					
				}
			}
			// Reported once after every conference has been tried, including when some of them
			// failed.
			oFrm.updateCategoryProgress("Export", "Call");
			System.Diagnostics.Trace.WriteLine("################### exportConferenceRoom End");
		}

		//====================================================================//
		// export Media Class //
		public void exportMediaClass(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
            System.Diagnostics.Trace.WriteLine("################### exportMediaClass Start");
			// Same sheet setup as the conference export, with four columns and the sheet name
			// "media class".
			Excel.Worksheet oConferenceWS = (Excel.Worksheet)oWB.Worksheets.Add(
				Missing.Value, Missing.Value, Missing.Value, Missing.Value);

			oConferenceWS = (Excel.Worksheet)oWB.Worksheets.get_Item(oConferenceWS.Name);		
			int nIndex = 2;

			oConferenceWS.Cells[1, 1] = "TagId";
			oConferenceWS.Cells[1, 2] = "MediaClass";
			oConferenceWS.Cells[1, 3] = "Desc";
			oConferenceWS.Cells[1, 4] = "PartyInfo";

			oConferenceWS.get_Range("A1", "D1").Font.Bold = true;
			oConferenceWS.Name = "media class";

            ArrayList list = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( "(objectClass=confocMediaClass)", Common.GetSearchBaseDnText( weltedex.comm.Common.PATH_CONFERENCE_MEDIA_CLASS ) );
			int nMax = 0;

            string sCmatTag = "";
            string sCn = "";
            string sDescription = "";
            string sConfatPartyInfo = "";

            for (int i = 0; i < list.Count; i++)
            {
                try
                {
                    sCmatTag = "";
                    sCn = "";
                    sDescription = "";
                    sConfatPartyInfo = "";

                    CLdapEntry entry = (CLdapEntry)list[i];
                    // cmatTag and cn are required. An entry without them throws, is reported and
                    // leaves nIndex unchanged.
                    sCmatTag = ((CAttribute)entry.Attributes["cmatTag"]).Value;
                    sCn = ((CAttribute)entry.Attributes["cn"]).Value;     

                    if(entry.Attributes["description"] != null)
                    {
                        sDescription = ((CAttribute)entry.Attributes["description"]).Value;
                    }
                    else
                    {
                        sDescription = "";
                    }

                    // A missing description or party info gives an empty cell. The party info
                    // string is copied whole, without the column split the conference export
                    // applies.
                    if (entry.Attributes.ContainsKey("confatPartyInfo"))
                    {
                        sConfatPartyInfo = ((CAttribute)entry.Attributes["confatPartyInfo"]).Value;
                    }

                    oConferenceWS.Cells[nIndex, 1] = ExcelCommon.makeExcelTextData(sCmatTag); 	
                    oConferenceWS.Cells[nIndex, 2] = sCn;
                    oConferenceWS.Cells[nIndex, 3] = sDescription;
                    oConferenceWS.Cells[nIndex, 4] = sConfatPartyInfo;
                    nIndex++;

                    oFrm.updateProgress("Get", "media class", list.Count, i + 1, sCn);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                    oFrm.ExceptionMessageBox(ex);
                }
            }
            oFrm.updateCategoryProgress("Export", "Messenger");
            System.Diagnostics.Trace.WriteLine("################### exportMediaClass End");
        }

		//====================================================================//
		// export Schedule //
		public void exportSchedule(Excel.Workbook oWB, ExcelExportImport oFrm)
		{
            System.Diagnostics.Trace.WriteLine("################### exportSchedule Start");
			Excel.Worksheet oConferenceWS = (Excel.Worksheet)oWB.Worksheets.Add(
				Missing.Value, Missing.Value, Missing.Value, Missing.Value);

			oConferenceWS = (Excel.Worksheet)oWB.Worksheets.get_Item(oConferenceWS.Name);		
			int nIndex = 2;

			oConferenceWS.Cells[1, 1] = "TagId";
			oConferenceWS.Cells[1, 2] = "Schedule";
			oConferenceWS.Cells[1, 3] = "Desc";
			oConferenceWS.Cells[1, 4] = "ConferenceRoom";
			oConferenceWS.Cells[1, 5] = "StartDateTime";
			oConferenceWS.Cells[1, 6] = "Duration";
			oConferenceWS.Cells[1, 7] = "ScheduleRecurrenceEnable";
			oConferenceWS.Cells[1, 8] = "RecurrenceInfo";
			oConferenceWS.Cells[1, 9] = "EnableSchedule";

			oConferenceWS.get_Range("A1", "I1").Font.Bold = true;
			oConferenceWS.Name = "schedule";

			// One row per schedule entry. Only the room is resolved, from its tag to the room's cn
			// under the conference rooms path. The other attributes are copied as stored and are
			// empty when absent.
			ArrayList list = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( "(objectClass=confocSchedule)", Common.GetSearchBaseDnText( weltedex.comm.Common.PATH_CONFERENCE_SCHEDULE ) );
			int nMax = 0;

            string sCmatTag = "";
            string sCn = "";
            string sDescription = "";
            string sConferenceRoom = "";
            string sConfatStartDatetime = "";
            string sConfatDuration = "";
            string sConfatRecurrenceEnable = "";
            string sConfatRecurrenceInfo = "";
            string sCmatEnable = "";

            for (int i = 0; i < list.Count; i++)
            {
                try
                {
                    sCmatTag = "";
                    sCn = "";
                    sDescription = "";
                    sConferenceRoom = "";
                    sConfatStartDatetime = "";
                    sConfatDuration = "";
                    sConfatRecurrenceEnable = "";
                    sConfatRecurrenceInfo = "";
                    sCmatEnable = "";

                    CLdapEntry entry = (CLdapEntry)list[i];
                    sCmatTag = ((CAttribute)entry.Attributes["cmatTag"]).Value;
                    sCn = ((CAttribute)entry.Attributes["cn"]).Value;     

                    if(entry.Attributes["description"] != null)
                    {
                        sDescription = ((CAttribute)entry.Attributes["description"]).Value;
                    }
                    else
                    {
                        sDescription = "";
                    }

                    if(entry.Attributes.ContainsKey("confatConfRoomId"))
                    {
                        string strConfatConfRoomId = ((CAttribute)entry.Attributes["confatConfRoomId"]).Value;
                        sConferenceRoom = weltedex.comm.Common.LoadNameForProperty( ((DServer)m_oServerNode.DS).Ldap, "cmatTag", strConfatConfRoomId,
                            "cn", weltedex.comm.Common.PATH_CONFERENCE_ROOMS );
                    }

                    if(entry.Attributes.ContainsKey("confatStartDatetime"))
                    {
                        sConfatStartDatetime = ((CAttribute)entry.Attributes["confatStartDatetime"]).Value;
                    }

                    if(entry.Attributes.ContainsKey("confatDuration"))
                    {
                        sConfatDuration = ((CAttribute)entry.Attributes["confatDuration"]).Value;
                    }

                    if(entry.Attributes.ContainsKey("confatRecurrenceEnable"))
                    {
                        sConfatRecurrenceEnable = ((CAttribute)entry.Attributes["confatRecurrenceEnable"]).Value;
                    }

                    if(entry.Attributes.ContainsKey("confatRecurrenceInfo"))
                    {
                        sConfatRecurrenceInfo = ((CAttribute)entry.Attributes["confatRecurrenceInfo"]).Value;
                    }

                    if(entry.Attributes.ContainsKey("cmatEnable"))
                    {
                        sCmatEnable = ((CAttribute)entry.Attributes["cmatEnable"]).Value;
                    }

                    oConferenceWS.Cells[nIndex, 1] = ExcelCommon.makeExcelTextData(sCmatTag); 	
                    oConferenceWS.Cells[nIndex, 2] = sCn;
                    oConferenceWS.Cells[nIndex, 3] = sDescription;
                    oConferenceWS.Cells[nIndex, 4] = sConferenceRoom;
                    oConferenceWS.Cells[nIndex, 5] = sConfatStartDatetime;
                    oConferenceWS.Cells[nIndex, 6] = sConfatDuration;
                    oConferenceWS.Cells[nIndex, 7] = sConfatRecurrenceEnable;
                    oConferenceWS.Cells[nIndex, 8] = sConfatRecurrenceInfo;
                    oConferenceWS.Cells[nIndex, 9] = sCmatEnable;
                    nIndex++;

                    oFrm.updateProgress("Get", "schedule", list.Count, i + 1, sCn);
                }
                catch (Exception ex)
                {
					System.Diagnostics.Trace.WriteLine(ex.ToString());
                    oFrm.ExceptionMessageBox(ex);
                }
            }
            oFrm.updateCategoryProgress("Export", "Messenger");
            System.Diagnostics.Trace.WriteLine("################### exportSchedule End");
        }

		/// <summary>
		/// Reads the device entry whose DN is apatTag=&lt;tag&gt; under the devices path and
		/// returns its cn, or an empty string when the entry has no cn. It names the device in each
		/// virtual audience item.
		/// </summary>
		private string GetDeviceName( string sDevId )
		{
			Hashtable oHashDevice = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText("apatTag=" + sDevId + "," + weltedex.comm.Common.PATH_DEVICES));
			string sDeviceName = "";
			if ( oHashDevice.ContainsKey( "cn" ) )
			{
				sDeviceName = ( (CAttribute)oHashDevice[ "cn" ] ).Value;
				return sDeviceName;
			}
			else return "";
		}

		/// <summary>
		/// Escapes a value for use inside an LDAP search filter. Backslash, '*', '(', ')' and NUL
		/// each become a backslash plus two hex digits, as in the LDAP filter string syntax, so
		/// "a(b)" becomes a\28b\29. Each character is handled once, so an inserted backslash is not
		/// escaped again. Null comes back as null.
		/// </summary>
		private static string EscapeFilterValue( string sValue )
		{
			if ( sValue == null )
				return sValue;

			StringBuilder sbEscaped = new StringBuilder();
			foreach ( char c in sValue )
			{
				switch ( c )
				{
					case '\\':	sbEscaped.Append( "\\5c" ); break;
					case '*':	sbEscaped.Append( "\\2a" ); break;
					case '(':	sbEscaped.Append( "\\28" ); break;
					case ')':	sbEscaped.Append( "\\29" ); break;
					case '\0':	sbEscaped.Append( "\\00" ); break;
					default:	sbEscaped.Append( c ); break;
				}
			}
			return sbEscaped.ToString();
		}
	}
}
