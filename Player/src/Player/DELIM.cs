/*
 * Holds two static delimiter strings, "/" and "$", shared program-wide.
 */
using System;

namespace Player
{
	public class DELIM
	{
		public static String SPLITTER = "/";
		public static String FILE_PATH = "$";
	}
}
