using System;

namespace weltedex.share
{
	public enum LevelModes
	{
		/// <summary>
		/// Names are used as they stand.
		/// </summary>
		lmPersent = 0,
		lmByte = 1,
		lmNormal = 2,
		// Names the monitoring panel uses: the counters (percent of Maximum), memory (bytes) and
		// CPU (value as it is).
		Present = lmPersent,
		Round = lmByte,
		Rect = lmNormal
	}

	#region winmm.dll API
	/// <summary>
	/// Flags are OR-ed for winmm PlaySound. SND_SYNC is zero, the default.
	/// </summary>
	[Flags]
	public enum PlaySoundFlags
	{
		SND_SYNC = 0x0,
		SND_ASYNC = 0x1,
		SND_NODEFAULT = 0x2,
		SND_LOOP = 0x8,
		SND_NOSTOP = 0x10,
		SND_NOWAIT = 0x00002000,
		SND_FILENAME = 0x00020000,
		SND_RESOURCE = 0x00040004
	} 
	#endregion winmm.dll PlaySoundFlags
}
