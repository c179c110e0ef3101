using System.Windows.Forms;

namespace IpptCtrl
{
	/// <summary>
	/// Control base of the library's drawn controls. Painting goes to OnDrawEnabled or
	/// OnDrawDisabled, chosen by Enabled; when that draws nothing, the ordinary Paint event is
	/// raised instead.
	/// </summary>
	public class BaseControl : Control
	{
		#region Protected Members

		protected override void OnPaint(PaintEventArgs eArgs)
		{
			bool isDrawn = Enabled ? OnDrawEnabled(eArgs) : OnDrawDisabled(eArgs);
			if (!isDrawn)
			{
				base.OnPaint(eArgs);
			}
		}

		/// <summary>
		/// Draws the enabled control.
		/// </summary>
		/// <param name="eArgs">The arguments of the paint event.</param>
		/// <returns>True if anything was drawn.</returns>
		protected virtual bool OnDrawEnabled(PaintEventArgs eArgs)
		{
			return false;
		}

		/// <summary>
		/// Draws the disabled control.
		/// </summary>
		/// <param name="eArgs">The arguments of the paint event.</param>
		/// <returns>True if anything was drawn.</returns>
		protected virtual bool OnDrawDisabled(PaintEventArgs eArgs)
		{
			return false;
		}

		#endregion
	}
}
