/*
 * Lays out one slot of the key panel: a KeyLabel and a MultiStateButton side by side inside a
 * single control. Replacing Label or Button swaps the child control and re-runs the layout, which
 * waits until both children are present. Left alignment puts the button first and Right puts the
 * label first. The item is as tall as the label, with the button centred vertically.
 */
using System.Drawing;
using System.Windows.Forms;

using IpptCtrl.Buttons;
using IpptCtrl.Display;
using IpptCtrl.Text;

namespace IpptCtrl.FlexibleKey
{
    public class FKeyGroupItem : BaseUserControl
    {
        #region Private Constants
        private const int FKEYGROUP_HORIZONTAL_SPACING = 2;
        #endregion

        #region Private Properties
        private FKeyGroupAlignment mAlignment = FKeyGroupAlignment.Left;

        /// <summary>
        /// Layout needs both children; RefreshLayout returns early while either one is missing.
        /// </summary>
        private KeyLabel mLabel;
        private BaseButton mButton;

        /// <summary>
        /// Null is ignored. A previous label is removed from Controls, not disposed, before the new
        /// one is added and laid out.
        /// </summary>
        public KeyLabel Label
        {
            get { return mLabel; }
            set
            {
                if (value != null)
                {
                    if (mLabel != null)
                    {
                        Controls.Remove(mLabel);
                    }
                    mLabel = value;
                    Controls.Add(mLabel);
                    RefreshLayout();
                }
            }
        }
        public MultiStateButton Button
        {
            // The setter accepts only MultiStateButton, so this cast holds for any button set
            // through it.
            get { return (MultiStateButton)mButton; }
            set
            {
                if (value != null)
                {
                    if (mButton != null)
                    {
                        Controls.Remove(mButton);
                    }
                    mButton = value;
                    Controls.Add(mButton);
                    RefreshLayout();
                }
            }
        }

        public enum FKeyGroupAlignment
        {
            Unknown, Left, Right
        }
        public FKeyGroupAlignment Alignment
        {
            get { return mAlignment; }
            set
            {
                // Unknown and the current value are ignored, so a constructor call with Left keeps
                // the default without a relayout, which is harmless before the children exist.
                if (value != mAlignment && value != FKeyGroupAlignment.Unknown)
                {
                    mAlignment = value;
                    RefreshLayout();
                }
            }
        }
        #endregion

        #region Constructor and Init Functions
        public FKeyGroupItem(FKeyGroupAlignment inAlignment)
        {
            Alignment = inAlignment;
        }
        #endregion

        #region Class Members
        protected void RefreshLayout()
        {
            if (mButton == null || mLabel == null)
            {
                return;
            }
            // Example: with a 100x30 label and a 20x16 button, the item is 122x30 and the button
            // sits at y = (30 - 16) >> 1 = 7; with Left alignment the label starts at x = 22.
            Size = new System.Drawing.Size(mLabel.Width + mButton.Width + FKEYGROUP_HORIZONTAL_SPACING,
                mLabel.Height);
            if (Alignment == FKeyGroupAlignment.Left)
            {
                mButton.Location = new Point(0, (mLabel.Height - mButton.Height) >> 1);
                mLabel.Location = new Point(mButton.Width + FKEYGROUP_HORIZONTAL_SPACING, 0);
            }
            else
            {
                mLabel.Location = new Point(0, 0);
                mButton.Location = new Point(mLabel.Width + FKEYGROUP_HORIZONTAL_SPACING,
                    (mLabel.Height - mButton.Height) >> 1);
            }
        }
        #endregion
    }
}
