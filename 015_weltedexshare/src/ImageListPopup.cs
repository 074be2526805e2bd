using System;

namespace weltedex.share
{
	// Delegate 선언
	public delegate void ImageListPopupEventHandler(object sender, ImageListPopupEventArgs ilpea);
}
