/*
 * Holds one reference slot per kind of management window, so the rest of the program can reach an
 * open window through a shared DsForm object. Each slot is a public field that starts as null and
 * becomes non-null only when a caller assigns a window to it, either directly or, for three call
 * statistics windows, through a property. Each Remove method assigns null to exactly one field and
 * does nothing else: the window object is not closed or disposed, and only this reference is
 * dropped. All state lives in these fields, so callers sharing one instance see each other's
 * assignments at once, and a later assignment or Remove overwrites an earlier one.
 */
using System.Collections;
using weltedex.ui.device;

namespace weltedex.comm
{
	/// <summary>
	/// No field is static, so separate DsForm instances keep separate slots, and windows are shared
	/// only between callers that hold the same instance.
	/// </summary>
	public class DsForm
	{
        /// <summary>
        /// Each field is typed with a fully qualified window class, so a slot accepts only that
        /// class or a subclass, and assigning a window of another type fails to compile.
        /// </summary>
        public weltedex.ui.user.AdministratorFrm		m_oAdminFrm;
        public weltedex.ui.user.UserListFrm			m_oUserListFrm;
        public weltedex.ui.device.DeviceIntegratedListFrm m_oDeviceListFrm;
        /// <summary>
        /// The conference MCU list slot is grouped with the device windows;
        /// RemoveConferenceMcuListFrm is the method that resets it.
        /// </summary>
        public weltedex.ui.services.conference.ConferenceMcuListFrm m_oConferenceMcuListFrm;
        public weltedex.ui.device.TerminalListFrm		m_oTerminalListFrm;
        public weltedex.ui.device.TrunkListFrm		m_oTrunkListFrm;        
        public weltedex.ui.device.DeviceSummaryFrm	m_oDeviceSummaryFrm;
        /// <summary>
        /// The two alarm slots are reset by RemoveDeviceMonitoringFrm and
        /// RemoveCurrentAlarmListFrm, which sit much further down than the other device Remove
        /// methods.
        /// </summary>
        public weltedex.ui.alarm.DeviceMonitoringFrm   m_oDeviceMonitoringFrm;
        public weltedex.ui.alarm.CurrentAlarmListFrm   m_oCurrentAlarmListFrm;

        /// <summary>
        /// Dial plan slots; their Remove methods are spread across the method list rather than kept
        /// together, so search by field name when adding or renaming one.
        /// </summary>
        public weltedex.ui.services.cm.dialplan.PhoneAddressFrm		m_oPhoneAddressFrm;
        public weltedex.ui.services.cm.dialplan.PartitionFrm			m_oPartitionFrm;
        public weltedex.ui.services.cm.dialplan.CallClassFrm			m_oCallClassFrm;
        public weltedex.ui.services.cm.dialplan.RouteAddressFrm		m_oRouteAddressFrm;
        public weltedex.ui.services.cm.dialplan.TranslationFrm		m_oTranslationFrm;
        public weltedex.ui.services.cm.dialplan.TranslationPatternFrm m_oTranslationPatternFrm;
        public weltedex.ui.services.cm.dialplan.RoutingGroupFrm		m_oRoutingGroupFrm;
        public weltedex.ui.services.cm.dialplan.RoutingListFrm		m_oRoutingListFrm;
        public weltedex.ui.services.cm.dialplan.AARGroupFrm			m_oAARGroupFrm;
        public weltedex.ui.services.cm.dialplan.PhoneNumberDigitMapFrm m_oPhoneNumberDigitMapFrm;
        /// <summary>
        /// Reset by RemoveInboundAccessRuleFrm, which sits among the media Remove methods.
        /// </summary>
        public weltedex.ui.services.cm.dialplan.InboundAccessRuleFrm   m_oInboundAccessRuleFrm;


        public weltedex.ui.services.cm.feature.HuntFrm				m_oHuntFrm;
        public weltedex.ui.services.cm.feature.PickupGroupFrm		    m_oPickupGroupFrm;
        public weltedex.ui.services.cm.feature.ParkFrm				m_oParkFrm;
        /// <summary>
        /// This slot is typed CallManagerPreferenceFrm from the devices namespace, although it sits
        /// among the feature windows and is named for a preference profile;
        /// RemovePreferenceProfileFrm is the method that resets it.
        /// </summary>
        public weltedex.ui.services.cm.devices.CallManagerPreferenceFrm m_oPreferenceProfileFrm;        
        public weltedex.ui.services.cm.feature.ParkGroupFrm           m_oParkGroupFrm;


