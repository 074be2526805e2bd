/*
 * Checks whether the LDAP directory carries schema versions that this client accepts. A static
 * table maps each schema file name to the version strings accepted for it. isValidSchemaVersion
 * reads the apatSchemaVersion values from the base entry and tests each one against that table. A
 * missing attribute, or any listed schema with an unaccepted version, makes the result false.
 */
using System;
using System.Collections;

using weltedex.ldap;

namespace weltedex.comm {

    public class VersionModel
    {
        /************************************************************ 
        * SMM가 필요한 LDAP SCHEMA VERSION 을 정의 (SMM업데이트시에 수정) 
        ************************************************************/ 
        private static string[] LDAP_SCHEMA_MINETOR = new string[] { "5" };
        /// <summary>
        /// Each array lists every accepted version for one schema; adding a string accepts that
        /// version too, because the check looks for an exact match anywhere in the array.
        /// </summary>
        private static string[] LDAP_SCHEMA_APGLOBAL = new string[] { "1" };
        private static string[] LDAP_SCHEMA_APMESSAGE = new string[] { "1" };
        private static string[] LDAP_SCHEMA_APCM = new string[] { "5" };
        private static string[] LDAP_SCHEMA_APMS = new string[] { "2" };
        private static string[] LDAP_SCHEMA_APMD = new string[] { "3" };
        private static string[] LDAP_SCHEMA_APUMS = new string[] { "2" };

        /// <summary>
        /// 체크해야할 LDAP Schema Version Hash Table
        /// </summary>
        /// <returns></returns>
        public static Hashtable getLdapSchemaVersionHash()
        {
            // A new table is built on each call, but its values are the shared static arrays, so
            // changing an element through the returned table changes it for every later check.
            Hashtable hashSchemaVersion = new Hashtable();

            hashSchemaVersion.Add("minetor.schema", VersionModel.LDAP_SCHEMA_MINETOR);
            hashSchemaVersion.Add("apglobal.schema", VersionModel.LDAP_SCHEMA_APGLOBAL);
            hashSchemaVersion.Add("apmessage.schema", VersionModel.LDAP_SCHEMA_APMESSAGE);
            hashSchemaVersion.Add("apcm.schema", VersionModel.LDAP_SCHEMA_APCM);
            hashSchemaVersion.Add("apms.schema", VersionModel.LDAP_SCHEMA_APMS);
            hashSchemaVersion.Add("apmd.schema", VersionModel.LDAP_SCHEMA_APMD);
            hashSchemaVersion.Add("apums.schema", VersionModel.LDAP_SCHEMA_APUMS);

            return hashSchemaVersion;
        }
        
        /// <summary>
        /// LDAP Schema Version을 체크하여 SMM에서 필요한 Schema Version 을 가지고 있는 지 확인
        /// </summary>
        /// <param name="oLdap"></param>
        /// <returns></returns>
        public static bool isValidSchemaVersion(CManager oLdap)
        {
            try
            {
                Hashtable hashSchemaVersion = getLdapSchemaVersionHash();

                Hashtable oBaseProperty = oLdap.getProperty(Common.DN_BASE);

                //----------------------------
                // 스키마 버전 정보 확인
                //---------------------------- 
                if (oBaseProperty.ContainsKey("apatSchemaVersion"))
                {
                    // The attribute is multivalued; each value is a token string carrying name and
                    // ver pairs.
                    ArrayList oArr = ((CAttribute)oBaseProperty["apatSchemaVersion"]).getValues();

                    for (int i = 0; i < oArr.Count; i++)
                    {
                        CAttributeToken cat = new CAttributeToken(oArr[i].ToString());
                        string sName = "";
                        string sVersion = "";
                        bool bChkVer = false;

                        if (cat.Name.ContainsKey("name")) 
                        {  
                            sName = cat.Name["name"].ToString();
                        }
                        if (cat.Name.ContainsKey("ver"))
                        {  
                            sVersion = cat.Name["ver"].ToString();
                        }

                        //
                        // Hash table에서 해당 스키마의 기본 버전 리스트 찾음
                        //
                        if (hashSchemaVersion.ContainsKey(sName))
                        {
                            // Values naming a schema absent from the table are ignored, and a
                            // schema in the table with no value in LDAP is not reported, so only
                            // versions actually present are checked.
                            string[] aSchemaVersions = hashSchemaVersion[sName] as string[];

                            bChkVer = false;

                            for (int j = 0; j < aSchemaVersions.Length; j++)
                            {
                                // Example: a value with name=apcm.schema and ver=4 is compared
                                // with the accepted list {"5"}, finds no match, and the method
                                // returns false at once.
                                if (aSchemaVersions[j].CompareTo(sVersion) == 0)
                                {
                                    bChkVer = true;
                                    break;
                                }
                            }

                            if (!bChkVer)
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // Without the attribute no version can be confirmed, so the directory is
                    // rejected.
                    return false;
                }

                return true;
            }
            catch (Exception exc)
            {
                // Failures while reading the directory reach the caller as exceptions rather than
                // as a false result.
                throw exc;
            }
        }
    }
}
