/*
 * Dialog that edits a flexible key's label, whether its number is shown, and its character and
 * background colours. It also lets the user choose between a label typed on this PC and one taken
 * from the PBX. The label and number go through the base fields, and setting the number rebuilds
 * the window title from FormTitle, so FormTitle must be set first. Each colour is held only as the
 * BackColor of a swatch button. The source radios enable or disable the label text box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace IpptCtrl.Forms
{
	public class FKeyConfigNT366 : FKeyConfigBaseForm
	{
		#region Member Components
		private System.Windows.Forms.Button mbtnFore;
		private System.Windows.Forms.Label mlblFore;
		private System.Windows.Forms.Button mbtnCancel;
		private System.Windows.Forms.Button mbtnOk;
		private System.Windows.Forms.CheckBox mchkKeyNumber;
		private System.Windows.Forms.TextBox mtxtKeyLabel;
		private System.Windows.Forms.Label mlblBack;
		private System.Windows.Forms.RadioButton mrdoSourceLocal;
		private System.Windows.Forms.RadioButton mrdoSourcePbx;
		private System.Windows.Forms.ColorDialog mColorPicker;
		private System.Windows.Forms.Button mbtnBack;
		private System.Windows.Forms.GroupBox mSeparator;
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mSeparator = new System.Windows.Forms.GroupBox();
			this.mbtnFore = new System.Windows.Forms.Button();
			this.mlblFore = new System.Windows.Forms.Label();
			this.mbtnCancel = new System.Windows.Forms.Button();
			this.mbtnOk = new System.Windows.Forms.Button();
			this.mchkKeyNumber = new System.Windows.Forms.CheckBox();
			this.mtxtKeyLabel = new System.Windows.Forms.TextBox();
			this.mlblBack = new System.Windows.Forms.Label();
			this.mbtnBack = new System.Windows.Forms.Button();
			this.mrdoSourceLocal = new System.Windows.Forms.RadioButton();
			this.mrdoSourcePbx = new System.Windows.Forms.RadioButton();
			this.mColorPicker = new System.Windows.Forms.ColorDialog();
			this.SuspendLayout();
			// 
			// mSeparator
			// 
			this.mSeparator.Location = new System.Drawing.Point(6, 182);
			this.mSeparator.Name = "mSeparator";
			this.mSeparator.Size = new System.Drawing.Size(418, 3);
			this.mSeparator.TabIndex = 8;
			this.mSeparator.TabStop = false;
			// 
			// mbtnFore
			// 
			this.mbtnFore.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.mbtnFore.Location = new System.Drawing.Point(88, 128);
			this.mbtnFore.Name = "mbtnFore";
			this.mbtnFore.Size = new System.Drawing.Size(16, 16);
			this.mbtnFore.TabIndex = 4;
			this.mbtnFore.Click += new System.EventHandler(this.Event_ColorSelect);
			// 
			// mlblFore
			// 
			this.mlblFore.Location = new System.Drawing.Point(112, 128);
			this.mlblFore.Name = "mlblFore";
			this.mlblFore.Size = new System.Drawing.Size(268, 18);
			this.mlblFore.TabIndex = 5;
			this.mlblFore.Text = "Color - Character:";
			// 
			// mbtnCancel
			// 
			this.mbtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mbtnCancel.Location = new System.Drawing.Point(348, 192);
			this.mbtnCancel.Name = "mbtnCancel";
			this.mbtnCancel.TabIndex = 10;
			this.mbtnCancel.Text = "&Cancel";
			// 
			// mbtnOk
			// 
			this.mbtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mbtnOk.Location = new System.Drawing.Point(264, 192);
			this.mbtnOk.Name = "mbtnOk";
			this.mbtnOk.TabIndex = 9;
			this.mbtnOk.Text = "&OK";
			// 
			// mchkKeyNumber
			// 
			this.mchkKeyNumber.Location = new System.Drawing.Point(20, 96);
			this.mchkKeyNumber.Name = "mchkKeyNumber";
			this.mchkKeyNumber.Size = new System.Drawing.Size(392, 24);
			this.mchkKeyNumber.TabIndex = 3;
			this.mchkKeyNumber.Text = "Display key number with  key label";
			// 
			// mtxtKeyLabel
			// 
			this.mtxtKeyLabel.Location = new System.Drawing.Point(242, 18);
			this.mtxtKeyLabel.MaxLength = 20;
			this.mtxtKeyLabel.Name = "mtxtKeyLabel";
			this.mtxtKeyLabel.Size = new System.Drawing.Size(176, 20);
			this.mtxtKeyLabel.TabIndex = 1;
			this.mtxtKeyLabel.Text = "";
			this.mtxtKeyLabel.TextChanged += new System.EventHandler(this.mtxtKeyLabel_TextChanged);
			// 
			// mlblBack
			// 
			this.mlblBack.Location = new System.Drawing.Point(112, 150);
			this.mlblBack.Name = "mlblBack";
			this.mlblBack.Size = new System.Drawing.Size(268, 18);
			this.mlblBack.TabIndex = 7;
			this.mlblBack.Text = "Color - Background:";
			// 
			// mbtnBack
			// 
			this.mbtnBack.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.mbtnBack.Location = new System.Drawing.Point(88, 148);
			this.mbtnBack.Name = "mbtnBack";
			this.mbtnBack.Size = new System.Drawing.Size(16, 16);
			this.mbtnBack.TabIndex = 6;
			this.mbtnBack.Click += new System.EventHandler(this.Event_ColorSelect);
			// 
			// mrdoSourceLocal
			// 
			this.mrdoSourceLocal.Checked = true;
			this.mrdoSourceLocal.Location = new System.Drawing.Point(10, 14);
			this.mrdoSourceLocal.Name = "mrdoSourceLocal";
			this.mrdoSourceLocal.Size = new System.Drawing.Size(222, 36);
			this.mrdoSourceLocal.TabIndex = 0;
			this.mrdoSourceLocal.TabStop = true;
			this.mrdoSourceLocal.Text = "Key label programmed on this PC: (Max. 20 characters)";
			this.mrdoSourceLocal.CheckedChanged += new System.EventHandler(this.Event_SourceSelect);
			// 
			// mrdoSourcePbx
			// 
			this.mrdoSourcePbx.Location = new System.Drawing.Point(10, 52);
			this.mrdoSourcePbx.Name = "mrdoSourcePbx";
			this.mrdoSourcePbx.Size = new System.Drawing.Size(370, 24);
			this.mrdoSourcePbx.TabIndex = 2;
			this.mrdoSourcePbx.Text = "Key label obtained from PBX";
			this.mrdoSourcePbx.CheckedChanged += new System.EventHandler(this.Event_SourceSelect);
			// 
			// mColorPicker
			// 
			this.mColorPicker.AnyColor = true;
			this.mColorPicker.FullOpen = true;
			// 
			// FKeyConfigNT366
			// 
			this.AcceptButton = this.mbtnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.mbtnCancel;
			this.ClientSize = new System.Drawing.Size(432, 226);
			this.Controls.Add(this.mrdoSourcePbx);
			this.Controls.Add(this.mSeparator);
			this.Controls.Add(this.mbtnFore);
			this.Controls.Add(this.mlblFore);
			this.Controls.Add(this.mbtnCancel);
			this.Controls.Add(this.mbtnOk);
			this.Controls.Add(this.mchkKeyNumber);
			this.Controls.Add(this.mtxtKeyLabel);
			this.Controls.Add(this.mrdoSourceLocal);
			this.Controls.Add(this.mlblBack);
			this.Controls.Add(this.mbtnBack);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FKeyConfigNT366";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion

		public FKeyConfigNT366() : base()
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
			get {return mrdoSourcePbx.Checked;}
			set
			{
				this.mrdoSourcePbx.Checked = value;
				// Both radios are set explicitly so the pair stays exclusive in either direction.
				// Each change fires Event_SourceSelect.
				this.mrdoSourceLocal.Checked = !value;
			}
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
				// Writing the text box raises TextChanged, which copies the text back into the
				// base label, keeping both equal.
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
				// With the default template and value 3, the caption becomes "Change - Flexible
				// Key 3".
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
			// Here the local-source radio, not a label, carries the label caption, and inLabelPbx
			// captions the PBX radio.
			mrdoSourceLocal.Text = inLabeluser;
			mchkKeyNumber.Text = inKeyNumber;
			// A null caption hides only the control it names; Checked and colour values stay
			// readable.
			if (null == inKeyNumber){mchkKeyNumber.Visible = false;}
			else {mchkKeyNumber.Visible = true;}
			mlblFore.Text = inForeColor;
			if (null == inForeColor){mbtnFore.Visible = false;}
			else {mbtnFore.Visible = true;}
			mlblBack.Text = inBackColor;
			if (null == inBackColor){mbtnBack.Visible = false;}
			else {mbtnBack.Visible = true;}
			mrdoSourcePbx.Text = inLabelPbx;
			mbtnOk.Text = inOK;
			mbtnCancel.Text = inCancel;
		}
		#endregion

		#region Method for Handling User Event
		private void Event_ColorSelect(object sender, System.EventArgs e)
		{
			// Both swatches share this handler; the picker opens on the swatch's current colour,
			// and Cancel keeps it.
			if (sender.Equals(this.mbtnFore))
			{
				mColorPicker.Color = mbtnFore.BackColor;
				if (DialogResult.OK == mColorPicker.ShowDialog(this))
				{
					mbtnFore.BackColor = mColorPicker.Color;
				}
				return;
			}
			if (sender.Equals(this.mbtnBack))
			{
				mColorPicker.Color = mbtnBack.BackColor;
				if (DialogResult.OK == mColorPicker.ShowDialog(this))
				{
					mbtnBack.BackColor = mColorPicker.Color;
				}
				return;
			}
		}
		private void Event_SourceSelect(object sender, System.EventArgs e)
		{
			// Fires for both radios on every switch, so reading mrdoSourcePbx leaves the final
			// state correct. Disabling the box keeps its text, so the base label is left as it
			// was.
			mtxtKeyLabel.Enabled = !this.mrdoSourcePbx.Checked;
		}
		private void mtxtKeyLabel_TextChanged(object sender, System.EventArgs e)
		{
			base.UserLabel = this.mtxtKeyLabel.Text;
		}
		#endregion
	}
}
