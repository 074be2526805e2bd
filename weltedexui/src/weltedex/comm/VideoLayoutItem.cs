using System.Drawing;
using System.Windows.Forms;

namespace weltedex.comm
{
	public class VideoLayoutItem
	{
		private string m_sLayoutCode;
		private int m_nPartyNumber;
		private int m_nImageIndex;

		public VideoLayoutItem(string sLayoutCode, int nPartyNumber, int nImageIndex)
		{
			m_sLayoutCode = sLayoutCode;
			m_nPartyNumber = nPartyNumber;
			m_nImageIndex = nImageIndex;
		}

		public string LayoutCode { get { return m_sLayoutCode; } }
		public int PartyNumber { get { return m_nPartyNumber; } }
		public int ImageIndex { get { return m_nImageIndex; } }

		/// <summary>
		/// The layout's picture in ImgResource.imgVideoLayout, at the index of its code in Common.LayoutCode.
		/// </summary>
		public Image GetImage()
		{
			int nIndex = System.Array.IndexOf(Common.LayoutCode, m_sLayoutCode);
			ImageList oList = Common.ImgResource.imgVideoLayout;
			return (nIndex >= 0 && nIndex < oList.Images.Count) ? oList.Images[nIndex] : null;
		}

		/// <summary>
		/// The seat pictures of this layout: the ImgResource list named after the code (imgA1_A, imgS4, ...).
		/// </summary>
		public ImageList GetlayoutPosImageList()
		{
			System.Reflection.FieldInfo oField = Common.ImgResource.GetType().GetField("img" + m_sLayoutCode);
			return oField == null ? null : (ImageList)oField.GetValue(Common.ImgResource);
		}
	}
}
