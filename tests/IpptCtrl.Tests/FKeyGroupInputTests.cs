/*
 * Checks FKeyGroup's page switching, FKeyPageController's paging arithmetic, mouse presses on key
 * buttons, and MultiStateButton's LED drawing, both steady and blinked by the timer. Drawn state
 * is judged by the colour sampled from a button and compared with the four colours below. Blink
 * tests either wait on the message loop or feed timer steps by hand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

using IpptCtrl.Buttons;
using IpptCtrl.Display;
using IpptCtrl.FlexibleKey;
using IpptCtrl.Tools;

namespace IpptCtrl.Tests
{
    public class FKeyGroupInputTests
    {
        /// <summary>
        /// Expected colours of a key button: unlit, unlit while pressed, lit green and lit red.
        /// </summary>
        private static readonly int GREY = Color.FromArgb(192, 192, 192).ToArgb();
        private static readonly int GREY_DOWN = Color.FromArgb(128, 128, 128).ToArgb();
        private static readonly int GREEN = Color.FromArgb(0, 192, 0).ToArgb();
        private static readonly int RED = Color.FromArgb(224, 0, 0).ToArgb();

        [Fact]
        public void PageSwitchShowsKeys25To48AndBack()
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(FKeyProductType.NT366, out keys))
            {
                int pages = 0;
                keys.PageClicked += () => ++pages;
                keys.SetData(24, "Page two", false, true, Color.Black, Color.White);
                StandardButton pageButton = Ui.Find<StandardButton>(keys);
                MultiStateControl indicator = Ui.Find<MultiStateControl>(keys);

                // One click shows page two: key 1 is gone, key 25 takes the left column and key 48
                // the top row, the indicator moves to state 2 and PageClicked fires. A second
                // click restores page one.
                Ui.Raise(pageButton, "OnClick", EventArgs.Empty);
                Assert.Null(Ui.Slot(keys, 1));
                Assert.Equal("Page two", Ui.Slot(keys, 25).Label.Text);
                Assert.Equal(0, Ui.Slot(keys, 25).Left);
                Assert.Equal(0, Ui.Slot(keys, 48).Top);
                Assert.Equal(2, indicator.State);
                Assert.Equal(1, pages);

                Ui.Raise(pageButton, "OnClick", EventArgs.Empty);
                Assert.Null(Ui.Slot(keys, 25));
                Assert.Equal(0, Ui.Slot(keys, 1).Left);
                Assert.Equal(1, indicator.State);
                Assert.Equal(2, pages);
            }
        }

        [Fact]
        public void SinglePageControllerStaysOnItsPage()
        {
            FKeyPageController pages = new FKeyPageController();
            uint current = 9, first = 9, items = 9;
            // With the default item count there is a single page of 24. NextPage therefore returns
            // false and resets all three values from 9 to page 0, first item 0 and 24 items.
            Assert.False(pages.NextPage(ref current, ref first, ref items));
            Assert.Equal(new uint[] { 0, 0, 24 }, new uint[] { current, first, items });

            pages.ItemsMax = 0;
            // With ItemsMax 0, the single page holds no items.
            Assert.False(pages.NextPage(ref current, ref first, ref items));
            Assert.Equal(new uint[] { 0, 0, 0 }, new uint[] { current, first, items });
        }

        [Fact]
        public void PageControllerShowsAPartialLastPage()
        {
            FKeyPageController pages = new FKeyPageController();
            pages.ItemsMax = 30;
            uint current = 0, first = 0, items = 0;
            // With 30 items, page 1 starts at item 24 and holds the last 6; the next call wraps to
            // page 0 with 24 items.
            Assert.True(pages.NextPage(ref current, ref first, ref items));
            Assert.Equal(new uint[] { 1, 24, 6 }, new uint[] { current, first, items });
            Assert.True(pages.NextPage(ref current, ref first, ref items));
            Assert.Equal(new uint[] { 0, 0, 24 }, new uint[] { current, first, items });
        }

        [Fact]
        public void LeftMouseDownOnAKeyButtonReportsItsItemIndex()
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(FKeyProductType.NT366, out keys))
            {
                List<int> clicked = new List<int>();
                keys.FKeyClicked += inIndex => clicked.Add(inIndex);
                MultiStateButton button = Ui.Slot(keys, 3).Button;
                // A right press neither draws the down image nor reports a click. Only the left
                // press does both, and the left release brings back the up image.
                Ui.Raise(button, "OnMouseDown", Ui.Mouse(MouseButtons.Right));
                Assert.Equal(GREY, Ui.Pixel(button));
                Ui.Raise(button, "OnMouseDown", Ui.Mouse(MouseButtons.Left));
                Assert.Equal(GREY_DOWN, Ui.Pixel(button));
                Ui.Raise(button, "OnMouseUp", Ui.Mouse(MouseButtons.Left));
                Assert.Equal(GREY, Ui.Pixel(button));

                Ui.Raise(Ui.Find<StandardButton>(keys), "OnClick", EventArgs.Empty);
                // After switching to page two, key 27 reports index 26, so reports give the data
                // index on either page.
                Ui.Raise(Ui.Slot(keys, 27).Button, "OnMouseDown", Ui.Mouse(MouseButtons.Left));
                Assert.Equal(new int[] { 2, 26 }, clicked);
            }
        }

        [Fact]
        public void ConstantLedsDrawTheirColourUntilStopped()
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(FKeyProductType.NT366, out keys))
            {
                keys.SetButtonStartBlink(0, MultiStateButton.ELedColors.LED_GREEN,
                    MultiStateButton.EBlinkModes.MODE_CONSTANT);
                keys.SetButtonStartBlink(12, MultiStateButton.ELedColors.LED_RED,
                    MultiStateButton.EBlinkModes.MODE_CONSTANT);
                Assert.Equal(GREEN, Ui.Pixel(Ui.Slot(keys, 1).Button));
                Assert.Equal(RED, Ui.Pixel(Ui.Slot(keys, 13).Button));
                Assert.Equal(GREY, Ui.Pixel(Ui.Slot(keys, 2).Button));

                // Stopping with LED_NONE redraws the unlit image.
                keys.SetButtonStopBlink(0, MultiStateButton.ELedColors.LED_NONE);
                Assert.Equal(GREY, Ui.Pixel(Ui.Slot(keys, 1).Button));
            }
        }

        [Fact]
        public void BlinkingLedAlternatesAsTheTimerStepsUntilStopped()
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(FKeyProductType.NT366, out keys))
            {
                MultiStateButton button = Ui.Slot(keys, 1).Button;
                keys.SetButtonStartBlink(0, MultiStateButton.ELedColors.LED_RED,
                    MultiStateButton.EBlinkModes.MODE_FAST);
                // A fast blink, driven by the running timer, must pass through red, grey and red
                // again.
                Assert.True(Ui.PumpUntil(() => Ui.Pixel(button) == RED));
                Assert.True(Ui.PumpUntil(() => Ui.Pixel(button) == GREY));
                Assert.True(Ui.PumpUntil(() => Ui.Pixel(button) == RED));

                keys.SetButtonStopBlink(0, MultiStateButton.ELedColors.LED_GREEN);
                // Stopping with green shows green steadily: through the whole wait of 600, the
                // colour never leaves green.
                Assert.False(Ui.PumpUntil(() => Ui.Pixel(button) != GREEN, 600));
            }
        }

        /// <summary>
        /// The LED is lit when step / phase is even. Slow phases are 8 steps, so steps 0 and 7 are
        /// lit and 8 and 15 are dark. Fast phases are 2 steps, so 0, 1 and 4 (4 / 2 = 2) are lit
        /// and 2, 3 and 15 (15 / 2 = 7) are dark.
        /// </summary>
        [Theory]
        [InlineData(MultiStateButton.EBlinkModes.MODE_SLOW, new int[] { 0, 7 }, new int[] { 8, 15 })]
        [InlineData(MultiStateButton.EBlinkModes.MODE_FAST, new int[] { 0, 1, 4 }, new int[] { 2, 3, 15 })]
        public void BlinkIsLitOrDarkByTimerStep(MultiStateButton.EBlinkModes inMode, int[] inLit, int[] inDark)
        {
            using (MultiStateButton button = new MultiStateButton("rect_left_up_inactive.png", null, null, null))
            {
                button.SetRedStates("rect_left_up_red.png", null, null);
                button.StartBlink(MultiStateButton.ELedColors.LED_RED, inMode);
                // StartBlink registered the button with TimerController; removing it leaves only
                // the hand-fed steps below to set the LED.
                TimerController.RemoveListener(button);
                foreach (int step in inLit)
                {
                    button.OnTimerPulsed(step);
                    Assert.Equal(RED, Ui.Pixel(button));
                }
                foreach (int step in inDark)
                {
                    button.OnTimerPulsed(step);
                    Assert.Equal(GREY, Ui.Pixel(button));
                }
            }
        }
    }
}