        /// <summary>
        /// Reset by RemoveCallManagersFrm, whose name does not match this field, so a search by
        /// field name is the reliable way to find it.
        /// </summary>
        public weltedex.ui.services.cm.devices.CallManagerDevicesFrm m_oCallManagerDevicesFrm;
        public weltedex.ui.services.cm.service.AutoAttendantServiceFrm m_oAutoAttendantServiceFrm;
        /// <summary>
        /// Reset by RemoveMusicAndAnnouncementServiceFrm; the field name drops the word And.
        /// </summary>
        public weltedex.ui.services.cm.service.MusicAndAnnouncementServiceFrm m_oMusicAnnouncementServiceFrm;
        public weltedex.ui.services.cm.service.VoiceMailServiceFrm m_oVoiceMailServiceFrm;
        public weltedex.ui.services.ivr.IvrServiceFrm m_oIvrServiceFrm;
        public weltedex.ui.services.cm.service.ServiceCodeFrm   m_oServiceCodeFrm;
        /// <summary>
        /// The calendar window type comes from the media.holiday namespace, and its Remove method
        /// is listed under the Call Template heading together with RemoveScheduleTemplateFrm.
        /// </summary>
        public weltedex.ui.media.holiday.TemplateCalendarFrm m_oTemplateCalendarFrm;
        public weltedex.ui.services.cm.service.template.ScheduleTemplateFrm m_oScheduleTemplateFrm;
        public weltedex.ui.services.conference.ConferenceFrm				m_oConferenceFrm;
        /// <summary>
        /// The field named for ongoing conferences holds an ActiveConferencesFrm;
        /// RemoveOnGoingConferenceFrm resets it.
        /// </summary>
        public weltedex.ui.services.conference.ActiveConferencesFrm		m_oOnGoingConferenceFrm;
        public weltedex.ui.services.conference.MediaClassFrm			    m_oMediaClassFrm;
        public weltedex.ui.services.conference.ConferenceScheduleFrm     m_oConferenceScheduleFrm;
        /// <summary>
        /// System configuration slots; each of these is reset by its own Remove method of the
        /// matching name.
        /// </summary>
        public weltedex.ui.system.DevicePoolFrm						m_oDevicePoolFrm;
        public weltedex.ui.system.RegionFrm							m_oRegionFrm;
        public weltedex.ui.system.LocationFrm							m_oLocationFrm;
        public weltedex.ui.system.LocationGroupFrm					m_oLocationGroupFrm;
        public weltedex.ui.system.cclass.AudioCodecClassFrm	m_oAudioCodecClassFrm;
        public weltedex.ui.system.cclass.VideoCodecClassFrm	m_oVideoCodecClassFrm;
        public weltedex.ui.system.DeviceProfileFrm			m_oDeviceProfileFrm;
        
        // Directory
        public weltedex.ui.directory.SmartDirectoryClusterFrm m_oSmartDirectoryClusterFrm;
        public weltedex.ui.directory.SmartDirectoryPreferenceFrm m_oSmartDirectoryPreferenceFrm;

        /// <summary>
        /// Call and trace monitoring slots plus the tools windows; each is reset by its own Remove
        /// method.
        /// </summary>
        public weltedex.ui.services.cm.monitoring.ActiveCallFrm m_oActiveCallFrm;
        public weltedex.ui.events.TraceMonitoringFrm		   m_oTraceMonitoringFrm;
        public weltedex.ui.tools.CallHistoryFrm			    m_oCallHistoryFrm;
        public weltedex.ui.tools.CallPatternFrm				m_oCallPatternFrm;
        public weltedex.ui.tools.FaultHistoryFrm				m_oFaultHistoryFrm;

        /// <summary>
        /// Three of these four statistics slots can also be read and written through the properties
        /// near the end of the class; the ranking slot is reachable only through the field and
        /// RemoveRankingStatisticsFrm.
        /// </summary>
        public cdr.ui.statistics.call.CallUsageStatisticsFrm		        m_oCallUsageStatisticsFrm;
        public cdr.ui.statistics.call.NumberOfCallStatisticsFrm		    m_oNumberOfCallStatisticsFrm;
        public cdr.ui.statistics.call.InCompletionCallStatisticsFrm		m_oInCompletionCallStatisticsFrm;
        public cdr.ui.statistics.call.RankingStatisticsFrm              m_oRankingStatisticsFrm;

