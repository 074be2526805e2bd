/*
 * Imports gatekeeper devices from the "gate keeper" sheet of an Excel workbook into the LDAP
 * directory. Row 1 supplies column headers, and each later row becomes two entries: a cmocTerminal
 * entry under the trunk terminal path, then an apocDevice/cmocDevice entry under the devices path
 * that points at the terminal by DN. Names typed in cells are turned into tags through lookup
 * tables on the form, which are loaded from the directory only while they are empty. New tags
 * start above the maxima reported by OrganizationEntryCounter, and the counter is written back
 * after the last row. For each phone number a row names, prvUpdateTerminalRefInAddress writes the
 * terminal's DN back onto that number's entry.
 */
using System;
using System.Diagnostics;
using weltedex.ui.search;
using weltedex.share;
using weltedex.ldap;
using weltedex.comm;
using Excel = Microsoft.Office.Interop.Excel;

namespace weltedex.ui.util.excel.device
{
    /// <summary>
    /// device 양식 importer
    /// </summary>
    public partial class ImportDevice
    {

        /// <summary>
        /// Runs one import pass over oWB and reports progress and errors through oFrm. Columns may
        /// appear in any order, because each cell is matched to its header by position.
        /// </summary>
        public void ImportGateKeeper(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            try
            {                
                Trace.WriteLine("###### ImportGateKeeper Start");

                // Stored on the instance so the lookups below use the form's hashtables. Those
                // tables stay filled after this call, so later imports on the same form reuse
                // them.
                m_oFrm = oFrm;                                

                Excel.Worksheet workSheet  = null;
                int nRows, nCols, nSearchLimit = 0;

                // If the workbook has no sheet named "gate keeper", the indexer throws. The method
                // then returns at once, with no message and no progress update.
                try
                {
                    workSheet  = (Excel.Worksheet)oWB.Worksheets["gate keeper"];
                    nRows      = workSheet.UsedRange.Rows.Count;
                    nCols      = workSheet.UsedRange.Columns.Count;
                    nSearchLimit = nRows - 1;
                }
                catch(System.Exception e)
                {
                    return;
                }

                // sLastCol is the rightmost column read. Every row range runs from column A to
                // this column, so the header row and the data rows have the same width.
                string sLastCol  = ExcelCommon.getExcelHeader( nCols - 1 ) ;

                // Reads row 1 only, e.g. "A1" to "F1". ConvertToStringArray turns the Value2 array
                // into strings, which are the header names matched by the switch below.
                Excel.Range cols = workSheet.get_Range("A1", sLastCol + 1);  // 첫번재줄 헤더 읽음
                System.Array va  = (System.Array)cols.Cells.Value2;
                // DescriptionArray[j] names the meaning of column j in every data row. A header
                // whose text matches no case label is ignored.
                string[]     DescriptionArray = ExcelCommon.ConvertToStringArray( va );

                string[] ary                  = null;

                // These per-row values are declared once, outside the loop, and reset at the start
                // of each row so nothing carries over from the previous row.
                bool
                    bIsUpdate                = false;
                string sCmatTag              = ""
                       ,sCmatOwnerName       = ""
                       ,sDescription         = ""
                       ,sH323StartMode       = ""
                       ,sH245Tunneling       = ""
                       ,sCmatCallPriority    = ""
                       ,sH323ID              = ""
                       ,sH323Pass            = ""
                       ,sGkUseRRJ            = ""
                       ,sCmatIsUseRtpProxy   = ""
                       ,sCmatIsExtDevice     = ""
                       ,sCmatIsEnable        = ""
                       ,sCalledTrnRule       = ""
                       ,sCallingTrnRule      = ""
                       ,sH323Alias           = ""
                       ,sH323TechPrefix      = ""
                       ,sDevPool             = ""
                       ,sLocation            = ""
                       ,sCmatNetDomainName   = ""
                       ,sH323GKList          = ""
                       ,sCallClass           = ""
                       ,sCIDPS               = ""
                       ,sCallerIDDN          = ""
                       ,sMonFault            = ""
                       ,sCmatVersion         = ""
                       ,sCmatAccessRule      = ""
                       ,sFailCallRedirect    = ""
                       ,sTargetIp            = ""
                       ,sTargetPort          = ""
                       ,sFailCause           = ""
                ;

                // Fixed values, also reset each row. nApatRegT is written as apatModelT,
                // nCmatTerminalT as cmatTerminalT and nCmatNetProtocolT as cmatNetProtocolT.
                int
                    nApatRegT            = 5,
                    nCmatTerminalT       = 9,
                    nCmatNetProtocolT    = 4
                ;
                string sCmatModel        = NAME_GATE_KEEPER ;
                // DN of the model entry under the devices path, written as apatModel on every
                // device.
                string sModelDn          = "cn=" + sCmatModel + "," + Common.PATH_DEVICES;

                // htDeviceAttribute collects the terminal entry's attributes and
                // htDeviceAttribute_Extra collects the device entry's. Hashtable.Add throws on a
                // duplicate key, so two columns with the same header in one sheet make the second
                // Add fail and stop the import.
                System.Collections.Hashtable htDeviceAttribute       = new System.Collections.Hashtable();
                System.Collections.Hashtable htDeviceAttribute_Extra = new System.Collections.Hashtable();
                // List buffers reused by every row and cleared at its start. The GK list, aliases
                // and tech prefixes hold '/'-separated parts of a cell. oH323ReferencesList and
                // oRegAddressDnList hold the cmatTag and the DN of each known phone number.
                System.Collections.ArrayList oH323GKList             = new System.Collections.ArrayList();
                System.Collections.ArrayList oH323AliasArray         = new System.Collections.ArrayList();
                System.Collections.ArrayList oH323TechPrefix         = new System.Collections.ArrayList();
                System.Collections.ArrayList oH323ReferencesList     = new System.Collections.ArrayList();
                System.Collections.ArrayList oRegAddressDnList       = new System.Collections.ArrayList();
                OrganizationEntryCounter     oEntryCounter           = null;

                string                       sCmatTerminalTag        = "";

                #region pool, location
                // Each table maps an entry's cn (the name typed in the sheet) to its tag. Pools
                // and locations are keyed to apatTag.
                if( m_oFrm.htDevicePool.Count == 0 ) m_oFrm.htDevicePool = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=" + "cmocDevicePool" + ")", Common.GetSearchBaseDnText( Common.PATH_DEVICE_POOL ), "cn", "apatTag");
                if( m_oFrm.htLocation.Count == 0   ) m_oFrm.htLocation   = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=" + "apocLocation"   + ")", Common.GetSearchBaseDnText( Common.PATH_LOCATIONS ) , "cn", "apatTag");
                #endregion pool, location

