using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using System.Reflection;
using IpptCtrl.Tools;

namespace IpptCtrl.Display
{
	/// <summary>
	/// Shows one embedded image per state index, and the DisabledIndex image instead while the
	/// control is disabled.
	/// </summary>
	public class MultiStateControl : BaseControl
	{
		#region Properties

		public int State
		{
			get {return mCurrent;}
			set 
			{
				if(value != mCurrent)
				{
					if (value < 0)
					{
						// Negative values clamp to 0 by going back through the setter, so the same
						// change check and repaint apply.
						this.State = 0;
					}
					else
					{
						mCurrent = value;
						
						// Need to update the image
						Invalidate();
						// Update forces the repaint now instead of waiting for the next paint
						// message.
						Update();
					}
				}
			}
		}
		
		public int DisabledIndex
		{
			get {return mDisabled;}
			set
			{
				if(value != mDisabled)
				{
					if (value < 0)
					{
						this.DisabledIndex = 0;
					}
					else
					{
						mDisabled = value;
				
						// Need to update the image (if we are not enabled)
						if (!Enabled)
						{
							Invalidate();
							Update();
						}
					}
				}
			}
		}

		#endregion

		#region Constructors

		public MultiStateControl(string[] inImageNames) : 
			this(inImageNames, 0, 0)
		{
		}

		public MultiStateControl(string[] inImageNames, int inInitialState) :
			this(inImageNames, inInitialState, 0)
		{
		}

		public MultiStateControl(string[] inImageNames, int inInitialState, int inDisabledState)
		{
			this.SetStates(inImageNames, inInitialState, inDisabledState);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns false on a null or empty name array and keeps the previous images. A null or
		/// empty name leaves its slot empty, and that state then draws nothing.
		/// </summary>
		public bool SetStates(string[] inImageNames, int inInitialState, int inDisabledState)
		{
			// Check the params
			if (inImageNames == null || inImageNames.Length <= 0)
				return false;

			// Need to dispose any previous image
			if (mImages != null)
			{
				for (int i = 0; i < mImages.Length; ++i)
				{
					if (mImages[i] != null)
					{
						mImages[i].Dispose();
						mImages[i] = null;
					}
				}
				mImages = null;
			}

			// Load the images
			mImages = new Image[inImageNames.Length];
			Assembly localAssembly = this.GetType().Assembly;
			for(int ImageIndice = 0; ImageIndice < inImageNames.Length; ImageIndice++)
			{
				if (inImageNames[ImageIndice] != null && inImageNames[ImageIndice] != "")
				{
                    ImageUtility.LoadImage(localAssembly, "IpptCtrl.IpptImages",inImageNames[ImageIndice], ref mImages[ImageIndice]);

					// Tell the world our size
					Width			= mImages[ImageIndice].Width;
					// Each loaded image resizes the control, so the last non-empty name sets the
					// final size.
					Height			= mImages[ImageIndice].Height;
				}
			}

			// Set the states
			DisabledIndex	= inDisabledState;
			State			= inInitialState;
			// The images may have changed while the state stayed, so repaint either way
			Invalidate();

			// Done
			return true;
		}
		#endregion

		#region Protected Members

		/// <summary>
		/// Release the resources associated with the state images
		/// </summary>
		/// <param name="disposing">true if we are disposing will all image resources</param>
		protected override void Dispose(bool disposing)
		{
			// Need to dispose any allocated objects
			if (disposing)
			{
				if (mImages != null)
				{
					for (int i = 0; i < mImages.Length; ++i)
					{
						if (mImages[i] != null)
						{
							mImages[i].Dispose();
							mImages[i] = null;
						}
					}
					mImages = null;
				}
			}

			// Call the base class
			base.Dispose(disposing);
		}

		protected bool DrawState(int inState, PaintEventArgs eArgs)
		{
			// A state past the end of the array, or with an empty slot, draws nothing and returns
			// false, so the caller can tell.
			if ((inState >= mImages.Length) || (mImages[inState] == null))
				return false;

			// Apply all transforms to the actual image before drawing
			TextureBrush brush = new TextureBrush(mImages[inState], ClientRectangle);

			// This line sets the clipping region for graphics object to all of it,
			// allowing me to modify the clipping region by calling setclip with
			// the combine mode you specify
			eArgs.Graphics.SetClip(eArgs.ClipRectangle, System.Drawing.Drawing2D.CombineMode.Replace);

			// Fill the image area with our current image
			eArgs.Graphics.FillRectangle(brush, eArgs.ClipRectangle);
			brush.Dispose();
			
			return true;
		}

		/// <summary>
		/// Redraw the control
		/// </summary>
		/// <param name="eArgs">The arguments to pass to the draw event</param>
		protected override bool OnDrawDisabled(PaintEventArgs eArgs)
		{
			return DrawState(this.DisabledIndex, eArgs);
		}

		protected override bool OnDrawEnabled(PaintEventArgs eArgs)
		{
			return DrawState(State, eArgs);
		}
		#endregion

		#region Protected Members

		protected Image[]	mImages = null;
		/// <summary>
		/// Starting at -1 makes the first assignment of 0 count as a change and trigger a repaint.
		/// </summary>
		protected int		mCurrent = -1;
		protected int		mDisabled = -1;

		#endregion
	}
}
