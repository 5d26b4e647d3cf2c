/*
 * Carries the clicked ToolBarButton to ButtonClick handlers; the button is fixed at construction.
 */
using System;
using System.Windows.Forms;


namespace Belvovik.WindowsMobile.Forms
{
	public class ToolBarButtonEventArgs : EventArgs
	{
		private ToolBarButton _button;

		public ToolBarButton Button
		{
			get
			{
				return this._button;
			}
		}

		public ToolBarButtonEventArgs(ToolBarButton button)
		{
			this._button = button;
		}
	}
}
