/*
 * Holds the values of a login response as settable properties for a caller to fill: keep-alive
 * interval, version, credentials, URL, display value, an FTP endpoint with its own credentials,
 * and a device list. Nothing is parsed here; the constructor only passes the command name and
 * message id to the base and creates the empty device list.
 */
using System;
using System.Collections;

namespace weltedex.sscp.manager
{
    /// <summary>
    /// SSCPLogin요약입니다.
    /// </summary>
    public class SSCPLogin : SSCPResult
    {
        /// <summary>
        /// The keep-alive interval is 30 unless set, and the plain string fields start empty. The
        /// MS-prefixed fields stay null or 0 until assigned.
        /// </summary>
        private int m_nKeepAliveInterval = 30;
        private string m_sVersion = string.Empty;
        private string m_sId = string.Empty;
        private string m_sPassowrd = string.Empty;
        private string m_sUrl = string.Empty;
        private string m_sMSFtpIp;
        private int m_nMSPort;
        private string m_sMSId;
        private string m_sMsPassword;
        private ArrayList m_oDeviceList = null;
        private string m_sDisplayValue = string.Empty;

        /// <summary>
        /// 응답 메세지 파라메터를 이용해 객체를 만든다.
        /// </summary>
        public SSCPLogin(string sCmdName, uint nMsgId)
            : base(sCmdName, nMsgId)
        {
            m_oDeviceList = new ArrayList();
        }

        public int KeepAliveInterval
        {
            get { return m_nKeepAliveInterval; }
            set { m_nKeepAliveInterval = value; }
        }

        /// <summary>
        /// There is no setter, so the list object is fixed for the result's lifetime and devices
        /// are added to it in place.
        /// </summary>
        public ArrayList DeviceList
        {
            get { return m_oDeviceList; }
        }

        public string DisplayValue
        {
            get { return m_sDisplayValue; }
            set { m_sDisplayValue = value; }
        }

        public string Version
        {
            get { return m_sVersion; }
            set { m_sVersion = value; }
        }

        public string ID
        {
            get { return m_sId; }
            set { m_sId = value; }
        }

        public string Passowrd
        {
            get { return m_sPassowrd; }
            set { m_sPassowrd = value; }
        }

        public string URL
        {
            get { return m_sUrl; }
            set { m_sUrl = value; }
        }

        public string MSFtpIp
        {
            get { return m_sMSFtpIp; }
            set { m_sMSFtpIp = value; }
        }

        public int MSFtpPort
        {
            get { return m_nMSPort; }
            set { m_nMSPort = value; }
        }

        public string MSFtpId
        {
            get { return m_sMSId; }
            set { m_sMSId = value; }
        }

        public string MSFtpPassword
        {
            get { return m_sMsPassword; }
            set { m_sMsPassword = value; }
        }
    }
}
