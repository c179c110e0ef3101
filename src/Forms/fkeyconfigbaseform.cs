/*
 * Base dialog for configuring one flexible key. It keeps the key label and number in protected
 * fields and holds a title template. Its virtual properties return fixed defaults: label not from
 * the PBX, numbered, black on white. SetConfigForm does nothing here. Subclasses override these
 * members to bind them to their own controls and to format the title with the key number.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IpptCtrl.Forms
{
	public class FKeyConfigBaseForm : System.Windows.Forms.Form
	{
		#region Member Variables
		protected string mValLabel;
		protected int mValNumber;
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FKeyConfigBaseForm";
		}
		#endregion

		#region Constructor
		protected string mFormTitle = "Change - Flexible Key {0}";
		public FKeyConfigBaseForm()
		{
		}
		#endregion

		#region Method for extending Dialog


		public string FormTitle
		{
			get {return mFormTitle;}
			// Trims the input and appends the placeholder, so " Edit Key " becomes "Edit Key {0}";
			// a null value throws on Trim.
			set {mFormTitle = value.Trim()+" {0}";}
		}
		public virtual string UserLabel
		{
			get {return mValLabel;}
			set
			{
				if (value!= mValLabel)
				{mValLabel = value;}
			}
		}
		public virtual int UserNumber
		{
			get {return mValNumber;}
			set
			{
				if (value!= mValNumber)
				{mValNumber = value;}
			}
		}
		public virtual bool UserLabelFromPbx
		{
			get {return false;}
			set {}
		}
		public virtual bool UserNumbered
		{
			get {return true;}
			set {}
		}
		public virtual System.Drawing.Color UserForeColor
		{
			get {return System.Drawing.Color.Black;}
			set {}
		}
		public virtual System.Drawing.Color UserBackColor
		{
			get {return System.Drawing.Color.White;}
			set {}
		}
		public virtual void SetConfigForm(
            string inLabeluser,
            string inKeyNumber,
            string inForeColor,
            string inBackColor,
            string inLabelPbx,
            string inOK,
            string inCancel
		)
		{}
		#endregion
	}
}
