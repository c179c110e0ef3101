namespace IpptCtrl.Tools
{
	/// <summary>
	/// Summary description for IPulsable.
	/// </summary>
	public interface IPulsable
	{
		/// <summary>
		/// OnTimerPulsed.
		/// </summary>
		/// <param name="inStep">Current Step.</param>
		void OnTimerPulsed(int inStep);
	}
}
