/*
 * Holds one content package's fields, including a list of its announcements, in get/set properties
 * that add no checks; ints start at 0 and strings at null until set.
 */
using System;
using System.Collections;

using weltedex.comm;

namespace weltedex.ui.media.data
{
    class CPackage
    {
        //package id
        private int m_nPackageId = 0;

        //package version
        private string m_sVersion;

        //content language code
        private int m_nLanguage;

        //package last update time
        private string m_sLastUpdateTime;

        //package distribute time
        private string m_sDistributeTime;

        //package description
        private string m_sDescription;

        //announcement list (CAnnouncement);
        private ArrayList m_oAnnoList;

        public int PackageID
        {
            set { m_nPackageId = value; }
            get { return m_nPackageId; }
        }

        public string Version
        {
            set { m_sVersion = value; }
            get { return m_sVersion; }
        }

        public int Language
        {
            set { m_nLanguage = value; }
            get { return m_nLanguage; }
        }

        public string LastUpdateTime
        {
            set { m_sLastUpdateTime = value; }
            get { return m_sLastUpdateTime; }
        }

        public string DistributeTime
        {
            set { m_sDistributeTime = value; }
            get { return m_sDistributeTime; }
        }

        public string Description
        {
            set { m_sDescription = value; }
            get { return m_sDescription; }
        }

        /// <summary>
        /// Null until set. The getter returns the same ArrayList that was stored, so items a caller
        /// adds or removes show up in the package. The list accepts objects of any type.
        /// </summary>
        public ArrayList AnnouncementList
        {
            set { m_oAnnoList = value; }
            get { return m_oAnnoList; }
        }
    }
}
