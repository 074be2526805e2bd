namespace weltedex.ui.comm
{
	/// <summary>
	/// 유지보수 작업 모드를 구분하기 위한 enum
	/// </summary>
	public enum MaintenanceMode
	{
		/// <summary>
		/// Backup mode
		/// </summary>
		MAINTENANCE_MODE_BACKUP  = 0,
		/// <summary>
		/// recovery mode
		/// </summary>
		MAINTENANCE_MODE_RECOVERY,
		/// <summary>
		/// upgrade mode
		/// </summary>
		MAINTENANCE_MODE_UPGRADE,
		/// <summary>
		/// patch mode
		/// </summary>
		MAINTENANCE_MODE_SMM_PATCH
	}

	/// <summary>
	/// 복원시 모드를 구분하기 위한 enum
	/// </summary>
	public enum RecoveryMode
	{
		/// <summary>
		/// 초기화
		/// </summary>
		RECOVERY_MODE_INITIALIZE = 0,
		/// <summary>
		/// 실제 복원
		/// </summary>
		RECOVERY_MODE_RESTORE
	}

	/// <summary>
	/// 복원시 타입에 따라
	/// 복원범위를 구분하기 위한 enum
	/// </summary>
	public enum RecoveryType
	{
		/// <summary>
		/// 전체 복원
		/// </summary>
		FULL_RECOVERY   = 0,
		/// <summary>
		/// 지정 백업 // 복원
		/// </summary>
		CUSTOM_RECOVERY
	}

	/// <summary>
	/// 완료 단계에서 결과에 대한 정보를 보여주기 위한 enum.
	/// </summary>
	public enum ResultProcess
	{
		/// <summary>
		/// CompleteFrm compares Common.RESULT_PROCESS to these values as integers, so renumbering
		/// them changes which outcome screen is shown.
		/// </summary>
		SUCCESS = 0,
		/// <summary>
		/// CANCEL has no explicit check in CompleteFrm. It is shown through the final else branch.
		/// </summary>
		FAIL
		, CANCEL
	}
}
