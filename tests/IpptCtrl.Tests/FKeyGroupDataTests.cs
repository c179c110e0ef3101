/*
 * Checks how key data reaches FKeyGroup and FKeyDataItem: single and batch SetData, out-of-range
 * indexes, the choice between typed and PBX labels, and when a data item raises DataItemChanged.
 * Data indexes start at 0 while key numbers start at 1, so index 4 is key 5.
 */
using System.Drawing;
using Xunit;

using IpptCtrl.Buttons;
using IpptCtrl.FlexibleKey;
using IpptCtrl.Text;

namespace IpptCtrl.Tests
{
    public class FKeyGroupDataTests
    {
        [Fact]
        public void SetDataShowsTheKeyAndReportsItsIndex()
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(FKeyProductType.NT366, out keys))
            {
                int index = -1;
                FKeyDataItem reported = null;
                keys.DataUpdated += (inIndex, inItem) => { index = inIndex; reported = inItem; };
                // The false fourth argument hides the key number; the later call with true shows
                // it on the same label.
                keys.SetData(4, "Sales", false, false, Color.White, Color.Navy);

                KeyLabel label = Ui.Slot(keys, 5).Label;
                Assert.Equal("Sales", Ui.Shown(label).Text);
                Assert.False(Ui.ShownNumber(label).Visible);
                Assert.Equal(Color.White.ToArgb(), Ui.Shown(label).ForeColor.ToArgb());
                Assert.Equal(Color.Navy.ToArgb(), Ui.Shown(label).BackColor.ToArgb());
                Assert.Equal(4, index);
                // The reported item carries key number 5 for index 4.
                Assert.Equal(5, reported.Number);
                Assert.Equal("Sales", reported.Label);

                keys.SetData(4, "Sales", false, true, Color.White, Color.Navy);
                Assert.True(Ui.ShownNumber(label).Visible);
            }
        }

        [Fact]
        public void SetDataByItemsUsesTheirKeyNumbersAndSkipsNulls()
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(FKeyProductType.NT366, out keys))
            {
                int updates = 0;
                keys.DataUpdated += (inIndex, inItem) => ++updates;
                FKeyDataItem two = new FKeyDataItem();
                two.Number = 2;
                two.Label = "Two";
                FKeyDataItem thirty = new FKeyDataItem();
                thirty.Number = 30;
                // Each item lands by its own Number, not its array position: two goes to key 2 and
                // thirty to key 30. The null entry is skipped, so two updates are raised and key 3
                // stays empty.
                keys.SetData(new FKeyDataItem[] { two, null, thirty });

                Assert.Equal("Two", Ui.Slot(keys, 2).Label.Text);
                Assert.Equal("", Ui.Slot(keys, 3).Label.Text);
                Assert.Equal(2, updates);
            }
        }

        [Fact]
        public void IndexesOutOfRangeChangeNothing()
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(FKeyProductType.NT136, out keys))
            {
                int updates = 0;
                keys.DataUpdated += (inIndex, inItem) => ++updates;
                // NT136 has 24 keys, so index 24 is one past the end and -1 is below it; none of
                // the SetData, SetDataPbx or LED calls raises an update.
                keys.SetData(24, "Out", false, true, Color.Black, Color.White);
                keys.SetData(-1, "Out", false, true, Color.Black, Color.White);
                keys.SetDataPbx(24, "Out");
                keys.SetButtonStartBlink(24, MultiStateButton.ELedColors.LED_RED,
                    MultiStateButton.EBlinkModes.MODE_CONSTANT);
                keys.SetButtonStopBlink(-1, MultiStateButton.ELedColors.LED_RED);

                Assert.Equal(0, updates);
            }
        }

        [Theory]
        [InlineData(FKeyProductType.NT366, "Line 1")]
        [InlineData(FKeyProductType.NT136, "Mine")]
        public void OnlyNt366ShowsTheLabelFromThePbx(FKeyProductType inType, string inShown)
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(inType, out keys))
            {
                keys.SetDataPbx(0, "Line 1");
                // With the PBX flag set, NT366 shows the PBX label while NT136 keeps the typed
                // one; clearing the flag shows the typed label on both.
                keys.SetData(0, "Mine", true, true, Color.Black, Color.White);
                Assert.Equal(inShown, Ui.Slot(keys, 1).Label.Text);

                keys.SetData(0, "Mine", false, true, Color.Black, Color.White);
                Assert.Equal("Mine", Ui.Slot(keys, 1).Label.Text);
            }
        }

        [Fact]
        public void DataItemReportsRealChangesOnceNumberedAndOutsideABatch()
        {
            FKeyDataItem item = new FKeyDataItem();
            int changes = 0;
            item.DataItemChanged += inNumber => ++changes;
            // Without a key number, no change is reported.
            item.Label = "A";
            Assert.Equal(0, changes);
            item.Number = 3;
            // After Number = 3 and a repeat of the same label, exactly one change has been
            // counted.
            item.Label = "A";
            Assert.Equal(1, changes);
            // A label set while IsBatchedUpdated is true is not reported, and clearing the flag
            // does not report it afterwards either.
            item.IsBatchedUpdated = true;
            item.Label = "B";
            item.IsBatchedUpdated = false;
            Assert.Equal(1, changes);
            // The two identical blink starts together add two changes, and the mode is kept.
            item.SetLEDBlinkStart(MultiStateButton.ELedColors.LED_RED, MultiStateButton.EBlinkModes.MODE_FAST);
            item.SetLEDBlinkStart(MultiStateButton.ELedColors.LED_RED, MultiStateButton.EBlinkModes.MODE_FAST);
            Assert.Equal(3, changes);
            Assert.Equal(MultiStateButton.EBlinkModes.MODE_FAST, item.LEDMode);
        }
    }
}
