/*
 * Public-field record; the empty constructor leaves strings null and nPort, nType zero.
 */
namespace weltedex.ldap {

    using System;

	public class CClustNode {
		public string sUserDn;
		public string sPwd;
		public string sIp;
		public int nPort;
		public String sName;
        public int nType;

	    public CClustNode() {
	    }
	}
}
