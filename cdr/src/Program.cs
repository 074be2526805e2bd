/*
 * Opens one call-statistics window, chosen by settings in an XML connection file. Main checks that
 * the file exists, then parseCdrConnFile copies the ldap and database settings into Common's
 * static fields and returns the action settings through ref parameters into Main's local defaults.
 * Main then sets up the database from those settings and builds a menu node holding a connected
 * LDAP server object. It uses the action id and item type to pick which form to construct with
 * that node. Any exception along this path, including a bad number in the file, ends in a message
 * box and no form is shown.
 */
using System;
using System.Collections; //ArrayList
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml; 

using cdr.comm;
using cdr.db;
using cdr.ui;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using DServer = weltedex.comm.DServer;
using ConnectInfo = weltedex.comm.ConnectInfo;

namespace cdr
{
    public class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Both calls must come before any window is created, since
            // SetCompatibleTextRenderingDefault throws once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            weltedex.debug.DebugView.initDebug();

            try
            {

                // These defaults remain whenever the action element or one of its attributes is
                // absent: form 1, inbound, and item type 0, which selects each form's constructor
                // that takes only the server node.
                ui.statistics.call.CallDirection oDirection = ui.statistics.call.CallDirection.cdInbound;

                int nActionId = 1; //통강통계 (기본값)
                int nItemType = 0; //전체 (기본값)
                string sItemName = "";
                string sItemIds  = ""; 
                
                // With no connection file, the program warns and exits before any parsing,
                // database or LDAP work.
                if (!System.IO.File.Exists(Common.CDR_CONN_FILE))
                {
                    MessageBox.Show("CDR connection file not found!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // This must run before the database and LDAP setup below, because those steps read
                // the Common fields that the parse fills in.
                parseCdrConnFile(ref nActionId, ref oDirection, ref nItemType, ref sItemName, ref sItemIds);

                MenuNode menuServer = new MenuNode("CDR (127.0.0.1)");
                // DBt is set by the parse. Postgres goes through InitDB, and every other type gets
                // a new CdrManager.
                if (Common.DBt == DatabaseType.dtPostgres)
                    Common.InitDB();
                else
                    Common.CDR = new CdrManager();
                // The LDAP port string goes through int.Parse, so a non-numeric port throws
                // FormatException into the outer catch. Connect runs before any form is built.
                menuServer.DS = new DServer();
                ((DServer)menuServer.DS).CM = new ConnectInfo();
                ((DServer)menuServer.DS).CM.Host = Common.LDAP_SERVER;
                ((DServer)menuServer.DS).Host = Common.LDAP_SERVER;
                ((DServer)menuServer.DS).Port = int.Parse(Common.LDAP_PORT);
                ((DServer)menuServer.DS).UserId = Common.LDAP_USER;
                ((DServer)menuServer.DS).Password = Common.LDAP_PASSWORD;
                ((DServer)menuServer.DS).Connect();

                Form frm ;
                // For actions 1 to 3, item type 1 passes the raw id string, and item type 2 first
                // splits it on ':' into an ArrayList. Any other item type uses the constructor
                // that takes only the server node. Action 4 ignores the direction, name and ids
                // entirely.
                switch (nActionId)
                {
                    case 1:
                        //통강통계
                        if( nItemType == 1)
                            frm = new ui.statistics.call.CallUsageStatisticsFrm(menuServer, oDirection, sItemName, sItemIds);
                        else if (nItemType == 2)
                        {
                            ArrayList  aItemIds = strToArray(sItemIds);
                            frm = new ui.statistics.call.CallUsageStatisticsFrm(menuServer, oDirection, sItemName, aItemIds);
                        }
                        else
                            frm = new ui.statistics.call.CallUsageStatisticsFrm(menuServer);
                        break;
                    case 2:
                        //콜건수통계
                        if (nItemType == 1)
                            frm = new ui.statistics.call.NumberOfCallStatisticsFrm(menuServer, oDirection, sItemName, sItemIds);
                        else if (nItemType == 2)
                        {
                            ArrayList aItemIds = strToArray(sItemIds);
                            frm = new ui.statistics.call.NumberOfCallStatisticsFrm(menuServer, oDirection, sItemName, aItemIds);
                        }
                        else
                            frm = new ui.statistics.call.NumberOfCallStatisticsFrm(menuServer);
                        break;
                    case 3:
                        //미완료콜/부재중콜 통계     
                        if (nItemType == 1)
                            frm = new ui.statistics.call.InCompletionCallStatisticsFrm(menuServer, oDirection, sItemName, sItemIds);
                        else if (nItemType == 2)
                        {
                            ArrayList aItemIds = strToArray(sItemIds);
                            frm = new ui.statistics.call.InCompletionCallStatisticsFrm(menuServer, oDirection, sItemName, aItemIds);
                        }
                        else
                            frm = new ui.statistics.call.InCompletionCallStatisticsFrm(menuServer);
                        break;
                    case 4:
                        //상담사/그룹 랭킹통계     
                        frm = new ui.statistics.call.RankingStatisticsFrm(menuServer);
                        break;
                    default:
                        // Because the default case throws, frm is always assigned when execution
                        // reaches the lines after the switch.
                        throw new Exception("Invalid action id value (" + nActionId.ToString() + ")");

                }

                frm.StartPosition = FormStartPosition.CenterScreen;
                // Run blocks until the chosen form closes, and then Main returns.
                Application.Run(frm);
            }
            catch (Exception eX)
            {
                // The full exception text, including its stack trace, is shown together with the
                // "Statistics : " prefix.
                MessageBox.Show("Statistics : " + eX.ToString());
            }

        }

        /// <summary>
        /// Splits on ':' and keeps empty pieces. For example, "10::20" yields "10", "" and "20",
        /// and an empty string yields one empty element.
        /// </summary>
        static ArrayList strToArray(string sText)
        {
            
            string sTemp =sText;
            string[] log = sTemp.Split(':');
            ArrayList aTemp = new ArrayList();
            for (int r = 0; r < log.Length; r++)
            {                
                aTemp.Add(log[r]);
            }
            return aTemp;
        }
        
        static void parseCdrConnFile(ref int nActionId, ref ui.statistics.call.CallDirection  oDirection, ref int nItemType, ref string sItemName, ref string sItemIds)
        {
            try
            {
                XmlDocument XDom;
                XDom = new XmlDocument();
                // With no resolver set, Load does not fetch external resources such as DTDs that
                // the file references.
                XDom.XmlResolver = null;
                XDom.Load(Common.CDR_CONN_FILE);

                XmlNodeList nl;
                // Only the first cdr-connection-info element is read, and only its direct
                // children. If that element is missing, nothing changes and every default stays in
                // place.
                nl = XDom.GetElementsByTagName("cdr-connection-info");
                //해당 parsing method는 차후 xml 구조에 변경시 같이 변경해야 함. 
                if (nl.Count > 0)
                {
                    XmlNode nNodeOpt;
                    XmlAttribute attValue;
                    for (int i = 0; i < ((XmlNode)nl[0]).ChildNodes.Count; i++)
                    {
                        nNodeOpt = ((XmlNode)nl[0]).ChildNodes[i];
                        attValue = null;
                        // Child element names are matched case-sensitively, and unknown names are
                        // skipped. If an element appears twice, the later one overwrites the
                        // earlier values.
                        switch (nNodeOpt.Name)
                        {
                            case "ldap":
                                // Each attribute is optional. A missing one leaves the current
                                // Common value untouched.
                                attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("host");        if (attValue != null) Common.LDAP_SERVER = attValue.Value;
                                attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("port");        if (attValue != null) Common.LDAP_PORT = attValue.Value;
                                attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("user");        if (attValue != null) Common.LDAP_USER = attValue.Value;
                                attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("pwd");         if (attValue != null) Common.LDAP_PASSWORD = attValue.Value;    
                                break;
                            case "database":
                                // If the database element has no type attribute, DBt keeps
                                // whatever value it already had.
                                attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("type");
                                if (attValue != null)
                                {
                                    // The comparison is case-insensitive, so "Postgres" matches.
                                    // Any other type value selects SQLite, and its host, port,
                                    // user and pwd attributes are not read.
                                    if (attValue.Value.ToLower().CompareTo("postgres")==0)
                                    {
                                        Common.DBt = DatabaseType.dtPostgres;
                                        attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("host"); if (attValue != null) Common.DB_HOST = attValue.Value;
                                        // A non-numeric port throws here, and the catch below
                                        // rethrows it to Main.
                                        attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("port"); if (attValue != null) Common.DB_PORT = int.Parse(attValue.Value);
                                        attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("user"); if (attValue != null) Common.DB_ID = attValue.Value;
                                        attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("pwd"); if (attValue != null) Common.DB_PASSWORD = attValue.Value;    
                                    }
                                    else
                                    {
                                        Common.DBt = DatabaseType.dtSQLite;
                                    }
                                }                                
                                break;
                            case "action":
                                attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("form"); 
                                if (attValue != null)
                                {
                                    // The form number is parsed with int.Parse. A value outside 1
                                    // to 4 parses fine here but is rejected by Main's switch.
                                    nActionId = int.Parse(attValue.Value);
                                }

                                attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("direction");
                                if (attValue != null)
                                {                                    
                                    // Any value other than "inbound" in any letter case counts as
                                    // outbound. For example, "in" selects cdOutbound.
                                    if (attValue.Value.ToLower().CompareTo("inbound") == 0)
                                    {
                                        oDirection = ui.statistics.call.CallDirection.cdInbound;
                                    }
                                    else
                                    {
                                        oDirection = ui.statistics.call.CallDirection.cdOutbound;
                                    }
                                }

                                attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("name"); if (attValue != null) sItemName = attValue.Value;
                                // Item type 1 or 2 changes which constructor Main uses, and any
                                // other number falls back to the node-only constructor.
                                attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("item"); if (attValue != null) nItemType = int.Parse(attValue.Value);
                                attValue = (XmlAttribute)nNodeOpt.Attributes.GetNamedItem("id"); if (attValue != null) sItemIds = attValue.Value;
                                break;
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                // The error is logged to the trace listeners and then rethrown, so Main's catch
                // shows it to the user.
                Trace.WriteLine(eX.ToString());
                throw eX;
            }
        }
    }
}
