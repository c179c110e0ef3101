/*
 * Tracks which page of a list of ItemsMax items is showing when the list is split into pages of
 * ItemsPerPage. NextPage advances and wraps around, while CurrentPage only reports. Both return
 * the page index, its first item index and its item count through their ref arguments.
 */
using System;
using System.Windows.Forms;

namespace IpptCtrl.FlexibleKey
{
    public class FKeyPageController
    {
        #region Private Properties
        /// <summary>
        /// Changing ItemsMax or ItemsPerPage does not reset mPageCurrent; FKeyGroup creates a new
        /// controller instead.
        /// </summary>
        protected UInt32 mItemsMax = 24;
        protected UInt32 mItemsPerPage = 24;
        protected UInt32 mPageCurrent = 0;
        protected UInt32 mPageMax = 1;

        public UInt32 ItemsMax
        {
            get { return mItemsMax; }
            set
            {
                if (value != mItemsMax)
                {
                    mItemsMax = value;
                }
            }
        }
        public UInt32 ItemsPerPage
        {
            get { return mItemsPerPage; }
            set
            {
                if (value != mItemsPerPage)
                {
                    mItemsPerPage = value;
                }
            }
        }
        public UInt32 Current
        {
            get { return mPageCurrent; }
        }
        /// <summary>
        /// Recomputed on each read. 48 items at 24 per page give 2 pages, 24 items give 1, and a
        /// partial last page counts as a page. With ItemsMax or ItemsPerPage at zero the result is 1.
        /// </summary>
        public UInt32 Maximum
        {
            get
            {
                mPageMax = 1;
                if (ItemsPerPage > 0 && ItemsMax > 0)
                {
                    mPageMax = (UInt32)Math.Ceiling((double)ItemsMax / ItemsPerPage);
                }
                return mPageMax;
            }
        }
        #endregion

        #region Constructor and Init Functions
        public FKeyPageController()
        {
            // do nothing
        }
        #endregion

        #region Class Members
        public bool NextPage(ref UInt32 refCurrent, ref UInt32 refFirst, ref UInt32 refItems)
        {
            UInt32 tempCurrent = mPageCurrent;
            // Maximum is at least 1, so the modulo never divides by zero. With 48 items at 24 per
            // page, page 0 moves to 1 and page 1 wraps back to 0.
            mPageCurrent = (mPageCurrent + 1) % Maximum;
            refCurrent = mPageCurrent;
            refFirst = mPageCurrent * ItemsPerPage;
            // A partial last page gets the remainder: with 30 items at 24 per page, page 1 has
            // first 24 and 6 items.
            if ((ItemsMax - refFirst) < ItemsPerPage)
            {
                refItems = (ItemsMax - refFirst);
            }
            else
            {
                refItems = ItemsPerPage;
            }
            // Returns false when there is only one page, because the page cannot change.
            if (mPageCurrent != tempCurrent)
            {
                return true;
            }
            return false;
        }
        public void CurrentPage(ref UInt32 refCurrent, ref UInt32 refFirst, ref UInt32 refItems)
        {
            refCurrent = mPageCurrent;
            refFirst = mPageCurrent * ItemsPerPage;
            if ((ItemsMax - refFirst) < ItemsPerPage)
            {
                refItems = (ItemsMax - refFirst);
            }
            else
            {
                refItems = ItemsPerPage;
            }
        }
        #endregion
    }
}
