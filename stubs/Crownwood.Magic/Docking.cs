// Stand-in for the Crownwood.Magic docking manager, written from its callers in this repo: it lays the contents out with Dock and shows/hides them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Common
{
	public enum VisualStyle { IDE }
}

namespace Crownwood.Magic.Docking
{
	public enum State { DockTop, DockBottom }

	/// <summary>A control shown by the docking manager under a title.</summary>
	public class Content
	{
		internal Control m_oControl;
		internal bool m_bVisible;
		public Size AutoHideSize;
		public bool CaptionBar = true;
		public Size DisplaySize;
		public Size FloatingSize;
		public bool HideButton = true;

		internal Content(Control oControl) { m_oControl = oControl; }
		public bool Visible { get { return m_bVisible; } }
	}

	public class ContentCollection : List<Content>
	{
		public Content Add(Control oControl, string sTitle)
		{
			Content oContent = new Content(oControl);
			Add(oContent);
			return oContent;
		}
	}

	/// <summary>A docked area of the host; contents added to it share its panel side by side.</summary>
	public class Zone : Panel { }

	public class Window
	{
		internal Zone m_oZone;
		public Zone ParentZone { get { return m_oZone; } }
	}

	public class WindowContent : Window { }

	/// <summary>
	/// Lays out contents in the host: DockTop fills the host (InsideFill) or docks at the top,
	/// DockBottom gets a zone at the bottom whose height is the content's DisplaySize.
	/// ShowContent/HideContent raise ContentShown/ContentHidden.
	/// </summary>
	public class DockingManager
	{
		public delegate void ContentHandler(Content c, EventArgs cea);
		public event ContentHandler ContentHidden;
		public event ContentHandler ContentShown;

		private ContainerControl m_oHost;
		private ContentCollection m_oContents = new ContentCollection();
		public bool AutoResize;
		public bool InsideFill;

		public DockingManager(ContainerControl oHost, Crownwood.Magic.Common.VisualStyle eStyle) { m_oHost = oHost; }
		public ContentCollection Contents { get { return m_oContents; } }

		public WindowContent AddContentWithState(Content oContent, State eState)
		{
			WindowContent oWindow = new WindowContent();
			oWindow.m_oZone = new Zone();
			if (eState == State.DockTop)
			{
				oWindow.m_oZone.Dock = InsideFill ? DockStyle.Fill : DockStyle.Top;
			}
			else
			{
				oWindow.m_oZone.Dock = DockStyle.Bottom;
				oWindow.m_oZone.Height = oContent.DisplaySize.Height > 0 ? oContent.DisplaySize.Height : oContent.m_oControl.Height;
			}
			PlaceInZone(oContent, oWindow.m_oZone, DockStyle.Fill);
			m_oHost.Controls.Add(oWindow.m_oZone);
			if (oWindow.m_oZone.Dock == DockStyle.Fill) oWindow.m_oZone.BringToFront(); else oWindow.m_oZone.SendToBack();
			return oWindow;
		}

		/// <summary>Puts the content beside what the zone holds already (index 0 = left side).</summary>
		public Window AddContentToZone(Content oContent, Zone oZone, int nIndex)
		{
			oContent.m_oControl.Width = oContent.DisplaySize.Width > 0 ? oContent.DisplaySize.Width : oContent.m_oControl.Width;
			PlaceInZone(oContent, oZone, nIndex == 0 ? DockStyle.Left : DockStyle.Right);
			oContent.m_oControl.SendToBack();
			Window oWindow = new Window();
			oWindow.m_oZone = oZone;
			return oWindow;
		}

		public bool ShowContent(Content oContent)
		{
			oContent.m_oControl.Visible = oContent.m_bVisible = true;
			if (ContentShown != null) ContentShown(oContent, EventArgs.Empty);
			return true;
		}

		public bool HideContent(Content oContent)
		{
			oContent.m_oControl.Visible = oContent.m_bVisible = false;
			if (ContentHidden != null) ContentHidden(oContent, EventArgs.Empty);
			return true;
		}

		private void PlaceInZone(Content oContent, Zone oZone, DockStyle eDock)
		{
			if (oContent.m_oControl.Parent != null) oContent.m_oControl.Parent.Controls.Remove(oContent.m_oControl);
			oContent.m_oControl.Dock = eDock;
			oZone.Controls.Add(oContent.m_oControl);
			oContent.m_oControl.Visible = oContent.m_bVisible = true;
		}
	}
}
