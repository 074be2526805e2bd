/*
 * Holds the fields of one announcement content item in get/set properties that add no checks or
 * logic; ints start at 0 and strings at null until set.
 */
using System;

using weltedex.comm;

namespace weltedex.ui.media.data
{
    /// <summary>
    /// Every property reads or writes its backing field directly. Original and Active therefore
    /// accept any integer, not only the 0 and 1 in the field comments. Nothing checks that FileName
    /// matches AnnouncementName or that PackageId names a known package.
    /// </summary>
    class CAnnouncement
    {
        //announcement id
        private int m_nAnnoId = 0;

        //content language code;
        private int m_nLanguage;

         //original(original=1, translate=0);
        private int m_nOriginal = 0;

        //active(active=1, inactive=0);
        private int m_nActive = 0;

        //announcement name ex. "Module(5)(File101)(Idx101)"
        private string m_sAnnoName;

        //announcement file name ex. "Module(5)(File101)(Idx101).mpp"
        private string m_sFileName;

        //content description
        private string m_sDescription;

        //contnet version
        private string m_sVersion;

        //package id
        private int m_nPackageId = 0;

        //content live upload local path
        private string m_sUploadPath;

        //content display name
        private string m_sDisplayName;

        //content media type
        private int m_nMediaType;

        //content upload time
        private string m_sUploadTime;

        /// <summary>
        /// AnnoId and PackageId read 0 when never set, so 0 looks the same as an id that was set to
        /// 0.
        /// </summary>
        public int AnnoId
        {
            set { m_nAnnoId = value; }
            get { return m_nAnnoId; }
        }
        public int Language
        {
            set { m_nLanguage = value; }
            get { return m_nLanguage; }
        }
        public int Original
        {
            set { m_nOriginal = value; }
            get { return m_nOriginal; }
        }
        public int Active
        {
            set { m_nActive = value; }
            get { return m_nActive; }
        }
        public string AnnouncementName
        {
            set { m_sAnnoName = value; }
            get { return m_sAnnoName; }
        }
        public string FileName
        {
            set { m_sFileName = value; }
            get { return m_sFileName; }
        }
        public string Description
        {
            set { m_sDescription = value; }
            get { return m_sDescription; }
        }
        public string Version
        {
            set { m_sVersion = value; }
            get { return m_sVersion; }
        }
        public int PackageId
        {
            set { m_nPackageId = value; }
            get { return m_nPackageId; }
        }
        public string UploadPath
        {
            set { m_sUploadPath = value; }
            get { return m_sUploadPath; }
        }
        public string DisplayName
        {
            set { m_sDisplayName = value; }
            get { return m_sDisplayName; }
        }
        /// <summary>
        /// MediaType and Language are stored as given; no mapping or range check is applied to
        /// these codes here.
        /// </summary>
        public int MediaType
        {
            set { m_nMediaType = value; }
            get { return m_nMediaType; }
        }
        /// <summary>
        /// UploadTime is kept as plain text, so setting it parses or checks no date format.
        /// </summary>
        public string UploadTime
        {
            set { m_sUploadTime = value; }
            get { return m_sUploadTime; }
        }
    }
}
