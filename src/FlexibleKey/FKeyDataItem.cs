/*
 * Holds the data of one flexible key (labels, number, PBX flag, numbering, colors and LED state)
 * and notifies listeners through DataItemChanged, passing the key number. Each notifying setter
 * raises the event only when a handler is attached, the key number is not -1 and batching is off.
 * LED color and mode never notify on their own. SetLEDBlinkStart and SetLEDBlinkStop set them
 * first and then set IsLEDBlink, whose notification carries the new color and mode together.
 */
using IpptCtrl.Buttons;
using System.Drawing;

namespace IpptCtrl.FlexibleKey
{
    /// <summary>
    /// this class holds the data of a flexible key
    /// </summary>
    public class FKeyDataItem
    {
        /// <summary>
        /// Delegate event for notification that key data changed
        /// </summary>
        public delegate void DataItemChangedHandler(int inKeyNumber);

        /// <summary>
        /// notification that key data changed
        /// </summary>
        public event DataItemChangedHandler DataItemChanged;

        #region Properties
        /// <summary>
        /// Gets/Sets the key label
        /// </summary>
        public string Label
        {
            get { return mKeyLabel; }
            set
            {
                // String != compares text, so assigning an equal label stores nothing new and
                // raises no event.
                if (value != mKeyLabel)
                {
                    mKeyLabel = value;
                    // The event needs a number other than -1, so a fresh item (number -1) stays
                    // silent until Number is assigned.
                    if (DataItemChanged != null && mKeyNumber != -1 && !mIsBatchedUpdated)
                    {
                        DataItemChanged(mKeyNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the key label from PBX
        /// </summary>
        public string LabelPbx
        {
            get { return mKeyLabelPbx; }
            set
            {
                if (value != mKeyLabelPbx)
                {
                    mKeyLabelPbx = value;
                    if (DataItemChanged != null && mKeyNumber != -1 && !mIsBatchedUpdated)
                    {
                        DataItemChanged(mKeyNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the key number
        /// </summary>
        public int Number
        {
            get { return mKeyNumber; }
            set
            {
                if (value != mKeyNumber)
                {
                    // The -1 check runs after assignment: changing Number from 3 to -1 stores -1
                    // silently, while changing it from -1 to 5 raises DataItemChanged(5).
                    mKeyNumber = value;
                    if (DataItemChanged != null && mKeyNumber != -1 && !mIsBatchedUpdated)
                    {
                        DataItemChanged(mKeyNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the data is retrieved from the pbx
        /// </summary>
        public bool IsDataFromPbx
        {
            get { return mIsDataFromPbx; }
            set
            {
                if (value != mIsDataFromPbx)
                {
                    mIsDataFromPbx = value;
                    if (DataItemChanged != null && mKeyNumber != -1 && !mIsBatchedUpdated)
                    {
                        DataItemChanged(mKeyNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the key is numbered
        /// </summary>
        public bool IsNumbered
        {
            get { return mIsNumbered; }
            set
            {
                if (value != mIsNumbered)
                {
                    mIsNumbered = value;
                    if (DataItemChanged != null && mKeyNumber != -1 && !mIsBatchedUpdated)
                    {
                        DataItemChanged(mKeyNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the fore color of the button
        /// </summary>
        public Color ForeColor
        {
            get { return mForeColor; }
            set
            {
                // Color equality also compares how the color was made, so swapping Color.Black for
                // the same ARGB value from Color.FromArgb counts as a change and raises the event.
                if (value != mForeColor)
                {
                    mForeColor = value;
                    if (DataItemChanged != null && mKeyNumber != -1 && !mIsBatchedUpdated)
                    {
                        DataItemChanged(mKeyNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the background color of the button
        /// </summary>
        public Color BackColor
        {
            get { return mBackColor; }
            set
            {
                if (value != mBackColor)
                {
                    mBackColor = value;
                    if (DataItemChanged != null && mKeyNumber != -1 && !mIsBatchedUpdated)
                    {
                        DataItemChanged(mKeyNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the LED status
        /// </summary>
        public bool IsLEDBlink
        {
            get { return mIsLEDBlink; }
            set
            {
                // There is no equality check here, so every assignment notifies, even one that
                // leaves the value unchanged; the blink methods rely on this to publish color and
                // mode changes.
                mIsLEDBlink = value;
                if (DataItemChanged != null && mKeyNumber != -1 && !mIsBatchedUpdated)
                {
                    DataItemChanged(mKeyNumber);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the LED color
        /// </summary>
        public MultiStateButton.ELedColors LEDColor
        {
            get { return mLEDColor; }
            set
            {
                // Only stores the color; listeners learn of it only through a later notifying
                // setter such as IsLEDBlink.
                if (value != mLEDColor)
                {
                    mLEDColor = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the LED mode (FAST, SLOW, CONSTANT)
        /// </summary>
        public MultiStateButton.EBlinkModes LEDMode
        {
            get { return mLEDMode; }
            set
            {
                // Like LEDColor, a mode change raises no event by itself.
                if (value != mLEDMode)
                {
                    mLEDMode = value;
                }
            }
        }

        /// <summary>
        /// While true, every notifying setter stays silent. Clearing it raises nothing and replays
        /// no missed changes, so the caller has to refresh the key itself after a batch.
        /// </summary>
        public bool IsBatchedUpdated
        {
            get { return mIsBatchedUpdated; }
            set { mIsBatchedUpdated = value; }
        }

        #endregion
        /// <summary>
        /// Sets the LED status on
        /// </summary>
        public void SetLEDBlinkStart(MultiStateButton.ELedColors inColor, MultiStateButton.EBlinkModes inMode)
        {
            // Color and mode are stored before IsLEDBlink, because only the IsLEDBlink setter
            // notifies and listeners should read the new values.
            LEDColor = inColor;
            LEDMode = inMode;
            IsLEDBlink = true;
        }

        /// <summary>
        /// Stop the LED blink
        /// </summary>
        public void SetLEDBlinkStop(MultiStateButton.ELedColors inColor)
        {
            // The blink mode is left as it was; only the color and the blink flag change, and the
            // IsLEDBlink assignment raises the notification.
            LEDColor = inColor;
            IsLEDBlink = false;
        }

        #region private members
        protected string mKeyLabel = string.Empty;
        protected string mKeyLabelPbx = string.Empty;
        /// <summary>
        /// -1 marks a key without a number and turns off every notification.
        /// </summary>
        protected int mKeyNumber = -1;
        protected bool mIsDataFromPbx = false;
        /// <summary>
        /// New keys start numbered, in black on gainsboro, with no LED color and a constant LED
        /// mode.
        /// </summary>
        protected bool mIsNumbered = true;
        protected Color mForeColor = Color.Black;
        protected Color mBackColor = Color.Gainsboro;
        protected bool mIsLEDBlink = false;
        protected MultiStateButton.ELedColors mLEDColor = MultiStateButton.ELedColors.LED_NONE;
        protected MultiStateButton.EBlinkModes mLEDMode = MultiStateButton.EBlinkModes.MODE_CONSTANT;
        /// <summary>
        /// Starts false, so changes notify right away unless a caller turns batching on.
        /// </summary>
        protected bool mIsBatchedUpdated = false;
        #endregion
    }
}