        // Messenger
        public weltedex.ui.services.messenger.PresenceSessionMonitoringFrm     m_oPresenceSessionMonitoringFrm;
        public weltedex.ui.services.messenger.PresenceServerFrm                m_oPresenceServerFrm;        
        public weltedex.ui.services.messenger.PsPreferenceFrm                  m_oPsPreferenceFrm;
        public weltedex.ui.services.messenger.SpeedButtonProfileFrm            m_oSpeedButtonProfileFrm;
        /// <summary>
        /// The presence group slot holds a PsGroupFrm; RemovePresenceGroupFrm resets it.
        /// </summary>
        public weltedex.ui.services.messenger.PsGroupFrm                       m_oPresenceGroupFrm;
        /// <summary>
        /// Reset by RemovePublicCommonDirectroy, the only Remove method under the Public
        /// CallDirectory heading.
        /// </summary>
        public weltedex.ui.services.messenger.PublicCommonDirectoryFrm         m_oPublicCommonDirectoryFrm;

        // Media Server
        public  weltedex.ui.media.system.MediaServerPreferenceFrm  m_oMediaServerPreferenceFrm;
        public  weltedex.ui.media.system.AddressPoolFrm            m_oAddressPoolFrm;
        /// <summary>
        /// The service address window type comes from the media.service_users namespace, unlike its
        /// neighbours in media.system.
        /// </summary>
        public  weltedex.ui.media.service_users.ServiceAddressFrm m_oServiceAddressFrm;
        public  weltedex.ui.media.system.MediaServerListFrm        m_oMediaServerListFrm;
        public  weltedex.ui.media.announcement.PackageManagementFrm m_oPackageManagementFrm;
        public  weltedex.ui.media.announcement.AnnouncementSettingFrm m_oAnnouncementSettingFrm;
        /// <summary>
        /// Reset by RemoveMediaServicePhoneUsersFrm, whose name adds Media to the field name.
        /// </summary>
        public  weltedex.ui.media.service.ServicePhoneUsersFrm  m_oServicePhoneUsersFrm;
        public  weltedex.ui.media.service.RBTSynchronizeFrm  m_oRBTSynchronizeFrm;

        // Monitoring
        public  weltedex.ui.monitoring.SystemMonitoringFrm m_oSystemMonitoringFrm;
        public  weltedex.ui.monitoring.SystemMonitoringFrm m_oMcuSystemMonitoringFrm;
        public  weltedex.ui.monitoring.SystemMonitoringFrm m_oPsSystemMonitoringFrm;
        public  weltedex.ui.monitoring.SystemMonitoringFrm m_oMediaSystemMonitoringFrm;
        public  weltedex.ui.monitoring.SystemMonitoringFrm m_oUMSSystemMonitoringFrm;
        /// <summary>
        /// The recording monitoring slot also holds a SystemMonitoringFrm and is declared here
        /// rather than under Recording; RemoveRecordingMonitoringFrm resets it.
        /// </summary>
        public  weltedex.ui.monitoring.SystemMonitoringFrm m_oRecordingMonitoringFrm;
        public  weltedex.ui.media.session_monitoring.MediaSessionMonitoringFrm  m_oMediaSessionMonitoringFrm;
        /// <summary>
        /// The service configuration slot sits under the Monitoring heading although its type is
        /// from the media.service namespace.
        /// </summary>
        public  weltedex.ui.media.service.ServiceConfigurationFrm  m_oServiceConfigurationFrm;

        // UMS
        public weltedex.ui.ums.system.UMSListFrm                m_oUMSListFrm;
        public weltedex.ui.ums.system.UMSClusterFrm             m_oUMSClusterFrm;
        public weltedex.ui.ums.system.UMSGlobalConfigurationFrm m_oUMSGlobalConfigurationFrm;
        public weltedex.ui.ums.service.UnifiedMessageBoxFrm     m_oUnifiedMessageBoxFrm;
        public weltedex.ui.ums.session_monitoring.UMSSessionMonitoringFrm m_oUMSSessionMonitoringFrm;
        /// <summary>
        /// Reset by RemoveUMSMessageBoxCreateFrm, whose name adds UMS to the field name.
        /// </summary>
        public weltedex.ui.ums.service.MessageBoxCreateFrm                m_oMessageBoxCreateFrm;
        public weltedex.ui.ums.service.SynchronizeMessageBoxFrm           m_oSynchronizeMessageBoxFrm;

