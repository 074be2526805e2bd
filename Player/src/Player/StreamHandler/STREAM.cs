/*
 * Defines the stream type codes, the ASCII bytes 'a' and 'v', and five section tags that are each
 * padded with underscores to 16 characters.
 */
namespace Player.StreamHandler 
{
	public class STREAM 
	{
		public const int TYPE_AUDIO = 0x61; // = 'a'
		public const int TYPE_VIDEO = 0x76; // = 'v'
		public const string	HEAD_PROFILE = "HEAD_PROFILE____";
		public const string	FILE_PROFILE = "FILE_PROFILE____";
		public const string	STREAM_PROFILE = "STREAM_PROFILE__";
		public const string	DATA_PROFILE = "DATA_PROFILE____";
		public const string	INDEX_PROFILE = "INDEX_PROFILE___";
	}
}
