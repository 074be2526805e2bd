/*
 * Holds in-memory data objects for directory work built on the Novell LDAP library. CLdapEntry
 * records an entry's base DN, RDN, full DN, a numeric type code and an attribute hashtable.
 * CAttribute carries one attribute's name and either a list of string values or a byte buffer,
 * along with a must-field flag and a modification type. CClustNode groups connection settings for
 * one node, and CDomain has no members. None of these types contacts a server: callers fill them
 * and read them back.
 */
using System;
using System.Collections;
using Novell.Directory.Ldap;
using weltedex;

namespace weltedex.ldap
{
    /// <summary>
    /// How setPropertyMultiValue sends an attribute: replaced by its values, or removed (cleared).
    /// </summary>
    public enum LdapModificationType
    {
        amtReplace,
        amtDelete
    }

    /// <summary>
    /// Summary description for CLdapEntry.
    /// </summary>
    public class CLdapEntry
    {
        public const int TYPE_USER = 0;
        public const int TYPE_OU = 1;
        public const int TYPE_GROUP = 2;
        public const int TYPE_ADDRESS = 3;
        public const int TYPE_TERMINAL = 4;
        public const int TYPE_DEVICE = 5;
        public const int TYPE_MCU_DEVICE = 6;

        /// <summary>
        /// Sentinel outside the 0 to 6 range of the type codes above, so it can never equal a real
        /// entry type.
        /// </summary>
        public const int TYPE_ALL = -1;


        public string    m_sBaseDn;
        public string    m_sRdn;
        /// <summary>
        /// Both getDn and getFullPath return this field.
        /// </summary>
        public string    m_sDn;
        public int       m_nEntryType;
        /// <summary>
        /// Created with the object, so Attributes is non-null unless this public field is
        /// reassigned.
        /// </summary>
        public Hashtable m_oAttributes = new Hashtable();
        /// <summary>
        /// These flags start false, and nothing in this class sets them.
        /// </summary>
        public bool      bIsReceived = false;
        public bool      bIsProfileReceived = false;

        /// <summary>
        /// The three names are stored as given; nothing checks that sDn agrees with sRdn and
        /// sBaseDn.
        /// </summary>
        public CLdapEntry(string sBaseDn,string sRdn,string sDn, int nEntryType)
        {
            m_sBaseDn   = sBaseDn;
            m_sRdn      = sRdn;
            m_sDn       = sDn;
            m_nEntryType= nEntryType;
        }

        public string getBaseDn()
        {
            return m_sBaseDn;
        }
        public string getRdn()
        {
            return m_sRdn;
        }

        public string getDn()
        {
            return m_sDn;
        }

        /// <summary>
        /// Returns the stored DN as it is; it is not built from the base DN and RDN.
        /// </summary>
        public string getFullPath()
        {
            return m_sDn;
        }

        public int getEntryType()
        {
            return m_nEntryType;
        }

        

        public Hashtable Attributes
        {
            get{return m_oAttributes;}
        }

        /// <summary>
        /// Replaces the code given at construction, with no check against the TYPE_ constants.
        /// </summary>
        public void setEntryType(int nEntryT)
        {
            m_nEntryType = nEntryT;
        }


    }


    public class CDomain
    {

        public CDomain()
        {

        }

    }

    public class CClustNode
    {
        public string sUserDn;
        public string sPwd;
        public string sIp;
        public int    nPort;
        public string sName;
        public int    nType;

        public CClustNode()
        {

        }
    }

#region AttributeClass
    /// <summary>
    /// Summary description for CAttribute.
    /// </summary>
    public class CAttribute
    {
        #region Data Type
        /// <summary>
        /// The attribute is an array of string.
        /// </summary>
        public const int DT_ARRAYLIST   = 0x00;

        /// <summary>
        /// The attribute is an array of byte.
        /// </summary>
        public const int DT_BYTE_ARRAY  = 0x01;
        #endregion

        private string m_sName;
        // store strings
        private ArrayList m_oValues;
        // store bytes
        private byte [] m_oBuffValue;
        private bool m_bMustField;
        /// <summary>
        /// The (name, modification type) and parameterless constructors leave this default, so they
        /// report DT_ARRAYLIST.
        /// </summary>
        private int m_nDataType = DT_ARRAYLIST;
        /// <summary>
        /// Only the (name, modification type) constructor changes this from amtReplace.
        /// </summary>
        private LdapModificationType m_oModifyType = LdapModificationType.amtReplace;


