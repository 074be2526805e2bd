/*
 * Holds the details of one call in progress as a plain value object: the number and name of the
 * calling party and of the called party, the start time, the duration, the audio and video codecs,
 * and a recording flag. Every value comes in through the constructor and can be changed later
 * through its property. Only the recording flag is converted: it is kept as the text "1" or "0"
 * but exposed as a bool.
 */
using System;

namespace http
{
    public class CActiveCall
    {
        /// <summary>
        /// Every field starts empty or zero, but the only constructor overwrites all ten, so a null
        /// argument replaces the empty default.
        /// </summary>
        int m_nCallId=0;
	    string m_sCallingPartyNumber="";
	    string m_sCallingPartyName="";
	    string m_sCalledPartyNumber="";
	    string m_sCalledPartyName="";
	    string m_sEstablishedTime="";
	    string m_sDuration="";
	    string m_sAudioCodec="";
	    string m_sVideoCodec="";
        /// <summary>
        /// Raw recording flag text as passed in; only the exact text "1" reads as recording.
        /// </summary>
        string m_sRecording = "";
        
        /// <summary>
        /// Arguments run calling party, then called party, then times, codecs and recording text.
        /// They are stored verbatim without parsing or checks, so the time and duration stay in
        /// whatever text form the caller supplied.
        /// </summary>
        public CActiveCall(int nCallId, string sCallingPartyNumber, string sCallingPartyName,
            string sCalledPartyNumber, string sCalledPartyName, string sEstablishdTime, string sDuration,
                string sAudioCodec, string sVideoCodec, string sRecording)
        {
            m_nCallId = nCallId;
            m_sCalledPartyName = sCalledPartyName;
            m_sCalledPartyNumber = sCalledPartyNumber;
            m_sCallingPartyName = sCallingPartyName;
            m_sCallingPartyNumber = sCallingPartyNumber;
            m_sDuration = sDuration;
            m_sEstablishedTime = sEstablishdTime;
            m_sAudioCodec = sAudioCodec;
            m_sVideoCodec = sVideoCodec;
            m_sRecording = sRecording;
        }
        public int CallId
        {
            get
            {
                return m_nCallId;
            }
            set
            {
                m_nCallId = value;
            }
        }
	    public string CallingPartyNumber
        {
            get {
                return m_sCallingPartyNumber;
            }
            set
            {
                m_sCallingPartyNumber = value;
            }
        }
	    public string CallingPartyName
        {
            get {
                return m_sCallingPartyName;
            }
            set
            {
                m_sCallingPartyName = value;
            }
        }
	    public string CalledPartyNumber
        {
            get {
                return m_sCalledPartyNumber;
            }
            set
            {
                m_sCalledPartyNumber = value;
            }
        }
	    public string CalledPartyName
        {
            get {
                return m_sCalledPartyName;
            }
            set
            {
                m_sCalledPartyName = value;
            }
        }

	    public string EstablishedTime
        {
            get {
                return m_sEstablishedTime;
            }
            set
            {
                m_sEstablishedTime = value;
            }
        }
	    public string Duration
        {
            get {
                return m_sDuration;
            }
            set {
                m_sDuration = value;
            }
        }
        public string AudioCodec
        {
            get {
                return m_sAudioCodec;
            }
            set
            {
                m_sAudioCodec = value;
            }
        }
        public string VideoCodec
        {
            get {
                return m_sVideoCodec;
            }
            set
            {
                m_sVideoCodec = value;
            }
        }

        /// <summary>
        /// The getter is true only when the stored text equals "1"; "0", "" or any other text gives
        /// false, and a null passed to the constructor makes the Length check throw. The setter
        /// writes "1" or "0", so a value set and then read back matches.
        /// </summary>
        public bool Recording
        {
            get
            {
                if (m_sRecording.Length > 0 && m_sRecording.CompareTo("1")==0)
                    return true;
                else
                    return false;
            }
            set
            {
                if (value)
                {
                    m_sRecording = "1";
                }
                else
                {
                    m_sRecording = "0";
                }
            }
        }
    }
}
