/*
 * Dialog that edits a flexible key's local label, whether its number is shown, and its character
 * and background colours. The label and number go through the base fields, and the number also
 * rebuilds the window title from FormTitle, so FormTitle must be set first. Each colour is held
 * only as the BackColor of a swatch button that opens a shared colour dialog. SetConfigForm
 * recaptions the controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace IpptCtrl.Forms
{
	public class FKeyConfigNT136 : FKeyConfigBaseForm
	{
		#region Member Components
		private System.Windows.Forms.Label mlblKeyLabel;
		private System.Windows.Forms.CheckBox mchkKeyNumber;
		private System.Windows.Forms.Button mbtnOk;
		private System.Windows.Forms.Button mbtnCancel;
		private System.Windows.Forms.Label mlblFore;
		private System.Windows.Forms.Label mlblBack;
		private System.Windows.Forms.Button mbtnFore;
		private System.Windows.Forms.ColorDialog mColorPicker;
		private System.Windows.Forms.GroupBox mSeparator;
		private System.Windows.Forms.Button mbtnBack;
		private System.Windows.Forms.TextBox mtxtKeyLabel;
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mlblKeyLabel = new System.Windows.Forms.Label();
			this.mtxtKeyLabel = new System.Windows.Forms.TextBox();
			this.mchkKeyNumber = new System.Windows.Forms.CheckBox();
			this.mbtnOk = new System.Windows.Forms.Button();
			this.mbtnCancel = new System.Windows.Forms.Button();
			this.mlblFore = new System.Windows.Forms.Label();
			this.mlblBack = new System.Windows.Forms.Label();
			this.mbtnFore = new System.Windows.Forms.Button();
			this.mbtnBack = new System.Windows.Forms.Button();
			this.mSeparator = new System.Windows.Forms.GroupBox();
			this.mColorPicker = new System.Windows.Forms.ColorDialog();
			this.SuspendLayout();
			// 
			// mlblKeyLabel
			// 
			this.mlblKeyLabel.Location = new System.Drawing.Point(25, 18);
			this.mlblKeyLabel.Name = "mlblKeyLabel";
			this.mlblKeyLabel.Size = new System.Drawing.Size(198, 36);
			this.mlblKeyLabel.TabIndex = 0;
			this.mlblKeyLabel.Text = "Key label programmed on this PC: (Max. 20 characters)";
			// 
			// mtxtKeyLabel
			// 
			this.mtxtKeyLabel.Location = new System.Drawing.Point(242, 18);
			this.mtxtKeyLabel.MaxLength = 20;
			this.mtxtKeyLabel.Name = "mtxtKeyLabel";
			this.mtxtKeyLabel.Size = new System.Drawing.Size(176, 20);
			this.mtxtKeyLabel.TabIndex = 1;
			this.mtxtKeyLabel.Text = "";
			this.mtxtKeyLabel.TextChanged += new EventHandler(mtxtKeyLabel_TextChanged);
			// 
			// mchkKeyNumber
			// 
			this.mchkKeyNumber.Location = new System.Drawing.Point(18, 62);
			this.mchkKeyNumber.Name = "mchkKeyNumber";
			this.mchkKeyNumber.Size = new System.Drawing.Size(392, 24);
			this.mchkKeyNumber.TabIndex = 2;
			this.mchkKeyNumber.Text = "Display key number with  key label";
			// 
			// mbtnOk
			// 
			this.mbtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mbtnOk.Location = new System.Drawing.Point(264, 158);
			this.mbtnOk.Name = "mbtnOk";
			this.mbtnOk.TabIndex = 8;
			this.mbtnOk.Text = "&OK";
			// 
			// mbtnCancel
			// 
			this.mbtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mbtnCancel.Location = new System.Drawing.Point(348, 158);
			this.mbtnCancel.Name = "mbtnCancel";
			this.mbtnCancel.TabIndex = 9;
			this.mbtnCancel.Text = "&Cancel";
			// 
			// mlblFore
			// 
			this.mlblFore.Location = new System.Drawing.Point(112, 94);
			this.mlblFore.Name = "mlblFore";
			this.mlblFore.Size = new System.Drawing.Size(268, 18);
			this.mlblFore.TabIndex = 4;
			this.mlblFore.Text = "Color - Character:";
			// 
			// mlblBack
			// 
			this.mlblBack.Location = new System.Drawing.Point(112, 116);
			this.mlblBack.Name = "mlblBack";
			this.mlblBack.Size = new System.Drawing.Size(268, 18);
			this.mlblBack.TabIndex = 6;
			this.mlblBack.Text = "Color - Background:";
			// 
			// mbtnFore
			// 
			this.mbtnFore.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.mbtnFore.Location = new System.Drawing.Point(88, 94);
			this.mbtnFore.Name = "mbtnFore";
			this.mbtnFore.Size = new System.Drawing.Size(16, 16);
			this.mbtnFore.TabIndex = 3;
			this.mbtnFore.Click += new System.EventHandler(this.Event_ColorSelect);
			// 
			// mbtnBack
			// 
			this.mbtnBack.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.mbtnBack.Location = new System.Drawing.Point(88, 114);
			this.mbtnBack.Name = "mbtnBack";
			this.mbtnBack.Size = new System.Drawing.Size(16, 16);
			this.mbtnBack.TabIndex = 5;
			this.mbtnBack.Click += new System.EventHandler(this.Event_ColorSelect);
			// 
			// mSeparator
			// 
			this.mSeparator.Location = new System.Drawing.Point(6, 148);
			this.mSeparator.Name = "mSeparator";
			this.mSeparator.Size = new System.Drawing.Size(418, 3);
			this.mSeparator.TabIndex = 7;
			this.mSeparator.TabStop = false;
			// 
			// mColorPicker
			// 
			this.mColorPicker.AnyColor = true;
			this.mColorPicker.FullOpen = true;
			// 
			// FKeyConfigNT136
			// 
			this.AcceptButton = this.mbtnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.mbtnCancel;
			this.ClientSize = new System.Drawing.Size(432, 190);
			this.Controls.Add(this.mSeparator);
			this.Controls.Add(this.mbtnFore);
			this.Controls.Add(this.mlblFore);
			this.Controls.Add(this.mbtnCancel);
			this.Controls.Add(this.mbtnOk);
			this.Controls.Add(this.mchkKeyNumber);
			this.Controls.Add(this.mtxtKeyLabel);
			this.Controls.Add(this.mlblKeyLabel);
			this.Controls.Add(this.mlblBack);
			this.Controls.Add(this.mbtnBack);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FKeyConfigNT136";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion

		public FKeyConfigNT136(): base()
		{
			InitializeComponent();
		}
		#region Method for extending Dialog
		public override bool UserNumbered
		{
			get {return mchkKeyNumber.Checked;}
			set {mchkKeyNumber.Checked = value;}
		}
		public override bool UserLabelFromPbx
		{
			get {return false;}
			set {}
		}
		public override System.Drawing.Color UserForeColor
		{
			get {return mbtnFore.BackColor;}
			set {mbtnFore.BackColor = value;}
		}
		public override System.Drawing.Color UserBackColor
		{
			get {return mbtnBack.BackColor;}
			set {mbtnBack.BackColor = value;}
		}
		public override string UserLabel
		{
			get {return base.UserLabel;}
			set
			{
				base.UserLabel = value;
				// Writing the text box raises TextChanged, which copies the same text back into
				// the base label, so the two stay equal.
				mtxtKeyLabel.Text = base.UserLabel;
			}
		}
		public override int UserNumber
		{
			get {return base.UserNumber;}
			set
			{
				base.UserNumber = value;
				StringBuilder strbuild = new StringBuilder();
				// With the default template and value 12, the caption reads "Change - Flexible Key
				// 12".
				strbuild.AppendFormat(this.FormTitle, value);
				this.Text = strbuild.ToString();
			}
		}
		public override void SetConfigForm(
            string inLabeluser,
            string inKeyNumber,
            string inForeColor,
            string inBackColor,
            string inLabelPbx,
            string inOK,
            string inCancel
		)
		{
			mlblKeyLabel.Text = inLabeluser;
			mchkKeyNumber.Text = inKeyNumber;
			// A null caption hides the checkbox, but its Checked state is still what UserNumbered
			// reports.
			if (null == inKeyNumber){mchkKeyNumber.Visible = false;}
			else {mchkKeyNumber.Visible = true;}
			mlblFore.Text = inForeColor;
			// Only the swatch button is hidden; its label stays in place with empty text.
			if (null == inForeColor){mbtnFore.Visible = false;}
			else {mbtnFore.Visible = true;}
			mlblBack.Text = inBackColor;
			if (null == inBackColor){mbtnBack.Visible = false;}
			else {mbtnBack.Visible = true;}
			mbtnOk.Text = inOK;
			mbtnCancel.Text = inCancel;
		}
		#endregion

		#region Method for handling User Event
		private void Event_ColorSelect(object sender, System.EventArgs e)
		{
			// Both swatches share this handler, so the sender decides which colour is edited. The
			// picker opens on the current colour, and Cancel leaves that colour unchanged.
			if (sender.Equals(mbtnFore))
			{
				mColorPicker.Color = mbtnFore.BackColor;
				if (DialogResult.OK == mColorPicker.ShowDialog(this))
				{
					mbtnFore.BackColor = mColorPicker.Color;
				}
				return;
			}
			if (sender.Equals(mbtnBack))
			{
				mColorPicker.Color = mbtnBack.BackColor;
				if (DialogResult.OK == mColorPicker.ShowDialog(this))
				{
					mbtnBack.BackColor = mColorPicker.Color;
				}
				return;
			}
		}
		private void mtxtKeyLabel_TextChanged(object sender, System.EventArgs e)
		{
			base.UserLabel = this.mtxtKeyLabel.Text;
		}
		#endregion
	}
}