        // Recording
        public weltedex.ui.services.recording.RecordingServerFrm         m_oRecordingServerFrm;
        /// <summary>
        /// The field name drops the word Server that its type carries.
        /// </summary>
        public weltedex.ui.services.recording.RecordingServerClusterFrm   m_oRecordingClusterFrm;
        public weltedex.ui.services.recording.RecordingGroupFrm           m_oRecordingGroupFrm;

        // Attendant Queue
        public weltedex.ui.services.cm.feature.AttendantQueueFrm          m_oAttendantQueueFrm;
        public weltedex.ui.services.cm.monitoring.AttendantQueueMonitoringFrm m_oAttendantQueueMonitoringFrm;

        // AA
        public  weltedex.ui.services.ivr.IvrServerClusterFrm          m_oIvrServerClusterFrm;
        public  weltedex.ui.services.ivr.IvrServerFrm                 m_oIvrServerFrm;
        public  weltedex.ui.services.ivr.IvrScenarioListFrm           m_oIvrScenarioListFrm;
        /// <summary>
        /// IVR service monitoring reuses the SystemMonitoringFrm type in its own slot, apart from
        /// the six under Monitoring.
        /// </summary>
        public  weltedex.ui.monitoring.SystemMonitoringFrm            m_oIvrServiceMonitoringFrm;
        public  weltedex.ui.services.ivr.monitoring.IvrSessionMonitoringFrm m_oIvrSessionMonitoringFrm;

        // Malicious Call Filter
        public  weltedex.ui.services.cm.feature.MaliciousCallFilterFrm m_oMaliciousCallFilterFrm;
        
        // Transcoding
        public  weltedex.ui.services.transcoding.TranscodingServerFrm          m_oTranscodingServerFrm;
        public  weltedex.ui.services.transcoding.TranscodingServerClusterFrm   m_oTranscodingServerClusterFrm;
        /// <summary>
        /// Transcoding service monitoring is a ninth-free, separate SystemMonitoringFrm slot, so
        /// holding it never replaces any other monitoring window.
        /// </summary>
        public  weltedex.ui.monitoring.SystemMonitoringFrm                     m_oTranscodingServiceMonitoringFrm;
        public  weltedex.ui.services.transcoding.monitoring.TranscodingSessionMonitoringFrm m_oTranscodingSessionMonitoringFrm;

        // RTP Proxy
        public  weltedex.ui.services.rtpproxy.RTPProxyServerFrm          m_oRTPProxyServerFrm;
        public  weltedex.ui.services.rtpproxy.RTPProxyServerClusterFrm   m_oRTPProxyServerClusterFrm;

		/// <summary>
		/// The constructor body is empty, so every slot begins as null, the default for reference
		/// fields, and a new DsForm holds no windows until callers assign them.
		/// </summary>
		public DsForm()
		{
		}		

        /// <summary>
        /// Each Remove method assigns null to one field and nothing more. It neither closes nor
        /// disposes the window, so a caller that wants the window shut must do that itself. Calling
        /// one when the field is already null leaves it null with no other effect.
        /// </summary>
        public void RemoveDeviceListFrm() { m_oDeviceListFrm = null; }  
        public void RemoveAdministratorFrm() { m_oAdminFrm = null; }
        public void RemoveUserListFrm() { m_oUserListFrm = null; }
        public void RemoveConferenceMcuListFrm() { m_oConferenceMcuListFrm = null; }

        /// <summary>
        /// Assigning null to the public field directly has the same effect as any of these methods.
        /// </summary>
        public void RemovePhoneAddressFrm() { m_oPhoneAddressFrm = null; }
        public void RemoveRouteAddressFrm() { m_oRouteAddressFrm = null; }
        public void RemovePartitionFrm() { m_oPartitionFrm = null; }
        public void RemoveCallClassFrm() { m_oCallClassFrm = null; }
        public void RemoveHuntFrm() { m_oHuntFrm = null; }
        public void RemovePickupGroupFrm() { m_oPickupGroupFrm = null; }
        public void RemoveParkFrm() { m_oParkFrm = null; }
        /// <summary>
        /// Resets only the park group slot; m_oParkFrm is reset separately by RemoveParkFrm.
        /// </summary>
        public void RemoveParkGroupFrm() { m_oParkGroupFrm = null; }
        

