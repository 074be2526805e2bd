/*
 * Typed list of StreamProperties built on CollectionBase; Add returns the new index, and the
 * indexer is read-only.
 */
using System;
using System.Collections;

namespace Player.Channel
{
	public class StreamPropertiesCollection : CollectionBase
	{
		public int Add(StreamProperties property)
		{
			return InnerList.Add(property);
		}

		public StreamProperties this[int index]
		{
			get
			{
				return InnerList[index] as StreamProperties;
			}
		}
	}
}
