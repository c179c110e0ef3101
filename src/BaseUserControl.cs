using System.Windows.Forms;

namespace IpptCtrl
{
	/// <summary>
	/// UserControl base of the library's composite controls (KeyLabel, FKeyGroupItem, FKeyGroup).
	/// </summary>
	public class BaseUserControl : UserControl
	{
	}
}