        public void RemoveCallManagersFrm() { m_oCallManagerDevicesFrm = null; }
        public void RemoveTranslationFrm() { m_oTranslationFrm = null; }
        /// <summary>
        /// Resets m_oPreferenceProfileFrm, the CallManagerPreferenceFrm slot.
        /// </summary>
        public void RemovePreferenceProfileFrm() { m_oPreferenceProfileFrm = null; }
        

        public void RemoveConferenceFrm() { m_oConferenceFrm = null; }
        /// <summary>
        /// Resets the ActiveConferencesFrm slot only; m_oConferenceFrm keeps whatever it holds.
        /// </summary>
        public void RemoveOnGoingConferenceFrm() { m_oOnGoingConferenceFrm = null; }
        public void RemoveActiveCallFrm() { m_oActiveCallFrm = null; }
        public void RemoveCallHistoryFrm() { m_oCallHistoryFrm = null; }
        public void RemoveTraceMonitoringFrm() { m_oTraceMonitoringFrm = null; }

        public void RemoveAutoAttendantServiceFrm() { m_oAutoAttendantServiceFrm = null; }
        public void RemoveMusicAndAnnouncementServiceFrm() { m_oMusicAnnouncementServiceFrm = null; }
        public void RemoveVoiceMailServiceFrm() { m_oVoiceMailServiceFrm = null; }

        public void RemoveTerminalListFrm() { m_oTerminalListFrm = null; }
		public void RemoveTrunkListFrm() { m_oTrunkListFrm = null; }		
		/// <summary>
		/// Resets m_oDeviceSummaryFrm; the method name shortens Device to Dev.
		/// </summary>
		public void RemoveDevSummaryFrm() 
		{ m_oDeviceSummaryFrm = null; }


        public void RemoveIvrServiceFrm() { m_oIvrServiceFrm = null; }
        public void RemoveServiceCodeFrm() { m_oServiceCodeFrm = null; }
    
        // Public CallDirectory
        public void RemovePublicCommonDirectroy()  {  m_oPublicCommonDirectoryFrm = null; }

		public void RemoveDevicePoolFrm()
		{ m_oDevicePoolFrm = null;}

		public void RemoveRegionFrm()
		{ m_oRegionFrm = null;}

		public void RemoveLocationFrm()
		{ m_oLocationFrm = null;}		

        public void RemoveSmartDirectoryClusterFrm() {  m_oSmartDirectoryClusterFrm = null; }
        public void RemoveSmartDirectoryPreferenceFrm() {  m_oSmartDirectoryPreferenceFrm = null; }


        public void RemoveCallPatternFrm() { m_oCallPatternFrm = null; }
        public void RemoveFaultHistoryFrm() { m_oFaultHistoryFrm = null; }

        /// <summary>
        /// Audio and video codec class slots are reset independently; resetting one leaves the
        /// other as it was.
        /// </summary>
        public void RemoveAudioCodecClassFrm()			{ m_oAudioCodecClassFrm = null; }
		public void RemoveVideoCodecClassFrm()			{ m_oVideoCodecClassFrm = null; }
		public void RemoveDeviceProfileFrm() { m_oDeviceProfileFrm = null; }

        public void RemoveTranslationPatternFrm(){ m_oTranslationPatternFrm = null; }
        public void RemoveRoutingGroupFrm() {  m_oRoutingGroupFrm = null; }
        public void RemoveRoutingListFrm() {  m_oRoutingListFrm = null; }
        public void RemoveAARGroupFrm() { m_oAARGroupFrm = null; }

        /// <summary>
        /// Each statistics Remove gives the same result as setting the matching property, where
        /// there is one, to null.
        /// </summary>
        public void RemoveCallUsageStatisticsFrm() { m_oCallUsageStatisticsFrm = null; }
        public void RemoveInCompletionCallStatisticsFrm() { m_oInCompletionCallStatisticsFrm = null; }
        public void RemoveNumberOfCallStatisticsFrm() { m_oNumberOfCallStatisticsFrm = null; }
        public void RemoveRankingStatisticsFrm() { m_oRankingStatisticsFrm = null; }
        

		public void RemoveLocationGroupFrm()					
		{ m_oLocationGroupFrm = null;}

        public void RemovePhoneNumberDigitMapFrm() { m_oPhoneNumberDigitMapFrm = null; }

