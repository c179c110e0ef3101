/*
 * Shows a flexible key panel in a window and logs its events to the console. Main picks the
 * product from the first argument, sets the dialog and menu captions, subscribes three handlers,
 * loads sample keys and LEDs, then runs the form. OnDataUpdated stores each reported item in
 * mItems, and OnFKeyClicked reads it back to print the clicked key's label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using IpptCtrl.Buttons;
using IpptCtrl.FlexibleKey;

namespace FKeyExample
{
    /// <summary>
    /// Shows an FKeyGroup in a window and writes its events to the console.
    /// Usage: FKeyExample [NT136|NT366]
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Sized in Main to MaxKeyCount (48 for NT366, 24 for NT136). An entry stays null until a
        /// DataUpdated event reports that index.
        /// </summary>
        private static FKeyDataItem[] mItems = null;

        [STAThread]
        public static void Main(string[] inArgs)
        {
            FKeyGroup keys = new FKeyGroup();
            // Only an exact first argument "NT136" picks NT136; no argument or any other text
            // gives NT366.
            keys.ProductType = (inArgs.Length > 0 && inArgs[0] == "NT136")
                ? FKeyProductType.NT136 : FKeyProductType.NT366;
            mItems = new FKeyDataItem[keys.MaxKeyCount];

            keys.SetConfigForm("Change - Flexible Key", "Key label programmed on this PC:",
                "Display key number with key label", "Color - Character:", "Color - Background:",
                "Key label obtained from PBX", "&OK", "&Cancel");
            keys.SetContextText("Edit", "Delete");
            keys.SetMessageText("Delete", "Delete this key label?");
            keys.SetToolTipPage("Next page");

            // Subscribed before the SetData calls below, so their updates are printed and stored
            // in mItems.
            keys.DataUpdated += new FKeyGroup.DataUpdateHandler(OnDataUpdated);
            keys.FKeyClicked += new FKeyGroup.FKeyClickHandler(OnFKeyClicked);
            keys.PageClicked += new FKeyGroup.PageClickHandler(OnPageClicked);

            keys.SetData(0, "Reception", false, true, Color.Black, Color.Gainsboro);
            keys.SetData(1, "Sales", false, false, Color.Black, Color.Gainsboro);
            keys.SetData(2, "Emergency", false, true, Color.White, Color.DarkRed);
            keys.SetDataPbx(3, "Line 1");
            keys.SetData(3, "My line", true, true, Color.Black, Color.Gainsboro);
            // Index 24 is key 25, the first key of page two on NT366; on NT136, which has 24 keys,
            // this call changes nothing.
            keys.SetData(24, "Page two", false, true, Color.Black, Color.Gainsboro);
            keys.SetButtonStartBlink(0, MultiStateButton.ELedColors.LED_GREEN,
                MultiStateButton.EBlinkModes.MODE_CONSTANT);
            keys.SetButtonStartBlink(2, MultiStateButton.ELedColors.LED_RED,
                MultiStateButton.EBlinkModes.MODE_SLOW);

            Form form = new Form();
            form.Text = "FKeyGroup " + keys.ProductType;
            keys.Location = new Point(8, 8);
            // Adds 16 to each side so the 8-pixel offset set by Location is left as a margin on
            // the right and bottom too.
            form.ClientSize = new Size(keys.Width + 16, keys.Height + 16);
            form.Controls.Add(keys);
            Application.Run(form);
        }

        private static string LabelOf(FKeyDataItem inItem)
        {
            if (inItem == null)
            {
                return String.Empty;
            }
            return inItem.IsDataFromPbx ? inItem.LabelPbx : inItem.Label;
        }

        private static void OnDataUpdated(int inIndex, FKeyDataItem inItem)
        {
            mItems[inIndex] = inItem;
            Console.WriteLine("DataUpdated {0} \"{1}\"", inIndex, LabelOf(inItem));
        }

        private static void OnFKeyClicked(int inIndex)
        {
            Console.WriteLine("FKeyClicked {0} \"{1}\"", inIndex, LabelOf(mItems[inIndex]));
        }

        private static void OnPageClicked()
        {
            Console.WriteLine("PageClicked");
        }
    }
}