        /// <summary>
        /// Stores the caller's list reference, so later changes to oList show up in Values.
        /// </summary>
        public CAttribute(string sName, ArrayList oList,bool bFlag)
        {
            m_sName = sName;
            m_oValues = oList;
            m_bMustField = bFlag;
            m_nDataType = DT_ARRAYLIST;
        }

        public CAttribute(string sName,string sValue,bool bFlag)
        {
            m_sName = sName;
            m_oValues = new ArrayList();
            m_oValues.Add(sValue);
            m_bMustField = bFlag;
            m_nDataType = DT_ARRAYLIST;
        }

        public CAttribute(string sName, ArrayList oValueList):this(sName,oValueList,false)
        {
        }

        public CAttribute(string sName, string sValue):this(sName,sValue,false)
        {
        }

        /// <summary>
        /// The single empty string lets Value return "" instead of throwing on an empty list; the
        /// must-field flag stays false.
        /// </summary>
        public CAttribute(string sName,LdapModificationType oType)
        {
            m_sName = sName;
            m_oModifyType = oType;
            m_oValues = new ArrayList();
            m_oValues.Add("");
        }
        /// <summary>
        /// m_oValues stays null here, so Values returns null and reading Value throws.
        /// </summary>
        public CAttribute(string sName, byte [] sBuff, bool bFlag)
        {
            m_sName = sName;
            m_oBuffValue = sBuff;
            m_bMustField = bFlag;
            m_nDataType = DT_BYTE_ARRAY;            
        }

        /// <summary>
        /// Leaves the name, values and buffer null until the setters fill them.
        /// </summary>
        public CAttribute()
        {
        }

        public string getName()
        {
            return m_sName;
        }

        public void setName(string sName)
        {
            m_sName = sName;
        }

        public ArrayList getValues()
        {
            return m_oValues;
        }

        public ArrayList Values
        {
            get { return m_oValues; }
        }

        public void setValues(ArrayList sList)
        {
            m_oValues = sList;
        }

        public void setFlag(bool bFlag)
        {
            m_bMustField = bFlag;
        }

        public bool getFlag()
        {
            return m_bMustField;
        }

        public string Value
        {
            // Returns the first string only. For the list {"a","b"} it returns "a"; an empty list
            // throws ArgumentOutOfRangeException.
            get{return (string)m_oValues[0];}
        }    

        public sbyte[] SBytesValue
        {
            get{
                // Builds a new array on each read, so edits to the returned array do not reach
                // m_oBuffValue; a null buffer throws.
                return ConvertByteToSByte(m_oBuffValue);
            }

            set
            {
                m_oBuffValue = ConvertSByteToByte(value);
            }
        }  

        public byte[] ByteValue
        {
            get
            {
                // Hands out the stored array itself, so edits through it change this attribute.
                return m_oBuffValue;
            }
            set
            {
                m_oBuffValue = value;
            }
        }  


        public int ValueType
        {
            get
            {
                return m_nDataType;
            }
        }


        /// <summary>
        /// The casts keep each bit pattern (unchecked), e.g. byte 200 becomes sbyte -56 and 255
        /// becomes -1; ConvertSByteToByte maps them back.
        /// </summary>
        private sbyte[]  ConvertByteToSByte(byte [] sBuff)
        {
            sbyte[] sSBuff = new sbyte[sBuff.Length];
            for (int i = 0; i < sBuff.Length; i ++)
            {
                sSBuff[i] = (sbyte)sBuff[i];

            }

            return sSBuff;
        }

        private byte [] ConvertSByteToByte(sbyte[] sBuff)
        {
            byte[] sSBuff = new byte[sBuff.Length];
            for (int i = 0; i < sBuff.Length; i ++)
            {
                sSBuff[i] = (byte)sBuff[i];
                
            }

            return sSBuff;
        }

        public LdapModificationType ModificationType
        {
            get
            {
                return m_oModifyType;
            }
        }


    }
#endregion

}