        public void RemovePsPreferenceFrm() { m_oPsPreferenceFrm = null; }
        public void RemoveSpeedButtonProfileFrm() { m_oSpeedButtonProfileFrm = null; }

        public void RemovePresenceGroupFrm() { m_oPresenceGroupFrm = null; }
        public void RemoveMediaClassFrm() { m_oMediaClassFrm = null; }
        public void RemoveConferenceScheduleFrm() { m_oConferenceScheduleFrm = null; }

        public void RemovePresenceSessionMonitoringFrm() { m_oPresenceSessionMonitoringFrm = null; }
        public void RemoveMediaServerPreferenceFrm() { m_oMediaServerPreferenceFrm = null; }
        public void RemoveAddressPoolFrm() { m_oAddressPoolFrm = null; }
        public void RemoveServiceAddressFrm() { m_oServiceAddressFrm = null; }
        public void RemoveMediaServerListFrm() { m_oMediaServerListFrm = null; }
        /// <summary>
        /// Resets m_oPackageManagementFrm; the method name spells Management differently from the
        /// field.
        /// </summary>
        public void RemovePackageManangementFrm() { m_oPackageManagementFrm = null; }
        public void RemoveAnnouncementSettingFrm() { m_oAnnouncementSettingFrm = null; }


        /// <summary>
        /// Each of these resets one SystemMonitoringFrm slot only, so the other monitoring windows
        /// stay referenced.
        /// </summary>
        public void RemoveSystemMonitoringFrm()          { m_oSystemMonitoringFrm = null; }
        public void RemoveMcuSystemMonitoringFrm()       { m_oMcuSystemMonitoringFrm = null; }
        public void RemovePsSystemMonitoringFrm()        { m_oPsSystemMonitoringFrm = null; }
        public void RemoveMediaSystemMonitoringFrm()     { m_oMediaSystemMonitoringFrm = null; }
        public void RemovePresenceServerFrm()            { m_oPresenceServerFrm = null; }
        public void RemoveMediaSessionMonitoringFrm()    { m_oMediaSessionMonitoringFrm = null; }
        public void RemoveServiceConfigurationFrm()      { m_oServiceConfigurationFrm = null; }
        

        public void RemoveUMSListFrm()                    { m_oUMSListFrm = null; }
        public void RemoveUMSClusterFrm()                 { m_oUMSClusterFrm = null; }
        public void RemoveUMSGlobalConfigurationFrm()     { m_oUMSGlobalConfigurationFrm = null; }
        public void RemoveUnifiedMessageBoxFrm()          { m_oUnifiedMessageBoxFrm = null; }
        public void RemoveUMSSessionMonitoringFrm()       { m_oUMSSessionMonitoringFrm = null; }
        /// <summary>
        /// Resets the UMS monitoring slot declared under the Monitoring heading, not one of the UMS
        /// fields.
        /// </summary>
        public void RemoveUMSSystemMonitoringFrm()        { m_oUMSSystemMonitoringFrm = null; }
        public void RemoveUMSMessageBoxCreateFrm()        { m_oMessageBoxCreateFrm = null; }

        /// <summary>
        /// Resets m_oServicePhoneUsersFrm.
        /// </summary>
        public void RemoveMediaServicePhoneUsersFrm()     { m_oServicePhoneUsersFrm = null; }
        public void RemoveInboundAccessRuleFrm()            { m_oInboundAccessRuleFrm = null;}

        // Call Template
        public void RemoveTemplateCalendarFrm()           { m_oTemplateCalendarFrm = null; }
        public void RemoveScheduleTemplateFrm()           { m_oScheduleTemplateFrm = null; }

        public void RemoveSynchronizeMessageBoxFrm()      { m_oSynchronizeMessageBoxFrm = null; }

        public void RemoveDeviceMonitoringFrm()           {  m_oDeviceMonitoringFrm = null; }
        public void RemoveCurrentAlarmListFrm()           {  m_oCurrentAlarmListFrm = null; }

        public void RemoveRecordingServerFrm()            { m_oRecordingServerFrm = null; }
        /// <summary>
        /// Despite its name this resets the recording cluster slot, m_oRecordingClusterFrm.
        /// </summary>
        public void RemoveRecordingPreferenceFrm()        { m_oRecordingClusterFrm = null; }
        public void RemoveRecordingMonitoringFrm()        { m_oRecordingMonitoringFrm = null; }
        public void RemoveRecordingGroupFrm()             { m_oRecordingGroupFrm = null;      }


