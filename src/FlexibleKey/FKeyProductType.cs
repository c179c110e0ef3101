namespace IpptCtrl.FlexibleKey
{
	/// <summary>
	/// Summary description for FKeyProductType.
	/// </summary>
	public enum FKeyProductType
	{
		/// <summary>
		/// Invalid Flexikey Product.
		/// </summary>
		Unknown = -1,
		/// <summary>
		/// NT136 Flexikey Product.
		/// </summary>
		NT136 = 0,
		/// <summary>
		/// NT366 Flexikey Product.
		/// </summary>
		NT366 = 1,		
	}
}
