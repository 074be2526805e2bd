using System;
using System.Collections;

namespace Player.StreamHandler
{
	/// <summary>
	/// Add and Remove lock on the instance and turn into no-ops once the buffer has been switched
	/// off.
	/// </summary>
	public class StreamBuffer : CollectionBase
	{
		private bool enabled = true;

		/// <summary>
		/// Constructor for the stream buffer object
		/// </summary>
		public StreamBuffer()
		{
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~StreamBuffer()
		{
			lock(this)
			{
				// Switched off before clearing, so a later Add under the same lock returns -1
				// instead of refilling the list.
				this.enabled = false;
				this.Clear();
			}
		}

		/// <summary>
		/// Adds a new stream element to the buffer
		/// </summary>
		/// <param name="element">The new element</param>
		/// <returns>The new element index</returns>
		public int Add(StreamElement element)
		{
			lock(this)
			{
				if (enabled)
					return InnerList.Add(element);
			}
			return -1;
		}

		/// <summary>
		/// Retrieves an index from collection
		/// </summary>
		public StreamElement this[int index]
		{
			get
			{
				// An index past the end returns null instead of throwing.
				if (index < InnerList.Count)
					return InnerList[index] as StreamElement;
				return null;
			}
		}

		/// <summary>
		/// Removes a streamelement
		/// </summary>
		/// <param name="element">The stream element to remove</param>
		public void Remove(StreamElement element)
		{
			lock(this)
			{
				if(enabled)
				{
					InnerList.Remove(element);
					element = null;
				}
			}
		}

		/// <summary>
		/// Insert method for the buffer
		/// </summary>
		/// <param name="index">The index to insert at</param>
		/// <param name="element">The new element</param>
		public void Insert(int index, StreamElement element)
		{
			InnerList.Insert(index, element);
		}



	}
}