        public void RemoveAttendantQueueFrm()             { m_oAttendantQueueFrm = null; }
        public void RemoveAttendantQueueMonitoringFrm()   { m_oAttendantQueueMonitoringFrm = null; }

        public void RemoveIvrServerFrm()             { m_oIvrServerFrm = null; }
        public void RemoveIvrServerClusterFrm()      { m_oIvrServerClusterFrm = null; }
        public void RemoveIvrScenarioListFrm()       { m_oIvrScenarioListFrm = null; }
        /// <summary>
        /// Resets only the IVR monitoring slot, even though it shares its type with the other
        /// monitoring slots.
        /// </summary>
        public void RemoveIvrServiceMonitoringFrm()  { m_oIvrServiceMonitoringFrm = null; }
        public void RemoveIvrSessionMonitoringFrm()  { m_oIvrSessionMonitoringFrm = null; }


        public void RemoveRBTSynchronizeFrm() { m_oRBTSynchronizeFrm = null; }
        public void RemoveMaliciousCallFilterFrm() { m_oMaliciousCallFilterFrm = null; }

        // Transcoding
        public void RemoveTranscodingServerFrm() { m_oTranscodingServerFrm = null; }
        public void RemoveTranscodingServerClusterFrm() { m_oTranscodingServerClusterFrm = null; }
        /// <summary>
        /// Resets only the transcoding service monitoring slot.
        /// </summary>
        public void RemoveTranscodingServiceMonitoringFrm() { m_oTranscodingServiceMonitoringFrm = null; }
        public void RemoveTranscodingSessionMonitoringFrm() { m_oTranscodingSessionMonitoringFrm = null; }

        // RTP Proxy
        public void RemoveRTPProxyServerFrm() { m_oRTPProxyServerFrm = null; }
        public void RemoveRTPProxyServerClusterFrm() { m_oRTPProxyServerClusterFrm = null; }


        /// <summary>
        /// The property reads and writes m_oCallUsageStatisticsFrm itself with no checks, so
        /// setting it through the property or the field gives the same result, and setting it to
        /// null matches RemoveCallUsageStatisticsFrm.
        /// </summary>
        public cdr.ui.statistics.call.CallUsageStatisticsFrm CallUsageStatistics
        {
            get { return m_oCallUsageStatisticsFrm; }
            set { m_oCallUsageStatisticsFrm = value;}
        }

        /// <summary>
        /// Same pass-through as CallUsageStatistics, backed by m_oInCompletionCallStatisticsFrm.
        /// </summary>
        public cdr.ui.statistics.call.InCompletionCallStatisticsFrm InCompletionCallStatistics
        {
            get { return m_oInCompletionCallStatisticsFrm; }
            set { m_oInCompletionCallStatisticsFrm = value; }
        }

        /// <summary>
        /// Same pass-through, backed by m_oNumberOfCallStatisticsFrm; a value set here is what the
        /// field then holds.
        /// </summary>
        public cdr.ui.statistics.call.NumberOfCallStatisticsFrm NumberOfCallStatistics
        {
            get { return m_oNumberOfCallStatisticsFrm; }
            set { m_oNumberOfCallStatisticsFrm = value; }
        }

        public void CloseAllMonitoringFrm()
        {
        }

        // Windows whose Closed handlers clear a slot that had no field here
        public weltedex.ui.services.cm.dialplan.GlobalRouteAddressFrm    m_oGlobalRouteAddressFrm;
        /// <summary>
        /// These slots follow the same rule as the rest: each starts null and is reset only by its
        /// own Remove method below.
        /// </summary>
        public weltedex.ui.device.RemoteCmFrm                             m_oRemoteCmFrm;
        public weltedex.ui.services.rtpproxy.RtpProxyListFrm             m_oRtpProxyListFrm;
        public weltedex.ui.device.ServerListFrm                           m_oServerListFrm;
        /// <summary>
        /// Each of these four resets one of the slots declared just above and touches nothing else.
        /// </summary>
        public void RemoveGlobalRouteAddressFrm() { m_oGlobalRouteAddressFrm = null; }
        public void RemoveRemoteCmFrm() { m_oRemoteCmFrm = null; }
        public void RemoveRtpProxyListFrm() { m_oRtpProxyListFrm = null; }
        public void RemoveServerListFrm() { m_oServerListFrm = null; }
	}
}
