#if !LOGIN_SUCCESS_UPLOAD_STANDALONE_CONTROLER
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;

using Excel = Microsoft.Office.Interop.Excel;
using weltedex.ldap;
using weltedex.comm;
using weltedex.share;



namespace weltedex.ui.util.excel.device
{
    public partial class ExportDevice
    {
        public void exportBroadcastServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### exportBroadcastServer Start");
            m_oFrm = oFrm;
            Excel.Worksheet oWS = null;
            oWS = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "ModelName";
            oWS.Cells[1, 5] = "DevicePool";
            oWS.Cells[1, 6] = "Location";
            oWS.Cells[1, 7] = "IpAddress";
            oWS.Cells[1, 8] = "ControlPort";
            oWS.Cells[1, 9] = "NetworkDomain";
            oWS.Cells[1, 10] = "IsRecording";
            oWS.Cells[1, 11] = "Version";
            oWS.get_Range("A1", "K1").Font.Bold = true;
            oWS.Name = "broadcast server";

            int nRow = 0;
            string sTagId = "";
            string sName = "";
            string sDesc = "";
            string sModelName = "";
            string sDevicePool = "";
            string sLocationName = "";
            string sIpAddress = "";
            string sControlPort = "";
            string sProperties = "";
            string sNetworkDomain = "";
            string sIsRecording = "";
            string sVersion = "";
            
            string[] arrProperties = null;
            string[] arrNames = null;
            

            string sFilter = "(&(objectClass=apocDevice)(apatModelT=" + 10 + "))";

