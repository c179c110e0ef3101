/*
 * Draws a two-column panel of 24 key slots, each a label beside a multi-state button, over an
 * array of data items that holds 24 entries for NT136 and 48 for any other known product type.
 * Setting ProductType rebuilds everything through Initialize and SetupObjects; until then no slots
 * or data items exist. Data enters through SetData, SetDataPbx and the edit dialog, and changes
 * reach OnDataItemChanged, which refreshes the slot showing that item and raises DataUpdated. The
 * page switch button maps the slots onto the next run of 24 items, and the control's Region is cut
 * down to the union of the slot labels, the slot buttons and the page controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using IpptCtrl.Buttons;
using IpptCtrl.Display;
using IpptCtrl.Text;
using IpptCtrl.Forms;

namespace IpptCtrl.FlexibleKey
{
    public class FKeyGroup : BaseUserControl
    {
        #region Private Constants
        /// <summary>
        /// Item counts per product type: NT136 fits on one page of FKEY_DISPLAY_KEYS, while the
        /// other type needs two pages.
        /// </summary>
        private const int FKEY_NT136_KEYS = 24;
        private const int FKEY_NT366_KEYS = 48;
        /// <summary>
        /// Must equal FKEY_COLUMNS * FKEY_ROWS, because SetupObjects puts half the slots in each
        /// column and sizes the control from FKEY_ROWS.
        /// </summary>
        private const int FKEY_DISPLAY_KEYS = 24;
        private const int FKEY_COLUMNS = 2;
        private const int FKEY_ROWS = 12;
        /// <summary>
        /// ToolTip timings in milliseconds, applied once in InitializeCustomComponents.
        /// </summary>
        private const int AUTOMATICDELAY = 200;
        private const int AUTOPOPDELAY = 5000;
        private const int INITIALDELAY = 200;
        private const int RESHOWDELAY = 40;
        #endregion

        #region Private Properties
        /// <summary>
        /// Starts as Unknown. The ProductType setter ignores Unknown, so once the slots are built
        /// the control never goes back to having none.
        /// </summary>
        private FKeyProductType mProductType = FKeyProductType.Unknown;
        /// <summary>
        /// The slots on screen, FKEY_DISPLAY_KEYS long once initialized; slot i shows key i + 1
        /// until a page switch renumbers it.
        /// </summary>
        private FKeyGroupItem[] mKeyList = null;
        /// <summary>
        /// Data for every key across all pages, indexed by key number - 1.
        /// </summary>
        private FKeyDataItem[] mItemList = null;

        private ToolTip mToolTip = null;
        private ContextMenu mContextMenu = null;
        private MenuItem mContextMenu_Edit = null;
        private MenuItem mContextMenu_Delete = null;
        /// <summary>
        /// Recreated for each product type and given the captions stored by SetConfigForm.
        /// </summary>
        private FKeyConfigBaseForm mConfigDialog = null;
        private MultiStateControl mPageIndicator = null;
        private StandardButton mPageSwitchButton = null;
        private FKeyPageController mPageController = null;

        /// <summary>
        /// A slot index, not an item index, chosen by the last context menu popup or ViewEditWind;
        /// it is -1 when the popup matched no slot.
        /// </summary>
        private int mSelectedLabel = 0;
        /// <summary>
        /// Array bounds cached by Initialize: slots 0-23, items 0-23 or 0-47. The public methods
        /// check their index arguments against the item bounds.
        /// </summary>
        private int mKeyIndexMin = 0;
        private int mKeyIndexMax = 0;
        private int mItemIndexMin = 0;
        private int mItemIndexMax = 0;
        #endregion

        #region Public Properties
        public FKeyProductType ProductType
        {
            get { return mProductType; }
            set
            {
                // Setting the current type again does not rebuild and Unknown is ignored, so the
                // existing slots and data stay in place.
                if (value != mProductType && value != FKeyProductType.Unknown)
                {
                    mProductType = value;
                    Initialize();
                }
            }
        }
        public uint MaxKeyCount
        {
            // Gives 24 or 48 depending on the type. The controller is created only by Initialize,
            // so ProductType must be set before this is read.
            get { return mPageController.ItemsMax; }
        }

        private int KeyIndexMin
        {
            get { return mKeyIndexMin; }
            set { mKeyIndexMin = value; }
        }
        private int KeyIndexMax
        {
            get { return mKeyIndexMax; }
            set { mKeyIndexMax = value; }
        }
        private int ItemIndexMin
        {
            get { return mItemIndexMin; }
            set { mItemIndexMin = value; }
        }
        private int ItemIndexMax
        {
            get { return mItemIndexMax; }
            set { mItemIndexMax = value; }
        }

        /// <summary>
        /// Caption and message of the Yes/No box shown before a user label is cleared; they are set
        /// by SetMessageText.
        /// </summary>
        private string mTextDeleteCaption = String.Empty;
        private string mTextDeleteMessage = String.Empty;

        /// <summary>
        /// Dialog captions are kept here so that a dialog built later by Initialize gets the same
        /// texts as the current one.
        /// </summary>
        private string mTextConfigTitle = String.Empty;
        private string mTextLabelUser = String.Empty;
        private string mTextKeyNumber = String.Empty;
        private string mTextForeColor = String.Empty;
        private string mTextBackColor = String.Empty;
        private string mTextLabelPbx = String.Empty;
        private string mTextOK = String.Empty;
        private string mTextCancel = String.Empty;

        /// <summary>
        /// True only while the edit dialog runs modally inside OnEditRequested.
        /// </summary>
        protected bool mIsConfigShow = false;
        public bool IsConfigShow
        {
            get { return mIsConfigShow; }
        }

        /// <summary>
        /// inItemIndex is the zero-based item index, not the 1-based key number.
        /// </summary>
        public delegate void DataUpdateHandler(int inItemIndex, FKeyDataItem inDataItem);
        public event DataUpdateHandler DataUpdated;
        /// <summary>
        /// Handlers receive the zero-based item index of the clicked key, which is 24 or more on
        /// the second page.
        /// </summary>
        public delegate void FKeyClickHandler(int inItemIndex);
        public event FKeyClickHandler FKeyClicked;
        /// <summary>
        /// Raised after the slots have been remapped to the next page.
        /// </summary>
        public delegate void PageClickHandler();
        public event PageClickHandler PageClicked;
        #endregion

        #region Constructor and Dispose
        /// <summary>
        /// Builds only the tooltip, the context menu and the page controls; the slots appear once
        /// ProductType is set.
        /// </summary>
        public FKeyGroup()
        {
            InitializeCustomComponents();
        }

        /// <summary>
        /// The region, context menu, tooltip and config dialog are not children in Controls, so they
        /// are released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Region != null)
                {
                    Region.Dispose();
                    Region = null;
                }
                if (mContextMenu != null)
                {
                    mContextMenu.Dispose();
                    mContextMenu = null;
                }
                if (mToolTip != null)
                {
                    mToolTip.Dispose();
                    mToolTip = null;
                }
                if (mConfigDialog != null)
                {
                    mConfigDialog.Dispose();
                    mConfigDialog = null;
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Object Class Functions
        protected void InitializeCustomComponents()
        {
            // ToolTip
            mToolTip = new ToolTip();
            mToolTip.AutomaticDelay = AUTOMATICDELAY;
            mToolTip.AutoPopDelay = AUTOPOPDELAY;
            mToolTip.InitialDelay = INITIALDELAY;
            mToolTip.ReshowDelay = RESHOWDELAY;

            // Menu and Menu Item
            mContextMenu = new ContextMenu();
            mContextMenu_Edit = new MenuItem();
            mContextMenu_Delete = new MenuItem();
            // object - parent setup
            mContextMenu.MenuItems.Add(mContextMenu_Edit);
            mContextMenu.MenuItems.Add(mContextMenu_Delete);
            // context menu - popup and setup
            mContextMenu.Popup += new EventHandler(this.OnContextMenuPopup);
            // - edit
            mContextMenu_Edit.DefaultItem = true;
            mContextMenu_Edit.Index = 0;
            mContextMenu_Edit.Text = "Edit"; // preset text
            mContextMenu_Edit.Click += new EventHandler(this.OnContextMenuEditClick);
            // - delete
            mContextMenu_Delete.Enabled = false;
            mContextMenu_Delete.Index = 1;
            mContextMenu_Delete.Text = "Delete";
            mContextMenu_Delete.Click += new EventHandler(this.OnContextMenuDeleteClick);

            // Page Indicator
            String[] indicatorFiles = new String[] { "page_00.png", "page_01.png", "page_02.png" };
            // The indicator and the page switch button are created only once. Initialize clears
            // Controls, but SetupObjects adds both back, so they survive type changes.
            mPageIndicator = new MultiStateControl(indicatorFiles, 1, 0);

            // Page Switch Button
            mPageSwitchButton = new StandardButton("page_normal.png", null,
                "page_down.png", "page_disable.png");
            mPageSwitchButton.Click += new EventHandler(this.OnPageSwitchButtonClick);
        }

        protected void Initialize()
        {
            // The slots and dialog of the previous type are released; the page controls are reused.
            if (mKeyList != null)
            {
                // Controls.Clear below removes controls without disposing them, so the old slots
                // and dialog are disposed here. mConfigDialog exists whenever mKeyList does,
                // because Initialize creates both together.
                foreach (FKeyGroupItem item in mKeyList)
                {
                    item.Dispose();
                }
                mConfigDialog.Dispose();
            }
            Controls.Clear();
            // A new controller starts on page 0, so after a type change the slots show keys 1-24.
            mPageController = new FKeyPageController();
            mKeyList = new FKeyGroupItem[FKEY_DISPLAY_KEYS];

            // Any type other than NT136 takes the 48-key branch with paging enabled. NT136 has a
            // single page, so its switch button and indicator are disabled.
            switch (ProductType)
            {
                case FKeyProductType.NT136:
                    mItemList = new FKeyDataItem[FKEY_NT136_KEYS];
                    mConfigDialog = new FKeyConfigNT136();
                    mPageController.ItemsMax = FKEY_NT136_KEYS;
                    mPageController.ItemsPerPage = FKEY_DISPLAY_KEYS;
                    mPageSwitchButton.Enabled = false;
                    mPageIndicator.Enabled = false;
                    break;
                default:
                    mItemList = new FKeyDataItem[FKEY_NT366_KEYS];
                    mConfigDialog = new FKeyConfigNT366();
                    mPageController.ItemsMax = FKEY_NT366_KEYS;
                    mPageController.ItemsPerPage = FKEY_DISPLAY_KEYS;
                    mPageSwitchButton.Enabled = true;
                    mPageIndicator.Enabled = true;
                    break;
            }

            mConfigDialog.FormTitle = mTextConfigTitle;
            mConfigDialog.SetConfigForm(mTextLabelUser, mTextKeyNumber,
                mTextForeColor, mTextBackColor, mTextLabelPbx, mTextOK, mTextCancel);

            // The bounds must be set before SetupObjects runs, because it loops over the item
            // range.
            KeyIndexMin = mKeyList.GetLowerBound(0);
            KeyIndexMax = mKeyList.GetUpperBound(0);
            ItemIndexMin = mItemList.GetLowerBound(0);
            ItemIndexMax = mItemList.GetUpperBound(0);
            SetupObjects();
        }

        /// <summary>
        /// Requires Initialize to have made the controller and both arrays. It builds the slots and
        /// fresh data items, places the page controls below the twelfth row and sizes the control.
        /// The Region is rebuilt from empty, so the control's visible area covers only the slots
        /// and the page controls.
        /// </summary>
        protected void SetupObjects()
        {
            if (mPageController == null || mKeyList == null || mItemList == null)
            {
                throw new Exception("FKeyGroup not initialized. Object setup aborted.");
            }

            // MakeEmpty drops a region left over from a previous type before the slot rectangles
            // are unioned in.
            if (Region == null)
            {
                Region = new Region();
            }
            Region.MakeEmpty();

            int keyCount = mKeyList.Length;
            // With 24 slots this is 12: slots 0-11 go to the left column and slots 12-23 to the
            // right.
            int halfCount = keyCount >> 1;

            int leftCounter = 0;
            int rightCounter = 0;

            // Walking from the last slot down fills each column from the top. In the left column,
            // slot 11 (key 12) is at the top and slot 0 (key 1) at the bottom; in the right
            // column, key 24 is at the top and key 13 at the bottom.
            for (int i = keyCount - 1; i >= 0; --i)
            {
                // Slots below halfCount are left-aligned items in column 0, and the right column
                // starts at x = Width - 1. Each row steps down by Height - 1, so neighbouring
                // slots share a one-pixel edge: with a 30-pixel slot, the third row from the top
                // starts at y = 2 * 29 = 58.
                if (i < halfCount)
                {
                    // setup left FKey group items
                    mKeyList[i] = new FKeyGroupItem(FKeyGroupItem.FKeyGroupAlignment.Left);

                    // - setup FKeyGroupItem's label
                    mKeyList[i].Label = new KeyLabel(KeyLabel.LayoutAlign.Left);
                    // - setup FKeyGroupItem's button
                    mKeyList[i].Button = new MultiStateButton("rect_right_up_inactive.png", null,
                        "rect_right_down_inactive.png", null);
                    mKeyList[i].Button.SetGreenStates("rect_right_up_green.png", null,
                        "rect_right_down_green.png");
                    mKeyList[i].Button.SetRedStates("rect_right_up_red.png", null,
                        "rect_right_down_red.png");
                    // - set location
                    mKeyList[i].Location = new Point(0, leftCounter * (mKeyList[i].Height - 1));
                    ++leftCounter;
                }
                else
                {
                    // setup right FKey group items
                    mKeyList[i] = new FKeyGroupItem(FKeyGroupItem.FKeyGroupAlignment.Right);

                    // - setup FKeyGroupItem's label
                    mKeyList[i].Label = new KeyLabel(KeyLabel.LayoutAlign.Right);
                    // - setup FKeyGroupItem's button
                    mKeyList[i].Button = new MultiStateButton("rect_left_up_inactive.png", null,
                        "rect_left_down_inactive.png", null);
                    mKeyList[i].Button.SetGreenStates("rect_left_up_green.png", null,
                        "rect_left_down_green.png");
                    mKeyList[i].Button.SetRedStates("rect_left_up_red.png", null,
                        "rect_left_down_red.png");
                    // - set location
                    mKeyList[i].Location = new Point(mKeyList[i].Width - 1, rightCounter * (mKeyList[i].Height - 1));
                    ++rightCounter;
                }

                // setup FKeyGroupItem's label
                mKeyList[i].Label.Number = i + 1;
                // Every slot's label, button and context menu feed the shared handlers, which find
                // the slot by comparing against mKeyList.
                mKeyList[i].Label.EditRequested += new KeyLabel.EditRequestedHandler(this.OnEditRequested);
                // - assign context menu to label
                mKeyList[i].Label.SetContextMenu(mContextMenu);
                // - setup FKeyGroupItem's button
                mKeyList[i].Button.MouseDown += new MouseEventHandler(this.OnButtonMouseDown);

                // main layout - add object
                Controls.Add(mKeyList[i]);
                // Called only after the slot is placed and added, because the region rectangles
                // use its Location.
                GenerateKeyItemRegion(i);
            }

            // New data items start empty with Number = index + 1. Their DataItemChanged events go
            // to OnDataItemChanged, so later changes to an item refresh the panel.
            for (int i = ItemIndexMin; i <= ItemIndexMax; ++i)
            {
                mItemList[i] = new FKeyDataItem();
                mItemList[i].DataItemChanged += new FKeyDataItem.DataItemChangedHandler(this.OnDataItemChanged);
                mItemList[i].Number = i + 1;
            }

            // setup page switch button
            mPageSwitchButton.Location = new Point(mKeyList[0].Label.Left + 14,
                mKeyList[0].Height * FKEY_ROWS - (FKEY_ROWS - 1) + 5);
            // Twelve rows that overlap by one pixel are Height * 12 - 11 tall. The page controls
            // sit a few pixels below that, offset from the left edge of slot 0's label.
            mPageIndicator.Location = new Point(mKeyList[0].Label.Left - 1,
                mKeyList[0].Height * FKEY_ROWS - (FKEY_ROWS - 1) + 8);
            // State 1 marks the first page; OnPageSwitchButtonClick later sets it to current page
            // + 1.
            mPageIndicator.State = 1;

            // configuration panel layout - add object
            Controls.Add(mPageSwitchButton);
            Controls.Add(mPageIndicator);
            // Runs after both page controls are added, so their bounds and Visible flags are
            // final.
            GeneratePageSwitchRegion();

            // setup self size
            Size = new Size(mKeyList[0].Width * FKEY_COLUMNS - 1,
                mKeyList[0].Height * FKEY_ROWS - (FKEY_ROWS - 1) + mPageSwitchButton.Height + 5);
        }

        /// <summary>
        /// inNumber is the zero-based item index, despite its name, and values outside the item
        /// range are ignored. For NT136, IsDataFromPbx is forced to false, so the slot shows the
        /// user label. The refresh is triggered with the 1-based Number: for example, inNumber 5
        /// updates key 6.
        /// </summary>
        public void SetData(int inNumber, String inLabel, Boolean inFromPbx, Boolean inNumbered, Color inFore, Color inBack)
        {
            if (inNumber < ItemIndexMin || inNumber > ItemIndexMax)
            {
                return;
            }
            mItemList[inNumber].IsBatchedUpdated = true;
            mItemList[inNumber].Number = inNumber + 1;
            mItemList[inNumber].Label = inLabel;
            mItemList[inNumber].IsNumbered = inNumbered;
            mItemList[inNumber].ForeColor = inFore;
            mItemList[inNumber].BackColor = inBack;
            mItemList[inNumber].IsBatchedUpdated = false;

            if (ProductType == FKeyProductType.NT136)
            {
                mItemList[inNumber].IsDataFromPbx = false;
            }
            else
            {
                mItemList[inNumber].IsDataFromPbx = inFromPbx;
            }
            OnDataItemChanged(mItemList[inNumber].Number);
        }
        /// <summary>
        /// Null is ignored; the item's 1-based Number gives the index, Number - 1.
        /// </summary>
        public void SetData(FKeyDataItem inDataItem)
        {
            if (inDataItem == null)
            {
                return;
            }
            SetData(inDataItem.Number - 1, inDataItem.Label, inDataItem.IsDataFromPbx,
                inDataItem.IsNumbered, inDataItem.ForeColor, inDataItem.BackColor);
        }
        /// <summary>
        /// Each element goes through the single-item overload, so null elements and items whose
        /// Number is out of range are skipped.
        /// </summary>
        public void SetData(FKeyDataItem[] inDataSet)
        {
            if (inDataSet == null)
            {
                return;
            }
            for (int i = inDataSet.GetLowerBound(0); i <= inDataSet.GetUpperBound(0); ++i)
            {
                SetData(inDataSet[i]);
            }
        }
        /// <summary>
        /// Stores the PBX label for zero-based item inNumber; the slot shows it only while the
        /// item's IsDataFromPbx is set.
        /// </summary>
        public void SetDataPbx(int inNumber, String inLabelPbx)
        {
            if (inNumber < ItemIndexMin || inNumber > ItemIndexMax)
            {
                return;
            }
            mItemList[inNumber].IsBatchedUpdated = true;
            mItemList[inNumber].Number = inNumber + 1;
            mItemList[inNumber].LabelPbx = inLabelPbx;
            mItemList[inNumber].IsBatchedUpdated = false;

            OnDataItemChanged(mItemList[inNumber].Number);
        }

        /// <summary>
        /// The texts are stored and pushed to the current dialog, if there is one. Initialize
        /// applies them to each new dialog, so this can be called before or after ProductType is
        /// set.
        /// </summary>
        public void SetConfigForm(String inTitle, String inLabelUser,
            String inKeyNumber, String inForeColor, String inBackColor, String inLabelPbx,
            String inOK, String inCancel)
        {
            mTextConfigTitle = inTitle;
            mTextLabelUser = inLabelUser;
            mTextKeyNumber = inKeyNumber;
            mTextForeColor = inForeColor;
            mTextBackColor = inBackColor;
            mTextLabelPbx = inLabelPbx;
            mTextOK = inOK;
            mTextCancel = inCancel;
            if (mConfigDialog != null)
            {
                mConfigDialog.FormTitle = mTextConfigTitle;
                mConfigDialog.SetConfigForm(mTextLabelUser, mTextKeyNumber,
                    mTextForeColor, mTextBackColor, mTextLabelPbx, mTextOK, mTextCancel);
            }
        }

        public void SetToolTipPage(String inToolTip)
        {
            mToolTip.SetToolTip(mPageSwitchButton, inToolTip);
        }

        /// <summary>
        /// Used by both delete paths: the context menu and ViewEditWind state 2.
        /// </summary>
        public void SetMessageText(String inCaption, String inMessage)
        {
            mTextDeleteCaption = inCaption;
            mTextDeleteMessage = inMessage;
        }

        public void SetContextText(String inEdit, String inDelete)
        {
            mContextMenu_Edit.Text = inEdit;
            mContextMenu_Delete.Text = inDelete;
        }

        /// <summary>
        /// inNumber is a slot index here. The label and button bounds are relative to the slot, so
        /// the slot's own offset is added to turn them into control coordinates before they are
        /// unioned into Region.
        /// </summary>
        public void GenerateKeyItemRegion(int inNumber)
        {
            int groupLeft = mKeyList[inNumber].Left;
            int groupTop = mKeyList[inNumber].Top;
            KeyLabel itemLabel = mKeyList[inNumber].Label;
            Rectangle labelRect = new Rectangle(itemLabel.Left + groupLeft, itemLabel.Top + groupTop,
                itemLabel.Width, itemLabel.Height);
            Region.Union(labelRect);

            MultiStateButton itemButton = mKeyList[inNumber].Button;
            Rectangle buttonRect = new Rectangle(itemButton.Left + groupLeft, itemButton.Top + groupTop,
                itemButton.Width, itemButton.Height);
            Region.Union(buttonRect);
        }

        public void GeneratePageSwitchRegion()
        {
            // Builds the result on a clone: visible page controls are added and hidden ones are
            // excluded, and the result then replaces Region.
            Region tempRegion = Region.Clone();

            Rectangle pageSwitchRect = new Rectangle(mPageSwitchButton.Left, mPageSwitchButton.Top,
                mPageSwitchButton.Width, mPageSwitchButton.Height);
            if (mPageSwitchButton.Visible)
            {
                tempRegion.Union(pageSwitchRect);
            }
            else
            {
                tempRegion.Exclude(pageSwitchRect);
            }

            Rectangle pageIndicatorRect = new Rectangle(mPageIndicator.Left, mPageIndicator.Top,
                mPageIndicator.Width, mPageIndicator.Height);
            if (mPageIndicator.Visible)
            {
                tempRegion.Union(pageIndicatorRect);
            }
            else
            {
                tempRegion.Exclude(pageIndicatorRect);
            }

            Region = tempRegion;
        }

        /// <summary>
        /// inNumber is a zero-based item index. The blink state is stored on the data item rather
        /// than the slot, so it follows the item across pages when UpdateKeyLabel copies it to a
        /// slot.
        /// </summary>
        public void SetButtonStartBlink(int inNumber, MultiStateButton.ELedColors inColor,
            MultiStateButton.EBlinkModes inMode)
        {
            if (inNumber < ItemIndexMin || inNumber > ItemIndexMax)
            {
                return;
            }
            mItemList[inNumber].SetLEDBlinkStart(inColor, inMode);
        }

        public void SetButtonStopBlink(int inNumber, MultiStateButton.ELedColors inColor)
        {
            if (inNumber < ItemIndexMin || inNumber > ItemIndexMax)
            {
                return;
            }
            mItemList[inNumber].SetLEDBlinkStop(inColor);
        }
        #endregion

        #region Event Functions
        /// <summary>
        /// Copies one item's number, flags, colours, text and blink state into one slot, and
        /// returns without effect if either index is out of range. The text is LabelPbx when the
        /// item is marked as PBX data and the user Label otherwise; the tooltip repeats that text.
        /// </summary>
        private void UpdateKeyLabel(int inKeyListIndex, int inItemListIndex)
        {
            if (inKeyListIndex < KeyIndexMin || inKeyListIndex > KeyIndexMax)
            {
                return;
            }
            if (inItemListIndex < ItemIndexMin || inItemListIndex > ItemIndexMax)
            {
                return;
            }
            mKeyList[inKeyListIndex].Label.Number = mItemList[inItemListIndex].Number;
            mKeyList[inKeyListIndex].Label.Numbered = mItemList[inItemListIndex].IsNumbered;
            mKeyList[inKeyListIndex].Label.ForeColor = mItemList[inItemListIndex].ForeColor;
            mKeyList[inKeyListIndex].Label.BackColor = mItemList[inItemListIndex].BackColor;
            if (mItemList[inItemListIndex].IsDataFromPbx)
            {
                mKeyList[inKeyListIndex].Label.Text = mItemList[inItemListIndex].LabelPbx;
            }
            else
            {
                mKeyList[inKeyListIndex].Label.Text = mItemList[inItemListIndex].Label;
            }
            if (mItemList[inItemListIndex].IsLEDBlink)
            {
                mKeyList[inKeyListIndex].Button.StartBlink(mItemList[inItemListIndex].LEDColor,
                    mItemList[inItemListIndex].LEDMode);
            }
            else
            {
                mKeyList[inKeyListIndex].Button.StopBlink(mItemList[inItemListIndex].LEDColor);
            }

            mKeyList[inKeyListIndex].Label.SetToolTip(mToolTip, mKeyList[inKeyListIndex].Label.Text);
        }

        /// <summary>
        /// inKeyNumber is 1-based and must name an existing item, since it indexes mItemList. The
        /// first and last slot numbers bound the keys on the current page (25-48 on the second page
        /// of 48), so off-page keys skip the slot search. DataUpdated is raised for off-page keys
        /// too.
        /// </summary>
        private void OnDataItemChanged(int inKeyNumber)
        {
            if (inKeyNumber >= mKeyList[KeyIndexMin].Label.Number
                && inKeyNumber <= mKeyList[KeyIndexMax].Label.Number)
            {
                for (int i = KeyIndexMin; i <= KeyIndexMax; ++i)
                {
                    // Slots are matched by key number rather than position, so this finds the
                    // right slot on either page.
                    if (mKeyList[i].Label.Number == inKeyNumber)
                    {
                        // update an on-panel key label since the data item is changed
                        UpdateKeyLabel(i, inKeyNumber - 1);
                        break;
                    }
                }
            }
            if (DataUpdated != null)
            {
                DataUpdated(inKeyNumber - 1, mItemList[inKeyNumber - 1]);
            }
        }

        /// <summary>
        /// inKeyNumber is 1-based, and inKeyLabel is not read. The dialog is loaded from the item,
        /// owned by and centred on the parent form when there is one, and shown modally. Only OK
        /// writes the values back and refreshes the item, and the ownership is removed in either
        /// case.
        /// </summary>
        private void OnEditRequested(int inKeyNumber, string inKeyLabel)
        {
            int index = inKeyNumber - 1;
            if (index < ItemIndexMin || index > ItemIndexMax)
            {
                return;
            }

            mConfigDialog.UserBackColor = mItemList[index].BackColor;
            mConfigDialog.UserForeColor = mItemList[index].ForeColor;
            mConfigDialog.UserLabelFromPbx = mItemList[index].IsDataFromPbx;
            mConfigDialog.UserNumber = mItemList[index].Number;
            mConfigDialog.UserNumbered = mItemList[index].IsNumbered;
            mConfigDialog.UserLabel = mItemList[index].Label;

            Form parentForm = this.ParentForm;
            if (parentForm != null)
            {
                parentForm.AddOwnedForm(mConfigDialog);
                mConfigDialog.StartPosition = FormStartPosition.CenterParent;
            }

            mIsConfigShow = true;
            DialogResult result = mConfigDialog.ShowDialog();
            mIsConfigShow = false;

            if (result == DialogResult.OK)
            {
                // LabelPbx is not part of the dialog, so a PBX label set by SetDataPbx is kept.
                mItemList[index].IsBatchedUpdated = true;
                mItemList[index].BackColor = mConfigDialog.UserBackColor;
                mItemList[index].ForeColor = mConfigDialog.UserForeColor;
                mItemList[index].IsNumbered = mConfigDialog.UserNumbered;
                mItemList[index].IsDataFromPbx = mConfigDialog.UserLabelFromPbx;
                mItemList[index].Label = mConfigDialog.UserLabel;
                mItemList[index].IsBatchedUpdated = false;
                OnDataItemChanged(mItemList[index].Number);
            }

            if (parentForm != null)
            {
                parentForm.RemoveOwnedForm(mConfigDialog);
            }
        }

        /// <summary>
        /// Only the left mouse button counts. The sender is matched to a slot, and the event gets
        /// that slot's current key number - 1: for example, slot 0 on the second page of 48 reports
        /// item 24.
        /// </summary>
        private void OnButtonMouseDown(object sender, MouseEventArgs e)
        {
            if (!e.Button.Equals(MouseButtons.Left))
            {
                return;
            }
            for (int i = KeyIndexMin; i <= KeyIndexMax; ++i)
            {
                if (sender.Equals(mKeyList[i].Button))
                {
                    if (FKeyClicked != null)
                    {
                        FKeyClicked(mKeyList[i].Label.Number - 1);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Finds the slot the menu was opened on, and enables Delete only when that item is not PBX
        /// data and its label text is not empty.
        /// </summary>
        private void OnContextMenuPopup(object sender, EventArgs e)
        {
            // Reset first, so that Edit and Delete do nothing when no slot matches.
            mSelectedLabel = -1;
            Control parent;
            try
            {
                // The menu's source control is expected to sit two levels inside a KeyLabel, so
                // its grandparent is compared with each slot's label. A null anywhere in that
                // chain throws, is caught, and leaves no selection.
                parent = mContextMenu.SourceControl.Parent.Parent;
            }
            catch (Exception)
            {
                return;
            }
            for (int i = KeyIndexMin; i <= KeyIndexMax; ++i)
            {
                if (parent.Equals(mKeyList[i].Label))
                {
                    int itemListIndex = mKeyList[i].Label.Number - 1;
                    if (mItemList[itemListIndex].IsDataFromPbx)
                    {
                        mContextMenu_Delete.Enabled = false;
                    }
                    else if (mKeyList[i].Label.Text.Equals(String.Empty))
                    {
                        mContextMenu_Delete.Enabled = false;
                    }
                    else
                    {
                        mContextMenu_Delete.Enabled = true;
                    }
                    mSelectedLabel = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Edits the item shown in the selected slot, through the same path as a label's own edit
        /// request.
        /// </summary>
        private void OnContextMenuEditClick(object sender, EventArgs e)
        {
            if (mSelectedLabel >= KeyIndexMin && mSelectedLabel <= KeyIndexMax)
            {
                OnEditRequested(mKeyList[mSelectedLabel].Label.Number,
                    mKeyList[mSelectedLabel].Label.Text);
            }
        }

        /// <summary>
        /// After a Yes, clears only the user Label of the selected slot's item. No refresh is
        /// called here, so the slot updates only if the item raises DataItemChanged, which
        /// SetupObjects wired to OnDataItemChanged.
        /// </summary>
        private void OnContextMenuDeleteClick(object sender, EventArgs e)
        {
            if (mSelectedLabel >= KeyIndexMin && mSelectedLabel <= KeyIndexMax)
            {
                if (MessageBox.Show(mTextDeleteMessage, mTextDeleteCaption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    int itemListIndex = mKeyList[mSelectedLabel].Label.Number - 1;
                    mItemList[itemListIndex].Label = String.Empty;
                }
            }
        }

        /// <summary>
        /// Advances to the next page, wrapping to the first, and remaps every slot: slot i shows
        /// item first + i while items remain. With 48 items, leaving page 0 gives first 24 and
        /// items 24, so slot 0 shows key 25 and slot 23 shows key 48. ViewEditWind also calls this
        /// with null arguments.
        /// </summary>
        private void OnPageSwitchButtonClick(object sender, EventArgs e)
        {
            uint current = 0, first = 0, items = 0;
            mPageController.NextPage(ref current, ref first, ref items);
            int pageMaxItemCount = (int)(first + items);
            int filledCount = (int)first;
            for (int i = KeyIndexMin; i <= KeyIndexMax; ++i)
            {
                // Each slot is cleared first, so slots past the last item stay blank with number 0
                // on a partial page.
                mKeyList[i].Label.Number = 0;
                mKeyList[i].Label.Text = String.Empty;
                if (filledCount < pageMaxItemCount)
                {
                    UpdateKeyLabel(i, filledCount);
                    ++filledCount;
                }
            }

            // The indicator state is page + 1: 1 on the first page and 2 on the second.
            mPageIndicator.State = (int)current + 1;
            if (PageClicked != null)
            {
                PageClicked();
            }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// fkey counts slots across pages: 0-23 on the first page, 24 and up on the second, so fkey
        /// 30 is slot 6 on the second page. Keys above 23 switch away from the first page; keys
        /// 0-23 switch back from a later page. State 1 opens the edit dialog, state 2 asks
        /// before clearing the user label, and any other value only does the page handling.
        /// </summary>
        public void ViewEditWind(int state, int fkey)
        {
            uint current = 0, first = 0, items = 0;
            // After the adjustment below, mSelectedLabel must be a slot index from 0 to 23, so
            // fkey must lie between 0 and 47. The value stays set after the call.
            mSelectedLabel = fkey;
            mPageController.CurrentPage(ref current, ref first, ref items);
            // if key number out of this page, it has to switch to the next page
            if (mSelectedLabel > KeyIndexMax)
            {
                mSelectedLabel -= (KeyIndexMax + 1);
                if (first == 0)
                {
                    OnPageSwitchButtonClick(null, null);
                }
            }
            else if (first >= KeyIndexMax && mSelectedLabel <= KeyIndexMax)
            {
                OnPageSwitchButtonClick(null, null);
            }

            switch (state)
            {
                case 1: // edit
                    // Null is passed for the key-number and colour captions for this edit only;
                    // the full captions are restored as soon as the dialog closes.
                    mConfigDialog.SetConfigForm(mTextLabelUser, null, null,
                        null, mTextLabelPbx, mTextOK, mTextCancel);
                    OnEditRequested(mKeyList[mSelectedLabel].Label.Number,
                        mKeyList[mSelectedLabel].Label.Text);
                    mConfigDialog.SetConfigForm(mTextLabelUser, mTextKeyNumber,
                        mTextForeColor, mTextBackColor, mTextLabelPbx, mTextOK, mTextCancel);
                    break;
                case 2: // delete
                    if (MessageBox.Show(mTextDeleteMessage, mTextDeleteCaption,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Maps the slot back to its item through the label's current key number,
                        // so the item on the current page is cleared.
                        int itemListIndex = mKeyList[mSelectedLabel].Label.Number - 1;
                        mItemList[itemListIndex].Label = String.Empty;
                    }
                    break;
            }
        }
        #endregion
    }
}
