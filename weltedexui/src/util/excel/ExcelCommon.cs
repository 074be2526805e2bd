using System;

namespace weltedex.ui.util.excel
{
	/// <summary>
	/// Helpers that every Excel exporter and importer shares: cell text, column letters, and the
	/// names shown in the sheets for the numbered values of the directory (name n-1 is id n).
	/// </summary>
	public class ExcelCommon
	{
		// Common.GetAudioCodecText / GetVideoCodecText, by id
		public static string[] AUDIO_CODEC = { "G.711A", "G.723", "G.726", "G.729", "G.711U", "G.722", "G.722.1", "G.728" };
		public static string[] VIDEO_CODEC = { "MPEG4", "H.263", "H.264", "H.263+" };
		// Common.GetHuntModeType: CMAT_HUNTMODE_PREFERENCE, _SIMULTANEOUS, _RANDOM
		public static string[] HUNT_MODE = { "Preference", "Simultaneous", "Random" };
		// dialtone.policy of the music and announcement service: Sscp.DialtoneSource LOCAL, REMOTE, LOCAL_AND_REMOTE
		public static string[] MUSIC_SERVICE = { "Local Dialtone", "Remote Dialtone", "Local+Remote Dialtone" };
		// Common.GetConferenceTypeString: CMAT_CT_DIALOUT .. CMAT_CT_ADHOC_DIALOUT
		public static string[] CONF_TYPE = { "Dial-Out", "Ad Hoc", "Scheduled", "Meet-Me", "Ad Hoc Dial-Out" };
		// media.type of a conference room session: 1 audio, 2 video
		public static string[] CONF_MEDIA_TYPE = { "Audio", "Video" };
		// cmatCIDShowT: CMAT_CID_SHOWT_DEFAULT, _ALLOWED, _RESTRICTED (ids from 0)
		private static string[] CALLING_PARTY_PRES = { "Default", "Allowed", "Restricted" };

		/// <summary>
		/// The cells of a Value2 array (1-based, row by row) as strings; an empty cell gives "".
		/// </summary>
		public static string[] ConvertToStringArray(Array oValues)
		{
			if (oValues == null)
				return new string[0];
			string[] asValues = new string[oValues.Length];
			int i = 0;
			foreach (object oValue in oValues)
			{
				asValues[i++] = oValue == null ? "" : oValue.ToString();
			}
			return asValues;
		}

		/// <summary>
		/// Marks a value as text, so that Excel keeps numbers such as "0101" as they are written.
		/// </summary>
		public static string makeExcelTextData(string sValue)
		{
			return "'" + sValue;
		}

		/// <summary>
		/// The column letters of a zero-based column index: 0 gives "A", 25 "Z", 26 "AA".
		/// </summary>
		public static string getExcelHeader(int nColumn)
		{
			string sHeader = "";
			for (int n = nColumn + 1; n > 0; n = (n - 1) / 26)
			{
				sHeader = (char)('A' + (n - 1) % 26) + sHeader;
			}
			return sHeader;
		}

		public static int getIdFromAudioCodec(string sName) { return getId(AUDIO_CODEC, sName, 1); }
		public static int getIdFromVideoCodec(string sName) { return getId(VIDEO_CODEC, sName, 1); }
		public static int getIdFromHuntMode(string sName) { return getId(HUNT_MODE, sName, 1); }
		public static int getIdFromServiceAnnounce(string sName) { return getId(MUSIC_SERVICE, sName, 1); }
		public static int getIdFromConferenceType(string sName) { return getId(CONF_TYPE, sName, 1); }
		public static int getIdFromMediaType(string sName) { return getId(CONF_MEDIA_TYPE, sName, 1); }
		public static int getIdFromCallingPartyPres(string sName) { return getId(CALLING_PARTY_PRES, sName, 0); }

		/// <summary>
		/// The id of a name in the list (any case); a cell that holds the number itself gives that
		/// number, anything else the first id.
		/// </summary>
		private static int getId(string[] asNames, string sName, int nFirstId)
		{
			string sValue = sName == null ? "" : sName.Trim();
			for (int i = 0; i < asNames.Length; i++)
			{
				if (string.Compare(asNames[i], sValue, true) == 0)
					return i + nFirstId;
			}
			int nId;
			if (int.TryParse(sValue, out nId))
				return nId;
			return nFirstId;
		}
	}
}
