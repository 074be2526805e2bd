/*
 * Passes connection and action settings to a separate CDR program by writing them to an XML file
 * and then starting that program under mono. The constructors chain from the shortest up: the
 * first copies LDAP host, port, user and password from the server node, and the longer ones add
 * the database type, database connection and the call or device item to act on. execute() writes
 * the file before it launches, so the file is in place when the program starts; a failed save
 * throws out of execute() and nothing is started.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;

using cdr.comm;
using cdr.ui.statistics;
using cdr.ui.statistics.call;
using weltedex.share;
using weltedex.comm;
using weltedex.debug;

namespace weltedex.io
{
    public class ExecuteCdr
    {
        /// <summary>
        /// Every constructor chains to the first, which overwrites these LDAP defaults from the
        /// server node.
        /// </summary>
        private string m_sLdapHost = "127.0.0.1";
        private string m_sLdapPort = "389";
        private string m_sldapUser = "root";
        private string m_sLdapPwd = "<ldap-password>";

        private DatabaseType m_oDbType = DatabaseType.dtPostgres;
        /// <summary>
        /// Used unless a constructor with database arguments supplies them, and written only for
        /// the postgres type.
        /// </summary>
        private string m_sDbHost = "127.0.0.1";
        private string m_sDbPort = "5432";
        private string m_sDbUser = "postgres";
        private string m_sDbPwd = "<db-password>";

        private FormType m_oFrmType = FormType.frmCallUsage;

        // For Statistics : Call 
        private CallDirection m_oDirection = CallDirection.cdInbound;

        // For Statistics : Device
        private ItemType m_oItemType = ItemType.itNone;
        /// <summary>
        /// Written as the action's name and id attributes; empty unless one of the two longest
        /// constructors sets them.
        /// </summary>
        private string m_sItemName = "";
        private string m_sItemId = "";

        /// <summary>
        /// For Registration, Direct-Level
        /// For CDR Setting for Call, Device Tree.
        /// </summary>
        /// <param name="oServerNode"></param>
        /// <param name="oFrmt"></param>
        public ExecuteCdr(MenuNode oServerNode, FormType oFrmt)
        {
            // Throws if the node's DS is not a DServer.
            m_sLdapHost = ((DServer)oServerNode.DS).Host;
            m_sLdapPort = ((DServer)oServerNode.DS).Port.ToString();
            m_sldapUser = ((DServer)oServerNode.DS).UserId;
            m_sLdapPwd = ((DServer)oServerNode.DS).Password;
            m_oFrmType = oFrmt;
        }

        public ExecuteCdr(MenuNode oServerNode, FormType oFrmt, DatabaseType oDbt)
            : this(oServerNode, oFrmt)
        {
            m_oDbType = oDbt;
        }

        public ExecuteCdr(MenuNode oServerNode, FormType oFrmt, DatabaseType oDbt, string sDbHost, string sDbPort, string sDbUser, string sDbPwd)
            : this(oServerNode, oFrmt, oDbt)
        {
            m_sDbHost = sDbHost;
            m_sDbPort = sDbPort;
            m_sDbUser = sDbUser;
            m_sDbPwd = sDbPwd;
        }

        public ExecuteCdr(MenuNode oServerNode, FormType oFrmt, DatabaseType oDbt, string sDbHost, string sDbPort, string sDbUser, string sDbPwd, CallDirection oDirection, string sItemName, ItemType oItemType, string sItemId)
            : this(oServerNode, oFrmt, oDbt, sDbHost, sDbPort, sDbUser, sDbPwd)
        {
            m_oDirection = oDirection;
            m_sItemName = sItemName;
            m_oItemType = oItemType;
            m_sItemId = sItemId;
        }

        public ExecuteCdr(MenuNode oServerNode, FormType oFrmt, DatabaseType oDbt, string sDbHost, string sDbPort, string sDbUser, string sDbPwd, CallDirection oDirection, string sItemName, ItemType oItemType, ArrayList oItemIds)
            : this(oServerNode, oFrmt, oDbt, sDbHost, sDbPort, sDbUser, sDbPwd)
        {
            m_oDirection = oDirection;
            m_sItemName = sItemName;
            m_oItemType = oItemType;

            // Joins the ids with colons in list order: [3, 7, 12] becomes 3:7:12, and an empty
            // list gives an empty string.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < oItemIds.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(":");
                }
                sb.Append(oItemIds[i].ToString());
            }
            m_sItemId = sb.ToString();

        }

		public void execute()
		{
            writeCdrConnInfoFile();

            executeCDR();
		}

        /// <summary>
        /// CDR 실행에 필요한 Connection 정보를 파일 통해 .NET Platform으로 보낸다. 
        /// </summary>
        private void writeCdrConnInfoFile()
        {
            // Builds a cdr-connection-info root with ldap, database and action children, each
            // carrying its settings as attributes, and saves it to the shared file path.
            XmlDocument oXmlDoc = new XmlDocument();
            XmlNode oCdrNode = oXmlDoc.CreateElement("cdr-connection-info");
            XmlNode oLdap = oXmlDoc.CreateElement("ldap");
            XmlNode oDb = oXmlDoc.CreateElement("database");
            XmlNode oAction = oXmlDoc.CreateElement("action");

            XmlAttribute oAttrib = oXmlDoc.CreateAttribute("host");

            // LDAP 연결에 대한 정보
            oAttrib.Value = m_sLdapHost;
            oLdap.Attributes.Append(oAttrib);
            // A new attribute is created for every value; the variable only holds the next one.
            oAttrib = oXmlDoc.CreateAttribute("port");
            oAttrib.Value = m_sLdapPort;
            oLdap.Attributes.Append(oAttrib);

            oAttrib = oXmlDoc.CreateAttribute("user");
            oAttrib.Value = m_sldapUser;
            oLdap.Attributes.Append(oAttrib);
            oAttrib = oXmlDoc.CreateAttribute("pwd");
            oAttrib.Value = m_sLdapPwd;
            oLdap.Attributes.Append(oAttrib);

            // Database 연결에 대한 정보
            if (m_oDbType == DatabaseType.dtPostgres)
            {
                // Postgres 선택시 연결에 필요한 정보
                oAttrib = oXmlDoc.CreateAttribute("type");
                oAttrib.Value = "postgres";
                oDb.Attributes.Append(oAttrib);
                
                oAttrib = oXmlDoc.CreateAttribute("host");
                oAttrib.Value = m_sDbHost;
                oDb.Attributes.Append(oAttrib);
                oAttrib = oXmlDoc.CreateAttribute("port");
                oAttrib.Value = m_sDbPort;
                oDb.Attributes.Append(oAttrib);
                oAttrib = oXmlDoc.CreateAttribute("user");
                oAttrib.Value = m_sDbUser;
                oDb.Attributes.Append(oAttrib);
                oAttrib = oXmlDoc.CreateAttribute("pwd");
                oAttrib.Value = m_sDbPwd;
                oDb.Attributes.Append(oAttrib);
            }
            else
            {
                // SQLite 선택시 연결에 필요한 정보
                oAttrib = oXmlDoc.CreateAttribute("type");
                // Any type other than postgres is written as sqlite with no host, port or
                // credentials.
                oAttrib.Value = "sqlite";
                oDb.Attributes.Append(oAttrib);
            }

            // 실행 액션에 대한 정보
            oAttrib = oXmlDoc.CreateAttribute("form");
            // Enum values are written as their integer numbers, so the reading side has to use the
            // same numbering.
            oAttrib.Value = ((int)m_oFrmType).ToString();
            oAction.Attributes.Append(oAttrib);

            oAttrib = oXmlDoc.CreateAttribute("direction");
            // Any direction other than cdInbound is written as "outbound".
            if (m_oDirection == CallDirection.cdInbound)
            {
                oAttrib.Value = "inbound";
            }
            else
            {
                oAttrib.Value = "outbound";
            }
            oAction.Attributes.Append(oAttrib);

            oAttrib = oXmlDoc.CreateAttribute("name");
            oAttrib.Value = m_sItemName;
            oAction.Attributes.Append(oAttrib);

            oAttrib = oXmlDoc.CreateAttribute("item");
            oAttrib.Value = ((int)m_oItemType).ToString();
            oAction.Attributes.Append(oAttrib);

            oAttrib = oXmlDoc.CreateAttribute("id");
            oAttrib.Value = m_sItemId;
            oAction.Attributes.Append(oAttrib);

            oCdrNode.AppendChild(oLdap);
            oCdrNode.AppendChild(oDb);
            oCdrNode.AppendChild(oAction);

            oXmlDoc.AppendChild(oCdrNode);

            try
            {
                oXmlDoc.Save(weltedex.comm.Common.CDR_CONN_FILE);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        private void executeCDR()
        {
            try
            {
                // The program path is wrapped in double quotes so that a folder containing spaces
                // stays one argument to mono.
                ProcessStartInfo oProcStart = new ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(weltedex.comm.Common.SMM_FOLDER, "cdr.exe") + "\"");
                oProcStart.UseShellExecute = true;

                // The process is left running; nothing waits for it or reads its exit code, and
                // start errors appear in a message box instead of being thrown.
                Process oProcess = Process.Start(oProcStart);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
   }

}
