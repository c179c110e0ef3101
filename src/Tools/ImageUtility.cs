using System;
using System.Drawing;
using System.Resources;
using System.Reflection;


namespace IpptCtrl.Tools
{
	/// <summary>
	/// Summary description for ImageUtility.
	/// </summary>
	public class ImageUtility
	{
		/// <summary>
		/// Constructor - Prevent direct access.
		/// </summary>
		protected ImageUtility()
		{

		}

		#region Region Creation Methods

		/// <summary>
		/// Create Region from Bitmap.
		/// </summary>
		/// <param name="inBitmap">Bitmap.</param>
		/// <param name="inColorKey">Key Color.</param>
		/// <returns>Region.</returns>
		public static System.Drawing.Region CreateRegion(Bitmap inBitmap, System.Drawing.Color inColorKey)
		{
			// Rebuilding the colour from R, G and B forces alpha to 255 and drops any known-colour
			// name. Color equality compares those as well, so a named key such as Color.Magenta
			// would never equal a pixel from GetPixel.
			System.Drawing.Color keyColor = Color.FromArgb(inColorKey.R, inColorKey.G, inColorKey.B);

			// A new Region is infinite, so it must be emptied before any runs are unioned in.
			System.Drawing.Region region = new Region();

			// Clear region.
			region.MakeEmpty();

			// Create our colorKey bounding rect.
			System.Drawing.Rectangle rect = new Rectangle(0, 0, 0, 0);

			// Examine bitmap.
			bool inKey = false;

			// Iterate raster scan.
			for (int y=0; y<inBitmap.Height; y++)
			{
				for (int x=0; x<inBitmap.Width; x++)
				{
					// Get pixel.
					System.Drawing.Color pixel = inBitmap.GetPixel(x, y);

					if (!inKey)
					{
						// Each horizontal run of non-key pixels becomes a rectangle one pixel
						// high. Example: row 3 reading key, key, A, B, C, key adds (2, 3, 3, 1).
						if (pixel != keyColor)
						{
							inKey = true;
							rect.X = x;
							rect.Y = y;
							rect.Height = 1;
						}
					}
					else if (pixel == keyColor)
					{
						inKey = false;
						rect.Width = (x - rect.X);

						// Add to region.
						region.Union(rect);
					}
				}
				// A run that reaches the right edge is closed here, so no run continues into the
				// next row.
				if (inKey)
				{
					// Close region.
					inKey = false;

					// Add to region.
					rect.Width = (inBitmap.Width - rect.X);
					region.Union(rect);
				}
			}

			// Return the result.
			return region;
		}

		#endregion

		#region Image Load Methods

		/// <summary>
		/// Loads an image from a named resource root and resource ID.
		/// </summary>
		/// <param name="inAssembly">Assembly.</param>
		/// <param name="inResRoot">full resource name.</param>
		/// <param name="inResName">Resource Name.</param>
		/// <param name="refImage">Image.</param>
		/// <returns>True if the image was loaded.</returns>
		public static bool LoadImage(Assembly inAssembly, String inResRoot, String inResName, ref System.Drawing.Image refImage)
		{
			// Rejected names return false and leave refImage untouched.
			if ((inResRoot == null) || 
				(inResName == null) || 
				(inResRoot == String.Empty) || 
				(inResName == String.Empty))
			{
				return false;
			}

			try
			{
				// Retrieve Resource Manager.
				ResourceManager aRM = new ResourceManager(inResRoot,inAssembly);

				// Dispose of old data, if any.
				if (refImage != null)
				{
					refImage.Dispose();
					refImage = null;
				}
				// Get the Image Object.
				refImage = (System.Drawing.Image) aRM.GetObject(inResName);
			}
			catch (Exception)
			{
				return false;
			}

			// An unknown name makes GetObject return null, which leaves refImage null.
			if (refImage == null)
			{
				return false;
			}
			return true;
		}
		#endregion
	}
}
