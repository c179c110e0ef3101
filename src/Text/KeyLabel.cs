using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IpptCtrl.Text
{
	/// <summary>
	/// Summary description for KeyLabel.
	/// </summary>
	public class KeyLabel : BaseUserControl
	{
		/// <summary>
		/// Control Default Width.
		/// </summary>
		private const int DEFAULT_CONTROL_WIDTH = 78;
		/// <summary>
		/// Control Default Height.
		/// </summary>
		private const int DEFAULT_CONTROL_HEIGHT = 24;
		/// <summary>
		/// Default Percentage Width of Label.
		/// </summary>
		private const float DEFAULTP_LABEL_WIDTH = 0.75F;
		/// <summary>
		/// Default Percentage Width of Number.
		/// </summary>
		private const float DEFAULTP_NUMBER_WIDTH = 0.25F;
		/// <summary>
		/// Ellipsis - Three Dots !.
		/// </summary>
		private const String ELLIPSIS = "...";

		/// <summary>
		/// Num.
		/// </summary>
		protected int mValNumber;
		/// <summary>
		/// Text.
		/// </summary>
		protected String mValText = String.Empty;
		/// <summary>
		/// Is Numbered.
		/// </summary>
		protected bool mIsNumbered = true;
		/// <summary>
		/// Is Override Numbered.
		/// </summary>
		protected bool mIsOverrideNumbered = true;
		/// <summary>
		/// Is Batched.
		/// </summary>
		protected bool mIsBatchedUpdate = false;
		/// <summary>
		/// Is Editing.
		/// </summary>
		protected bool mIsEditing = false;
		/// <summary>
		/// Layout.
		/// </summary>
		protected LayoutAlign mLayout;
		/// <summary>
		/// Panel.
		/// </summary>
		protected System.Windows.Forms.Panel mPanelBorder;
		/// <summary>
		/// Number.
		/// </summary>
		protected System.Windows.Forms.Label mLabelNumber;
		/// <summary>
		/// Text.
		/// </summary>
		protected System.Windows.Forms.Label mLabelText;

		/// <summary>
		/// Text: Get / Set Label Text.
		/// </summary>
		public String Text
		{
			// Returns the full trimmed text. The label itself may show a shorter copy that ends in
			// an ellipsis.
			get { return mValText; }
			set
			{
				// A null value is ignored and the text stays as it was. The check compares against
				// the stored trimmed value, so " A" after "A" still passes and lays out again.
				if ((value != mValText) && (value != null))
				{
					mValText = value.Trim();
					if (!mIsBatchedUpdate)
					{
						RefreshLayout();
					}
				}
			}
		}
		/// <summary>
		/// Number: Get / Set Key Number.
		/// </summary>
		public int Number
		{
			get { return mValNumber; }
			set
			{
				if (value != mValNumber)
				{
					mValNumber = value;
					// The number label is updated directly with no layout pass, so this setter
					// never needs the batch flag.
					mLabelNumber.Text = mValNumber.ToString();
				}
			}
		}
		/// <summary>
		/// Numbered: Get / Set NumberedState.
		/// </summary>
		public bool Numbered
		{
			get { return mIsNumbered; }
			set
			{
				if (value != mIsNumbered)
				{
					mIsNumbered = value;
					if (!mIsBatchedUpdate)
					{
						RefreshLayout();
					}
				}
			}
		}
		/// <summary>
		/// OverrideNumbered: Get / Set OverrideNumberedState.
		/// </summary>
		public bool OverrideNumbered
		{
			get { return mIsOverrideNumbered; }
			set
			{
				if (value != mIsOverrideNumbered)
				{
					mIsOverrideNumbered = value;
					if (!mIsBatchedUpdate)
					{
						RefreshLayout();
					}
				}
			}
		}
		/// <summary>
		/// ForeColor: Get / Set Fore Color.
		/// </summary>
		public System.Drawing.Color ForeColor
		{
			get	{ return mLabelText.ForeColor; }
			set
			{
				if (value != mLabelText.ForeColor)
				{
					mLabelText.ForeColor = value;
					mLabelNumber.ForeColor = value;
				}
			}
		}
		/// <summary>
		/// BackColor: Get / Set Back Color.
		/// </summary>
		public System.Drawing.Color BackColor
		{
			get	{ return mLabelText.BackColor; }
			set
			{
				if (value != mLabelText.BackColor)
				{
					mLabelText.BackColor = value;
					mLabelNumber.BackColor = value;
				}
			}
		}
		/// <summary>
		/// Layout: Get / Set Alignment of Key Number.  Key Labels can now either have the Key Number aligned to the Left, or Right, within the control.
		/// </summary>
		public LayoutAlign Alignment
		{
			get { return mLayout; }
			set
			{
				if (value != mLayout)
				{
					mLayout = value;
					if (!mIsBatchedUpdate)
					{
						RefreshLayout();
					}
				}
			}
		}
		/// <summary>
		/// Allow Edit Requested handlers to be added.
		/// </summary>
		public event EditRequestedHandler EditRequested;

		/// <summary>
		/// Layout Alignment.
		/// </summary>
		public enum LayoutAlign
		{
			/// <summary>
			/// Unknown = 0.
			/// </summary>
			Unknown = 0,
			/// <summary>
			/// Left = 1.
			/// </summary>
			Left,
			/// <summary>
			/// Right = 2.
			/// </summary>
			Right
		}

		/// <summary>
		/// Delegate definition for EditRequested event.
		/// </summary>
		/// <param name="inKeyNumber">Current Key Label Number.</param>
		/// <param name="inKeyLabel">Current Key Label Text.</param>
		public delegate void EditRequestedHandler(int inKeyNumber, String inKeyLabel);

		/// <summary>
		/// Creates a KeyLabel instance with the specified alignment.
		/// </summary>
		/// <param name="inAlignment">LayoutAlign Specification.</param>
		public KeyLabel(LayoutAlign inAlignment)
		{
			// Design initialization
			InitializeComponent();

			// Add a specified control size.
			this.Size = new System.Drawing.Size(DEFAULT_CONTROL_WIDTH, DEFAULT_CONTROL_HEIGHT);

			// Default Alignment
			if (inAlignment == LayoutAlign.Unknown)
			{
				// RefreshLayout has no branch for Unknown, so it becomes Left to make sure both
				// labels get bounds.
				inAlignment = LayoutAlign.Left;
			}
			// mLayout starts as Unknown and inAlignment is never Unknown here, so this setter
			// always runs RefreshLayout and sizes the labels for the 78 x 24 control.
			Alignment = inAlignment;       
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mPanelBorder = new System.Windows.Forms.Panel();
			this.mLabelNumber = new System.Windows.Forms.Label();
			this.mLabelText = new System.Windows.Forms.Label();
			this.mPanelBorder.SuspendLayout();
			this.SuspendLayout();
			// 
			// mPanelBorder
			// 
			this.mPanelBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mPanelBorder.Controls.Add(this.mLabelNumber);
			this.mPanelBorder.Controls.Add(this.mLabelText);
			this.mPanelBorder.Location = new System.Drawing.Point(0, 0);
			this.mPanelBorder.Name = "mPanelBorder";
			this.mPanelBorder.Size = new System.Drawing.Size(78, 24);
			this.mPanelBorder.TabIndex = 0;
			// 
			// mLabelNumber
			// 
			this.mLabelNumber.Font = new System.Drawing.Font("Arial", 7F);
			this.mLabelNumber.Location = new System.Drawing.Point(0, 0);
			this.mLabelNumber.Name = "mLabelNumber";
			this.mLabelNumber.Size = new System.Drawing.Size(20, 24);
			this.mLabelNumber.TabIndex = 0;
			this.mLabelNumber.Text = "0";
			this.mLabelNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// mLabelText
			// 
			this.mLabelText.Cursor = System.Windows.Forms.Cursors.Hand;
			this.mLabelText.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.mLabelText.Location = new System.Drawing.Point(20, 0);
			this.mLabelText.Name = "mLabelText";
			this.mLabelText.Size = new System.Drawing.Size(58, 24);
			this.mLabelText.TabIndex = 0;
			this.mLabelText.Text = "Text";
			this.mLabelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.mLabelText.DoubleClick += new System.EventHandler(this.OnLabelDblClick);
			// 
			// KeyLabel
			// 
			this.Controls.Add(this.mPanelBorder);
			this.Name = "KeyLabel";
			this.Size = new System.Drawing.Size(96, 40);
			this.mPanelBorder.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Refresh the Layout of this control.
		/// </summary>
		protected void RefreshLayout()
		{
			if (mLayout == LayoutAlign.Left)
			{
				mLabelText.TextAlign = ContentAlignment.MiddleLeft;
				// The number shows when numbering is on, or when the override is on and the key
				// has no text, so an empty key still shows its number.
				if (mIsNumbered || ( mIsOverrideNumbered && (mValText.Length == 0)) )
				{
					mLabelNumber.Visible = true;
					// A 19-wide number plus 58-wide text fills 77 of the 78 pixels, with the text
					// starting at x = 19.
					mLabelNumber.Bounds = new Rectangle(0,0,19,DEFAULT_CONTROL_HEIGHT);
					mLabelText.Bounds = new Rectangle(mLabelNumber.Width, 0, 58, DEFAULT_CONTROL_HEIGHT);
				}
				else
				{
					// Without a number, the text takes the full width and is centred.
					this.mLabelText.TextAlign = ContentAlignment.MiddleCenter;
					mLabelNumber.Visible = false;
					mLabelText.Bounds = new Rectangle(0,0,DEFAULT_CONTROL_WIDTH,DEFAULT_CONTROL_HEIGHT);
				}
			}
			else if (mLayout == LayoutAlign.Right)
			{
				mLabelText.TextAlign = ContentAlignment.MiddleRight;
				if (mIsNumbered || ( mIsOverrideNumbered && (mValText.Length == 0)) )
				{
					mLabelNumber.Visible = true;
					// This mirrors the left layout: the text runs from x 0 to 58 and the number
					// starts at x = 58.
					mLabelText.Bounds = new Rectangle(0,0,58,DEFAULT_CONTROL_HEIGHT);
					mLabelNumber.Bounds = new Rectangle(mLabelText.Width, 0,19,DEFAULT_CONTROL_HEIGHT);
				}
				else
				{
					this.mLabelText.TextAlign = ContentAlignment.MiddleCenter;
					mLabelNumber.Visible = false;
					mLabelText.Bounds = new Rectangle(0,0,DEFAULT_CONTROL_WIDTH,DEFAULT_CONTROL_HEIGHT);
				}
			}
			// This must come after the bounds are set, because truncation measures against the
			// text label's current width. With the Unknown layout the bounds are left as they
			// were.
			TruncateText();
		}

		/// <summary>
		/// Truncate Text if necessary.
		/// </summary>
		protected void TruncateText()
		{
			if (mValText == null) mValText = String.Empty; // Just in case.

			// Capture graphics context.
			Graphics aGraphics = Graphics.FromHwnd(this.Handle);

			// Get height and width of ellipsis.
			SizeF ellipsisSize = aGraphics.MeasureString(ELLIPSIS, mLabelText.Font);
			// Get height and width of current string.
			SizeF textSize = aGraphics.MeasureString(mValText, mLabelText.Font);

			// Do we really need to truncate.
			if (textSize.Width > mLabelText.Width)
			{
				// This is the room left for characters once the ellipsis is reserved. Example: a
				// label 58 wide with an ellipsis 12 wide leaves 46. If the ellipsis is wider than
				// the label, the value is negative, the first character already exceeds it, and
				// only "..." is shown.
				float maxWidth = mLabelText.Width - ellipsisSize.Width;
				String newString = String.Empty;
				float newWidth = 0.0F;
				int i;

				// Dodgy heuristic - add one char at a time until limit reached then truncate.
				for (i=0; i<mValText.Length; i++)
				{
					// Each pass measures the whole prefix again, so the cost grows with the square
					// of the text length.
					newString += mValText[i].ToString();
	                newWidth = aGraphics.MeasureString(newString, mLabelText.Font).Width;
					if (newWidth > maxWidth)
					{
						break;
					}
				}
				// i is the index of the first character that made the prefix too wide, so
				// Substring(0, i) keeps only the characters that fit.
				mLabelText.Text = (mValText.Substring(0,i) + ELLIPSIS);
			}
			else
			{
				// Stick it straight in.
				mLabelText.Text = mValText;
			}

			aGraphics.Dispose();
		}

		#region Public Methods

		/// <summary>
		/// Specify State.
		/// </summary>
		/// <param name="inNumber">Key Number.</param>
		/// <param name="inText">Key Label Text.</param>
		/// <param name="inIsNumbered">Is Presented as Number ?.</param>
		public void SetState(int inNumber, String inText, bool inIsNumbered)
		{
			// The flag stops Text and Numbered from each doing a layout and truncation. One
			// RefreshLayout runs at the end instead.
			mIsBatchedUpdate = true;
			this.Number = inNumber;
			this.Text = inText;
			this.Numbered = inIsNumbered;
			mIsBatchedUpdate = false;
			RefreshLayout();
		}
		
		/// <summary>
		/// Specify State.
		/// </summary>
		/// <param name="inNumber">Key Number.</param>
		/// <param name="inText">Key Label Text.</param>
		/// <param name="inIsNumbered">Is Presented a Number ?.</param>
		/// <param name="inFore">Fore Color.</param>
		/// <param name="inBack">Back Color.</param>
		public void SetState(int inNumber, String inText, bool inIsNumbered, System.Drawing.Color inFore, System.Drawing.Color inBack)
		{
			// Colours do not change the layout, so they are set before the batch.
			this.ForeColor = inFore;
			this.BackColor = inBack;
			SetState(inNumber, inText, inIsNumbered);
		}
		
		/// <summary>
		/// Reset State.
		/// </summary>
		public void ResetState()
		{
			mIsBatchedUpdate = true;
			// Number, OverrideNumbered and Alignment keep their current values.
			this.Numbered = true;
			this.Text = String.Empty;
			this.ForeColor = System.Drawing.Color.Black;
			this.BackColor = System.Drawing.Color.Gainsboro;
			mIsBatchedUpdate = false;
			RefreshLayout();
		}
		
		/// <summary>
		/// Reset State, but preserve Key Number.
		/// </summary>
		/// <param name="inNumber">Key Number.</param>
		public void ResetState(int inNumber)
		{
			// Number never triggers a layout. ResetState below sets the flag again and does the
			// single refresh.
			mIsBatchedUpdate = true;
			this.Number = inNumber;
			mIsBatchedUpdate = false;
			ResetState();
		}
		
		/// <summary>
		/// Set Tool Tip.
		/// </summary>
		/// <param name="inToolTip">Tool Tip.</param>
		/// <param name="inCaption">Tool Tip Caption.</param>
		public void SetToolTip(System.Windows.Forms.ToolTip inToolTip, String inCaption)
		{
			// Only the text label gets the tip, so hovering over the number shows nothing.
			inToolTip.SetToolTip(this.mLabelText, inCaption);
		}
		
		/// <summary>
		/// Set Context Menu.
		/// </summary>
		/// <param name="inContextMenu">Context Menu.</param>
		public  void SetContextMenu(ContextMenu inContextMenu)
		{
			this.mLabelText.ContextMenu = inContextMenu;
		}

		/// <summary>
		/// On Label Double-Click.
		/// </summary>
		private void OnLabelDblClick(System.Object sender, System.EventArgs e)
		{
			// Only the text label raises this. The full stored text is passed, not the shortened
			// text on screen.
			if (EditRequested != null)
			{
				EditRequested(this.Number, this.Text);
			}
		}

		#endregion
	}
}
