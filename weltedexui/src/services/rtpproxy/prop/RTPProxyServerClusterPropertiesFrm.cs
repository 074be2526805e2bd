using weltedex.comm;
using weltedex.share;

namespace weltedex.ui.services.rtpproxy.props
{
	/// <summary>
	/// Dialog for adding or editing one RTP proxy server cluster (apocPreference under
	/// Common.PATH_RTP_PROXY_CLUSTER): the recording server cluster dialog on the RTP proxy's
	/// paths, its members' profiles under Common.PATH_RTPPROXY_PROFILES. (Namespace as its callers
	/// import it.)
	/// </summary>
	public class RTPProxyServerClusterPropertiesFrm : weltedex.ui.services.recording.prop.RecordingPreferencePropertiesFrm
	{
		public RTPProxyServerClusterPropertiesFrm(RTPProxyServerClusterFrm oParent, MenuNode oServerNode)
			: base(oParent == null ? null : oParent.GetLvControl(), oServerNode, Common.AP_MODEL_RTP_PROXY, "rpatProfileRef",
				Common.PATH_RTP_PROXY_CLUSTER, Common.PATH_RTPPROXY_PROFILES, "RTP Proxy Server")
		{
		}

		public RTPProxyServerClusterPropertiesFrm(RTPProxyServerClusterFrm oParent, MenuNode oServerNode, string sPath) : this(oParent, oServerNode)
		{
			loadCluster(sPath);
		}
	}
}
