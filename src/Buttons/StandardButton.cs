namespace IpptCtrl.Buttons
{
	/// <summary>
	/// Plain image button, such as FKeyGroup's page switch button.
	/// </summary>
	public class StandardButton : BaseButton
	{
		#region Constructors

		public StandardButton(string inNormal, string inOver, string inDown, string inDisable) :
			base(inNormal, inOver, inDown, inDisable)
		{
		}

		#endregion
	}
}
