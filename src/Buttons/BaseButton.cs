using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using IpptCtrl.Tools;

namespace IpptCtrl.Buttons
{
	/// <summary>
	/// Image button sized to its up image. It shows the over image while the mouse is over it (when
	/// there is one), the down image while the left button is held on it, and the disabled image
	/// while disabled. Images are loaded by name from the embedded IpptCtrl.IpptImages resource.
	/// </summary>
	public class BaseButton : BaseControl
	{
		#region Protected Constants
		protected const int IMAGE_UP = 0;
		protected const int IMAGE_OVER = 1;
		protected const int IMAGE_DOWN = 2;
		protected const int IMAGE_DISABLED = 3;
		#endregion

		#region Constructors

		/// <summary>
		/// A null name means the button has no image for that state.
		/// </summary>
		public BaseButton(string inUp, string inOver, string inDown, string inDisabled)
		{
			mImages = LoadImages(new string[] { inUp, inOver, inDown, inDisabled });
			if (mImages[IMAGE_UP] != null)
			{
				Size = mImages[IMAGE_UP].Size;
			}
		}

		#endregion

		#region Protected Members

		/// <summary>
		/// Loads one image per name from this library's resources; a null name gives null.
		/// </summary>
		protected Image[] LoadImages(string[] inImageNames)
		{
			Image[] images = new Image[inImageNames.Length];
			Assembly localAssembly = typeof(BaseButton).Assembly;
			for (int i = 0; i < inImageNames.Length; ++i)
			{
				ImageUtility.LoadImage(localAssembly, "IpptCtrl.IpptImages", inImageNames[i], ref images[i]);
			}
			return images;
		}

		protected static void DisposeImages(Image[] inImages)
		{
			if (inImages == null)
			{
				return;
			}
			for (int i = 0; i < inImages.Length; ++i)
			{
				if (inImages[i] != null)
				{
					inImages[i].Dispose();
					inImages[i] = null;
				}
			}
		}

		/// <summary>
		/// The image shown for a state (IMAGE_UP ... IMAGE_DISABLED).
		/// </summary>
		protected virtual Image GetStateImage(int inState)
		{
			return mImages[inState];
		}

		protected bool DrawImage(Image inImage, PaintEventArgs eArgs)
		{
			if (inImage == null)
			{
				return false;
			}
			eArgs.Graphics.DrawImage(inImage, ClientRectangle);
			return true;
		}

		protected override bool OnDrawEnabled(PaintEventArgs eArgs)
		{
			int state = IMAGE_UP;
			if (mIsDown && GetStateImage(IMAGE_DOWN) != null)
			{
				state = IMAGE_DOWN;
			}
			else if (mIsOver && GetStateImage(IMAGE_OVER) != null)
			{
				state = IMAGE_OVER;
			}
			return DrawImage(GetStateImage(state), eArgs);
		}

		protected override bool OnDrawDisabled(PaintEventArgs eArgs)
		{
			return DrawImage(GetStateImage(IMAGE_DISABLED), eArgs);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			mIsOver = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			mIsOver = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				mIsDown = true;
				Invalidate();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				mIsDown = false;
				Invalidate();
			}
			base.OnMouseUp(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DisposeImages(mImages);
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Protected Members

		protected Image[] mImages = null;
		protected bool mIsOver = false;
		protected bool mIsDown = false;

		#endregion
	}
}
