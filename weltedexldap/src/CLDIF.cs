namespace weltedex.ldap
{
    using System;
    using Novell.Directory.Ldap;
    using System.Collections;
    using System.Diagnostics;
    using System.Text;
    using System.IO;
    /// <summary>
    /// Imports and exports LDIF text against one LDAP connection opened and bound in the
    /// constructor; callers should call Disconnect when done.
    /// </summary>
    public class CLDIF
    {
        const string m_sTemplateFileName = "Ldap_Template_Init.txt"; // 템플릿 파일명
        /// <summary>
        /// Domain DN written in the template; every occurrence in imported values is replaced by
        /// the new domain DN.
        /// </summary>
        const string m_sDefaultDomainDn = "dc=minetor,dc=com";
        string m_sStartDn;          // 시작 DN (Template 상의 도메인 위치가 됨)
        // 연결 정보
        string m_sServerIp;
        int m_nServerPort;
        string m_sUserDn;
        string m_sPwd;
        LdapConnection m_oConn; // 커넥션 인스턴스 
        LdapConstraints m_oConstraints;     // 제약조건 
        LdapSearchConstraints m_oSearchConstraints; // 검색에 대한 제약조건 인스턴스 
        CConstant m_oConst;                 // 상수 인스턴스 
        // 이벤트 델리게이트 단말
        DefeatLdifEvent m_oDefeatLdifEvent;     // LDIF 처리 진행상황 통지 이벤트

        /// <summary>
        /// Connects and binds immediately, so a bad address or bad credentials surface here as an
        /// exception carrying the mapped error text plus the server message.
        /// </summary>
        public CLDIF(string sIP, int nPort, string sUserDn, string sPwd)
        {
            m_sServerIp = sIP;
            m_nServerPort = nPort;
            m_sUserDn = sUserDn;
            m_sPwd = sPwd;
            m_oConstraints = new LdapConstraints();
            // Zero means no time limit on operations issued through this connection.
            m_oConstraints.TimeLimit = 0;           // 대기한계시간 제한 없음
            m_oSearchConstraints = new LdapSearchConstraints();     // 검색 몇건으로 제한하지 않음
            // Zero removes the client-side cap on search results, so export and subtree delete see
            // every entry.
            m_oSearchConstraints.MaxResults = 0;
            m_oConst = new CConstant();
            try
            {
                m_oConn = new LdapConnection();
                m_oConn.Constraints = m_oConstraints;
                m_oConn.Connect(m_sServerIp, m_nServerPort);
                m_oConn.Bind(m_sUserDn, m_sPwd);
            }
            catch (LdapException e) {
                throw new Exception(CConstant.getErrorMsg(e.ResultCode) + "\r\n" + e.LdapErrorMessage);
            }
            catch (Exception e) {
                throw e;
            }
        }
        public void Disconnect() 
        {
            if (m_oConn != null && m_oConn.Connected) {
                m_oConn.Disconnect();
            }
        }
        /// <summary>
        /// 시작 DN을 포함하여 그 하위 엔트리를 모두 삭제한다
        /// </summary>
        /// <param name="sStartDn">삭제 시작 DN</param>
        public void deleteAll(string sStartDn)
        {
            try {
                if (prvExistsDn(m_oConn, sStartDn)) {   // 해당 DN이 존재하는 경우에만
                    deleteTree(m_oConn, sStartDn);      // sStartDn을 포함하여 하위 DN 삭제하기
                }
            }
            catch (LdapException e) {
                throw e;
            }
            catch (Exception e) {
                throw e;
            }
        }
        public static byte[] ConvertStringToByteArray(string s)
        {
            UnicodeEncoding encoding = new UnicodeEncoding();
            return encoding.GetBytes(s);
        }
        /// <summary>
        /// Defaults to add-or-update mode.
        /// </summary>
        public bool importLDIF(string sPath, string sNewDomainDn, string sNewDomainName)
        {
            return importLDIF(sPath, sNewDomainDn, sNewDomainName, LdifImportMode.ldifAddUpdate);
        }
        /// <summary>
        /// ldif 파일을 읽어 설치를 수행하는 메서드
        /// </summary>
        /// <param name="sPath">ldif 파일명(전체경로명)</param>
        /// <param name="sNewDomainDn">새롭게 설치할 도메인 DN</param>
        /// <param name="sNewDomainName">새롭게 설치할 도메인 이름(예: 니비아)</param>
        /// <returns>설치 정상처리되면 true, 그렇지 않으면 false</returns>
        public bool importLDIF(string sPath, string sNewDomainDn, string sNewDomainName, LdifImportMode oMode)
        {
            string sLine = "";              // 읽어들인 한 라인
            string sAttr = null;            // 속성
            string sValue = "";             // 값
            StringBuilder oValue = null;      // 값
            bool bIsBase64Format = false;   // 인코딩 형식으로 되어 있는지
            int nEqPos;                     // 등호의 위치
            int nCurPos, startPos;
            // 처리단계 judgment
            // 1: 새 도메인 관련 작업 단계
            // 2: 도메인명 추가 ~ 컨트롤러 관련 작업 단계
            // 3: 컨트롤러 추가 이후 단계
            int nDerefId = 1;               // 처리단계 판단을 위한 아이디
            int nLineId = 1;                // 라인 아이디: 현재 몇 라인을 처리하고 있는지에 대한 아이디
            int nEntryCnt = 0;              // Entry 개수: ldif파일에 기술된 DN의 개수
            int nRcdCnt = 0;                // 레코드 개수: 몇 개의 DN(레코드를 의미)을 처리했는지에 대한 아이디
            // LDIF의 모든 행으로부터 Entry 수 추출
            StreamReader oReader = null;    // 처리할 파일 인스턴스
            try {
                // The file is read with the system default code page; text outside it must arrive
                // base64-encoded ("::") to survive.
                oReader = new StreamReader(sPath, Encoding.Default);
                // First pass only counts "dn:" lines so progress can be given as a percentage;
                // "dn::" lines also start with "dn:" and are counted.
                while ((sLine = oReader.ReadLine()) != null) {
                    if (sLine.StartsWith("dn:")) {   // 레코드의 개수를 구하기위해
                        nEntryCnt++;
                    }
                }
                // The second pass opens the file again: a rewound reader would hand a byte-order mark
                // (which exportLDIF's Encoding.Default writes under Mono) to the first "dn:" line.
                oReader.Close();
                oReader = new StreamReader(sPath, Encoding.Default);
                Hashtable oHash = new Hashtable();      // 행을 분석하여 나오는 속성관련 정보
                while ((sLine = oReader.ReadLine()) != null) {    // 라인을 읽는다(속성:값)
                    nCurPos = sLine.IndexOf(":");
                    // A line with a colon that does not start with a space begins a new attribute;
                    // continuation lines start with a single space.
                    if (nCurPos != -1 && !sLine.StartsWith(" ")) {    // '명확하게' 속성의 시작을 알 수 있는 행
                        nEqPos = nCurPos;
                        startPos = nCurPos + 1;
                        // "attr::" marks a base64 value; a line ending right after the colon has
                        // an empty value.
                        if (startPos < sLine.Length && sLine[startPos] == ':') {       // 인코딩된 상태인지 마지막 위치로 확인
                            bIsBase64Format = true;
                            startPos++;
                        }
                        else {
                            bIsBase64Format = false;
                        }
                        if (startPos < sLine.Length && sLine[startPos] == ' ') startPos++;
                        sAttr = sLine.Substring(0, nEqPos).ToLower();
                        oValue = new StringBuilder(sLine.Substring(startPos));
                        if (sAttr != null & oValue != null) {
                            sValue = "";
                            // While nDerefId is 1, which it always is, every "dc" value is
                            // replaced by the new domain name.
                            if (nDerefId == 1 && sAttr.CompareTo("dc") == 0) {  // 도메인명 처리
                                sValue = sNewDomainName;
                            }
                            else if (bIsBase64Format) {              // 속성값이 base64(인코딩)된 상태
                                try {
                                    byte[] byteData = Convert.FromBase64String(oValue.ToString());
                                    sValue = Encoding.UTF8.GetString(byteData).Replace(m_sDefaultDomainDn, sNewDomainDn);
                                }
                                catch (FormatException) {
                                    sValue = oValue.Replace(m_sDefaultDomainDn, sNewDomainDn).ToString();
                                }
                            }
                            else {
                                sValue = oValue.Replace(m_sDefaultDomainDn, sNewDomainDn).ToString();
                            }
                            prvAddEntry(oHash, sAttr, sValue);
                        }    
                    }
                    else if (sLine.StartsWith(" ") && sLine.Length != 0) {    // 공백으로 시작하는 행은 이어붙이기
                        oValue.Append(sLine.Substring(1));
                        sValue = "";                            
                        if (bIsBase64Format) {                  // 속성값이 base64(인코딩)된 상태
                            try {
                                byte[] byteData = Convert.FromBase64String(oValue.ToString());
                                sValue = Encoding.UTF8.GetString(byteData).Replace(m_sDefaultDomainDn, sNewDomainDn);
                            }
                            catch (FormatException) {
                                sValue = oValue.Replace(m_sDefaultDomainDn, sNewDomainDn).ToString();
                            }
                        }
                        else {
                            sValue = oValue.Replace(m_sDefaultDomainDn, sNewDomainDn).ToString();
                        }
                        // Replaces only the last value, so a folded line extends the most recent
                        // value of a multi-valued attribute.
                        if (oHash.ContainsKey(sAttr)) {      // 마지막 값을 이어붙인 값으로 교체
                            object[] oTmp = (object[])oHash[sAttr];
                            if (oTmp != null) {
                                int nSize = oTmp.Length;
                                object[] o = new object[nSize];
                                for (int i = 0; i < nSize; i++) {
                                    o[i] = oTmp[i];
                                }
                                o[nSize - 1] = sValue;
                                oHash[sAttr] = o;
                            }
                        }
                    }
                    else if (sLine.Length == 0) {          // 여기서 DN 단위 작업 수행
                        if (sAttr != null && oValue != null) {
                            try {
                                if (prvImportEntry(m_oConn, oHash, oMode)) {
                                    nRcdCnt++;
                                }
                            }
                            catch (Exception e) {
                                Trace.WriteLine(e.ToString());
                            }
                            oHash.Clear();  // 이걸 생각하지 않아서 등록이 되지 않는 문제가 있었다
                            sAttr = null;
                            oValue = null;
                            // 몇% 완료되었는지에 대한 이벤트
                            int percent = (int)(((double)(nLineId * 100)) / nEntryCnt);
                            prvNotifyLdif(new LdifEvent("", percent));
                            nLineId++;
                        }
                    }
                }
                // Flushes the last entry when the file does not end with a blank line.
                if (sAttr != null && oValue != null) {
                    try {
                        if (prvImportEntry(m_oConn, oHash, oMode)) {
                            nRcdCnt++;
                        }
                    }
                    catch (Exception e) {
                        Trace.WriteLine(e.ToString());
                    }
                    nLineId++;
                }
                // nLineId starts at 1 and is incremented after each entry, so nLineId - 1 is the
                // number of entries read; nRcdCnt counts the entries added or modified, so an entry
                // that failed is not reported as imported in either mode.
                if (oMode == LdifImportMode.ldifAddOnly) {
                    prvNotifyLdif(new LdifEvent("Finished! Read " + (nLineId - 1).ToString() + " total entries. " + nRcdCnt.ToString() + " successfully imported.", 100));
                }
                else {
                    prvNotifyLdif(new LdifEvent("Finished! Write " + (nLineId - 1).ToString() + " total entries. " + nRcdCnt.ToString() + " successfully imported.", 100));
                }
            }
            catch (Exception e) {
                Trace.WriteLine(e.ToString());
                throw e;
            }
            finally {
                if (oReader != null) {
                    oReader.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// Adds the entry if reading its DN fails, otherwise modifies it only in update mode;
        /// returns false when an existing entry is left untouched.
        /// </summary>
        private bool prvImportEntry(LdapConnection oConn, Hashtable oHash, LdifImportMode oMode)
        {
            string sAttr;
            string sDn = "";  // 엔트리 DN
            try {
                // Expects a "dn" key in the hash; an entry block without one fails here and is
                // reported through the catch below.
                object[] oValue = (object[])oHash["dn"];
                sDn = oValue[0].ToString();
                LdapEntry oEntry = null;
                // Any read error, not only "no such object", is treated as absence and leads to an
                // add attempt.
                try {   // 기존에 엔트리가 존재하는지 확인하기 위해 이렇게 함
                    oEntry = oConn.Read(sDn);
                }
                catch (LdapException) {
                }
                if (oEntry == null) // 이를 확인하지 않아서 처리가 정상적으로 이루어지지 않았다
                {   // 엔트리가 존재하지 않는 경우 INSERT
                    LdapAttributeSet attributeSet = new LdapAttributeSet();
                    IDictionaryEnumerator oEnum = oHash.GetEnumerator();
                    object[] oAttrValueArr = null;
                    string[] slist = null;
                    while (oEnum.MoveNext()) {
                        sAttr = oEnum.Key.ToString();
                        // key, value로 한 세트 - 엔트리에 들어갈 데이터 유형이 한 가지가 아니라 복수개일 수 있으므로
                        // value도 리스트 형태로 관리(속성은 attribute인데, attribute마다 value가 여러 개일 수 있으므로), 이것이 attribute set이고
                        // 여러 속성들의 집합이 attribute set -> 엔트리 구성
                        // 등록시도되는 속성
                        // objectClass, password, ou, cn, description
                        oAttrValueArr = null;
                        oAttrValueArr = (object[])oHash[sAttr];
                        slist = new string[oAttrValueArr.Length];
                        for (int i = 0; i < oAttrValueArr.Length; i++) {
                            slist[i] = oAttrValueArr[i].ToString();
                        }
                        // The DN travels in the hash beside the attributes but is the entry name,
                        // not an attribute, so it is left out of the set.
                        if (sAttr.CompareTo("dn") != 0) {// DN은 등록하면 안 되는 것이므로 제외시킨다
                            attributeSet.Add(new LdapAttribute(sAttr, slist));
                        }
                    }

                    LdapEntry entry = new LdapEntry(sDn, attributeSet);
                    oConn.Add(entry);
                    prvNotifyLdif(new LdifEvent("[Add] " + sDn));
                    System.Diagnostics.Trace.WriteLine("[Add] " + sDn);
                    return true;
                }
                else  // 존재하면 수정
                {
                    // Existing entries are changed only in update mode and only when the DN
                    // contains "ou=device_model" or equals the template domain DN exactly.
                    if (oMode != LdifImportMode.ldifAddOnly    // 이미 존재하는 경우에는 무조건 업데이트를 하는 것이 아니라 모드에 따라
                        && (sDn.IndexOf("ou=device_model") != -1 || sDn.CompareTo(m_sDefaultDomainDn)==0)) {  // deivce model만 업데이트를 수행시키도록 수정하도록 한다 20070510_1214
                        LdapAttributeSet oAttrSet = oEntry.getAttributeSet();
                        ArrayList oList = new ArrayList();
                        foreach (DictionaryEntry oAttrSetEntry in oHash) {
                            LdapAttribute oAttr = oAttrSet.getAttribute(oAttrSetEntry.Key.ToString());
                            sAttr = oAttrSetEntry.Key.ToString();
                            object[] oAttrValueArr = (object[])oAttrSetEntry.Value;
                            string[] slist = new string[oAttrValueArr.Length];
                            for (int i = 0; i < oAttrValueArr.Length; i++) {
                                slist[i] = oAttrValueArr[i].ToString();
                            }
                            if (sAttr.CompareTo("dn") != 0) {// DN은 등록하면 안 되는 것이므로 제외시킨다
                                LdapAttribute oNewAttr = new LdapAttribute(sAttr, slist);
                                // ADD for attributes the entry lacks, REPLACE for ones it has, so
                                // existing values are overwritten, not merged.
                                if (oAttr == null) { // 기존 엔트리에 속성이 누락된 경우 속성 추가
                                    oList.Add(new LdapModification(LdapModification.ADD, oNewAttr));
                                }
                                else {  // 기존 속성이 있으면 값을 교체
                                    oList.Add(new LdapModification(LdapModification.REPLACE, oNewAttr));
                                }
                            }
                        }
                        LdapModification[] lM = new LdapModification[oList.Count];
                        lM = (LdapModification[])oList.ToArray(typeof(LdapModification));
                        m_oConn.Modify(sDn, lM);
                        prvNotifyLdif(new LdifEvent("[Modify] " + sDn));
                        System.Diagnostics.Trace.WriteLine("[Modify] " + sDn);
                        return true;
                    }
                }
            }
            catch (LdapException e) {
                throw new Exception(CConstant.getErrorMsg(e.ResultCode) + " -> " + sDn + "\r\n" + e.LdapErrorMessage);
            }
            catch (Exception e) {
                System.Diagnostics.Trace.WriteLine("prvImportEntry ==> " + sDn + "\r\n" + e.ToString());
                throw e;
            }
            return false;
        }
        /// <summary>
        /// True if any character lies in the precomposed Hangul syllable block, U+AC00 to U+D7A3.
        /// </summary>
        private bool IsHanguel(string sText)
        {
            char[] charText = sText.ToCharArray();
            for (int i = 0; i < sText.Length; i++) {
                ushort node = (ushort)charText[i];
                if (0xac00 <= node && 0xd7a3 >= node) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// LDAP 엔트리에 담긴 데이터를 표준 ldif로 출력해주는 메서드
        /// </summary>
        /// <param name="sFilePath">저장 파일명(경로포함)</param>
        /// <param name="sDn">시작 DN</param>
        public void exportLDIF(string sFilePath, string sDn)
        {
            // Matches every entry, and the subtree scope includes the starting entry itself.
            string sFilter = "(objectClass=*)";
            StreamWriter oWriter = null;
            try {
                oWriter = new StreamWriter(sFilePath, false, Encoding.Default);
                if (m_oConn != null) {
                    LdapSearchResults oResults = m_oConn.Search(
                                                        sDn, //from
                                                        LdapConnection.SCOPE_SUB, //scope is entire subtree
                                                        sFilter, //search filter
                                                        null, //no attr list specified (return all attributes)
                                                        false, //return attrs and values
                                                        m_oSearchConstraints); //no limit on results

                    LdapEntry oEntry = null;
                    prvNotifyLdif(new LdifEvent("exporting...", 0));
                    // All results are collected first so the total is known before writing and
                    // percentages can be computed.
                    int nRecordCnt = 0; // 자료를 가져오기 전 레코드 카운트부터 한 후
                    ArrayList oList = new ArrayList();

                    while (oResults.hasMore()) {
                        oEntry = oResults.next();
                        oList.Add(oEntry);
                        nRecordCnt++;
                    }

                    LdapAttributeSet oAttrSet = null;
                    LdapAttribute oAttr = null;
                    IEnumerator enumAttrSet = null;
                    string[] slist = null;

                    for (int i = 0; i < oList.Count; i++) {
                        oEntry = (LdapEntry)oList[i];
                        oAttrSet = null;
                        oAttrSet = oEntry.getAttributeSet();
                        // 현재 엔트리의 ldif 형식 가져오기
                        byte[] data = null;
                        string base64;
                        // DNs with Hangul are written base64-encoded as UTF-8 so they do not
                        // depend on the file's code page.
                        if (IsHanguel(oEntry.DN)) {
                            data = new byte[oEntry.DN.Length];
                            data = System.Text.Encoding.UTF8.GetBytes(oEntry.DN);
                            base64 = Convert.ToBase64String(data);
                            oWriter.WriteLine("dn:: " + base64);    // 디바이스의 경우 위치정보에 있는 한글떄문에 적용됨
                        }
                        else {
                            oWriter.WriteLine("dn: " + oEntry.DN);
                        }
                        enumAttrSet = null;
                        enumAttrSet = oAttrSet.GetEnumerator();
                        while (enumAttrSet.MoveNext()) {
                            oAttr = null;
                            oAttr = (LdapAttribute)enumAttrSet.Current;
                            slist = null;
                            slist = oAttr.StringValueArray;
                            for (int j = 0; j < slist.Length; j++) {
                                // Description values are always base64-encoded; other values only
                                // when they contain Hangul.
                                if (oAttr.Name.CompareTo("description") == 0 || IsHanguel(slist[j])) {
                                    data = new byte[slist[j].Length];
                                    data = System.Text.Encoding.UTF8.GetBytes(slist[j]);
                                    base64 = Convert.ToBase64String(data);
                                    oWriter.WriteLine(oAttr.Name + ":: " + base64);
                                }
                                else {
                                    oWriter.WriteLine(oAttr.Name + ": " + slist[j]);
                                }
                            }
                        }
                        oWriter.WriteLine("");  // 한 엔트리 마무리 : 개행을 추가한다
                        // Percent of entries written, e.g. the 5th of 20 gives 25.
                        int percent = (int)((((double)i + 1) * 100) / nRecordCnt);
                        prvNotifyLdif(new LdifEvent("[Get] " + oEntry.DN, percent));
                        System.Threading.Thread.Sleep(1);
                    }
                    prvNotifyLdif(new LdifEvent("Finished! Write " + nRecordCnt.ToString() + " total entries. All successfully exported.", 100));
                }
            }
            catch (Exception e) {
                Trace.WriteLine(e.ToString());
                throw e;
            }
            finally {
                if (oWriter != null) {
                    oWriter.Close();
                }
            }
        }
        /// <summary>
        /// 임포트할 LDAP 엔트리를 특정 HASH 형식으로 구성하는 메서드
        /// </summary>
        /// <param name="oHash">속성, 값이 추가되는 HASH (속성:String, 값:object[])</param>
        /// <param name="sAttr">추가할 HASH의 key</param>
        /// <param name="sValue">추가할 HASH 엔트리의 Value(문자열)</param>
        private void prvAddEntry(Hashtable oHash, string sAttr, string sValue)
        {
            try {
                object[] oValue = (object[])oHash[sAttr];
                if (oValue == null) {   // 속성추가
                    oValue = new object[1];
                    oValue[0] = sValue;
                    oHash[sAttr] = oValue;
                }
                else {      // 속성값 추가
                    int nSize = oValue.Length;
                    object[] o = new object[nSize + 1];
                    for (int i = 0; i < nSize; i++) {
                        o[i] = oValue[i];
                    }
                    o[nSize] = sValue;
                    oHash[sAttr] = o;
                }
            }
            catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// 해당 DN과 그 하위 엔트리를 전부 삭제합니다.
        /// </summary>
        /// <param name="oConn">LDAP 커넥션</param>
        /// <param name="sDn">삭제할 DN</param>
        public void deleteTree(LdapConnection oConn, string sDn)
        {
            try {
                string dn;
                LdapSearchResults oResults = oConn.Search( 
                                                    sDn, //from
                                                    LdapConnection.SCOPE_ONE, //from starting point, one level down (Getting the children)
                                                    "(objectClass=*)", //search filter (match anything)
                                                    null, //no attr list specified (return all attributes)
                                                    false, //return attrs and values
                                                    m_oSearchConstraints); //no limit on results
                LdapEntry oEntry = null;
                while (oResults.hasMore())  // 항상 하위 엔트리는 있을 수 있으므로
                {
                    try
                    {
                        oEntry = null;
                        oEntry = oResults.next(); // Try to get next entry
                        dn = oEntry.DN;
                        // Skips a result equal to the parent DN so the recursion cannot loop on
                        // itself.
                        if (sDn.CompareTo(dn) != 0)   // 자신의 하위 레벨의 DN으로 반복적으로 호출(재귀호출)
                        {
                            deleteTree(oConn, dn);  // 문자열인 DN 전달해서 재귀호출하여 삭제처리할 것
                        }
                    }
                    catch (LdapException e) {
                        throw new Exception(CConstant.getErrorMsg(e.ResultCode) + "\r\n" + e.LdapErrorMessage);
                    }
                }
                // 자신의 엔트리 삭제
                oConn.Delete(sDn);
            }
            catch (LdapException e) {
                throw new Exception(CConstant.getErrorMsg(e.ResultCode) + "\r\n" + e.LdapErrorMessage);
            }
            catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// Read result 32 means the DN does not exist and gives false; any other LDAP error is
        /// raised.
        /// </summary>
        private bool prvExistsDn(LdapConnection oConn, string sDn)
        {
            try {
                LdapEntry le = oConn.Read(sDn);
                return true;
            }
            catch (LdapException e) {
                if (e.ResultCode == LdapException.NO_SUCH_OBJECT) {   // 존재하지 않는 DN
                    return false;
                }
                else {
                    throw new Exception(CConstant.getErrorMsg(e.ResultCode) + "\r\n" + e.LdapErrorMessage);
                }
            }
            catch (Exception e) {
                throw e;
            }
        }
        public void deleteOneDn(LdapConnection oConn, string sDn)
        {
            try {
                oConn.Delete(sDn);
            }
            catch (LdapException e) {
                throw new Exception(CConstant.getErrorMsg(e.ResultCode) + "\r\n" + e.LdapErrorMessage);
            }
        }
        /// <summary>
        /// Root DSE 엔트리의 속성값들을 모두 제거한다
        /// </summary>
        /// <param name="oConn">LDAP 커넥션</param>
        public void deleteDSE(LdapConnection oConn, string sDn)
        {
            try {
                string dn;
                LdapSearchResults oResults = oConn.Search(
                                                    "",                                                          //from root DSE
                                                    LdapConnection.SCOPE_BASE,                                  //base entry only
                                                    "",                                                    //search filter
                                                    null,                                               //no attr list specified (return all attributes)
                                                    false,                                              //return attrs and values
                                                    m_oSearchConstraints);  //no limit on results
                while (oResults.hasMore())
                {
                    LdapEntry oEntry = null;
                    try {
                        oEntry = oResults.next(); // Try to get next entry
                        dn = oEntry.DN;
                        removeProperties(oConn, dn, oEntry);
                    }
                    catch (LdapException e) {
                        throw new Exception(CConstant.getErrorMsg(e.ResultCode) + "\r\n" + e.LdapErrorMessage);
                    }
                }
            }
            catch (LdapException e) {
                throw new Exception(CConstant.getErrorMsg(e.ResultCode) + "\r\n" + e.LdapErrorMessage);
            }
            catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// Deletes every attribute present in oEntry in one modify request, so either all are
        /// removed or the server rejects the whole request.
        /// </summary>
        public void removeProperties(LdapConnection oConn, string sDn, LdapEntry oEntry)
        {
            try {
                LdapAttributeSet oAttrSet = oEntry.getAttributeSet();
                ArrayList oList = new ArrayList();
                foreach (LdapAttribute oAttr in oAttrSet) {
                    oList.Add(new LdapModification(LdapModification.DELETE, oAttr));
                }
                LdapModification[] lM = new LdapModification[oList.Count];
                lM = (LdapModification[])oList.ToArray(typeof(LdapModification));
                oConn.Modify(sDn, lM);
            }
            catch (LdapException e) {
                throw new Exception(CConstant.getErrorMsg(e.ResultCode) + "\r\n" + e.LdapErrorMessage);
            }
            catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// RootDSE를 가져오는 함수(접속하려고 하는 LDAP의 namingContexts 속성 값을 가져옵니다)
        /// </summary>
        /// <returns>namingContexts 속성값</returns>
        public static string getRootDSE(string sIp, string sPort)
        {
            try {
                LdapConnection oConn = new LdapConnection();
                int nPort = Int32.Parse(sPort);
                oConn.Connect(sIp, nPort);
                oConn.Bind(null, null);     // 빈 값으로 Bind해서 root DSE를 가져온다(MS active directory는 root DSE 접속 못하거나 빈 값이 return 가능성 있음)
                string sRet = "";
                string[] sAttrs = { "namingContexts" };
                LdapSearchResults oResults = oConn.Search( 
                                                    "",                                                          //from root DSE
                                                    LdapConnection.SCOPE_BASE,                                  //base entry only
                                                    "(objectClass=*)",                                                    //search filter (match anything)
                                                    sAttrs,                                               //namingContexts only
                                                    false                                               //return attrs and values
                                                    );
                while (oResults.hasMore()) {
                    // Try to get next entry
                    LdapEntry oEntry = null;
                    try {
                        oEntry = oResults.next();
                    }
                    catch (LdapException e) {
                        throw e;
                    }
                    LdapAttribute oAttr = oEntry.getAttribute(sAttrs[0]);
                    LdapAttributeSet oLdapAttrSet = oEntry.getAttributeSet();
                    // With several namingContexts values StringValue yields only one of them.
                    sRet = oAttr.StringValue;
                }
                // 커넥션 종료
                oConn.Disconnect();
                return sRet;
            }
            catch (LdapException e) {
                throw new Exception(e.Cause != null ? e.Cause.Message : e.Message);
            }
            catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// Checks only the first occurrence of each entity, found before the loop starts.
        /// </summary>
        public string decodeXml(string sValue)
        {
            StringBuilder oBuf = new StringBuilder();
            // " &amp; < &lt; > &gt; ' &apos; \" &quot;
            int bAmp = sValue.IndexOf("&amp;");
            int bLt = sValue.IndexOf("&lt;");
            int bGt = sValue.IndexOf("&gt;");
            int bApos = sValue.IndexOf("&apos;");
            int bQuot = sValue.IndexOf("&quot;");
            for (int i = 0; i < sValue.Length; i++) {
                if (i == bAmp && bAmp >= 0) {
                    oBuf.Append("&");
                    i += 4;
                }
                else if (i == bLt && bLt >= 0) {
                    oBuf.Append("<");
                    i += 3;
                }
                else if (i == bGt && bGt >= 0) {
                    oBuf.Append(">");
                    i += 3;
                }
                else if (i == bApos && bApos >= 0) {
                    oBuf.Append("'");
                    i += 5;
                }
                else if (i == bQuot && bQuot >= 0) {
                    oBuf.Append("\"");
                    i += 5;
                }
                else {
                    oBuf.Append(sValue[i]);
                }
            }
            
            return oBuf.ToString();
        }
        /// <summary>
        /// Progress events go to every receiver added here.
        /// </summary>
        public void AddLdifReceiver(DefeatLdifEvent oUnit)
        {
            m_oDefeatLdifEvent += new DefeatLdifEvent(oUnit);
        }
        public void RemoveLdifReceiver(DefeatLdifEvent oUnit)
        {
            m_oDefeatLdifEvent -= new DefeatLdifEvent(oUnit);
        }
        /// <summary>
        /// Raises the event directly; if no receiver has been added the delegate is null and the
        /// call throws, so import and export need at least one receiver.
        /// </summary>
        private void prvNotifyLdif(LdifEvent oEvent)
        {
            m_oDefeatLdifEvent(oEvent);
        }
       
    }
    public class LdifEvent
    {
        public LdifEvent(string sEventMessage)
        {
            m_sMessage = sEventMessage;
        }
        public LdifEvent(string sEventMessage, int nGaugeValue)
            : this(sEventMessage)
        {
            m_nGaugeValue = nGaugeValue;
        }
        /// <summary>
        /// -1 means no progress value; constructors without a gauge leave it at -1.
        /// </summary>
        int m_nGaugeValue = -1; // 진행상황: -1보다 작으면 진행상황을 통지하지 않는다.
        public int GaugeValue
        {
            get {
                return m_nGaugeValue;
            }
            set {
                m_nGaugeValue = value;
            }
        }
        string m_sMessage = "";  // 이벤트 내용 기술
        public string Message
        {
            get {
                return m_sMessage;
            }
            set {
                m_sMessage = value;
            }
        }
    }
    // LDIF 처리 진행사항 이벤트 관련 델리게이트 단말
    public delegate void DefeatLdifEvent(LdifEvent oEvent);
    public delegate void EventLogHandler(string sText);
    /// <summary>
    /// Controls whether entries that already exist are left alone (AddOnly) or may be modified
    /// (AddUpdate).
    /// </summary>
    public enum LdifImportMode
    {
        ldifAddOnly=0,
        ldifAddUpdate=1
    }
}
