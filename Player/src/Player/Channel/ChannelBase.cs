/*
 * Holds a channel's identity and state for the player: id, guid, type, and enabled, active and
 * auto flags, each read or written through plain accessors. Drawing, screen lookup, activation
 * changes, status updates and shutdown are left to subclasses.
 */
using System;
using Player.UI;
using Player.StreamHandler;

namespace Player.Channel
{	
	public abstract class ChannelBase
	{
		/// <summary>
		/// Stays -1 until setID is called.
		/// </summary>
		protected int id = -1;
		protected string guid = "";
		protected ChannelType type;
		protected bool Enabled = false;
		protected bool isActive;
		protected bool Auto = false;
		
		protected ChannelBase()
		{
			
		}

		public void setGuid(string id)
		{
			this.guid = id;
		}

		public string getGuid()
		{
			return guid;
		}

		public void setID(int id)
		{
			this.id = id;
		}

		public int getID()
		{
			return this.id;
		}

		public void setType(ChannelType type)
		{
			this.type = type;
		}

		public ChannelType getType()
		{
			return this.type;
		}

		public void setEnabled(bool flag)
		{
			this.Enabled = flag;
		}

		public bool getEnabled()
		{
			return this.Enabled;
		}

		/// <summary>
		/// Reads the base field, but setIsActive is abstract, so only subclass code changes this
		/// value.
		/// </summary>
		public bool getIsActive()
		{
			return this.isActive;
		}

		public void setAuto(bool flag)
		{
			this.Auto = flag;
		}

		public abstract void finishWork();

		public abstract void drawImage(IntPtr ptr, int w, int h);

		public abstract void setIsActive(bool flag);

		public abstract void resetIsActive(bool flag);

		public abstract Screen getScreen();

		public abstract void channelStatus(bool flag);
	}
}
