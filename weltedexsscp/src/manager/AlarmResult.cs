/*
 * Wraps an alarm notification XML node as a result whose message id is 0. The constructor keeps
 * the node's inner text as the result text and parses the first child's attributes into five
 * strings, which read-only properties expose.
 */
using System;
using System.Xml;

namespace weltedex.sscp.manager
{
	/// <summary>
	/// Alarm notification result.	
	/// </summary>
	public class AlarmResult: SSCPResult
	{
		private XmlNode m_oNotifyNode;
		/// <summary>
		/// All five strings start empty, so a missing attribute or a node with no children yields
		/// empty values rather than null.
		/// </summary>
		private string m_sTime = "";
		private string m_sModuleId = "";
		private string m_sSubId = "";
		private string m_sLevel = "";
		private string m_sDescription = "";
		
		//------------------------------------------------------------------------------
		public AlarmResult(string sCommandName , XmlNode oNotifyNode) : base(sCommandName , 0)
		{
			m_oNotifyNode = oNotifyNode;
			m_sResultText = oNotifyNode.InnerText;
            parse();
		}

		//------------------------------------------------------------------------------
		private void parse()
		{
			// Only the first child is read and later children are ignored; with no children every
			// field stays empty.
			if (m_oNotifyNode.ChildNodes.Count > 0)
			{
				XmlNode inode = m_oNotifyNode.ChildNodes[0];
				XmlAttribute time = inode.Attributes.GetNamedItem("t") as XmlAttribute;
                XmlAttribute moduleId = inode.Attributes.GetNamedItem("mi") as XmlAttribute;
                XmlAttribute subId = inode.Attributes.GetNamedItem("si") as XmlAttribute;
                XmlAttribute desc = inode.Attributes.GetNamedItem("d") as XmlAttribute;
                XmlAttribute level = inode.Attributes.GetNamedItem("l") as XmlAttribute;
								
				if (time != null) m_sTime = time.Value;
				if (moduleId != null) m_sModuleId = moduleId.Value;
				if (subId != null) m_sSubId = subId.Value;
				if (desc != null) m_sDescription = desc.Value;
				if (level != null) m_sLevel = level.Value;
			}
		}

		//---------------------------------------------------------------------------
		public string DateTime
		{
			get
			{
				return m_sTime;
			}
		}

		//------------------------------------------------------------------------
		public string ModuleId
		{
			get
			{
				return m_sModuleId;
			}
		}

		//----------------------------------------------------------------------		
		public string SubId
		{
			get
			{
				return m_sSubId;
			}
		}
		
		//-----------------------------------------------------------------------	
		public string Level
		{
			get
			{
				return m_sLevel;
			}
		}

		//------------------------------------------------------------------------	
		public string Description
		{
			get
			{
				return m_sDescription;
			}
		}
		/// <summary>
		/// Returns the inner text captured in the constructor, not the parsed fields.
		/// </summary>
		public override string ToString()
		{
			return m_sResultText;
		}
	}
}
