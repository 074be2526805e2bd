using weltedex.ui.system;
using weltedex.ui.server;

namespace weltedex.ui.comm
{
	/// <summary>
	/// maintenance에서 실제 사용하는
	/// form을 저장하는 클래스이다.
	///
	/// 각각의 폼의 transient 변수를 처리하기 위해
	/// 프로젝트 어디서든 사용할 수 있도록 static으로 정의하였다.
	/// </summary>
	internal class MForm
	{
		/// <summary>
		/// Every member is static, so this instance constructor adds nothing. The fields act as
		/// shared slots that any page can reach.
		/// </summary>
		public MForm()
		{}

		/// <summary>
		/// 메인폼을 지정한다.
		/// </summary>
		public static MainFrm m_oMainFrm;

		/// <summary>
		/// 시스템 maintenance form을 저장하는 변수
		/// Maintenance시에 사용됨.
		/// </summary>
		public static MaintenanceConfFrm m_oMaintenanceConfFrm;

		/// <summary>
		/// 시스템 recovery form을 저장하는 변수
		/// Recovery시에 사용됨.
		/// </summary>
		public static RecoveryConfFrm m_oRecoveryConfFrm;

		/// <summary>
		/// 시스템 recovery confirm form을 저장하는 변수
		/// Recovery 설정값의 체크리스트 화면을 보여줌
		/// </summary>
		public static weltedex.ui.conf.ConfirmFrm m_oRecoveryConfirmFrm;
		
		/// <summary>
		/// 서버 정보를 입력받는 폼
		/// </summary>
		public static ServerPropsFrm m_oServerPropsFrm;
		
		/// <summary>
		/// 시스템 상태 정보를 나타내는 폼
		/// </summary>
		public static SystemStatus m_oSystemStatus;
		
		/// <summary>
		/// 시스템 백업 경로 정보를 입력
		/// </summary>
		public static weltedex.ui.conf.DirectoryPathConfFrm m_oDirectoryPathConfFrm;
	
		/// <summary>
		/// 알림 화면을 띄우는 폼
		/// </summary>
		public static weltedex.ui.conf.InformationFrm m_oInformationFrm;

		/// <summary>
		/// 버전 관련 알림 화면을 띄우는 폼
		/// </summary>
		public static weltedex.ui.conf.VersionInformationFrm m_oVersionInformationFrm;

		/// <summary>
		/// LDAP 및 FTP 상태를 확인하는 폼
		/// </summary>
		public static weltedex.ui.server.FTPLDAPInformationFrm m_oFTPLDAPInformationFrm;

		/// <summary>
		/// Remote Modeling 정보를 입력받는 폼
		/// </summary>
		public static weltedex.ui.conf.RemoteModelConfFrm m_oRemoteModelConfFrm;

		/// <summary>
		/// form 변수들을 모두 dispose 시켜준다.
		/// </summary>
		public static void DisposeMForm()
		{
			// Called from CompleteFrm when it closes. Each slot is checked for null because a run
			// may never open some of the pages.
			if (m_oMainFrm != null       )
				m_oMainFrm.Dispose();

			if (m_oMaintenanceConfFrm != null       )
				m_oMaintenanceConfFrm.Dispose();

			if (m_oRecoveryConfFrm    != null  )      
				m_oRecoveryConfFrm.Dispose();

			// Any form added as a new static slot also needs a matching check here, or it is never
			// disposed.
			if (m_oRecoveryConfirmFrm      != null  )  
				m_oRecoveryConfirmFrm.Dispose(); 

			if (m_oServerPropsFrm     != null  )    
				m_oServerPropsFrm.Dispose();

			if (m_oDirectoryPathConfFrm   != null  )   
				m_oDirectoryPathConfFrm.Dispose();

			if (m_oInformationFrm   != null  )   
				m_oInformationFrm.Dispose();

			if (m_oVersionInformationFrm   != null  )   
				m_oVersionInformationFrm.Dispose();

			if (m_oFTPLDAPInformationFrm   != null  )   
				m_oFTPLDAPInformationFrm.Dispose();

			// The fields are not reset to null after disposing. Any later use of these slots
			// refers to disposed forms.
			if(m_oRemoteModelConfFrm != null )
				m_oRemoteModelConfFrm.Dispose();
		}

	}

}