            ArrayList arrRoutingZone = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_DEVICES));

            Hashtable htDevicePool = new Hashtable();
            ArrayList arrDevicePools = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocDevicePool)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL));
           
            for (int i = 0; i < arrDevicePools.Count; i++)
            {
                CLdapEntry oDevicePool = (CLdapEntry)arrDevicePools[i];
                string sId = ((CAttribute)oDevicePool.Attributes["apatTag"]).Value;
                string sDevPoolName = ((CAttribute)oDevicePool.Attributes["cn"]).Value;
                if (!htDevicePool.ContainsKey(sId))
                {
                    htDevicePool.Add(sId, sDevPoolName);
                }
            }

            Hashtable htLocation = new Hashtable();
            ArrayList arrLocation = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocLocation)", Common.GetSearchBaseDnText(Common.PATH_LOCATIONS));
            for (int i = 0; i < arrLocation.Count; i++)
            {
                CLdapEntry oLocation = (CLdapEntry)arrLocation[i];
                string sId = ((CAttribute)oLocation.Attributes["apatTag"]).Value;
                string sLocName = ((CAttribute)oLocation.Attributes["cn"]).Value;
                if (!htLocation.ContainsKey(sId))
                {
                    htLocation.Add(sId, sLocName);
                }

            }

            for (int i = 0; i < arrRoutingZone.Count; i++)
            {
                
                try
                {
                    sTagId = "";
                    sName = "";
                    sDesc = "";
                    sModelName = "";
                    sDevicePool = "";
                    sLocationName = "";
                    sIpAddress = "";
                    sControlPort = "";
                    sProperties = "";
                    sNetworkDomain = "";
                    sIsRecording = "";
                    sVersion = "";

                    nRow++;

                    CLdapEntry oLdapEntry = (CLdapEntry)arrRoutingZone[i];

                    if (oLdapEntry.Attributes.ContainsKey("apatTag")) sTagId = ((CAttribute)oLdapEntry.Attributes["apatTag"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("cn")) sName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("description")) sDesc = ((CAttribute)oLdapEntry.Attributes["description"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("apatModel"))
                    {
                        string sModel = ((CAttribute)oLdapEntry.Attributes["apatModel"]).Value;
                        string[] arrModels = sModel.Split(',');
                        sModelName = (Common.GetParsedRdnValue(arrModels[0]));
                    }

                    if (oLdapEntry.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        string sDevPoolId = ((CAttribute)oLdapEntry.Attributes["apatDevicePoolId"]).Value;
                        if (htDevicePool.ContainsKey(sDevPoolId))
                        {
                            sDevicePool = htDevicePool[sDevPoolId].ToString();
                        }
                    }

                    if (oLdapEntry.Attributes.ContainsKey("apatLocationId"))
                    {
                        string sLocId = ((CAttribute)oLdapEntry.Attributes["apatLocationId"]).Value;
                        if (htLocation.ContainsKey(sLocId))
                        {
                            sLocationName = htLocation[sLocId].ToString();
                        }
                    }

                    if (oLdapEntry.Attributes.ContainsKey("apatIpAddress")) sIpAddress = ((CAttribute)oLdapEntry.Attributes["apatIpAddress"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("apatSigPort")) sControlPort = ((CAttribute)oLdapEntry.Attributes["apatSigPort"]).Value;
                    
                    if (oLdapEntry.Attributes.ContainsKey("apatProps")) sProperties = ((CAttribute)oLdapEntry.Attributes["apatProps"]).Value;
                    arrProperties = sProperties.Split('&');
                    for (int j = 0; j < arrProperties.Length; j++)
                    {
                        string sPropertyStr = arrProperties[j];
                        arrNames = sPropertyStr.Split('=');
                        string sPropName = arrNames[0];
                        switch (sPropName)
                        {
                            case "netdomain.name":
                                sNetworkDomain = arrNames[1];
                                break;
                            case "is.recording":
                                sIsRecording = arrNames[1].ToUpper();
                                break;
                        }
                    }

                    if (oLdapEntry.Attributes.ContainsKey("apatVersion")) sVersion = ((CAttribute)oLdapEntry.Attributes["apatVersion"]).Value;

                    oWS.Cells[nRow + 1, 1] = ExcelCommon.makeExcelTextData(sTagId);
                    oWS.Cells[nRow + 1, 2] = sName;
                    oWS.Cells[nRow + 1, 3] = sDesc;
                    oWS.Cells[nRow + 1, 4] = sModelName;
                    oWS.Cells[nRow + 1, 5] = sDevicePool;
                    oWS.Cells[nRow + 1, 6] = sLocationName;
                    oWS.Cells[nRow + 1, 7] = sIpAddress;
                    oWS.Cells[nRow + 1, 8] = sControlPort;
                    oWS.Cells[nRow + 1, 9] = sNetworkDomain;
                    oWS.Cells[nRow + 1, 10] = sIsRecording;
                    oWS.Cells[nRow + 1, 11] = sVersion;

                    oFrm.updateProgress("Data Export", "Broadcast Server", arrRoutingZone.Count, (i + 1), oLdapEntry.getDn());
                }
                catch (Exception s)
                {
                    Trace.WriteLine(s.ToString());
                    oFrm.ExceptionMessageBox(s);
                }
            }
            oFrm.updateCategoryProgress("Export", "Event");
            Trace.WriteLine("################### exportBroadcastServer End");
        }

        public void exportUpgradeServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### exportUpgradeServer Start");
            m_oFrm = oFrm;
            Excel.Worksheet oWS = null;
            oWS = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "TerminalId";
            oWS.Cells[1, 3] = "Name";
            oWS.Cells[1, 4] = "Desc";
            oWS.Cells[1, 5] = "DevicePool";
            oWS.Cells[1, 6] = "Location";
            oWS.Cells[1, 7] = "ServerURL";
            oWS.Cells[1, 8] = "UpgradeServerType";
            oWS.Cells[1, 9] = "FTPPort";
            oWS.Cells[1, 10] = "FTPUserID";
            oWS.Cells[1, 11] = "FTPUserPassword";
            oWS.Cells[1, 12] = "HTTPAuthentication";
            oWS.Cells[1, 13] = "ServerEnable";
            oWS.Cells[1, 14] = "UpgradeInfo";
            oWS.Cells[1, 15] = "FTPPassiveMode";
            oWS.Cells[1, 16] = "Version";
            oWS.Cells[1, 17] = "ServerV6URL";
            oWS.get_Range("A1", "Q1").Font.Bold = true;
            oWS.Name = "upgrade server";


            int nRow = 0;
            string sTagId = "";
            string sTerminalId = "";
            string sName = "";
            string sDesc = "";
            string sDevicePool = "";
            string sLocationName = "";
            string sServerURL = "";
            string sUpgradeServerType = "";
            string sFTPPort = "";
            string sFTPUserID = "";
            string sFTPUserPassword = "";
            string sHTTPAuthentication = "";
            string sServerEnable = "";

            string sFTPPassiveMode = "";
            string sVersion = "";
            string sServerV6URL = ""; //22.10.28 IPV6 연동규격 대응작업

            StringBuilder sUpgradeImages = new StringBuilder();
            string frmFilter = "(&(apatModelT=" + 9 + ")(|(objectClass=cmocDevice)(objectClass=apocDevice)(objectClass=confocDevice)))";
            ArrayList arrRoutingZone = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(frmFilter, Common.GetSearchBaseDnText(Common.PATH_DEVICES));

            for (int i = 0; i < arrRoutingZone.Count; i++)
            {
                try
                {
                    sTagId = "";
                    sTerminalId = "";
                    sName = "";
                    sDesc = "";
                    sDevicePool = "";
                    sLocationName = "";
                    sServerURL = "";
                    sUpgradeServerType = "";
                    sFTPPort = "";
                    sFTPUserID = "";
                    sFTPUserPassword = "";
                    sHTTPAuthentication = "";
                    sServerEnable = "";
                    sFTPPassiveMode = "";
                    sVersion = "";
                    sServerV6URL = ""; //22.10.28 IPV6 연동규격 대응작업
                    sUpgradeImages.Remove(0, sUpgradeImages.Length);
                    nRow++;

                    CLdapEntry oLdapEntry = (CLdapEntry)arrRoutingZone[i];

                    if (oLdapEntry.Attributes.ContainsKey("apatTag")) sTagId = ((CAttribute)oLdapEntry.Attributes["apatTag"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("cn")) sName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("description")) sDesc = ((CAttribute)oLdapEntry.Attributes["description"]).Value;

                    if (oLdapEntry.Attributes.ContainsKey("apatProps"))
                    {
                        string sProperty = ((CAttribute)oLdapEntry.Attributes["apatProps"]).Value;
                        CAttributeTokenizer oPropAttrTokenizer = new CAttributeTokenizer(sProperty, "&");

                        sServerURL = oPropAttrTokenizer.GetKeyByValue("server.url", "=");
                        sFTPPort = oPropAttrTokenizer.GetKeyByValue("ftp.port", "=");
                        sFTPUserID = oPropAttrTokenizer.GetKeyByValue("ftp.id", "=");
                        sFTPUserPassword = oPropAttrTokenizer.GetKeyByValue("ftp.pw", "=");
                        sFTPPassiveMode = oPropAttrTokenizer.GetKeyByValue("ftp.passive", "=");

                        string sPropFTPSvrEnable = oPropAttrTokenizer.GetKeyByValue("enable", "=");
                        sServerV6URL = oPropAttrTokenizer.GetKeyByValue("server.url6", "="); //22.10.28 IPV6 연동규격 대응작업

                        if (sPropFTPSvrEnable.ToUpper().CompareTo("TRUE") == 0)
                        {
                            sServerEnable = "TRUE";
                        }
                        else
                        {
                            sServerEnable = "FALSE";
                        }
                        string sSvrType = oPropAttrTokenizer.GetKeyByValue("server.type", "=");

                        sUpgradeServerType = sSvrType;

                        string sHTTPAuth = oPropAttrTokenizer.GetKeyByValue("http.auth", "=");
                        if (sHTTPAuth.ToUpper().CompareTo("TRUE") == 0)
                        {
                            sHTTPAuthentication = "TRUE";
                        }
                        else
                        {
                            sHTTPAuthentication = "FALSE";
                        }
                    }

                    if (oLdapEntry.Attributes.ContainsKey("apatImageInfo"))
                    {
                        ArrayList arrValues = ((CAttribute)oLdapEntry.Attributes["apatImageInfo"]).getValues();
                        string sUpgradeImageInfo = "";
                        for (int j = 0; j < arrValues.Count; j++)
                        {
                            if (sUpgradeImages.Length > 0) sUpgradeImages.Append("&");
                            sUpgradeImageInfo = arrValues[j].ToString();
                            sUpgradeImageInfo = sUpgradeImageInfo.Replace("&", ",");

                            sUpgradeImages.Append(sUpgradeImageInfo);
                        }
                    }

                    if (oLdapEntry.Attributes.ContainsKey("apatDevicePoolId"))
                    {
                        int sDevPoolId = int.Parse(((CAttribute)oLdapEntry.Attributes["apatDevicePoolId"]).Value);
                        sDevicePool = LoadDevicePool(sDevPoolId.ToString());
                    }

                    if (oLdapEntry.Attributes.ContainsKey("apatLocationId"))
                    {
                        int nLocationId = int.Parse(((CAttribute)oLdapEntry.Attributes["apatLocationId"]).Value);
                        sLocationName = LoadLocation(nLocationId.ToString());
                    }

                    if (oLdapEntry.Attributes.ContainsKey("apatVersion")) sVersion = ((CAttribute)oLdapEntry.Attributes["apatVersion"]).Value;

                    string sTerminalDN = "";
                    if (oLdapEntry.Attributes.ContainsKey("cmatTerminalRef")) sTerminalDN = ((CAttribute)oLdapEntry.Attributes["cmatTerminalRef"]).Value;
                    //Terminal 정보 tag값 조회
                    Hashtable htTerminalProp = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText(sTerminalDN));


                    if (htTerminalProp.ContainsKey("cmatTag"))
                    {
                        sTerminalId = ((CAttribute)htTerminalProp["cmatTag"]).Value;
                    }

                    oWS.Cells[nRow + 1, 1] = ExcelCommon.makeExcelTextData(sTagId);
                    oWS.Cells[nRow + 1, 2] = ExcelCommon.makeExcelTextData(sTerminalId);
                    oWS.Cells[nRow + 1, 3] = sName;
                    oWS.Cells[nRow + 1, 4] = sDesc;
                    oWS.Cells[nRow + 1, 5] = sDevicePool;
                    oWS.Cells[nRow + 1, 6] = sLocationName;
                    oWS.Cells[nRow + 1, 7] = sServerURL;
                    oWS.Cells[nRow + 1, 8] = sUpgradeServerType;
                    oWS.Cells[nRow + 1, 9] = sFTPPort;
                    oWS.Cells[nRow + 1, 10] = ExcelCommon.makeExcelTextData(sFTPUserID);
                    oWS.Cells[nRow + 1, 11] = ExcelCommon.makeExcelTextData(sFTPUserPassword);
                    oWS.Cells[nRow + 1, 12] = sHTTPAuthentication;
                    oWS.Cells[nRow + 1, 13] = sServerEnable;
                    oWS.Cells[nRow + 1, 14] = sUpgradeImages.ToString();
                    oWS.Cells[nRow + 1, 15] = sFTPPassiveMode;
                    oWS.Cells[nRow + 1, 16] = sVersion; // Export DB에 맞춰 변경
                    oWS.Cells[nRow + 1, 17] = sServerV6URL; // 22.10.28 IPV6 연동규격 대응작업

                    oFrm.updateProgress("Data Export", "Upgrade Server", arrRoutingZone.Count, (i + 1), oLdapEntry.getDn());
                }
                catch (Exception s)
                {
                    Trace.WriteLine(s.ToString());
                    oFrm.ExceptionMessageBox(s);
                }
            }
            oFrm.updateCategoryProgress("Export", "Device");
            Trace.WriteLine("################### exportUpgradeServer End");
        }

        public void exportRemoteCallManager(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### exportRemoteCallManager Start");
            m_oFrm = oFrm;
            Excel.Worksheet oWS = null;
            oWS = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "ModelName";
            oWS.Cells[1, 5] = "DevicePool";
            oWS.Cells[1, 6] = "IPAddress";
            oWS.Cells[1, 7] = "Port";
            oWS.Cells[1, 8] = "UserID";
            oWS.Cells[1, 9] = "Password";
            oWS.get_Range("A1", "I1").Font.Bold = true;
            oWS.Name = "remote cm";
        }

        public void exportMediaServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### exportMediaServer Start");
            m_oFrm = oFrm;
            Excel.Worksheet oWS = null;
            oWS = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "ModelName";
            oWS.Cells[1, 5] = "DevicePool";
            oWS.Cells[1, 6] = "Location";
            oWS.Cells[1, 7] = "IpAddress";
            oWS.Cells[1, 8] = "ControlPort";
            oWS.Cells[1, 9] = "NetworkDomain";
            oWS.Cells[1, 10] = "IsEnable";
            oWS.Cells[1, 11] = "Version";
            oWS.Cells[1, 12] = "InService";
            oWS.Cells[1, 13] = "FTPID";
            oWS.Cells[1, 14] = "FTPPassword";
            oWS.Cells[1, 15] = "FTPPort";
            oWS.Cells[1, 16] = "FTPPassive";
            oWS.get_Range("A1", "P1").Font.Bold = true;
            oWS.Name = "media server";
        }

        public void exportMediaServerCluster(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### exportMediaServerCluster Start");
            m_oFrm = oFrm;
            Excel.Worksheet oWS = null;
            oWS = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "MediaServer";
            oWS.get_Range("A1", "D1").Font.Bold = true;
            oWS.Name = "ms cluster";

            int nRow = 0;
            string sTagId = "";
            string sName = "";
            string sDesc = "";

            StringBuilder sbMSTagList = new StringBuilder();

            ArrayList arrRoutingZone = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=mdocMediaCluster)", Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE));

            for (int i = 0; i < arrRoutingZone.Count; i++)
            {

                try
                {
                    sTagId = "";
                    sName = "";
                    sDesc = "";
                    sbMSTagList.Remove(0, sbMSTagList.Length);
                    nRow++;

                    CLdapEntry oLdapEntry = (CLdapEntry)arrRoutingZone[i];

                    if (oLdapEntry.Attributes.ContainsKey("mdatTag")) sTagId = ((CAttribute)oLdapEntry.Attributes["mdatTag"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("cn")) sName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("description")) sDesc = ((CAttribute)oLdapEntry.Attributes["description"]).Value;

                    if (oLdapEntry.Attributes.ContainsKey("mdatMSList"))
                    {
                        string sMSList = ((CAttribute)oLdapEntry.Attributes["mdatMSList"]).Value;
                        sbMSTagList.Append(sMSList);
                    }
                    

                    oWS.Cells[nRow + 1, 1] = ExcelCommon.makeExcelTextData(sTagId);
                    oWS.Cells[nRow + 1, 2] = sName;
                    oWS.Cells[nRow + 1, 3] = sDesc;
                    oWS.Cells[nRow + 1, 4] = sbMSTagList.ToString();
                }
                catch (Exception s)
                {
                    Trace.WriteLine(s.ToString());
                    oFrm.ExceptionMessageBox(s);
                }
            }
            oFrm.updateCategoryProgress("Export", "Messenger");
            Trace.WriteLine("################### exportMediaServerCluster End");
        }

        public void exportUMSServer(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### exportUMSServer Start");
            m_oFrm = oFrm;
            Excel.Worksheet oWS = null;
            oWS = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "ModelName";
            oWS.Cells[1, 5] = "DevicePool";
            oWS.Cells[1, 6] = "Location";
            oWS.Cells[1, 7] = "IpAddress";
            oWS.Cells[1, 8] = "ControlPort";
            oWS.Cells[1, 9] = "UMSProps";
            oWS.Cells[1, 10] = "Version";
            oWS.get_Range("A1", "J1").Font.Bold = true;
            oWS.Name = "ums server";
        }

        public void exportUMSCluster(Excel.Workbook oWB, ExcelExportImport oFrm)
        {
            Trace.WriteLine("################### exportUMSServerCluster Start");
            m_oFrm = oFrm;
            Excel.Worksheet oWS = null;
            oWS = (Excel.Worksheet)oWB.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            oWS = (Excel.Worksheet)oWB.Worksheets[oWS.Name];
            oWS.Cells[1, 1] = "TagId";
            oWS.Cells[1, 2] = "Name";
            oWS.Cells[1, 3] = "Desc";
            oWS.Cells[1, 4] = "UMSServer";

            oWS.get_Range("A1", "D1").Font.Bold = true;
            oWS.Name = "ums cluster";

            int nRow = 0;
            string sTagId = "";
            string sName = "";
            string sDesc = "";

            StringBuilder sbMSTagList = new StringBuilder();

            ArrayList arrRoutingZone = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=umocMailCluster)", Common.GetSearchBaseDnText(Common.PATH_UMS_PREFERENCE));

            for (int i = 0; i < arrRoutingZone.Count; i++)
            {

                try
                {
                    sTagId = "";
                    sName = "";
                    sDesc = "";
                    sbMSTagList.Remove(0, sbMSTagList.Length);
                    nRow++;

                    CLdapEntry oLdapEntry = (CLdapEntry)arrRoutingZone[i];

                    if (oLdapEntry.Attributes.ContainsKey("umatTag")) sTagId = ((CAttribute)oLdapEntry.Attributes["umatTag"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("cn")) sName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("description")) sDesc = ((CAttribute)oLdapEntry.Attributes["description"]).Value;
                    if (oLdapEntry.Attributes.ContainsKey("umatUMSList"))
                    {
                        string sMSList = ((CAttribute)oLdapEntry.Attributes["umatUMSList"]).Value;
                        sbMSTagList.Append(sMSList);
                    }

                    oWS.Cells[nRow + 1, 1] = ExcelCommon.makeExcelTextData(sTagId);
                    oWS.Cells[nRow + 1, 2] = sName;
                    oWS.Cells[nRow + 1, 3] = sDesc;
                    oWS.Cells[nRow + 1, 4] = sbMSTagList.ToString();

                }
                catch (Exception s)
                {
                    Trace.WriteLine(s.ToString());
                    oFrm.ExceptionMessageBox(s);
                }
            }
            oFrm.updateCategoryProgress("Export", "Messenger");
            Trace.WriteLine("################### exportUMSServerCluster End");
        }

    }
}
#endif
