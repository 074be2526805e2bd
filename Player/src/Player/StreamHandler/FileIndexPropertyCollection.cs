/*
 * Typed list of FileIndexProperty built on CollectionBase; Add returns the new index, and the
 * indexer only reads entries back.
 */
using System;
using System.Collections;

namespace Player.StreamHandler
{
	public class FileIndexPropertyCollection : CollectionBase
	{
		public int Add(FileIndexProperty property)
		{
			return InnerList.Add(property);
		}

		public FileIndexProperty this[int index]
		{
			get
			{
				return InnerList[index] as FileIndexProperty;
			}
		}
	}
}