                #region callclass
                // Call classes are keyed by cn to cmatTag, the same as translation rules and
                // inbound access rules below.
                if( m_oFrm.htCallClass.Count == 0 ) m_oFrm.htCallClass = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=" + "cmocCallClass" + ")", Common.GetSearchBaseDnText( Common.PATH_CALLCLASSES ), "cn", "cmatTag");
                #endregion callclass

                #region translation rule
                if( m_oFrm.htTranslationRule.Count == 0 ) m_oFrm.htTranslationRule = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=" + "cmocTranslationRuleSet" + ")", Common.GetSearchBaseDnText( Common.PATH_TRANSLATION_RULES ), "cn", "cmatTag");
                #endregion translation rule

                #region access rule
                if( m_oFrm.htInboundAccessRule.Count == 0 ) m_oFrm.htInboundAccessRule = Common.LoadIDToHashtable( ((DServer)m_oServerNode.DS).Ldap, "(objectClass=" + "cmocAccessRule" + ")", Common.GetSearchBaseDnText( Common.PATH_INBOUND_ACCESS_RULES ), "cn", "cmatTag");
                #endregion access rule

                // The counter covers the devices path in add mode. Its MaxId, TerminalMaxId and
                // TotalCount seed the new tags and the count this method writes back.
                oEntryCounter = new OrganizationEntryCounter( m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true );

                // For example, MaxId 10 makes "11" the first free device tag.
                sCmatTag    = (oEntryCounter.MaxId + 1).ToString();

                sCmatTerminalTag     = (oEntryCounter.TerminalMaxId + 1).ToString();
                // sNextCmatTag and sNextTerminalTag carry the next free pair of tags from row to
                // row.
                string sNextCmatTag = sCmatTag, sNextTerminalTag = sCmatTerminalTag;

                int             nSvcTotalCount = oEntryCounter.TotalCount;

                // Row 1 holds the headers, so data rows run from 2 to nRows inclusive.
                for ( int nLoop = 2 ; nLoop <= nRows ; nLoop++ )
                {
                    oFrm.m_bIsDeviceImport = true;
                    // The current row's range, e.g. "A5" to "F5" when sLastCol is F.
                    cols   = workSheet.get_Range( "A" + nLoop.ToString(), sLastCol + nLoop.ToString() );

                    va     = (System.Array)cols.Cells.Value2;

                    ary    = ExcelCommon.ConvertToStringArray( va );
                    
                    // Each row starts with the next free tags. A TagId or TerminalId cell can
                    // replace them in update mode.
                    bIsUpdate             = false;
                    sCmatTag              = sNextCmatTag;
                    sCmatTerminalTag      = sNextTerminalTag;
                    sCmatOwnerName        = "";
                    sDescription          = "";
                    sH323StartMode        = "";
                    sH245Tunneling        = "";
                    sCmatCallPriority     = "";
                    sH323ID               = "";
                    sH323Pass             = "";
                    sGkUseRRJ             = "";
                    sCmatIsUseRtpProxy    = "";
                    sCmatIsExtDevice      = "";
                    sCmatIsEnable         = "";
                    sCalledTrnRule        = "";
                    sCallingTrnRule       = "";
                    sH323Alias            = "";
                    sH323TechPrefix       = "";
                    sDevPool              = "";
                    sLocation             = "";
                    sCmatNetDomainName    = "";
                    sH323GKList           = "";
                    sCallClass            = "";
                    sCIDPS                = "";
                    sCallerIDDN           = "";
                    sMonFault             = "";
                    sCmatVersion          = "";
                    sCmatAccessRule       = "";
                    sFailCallRedirect     = "";
                    sTargetIp             = "";
                    sTargetPort           = "";
                    sFailCause            = "";

                    nApatRegT             = 5;
                    nCmatTerminalT        = 9;
                    nCmatNetProtocolT     = 4;

                    sCmatModel            = NAME_GATE_KEEPER ;
                    sModelDn              = "cn=" + sCmatModel + "," + Common.PATH_DEVICES;
                    
                    htDeviceAttribute.Clear();
                    htDeviceAttribute_Extra.Clear();

                    oH323GKList.Clear();
                    oH323AliasArray.Clear();
                    oH323TechPrefix.Clear();
                    oH323ReferencesList.Clear();
                    oRegAddressDnList.Clear();

                    #region attribute setting
                    // ary has one entry per column, as DescriptionArray does, because both ranges
                    // span A to sLastCol.
                    for( int j = 0 ; j < DescriptionArray.Length ; j++ )
                    {
                        // An empty cell adds no attribute and leaves the row's default in place.
                        if( ary[j] != "" )
                        {
                            switch(DescriptionArray[j])
                            {
                            case "TagId"                       :
                                // In add mode the sheet's IDs are ignored and the counter-based
                                // tags are used. In any other mode a given ID marks the row as an
                                // update.
                                if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                {
                                    bIsUpdate             = true;
                                    sCmatTag              = ary[j];
                                }
                                break;
                            case "TerminalId"                  :
                                if( Common.EXCEL_MODE != Common.EXCEL_IMPORT_MODE_ADD )
                                {
                                    bIsUpdate             = true;
                                    sCmatTerminalTag      = ary[j];
                                }
                                break;
                            case "Name"                        :
                                // cmatOwner is built from sCmatTag as it stands when this column
                                // is reached. A TagId column only affects it if TagId appears to
                                // the left of Name.
                                sCmatOwnerName        = ary[j];
                                htDeviceAttribute.Add(    "cmatOwnerName",       new CAttribute("cmatOwnerName", sCmatOwnerName, false));
                                // The owner name also becomes the device entry's cn.
                                htDeviceAttribute_Extra.Add(    "cn",              new CAttribute("cn"           , sCmatOwnerName, true));
                                htDeviceAttribute.Add(    "cmatOwner",           new CAttribute("cmatOwner", "apatTag=" + sCmatTag + ", ou = devices, dc = minetor, dc = com", false));
                                break;
                            case "Desc"                        :
                                sDescription          = ary[j];
                                htDeviceAttribute_Extra.Add(    "description",     new CAttribute("description"    , sDescription  , false));
                                break;
                            case "CallStartMode"               :
                                sH323StartMode        = ary[j];
                                break;
                            case "H.245Tunneling"              :
                                // ToUpper turns flag cells such as "true" into "TRUE". This is the
                                // form the Register check below compares against.
                                sH245Tunneling        = ary[j].ToUpper();
                                break;
                            case "CallPriority"                :
                                sCmatCallPriority     = ary[j];
                                htDeviceAttribute.Add(    "cmatCallPriority",    new CAttribute("cmatCallPriority", sCmatCallPriority, false));
                                break;
                            case "H.323ID"                     :
                                sH323ID               = ary[j];
                                break;
                            case "H.323Password"               :
                                sH323Pass             = ary[j];
                                break;
                            case "KeepGKonPRJ"                 :
                                sGkUseRRJ             = ary[j].ToUpper();
                                break;
                            case "RtpProxyRequired"            :
                                sCmatIsUseRtpProxy    = ary[j].ToUpper();
                                htDeviceAttribute.Add(    "cmatIsUseRtpProxy",   new CAttribute("cmatIsUseRtpProxy" , sCmatIsUseRtpProxy , false));
                                break;
                            case "ExternalDevice"              :
                                sCmatIsExtDevice      = ary[j].ToUpper();
                                htDeviceAttribute.Add(    "cmatIsExtDev",        new CAttribute("cmatIsExtDev"     , sCmatIsExtDevice    , false));
                                break;
                            case "Register"                   :
                                sCmatIsEnable         = ary[j].ToUpper();
                                htDeviceAttribute.Add(    "cmatIsEnable",        new CAttribute("cmatIsEnable"     , sCmatIsEnable       , false));
                                // Any value other than TRUE, for example "FALSE" or "NO", also
                                // writes cmatTerminalState 101.
                                if( !sCmatIsEnable.Equals("TRUE") ) htDeviceAttribute.Add( "cmatTerminalState", new CAttribute("cmatTerminalState", (101).ToString(), false) );
                                break;
                            case "CalledNumber"                :
                                // The rule name is looked up with no ContainsKey check. For an
                                // unknown name the Hashtable indexer returns null, ToString
                                // throws, and the whole import stops in the outer catch.
                                // CallingNumber, PartitionAccessList and InboundAccessRule behave
                                // the same way.
                                sCalledTrnRule        = m_oFrm.htTranslationRule[ary[j]].ToString();
                                break;
                            case "CallingNumber"               :
                                sCallingTrnRule       = m_oFrm.htTranslationRule[ary[j]].ToString();
                                break;
                            case "PhoneNumber"                 :
                                // A cell such as "1001/1002" gives two aliases. Every alias is
                                // stored, but only those found in the form's htPhoneNum add a DN
                                // to cmatRegAddressRef and a cmatTag to the list passed to
                                // prvUpdateTerminalRefInAddress.
                                sH323Alias            = ary[j];
                                string[] aryAliases   = sH323Alias.Split( '/' );

                                foreach( string AliasInfo in aryAliases )
                                {
                                    oH323AliasArray.Add( AliasInfo );
                                    if( m_oFrm.htPhoneNum.ContainsKey( AliasInfo ) )
                                    {
                                        CLdapEntry ldapEntry = (CLdapEntry)m_oFrm.htPhoneNum[ AliasInfo ];
                                        oRegAddressDnList.Add ( ldapEntry.getDn() );
                                        // Only a known number whose entry carries a cmatTag can
                                        // receive the terminal reference later.
                                        if( ldapEntry.Attributes.ContainsKey("cmatTag") )
                                        {
                                            string sAddrId = ((CAttribute)ldapEntry.Attributes["cmatTag"]).Value;
                                            oH323ReferencesList.Add( sAddrId );
                                        }
                                    }
                                }

                                if( oH323AliasArray.Count > 0 )
                                {
                                    htDeviceAttribute.Add(    "cmatH323Alias",       new CAttribute( "cmatH323Alias"   , oH323AliasArray  , false ) );
                                }
                                if( oRegAddressDnList.Count > 0 )
                                {
                                    htDeviceAttribute.Add("cmatRegAddressRef", new CAttribute("cmatRegAddressRef", oRegAddressDnList, false));
                                }

                                break;
                            case "TechPrefix"                  :
                                // Split on '/' in the same way as aliases; "10#/20#" becomes two
                                // values of cmatH323TechPrefix.
                                sH323TechPrefix       = ary[j];
                                string[] aryH323TechPrefix = sH323TechPrefix.Split( '/' );

                                foreach( string TPInfo in aryH323TechPrefix )
                                {
                                    oH323TechPrefix.Add( TPInfo );
                                }

                                if( oH323TechPrefix.Count > 0 )
                                {
                                    htDeviceAttribute.Add(    "cmatH323TechPrefix",  new CAttribute( "cmatH323TechPrefix", oH323TechPrefix  , false ) );
                                }
                                break;
                            case "DevicePool"                  :
                                // An unknown pool or location name is skipped. The pool
                                // attribute itself is added after the loop so that a default
                                // can apply.
                                if( m_oFrm.htDevicePool.ContainsKey( ary[j] ) )
                                    sDevPool          = m_oFrm.htDevicePool[ary[j]].ToString();
                                break;
                            case "Location"                    :
                                // An unknown location name is skipped, as an unknown pool is. A
                                // known one is written to both entries.
                                if( !m_oFrm.htLocation.ContainsKey( ary[j] ) ) break;
                                sLocation             = m_oFrm.htLocation[ary[j]].ToString();
                                htDeviceAttribute.Add(    "apatLocationId",      new CAttribute("apatLocationId", sLocation, false));
                                htDeviceAttribute_Extra.Add(    "apatLocationId",  new CAttribute("apatLocationId", sLocation, false));
                                break;
                            case "NetworkDomain"               :
                                sCmatNetDomainName    = ary[j];
                                htDeviceAttribute.Add(    "cmatNetDomainName",   new CAttribute("cmatNetDomainName", sCmatNetDomainName, false));
                                break;
                            case "H.323GKList"                 :
                                // Each '/'-separated part is expected as "ip,port,id" and is
                                // parsed when the server list is built below.
                                sH323GKList           = ary[j];
                                string[] aryH323GKList     = sH323GKList.Split( '/' );

                                foreach( string TPInfo in aryH323GKList )
                                {
                                    oH323GKList.Add( TPInfo );
                                }
                                break;
                            case "PartitionAccessList"         :
                                // The call class is written to the device entry only, not to the
                                // terminal entry.
                                sCallClass            = m_oFrm.htCallClass[ary[j]].ToString();
                                htDeviceAttribute_Extra.Add(    "cmatCallClassId", new CAttribute("cmatCallClassId", sCallClass, false));
                                break;
                            case "CallingPartyPresentation"    :
                                sCIDPS                = ary[j];
                                htDeviceAttribute.Add(    "cmatCIDShowT",        new CAttribute("cmatCIDShowT", sCIDPS, false));
                                break;
                            case "CallerIDDN"                  :
                                sCallerIDDN           = ary[j];
                                htDeviceAttribute.Add(    "cmatMyCID",           new CAttribute("cmatMyCID", sCallerIDDN, false));
                                break;
                            case "MonitoringFault"             :
                                sMonFault             = ary[j].ToUpper();
                                htDeviceAttribute.Add(    "cmatIsMonFault",      new CAttribute("cmatIsMonFault", sMonFault, false));
                                break;
                            case "Version"                     :
                                sCmatVersion          = ary[j];
                                break;
                            case "InboundAccessRule"           :
                                // The access rule is written to the terminal entry only.
                                sCmatAccessRule       = m_oFrm.htInboundAccessRule[ary[j]].ToString();
                                htDeviceAttribute.Add(    "cmatAccessRuleId",    new CAttribute("cmatAccessRuleId", sCmatAccessRule, false));
                                break;
                            case "FailCallRedirection"        :
                                sFailCallRedirect     = ary[j].ToUpper();
                                break;
                            case "TargetIp"                    :
                                sTargetIp             = ary[j];
                                break;
                            case "TargetPort"                  :
                                sTargetPort           = ary[j];
                                break;
                            case "FailCause"                   :
                                sFailCause            = ary[j];
                                break;
                            }
                        }
                    }
                    #endregion attribute setting

                    // If there is no pool cell, or its name is unknown, pool tag "1" is written to
                    // both entries.
                    if( sDevPool != "" )
                    {
                        htDeviceAttribute.Add(    "apatDevicePoolId",    new CAttribute("apatDevicePoolId", sDevPool, false));
                        htDeviceAttribute_Extra.Add(    "apatDevicePoolId",new CAttribute("apatDevicePoolId", sDevPool, false));
                    }
                    else
                    {
                        htDeviceAttribute.Add(    "apatDevicePoolId",    new CAttribute("apatDevicePoolId", "1"    , false));
                        htDeviceAttribute_Extra.Add(    "apatDevicePoolId",new CAttribute("apatDevicePoolId", "1"    , false));
                    }

                    #region cmocTerminal attribute setting
                    // The terminal takes sCmatTerminalTag, while the device below takes sCmatTag.
                    // The two series of tags are kept apart.
                    htDeviceAttribute.Add(    "cmatTag",             new CAttribute("cmatTag"            , sCmatTerminalTag            , true));
                    htDeviceAttribute.Add(    "cmatTerminalT",       new CAttribute("cmatTerminalT"      , nCmatTerminalT.ToString()   , true));
                    htDeviceAttribute.Add(    "cmatRegT",            new CAttribute("cmatRegT"           , (1).ToString()              , false));
                    htDeviceAttribute.Add(    "cmatNetProtocolT",    new CAttribute("cmatNetProtocolT"   , nCmatNetProtocolT.ToString(), false));
                    htDeviceAttribute.Add(    "cmatSigProtocolT",    new CAttribute("cmatSigProtocolT"   , (2).ToString()              , false));

                    #region server list
                    System.Collections.ArrayList oServerList = new System.Collections.ArrayList(); ;
                    System.Text.StringBuilder sbIpList       = new System.Text.StringBuilder();

                    int ipType = 0;

                    for(int i=0; i<oH323GKList.Count; i++)
                    {
                        string strIPList = (string)oH323GKList[i];
                        string[] ipList  = strIPList.Split(',');
                        // For IPv6, ip holds the expanded address and ip.input keeps the text as
                        // typed. For any other result no ip pair is written, and the part then
                        // begins with "&port=".
                        ipType = weltedex.comm.Common.IsValidIPAddress(ipList[0]);
                        if( ipType == 4 )
                        {
                            sbIpList.Append( "ip=" );
                            sbIpList.Append( ipList[0] );
                            sbIpList.Append( "&ip.input=" );
                            sbIpList.Append( ipList[0] );
                        }
                        else if( ipType == 6 )
                        {
                            sbIpList.Append( "ip=" );
                            sbIpList.Append(weltedex.comm.Common.expandIpv6Addr(ipList[0]));
                            sbIpList.Append( "&ip.input=" );
                            sbIpList.Append( ipList[0] );
                        }
                        if (ipList[1] == "-1") ipList[1] = "";
                        sbIpList.Append( "&port=" ); sbIpList.Append( ipList[1] );
                        if (ipList[2] == "-1") ipList[2] = "";
                        sbIpList.Append( "&id=" )  ; sbIpList.Append( ipList[2] );

                        sbIpList.Append( ";"  );
                    }
                    // Parts are joined by ';'. The Substring drops the trailing one, so two
                    // gatekeepers give "…&id=1;…&id=2", stored as a single value.
                    if( sbIpList.Length > 0 )
                    {
                        oServerList.Add( sbIpList.ToString().Substring(0, sbIpList.Length - 1 ) );
                        htDeviceAttribute.Add( "cmatServerList", new CAttribute("cmatServerList", oServerList, false) );
                    }
                    #endregion server list

                    #region cmocProps & Translation
                    // Every key is always written, even when its value is empty, e.g.
                    // "h323.start=&h245.tunnel=TRUE&…". The string therefore never has zero
                    // length, and cmatProps is written on every row.
                    System.Text.StringBuilder sbPropsList = new System.Text.StringBuilder();
                    sbPropsList.Append("h323.start="  ); sbPropsList.Append( sH323StartMode ); 
                    sbPropsList.Append("&h245.tunnel="); sbPropsList.Append( sH245Tunneling );  
                    sbPropsList.Append("&h323.id="    ); sbPropsList.Append( sH323ID );         
                    sbPropsList.Append("&h323.pass="  ); sbPropsList.Append( sH323Pass );       
                    sbPropsList.Append("&gk.rrj="     ); sbPropsList.Append( sGkUseRRJ );       
                    sbPropsList.Append("&fail.call.redirect="); sbPropsList.Append( sFailCallRedirect );
                    sbPropsList.Append("&target.ip="  ); sbPropsList.Append( sTargetIp );
                    sbPropsList.Append("&target.port="); sbPropsList.Append( sTargetPort );
                    sbPropsList.Append("&fail.cause=" ); sbPropsList.Append( sFailCause );  
                    
                    if( sbPropsList.Length > 0 )
                    {
                        htDeviceAttribute.Add(    "cmatProps",           new CAttribute("cmatProps",        sbPropsList.ToString(),   false) );
                    }

                    // Calling comes first, then called, joined by '&', for example
                    // "calling=3&called=5". If neither rule is set, no cmatTranslation is written.
                    System.Text.StringBuilder sbTranslationList = new System.Text.StringBuilder();
                    if( sCallingTrnRule != "" )
                    {
                        sbTranslationList.Append("calling=" + sCallingTrnRule );
                    }
                    if( sCalledTrnRule != "" )
                    {
                        if( sbTranslationList.Length != 0 )
                        {
                            sbTranslationList.Append( "&" );
                        }
                        
                        sbTranslationList.Append("called="  + sCalledTrnRule  );
                    }
                    if( sbTranslationList.Length > 0 )
                    {
                        htDeviceAttribute.Add(    "cmatTranslation",     new CAttribute("cmatTranslation"    , sbTranslationList.ToString(), false) );
                    }
                    #endregion cmocProps & Translation

                    // The terminal has to exist first, because its DN becomes cmatTerminalRef on
                    // the device entry and on the referenced phone-number entries.
                    CLdapEntry ceTerminal     = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry( Common.GetSearchBaseDnText(Common.PATH_TRUNK_TERMINAL), "cmatTag", sCmatTerminalTag, "cmocTerminal", htDeviceAttribute);
                    string sCmatTerminalRef   = ceTerminal.getDn();
                    string sTerminalBaseDn    = Common.GetSearchBaseDnText( sCmatTerminalRef );

                    // Links each known phone number back to the terminal that was just created. A
                    // failure here stops the import before this row's device entry is written.
                    prvUpdateTerminalRefInAddress(oH323ReferencesList, sCmatTerminalRef);
                    #endregion cmocTerminal attribute setting
                    
                    // Device entry attributes: its own tag, the model DN and the link to the
                    // terminal.
                    htDeviceAttribute_Extra.Add(    "apatTag",             new CAttribute("apatTag"            , sCmatTag            , true));
                    htDeviceAttribute_Extra.Add(    "apatModel",           new CAttribute("apatModel"          , sModelDn            , true));
                    htDeviceAttribute_Extra.Add(    "apatModelT",          new CAttribute("apatModelT"         , nApatRegT.ToString(), false));
                    htDeviceAttribute_Extra.Add(    "cmatTerminalRef",     new CAttribute("cmatTerminalRef"    , sCmatTerminalRef    , true));
                    htDeviceAttribute_Extra.Add(    "apatRegT",            new CAttribute("apatRegT"           , (1).ToString()      , false));
                    if( sCmatVersion != "" )
                    {
                        htDeviceAttribute_Extra.Add("apatVersion",         new CAttribute("apatVersion"        , sCmatVersion        , true));
                    }

                    string[] objInfo = { "apocDevice", "cmocDevice" };

                    // The device entry is created with both object classes listed in objInfo.
                    CLdapEntry ceDevice       = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry( Common.GetSearchBaseDnText(Common.PATH_DEVICES), "apatTag", sCmatTag, objInfo, htDeviceAttribute_Extra);
                    // Counts every device written in this run, for the TotalCount update after the
                    // loop.
                    nSvcTotalCount ++;
                    // The next row without IDs takes the tags above every tag written so far: a
                    // row's own TagId or TerminalId in update mode may lie below or above them.
                    {
                        sNextCmatTag = Math.Max( int.Parse( sNextCmatTag ), int.Parse( sCmatTag ) + 1 ).ToString();
                        sNextTerminalTag = Math.Max( int.Parse( sNextTerminalTag ), int.Parse( sCmatTerminalTag ) + 1 ).ToString();
                    }

                    // Reports the row as a step out of the nRows - 1 data rows. Row 2 is step 1,
                    // and the device DN is shown.
                    oFrm.updateProgress("Data Import", "Gate Keeper", nRows - 1, (nLoop - 1), ceDevice.getDn());
                }

                if( oEntryCounter != null )
                {
                    // After N rows without explicit IDs, sNextCmatTag is MaxId + 1 + N. For
                    // example, MaxId 10 and 3 rows leave it at 14, and 12 is set here, which
                    // UpdateCountInfo raises to 13. The terminal tag from TerminalMaxId 20
                    // reaches 24, and 23 is stored.
                    oEntryCounter.MaxId = int.Parse(sNextCmatTag) - 2;
                    // For example, TotalCount 7 with 3 imported rows gives nSvcTotalCount 10, and
                    // 9 is stored.
                    oEntryCounter.TotalCount = nSvcTotalCount - 1;
                    // TerminalMaxId 20 with 3 rows leaves sNextTerminalTag at 24, so 23 is stored.
                    oEntryCounter.TerminalMaxId = int.Parse(sNextTerminalTag) - 1;
                    oEntryCounter.UpdateCountInfo();
                }

                // Moves the form's category progress to the next stage after all gatekeeper rows
                // are done.
                oFrm.updateCategoryProgress("Import", "Call");
                Trace.WriteLine("###### ImportGateKeeper End");
            }
            catch ( System.Exception e )
            {
                // An exception in any row ends the import there. Entries already written for
                // earlier rows stay in the directory, and the counter update after the loop does
                // not run.
                Trace.WriteLine( e.ToString() );
                oFrm.ExceptionMessageBox( e );
            }
        }

        /// <summary>
        /// terminal reference attribute도 추가해준다.
        /// </summary>
        /// <param name="oAddressIdList">전화번호 리스트</param>
        /// <param name="sTerminalDn">terminal의 dn</param>
        public void prvUpdateTerminalRefInAddress( System.Collections.ArrayList oAddressIdList, string sTerminalDn)
        {
            // Writes cmatTerminalRef, set to the terminal DN, onto each address tag's entry under
            // the phone number path. If that write throws, it writes to the entry with the same
            // tag under the service path instead.
            try
            {
                for( int i = 0 ; i < oAddressIdList.Count ; i ++ )
                {
                    // Each item is a cmatTag value collected from htPhoneNum entries while the
                    // PhoneNumber cell was read.
                    string sAddressId = oAddressIdList[i].ToString();
                    string sDn = "cmatTag=" + sAddressId + "," + Common.PATH_PHONE_NUM;

                    System.Collections.Hashtable htAttributes = new System.Collections.Hashtable();
                    htAttributes.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef"    , sTerminalDn         , false));
                    try {
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue( Common.GetSearchBaseDnText( sDn ), htAttributes );
                    } catch ( System.Exception ) {
                        // If the write under the service path also fails, the exception reaches
                        // ImportGateKeeper's catch and stops the import.
                        sDn = "cmatTag=" + sAddressId + "," + Common.PATH_SERVICE;
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue( Common.GetSearchBaseDnText( sDn ), htAttributes );
                    }
                }
            }
            catch(System.Exception e)
            {
                // Passes any failure to the caller, which reports it through the form.
                throw e;
            }
        }
    }
}
