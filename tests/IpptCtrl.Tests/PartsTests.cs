/*
 * Checks the smaller pieces on their own: KeyLabel's text, number layout and reset;
 * MultiStateControl's images; ImageUtility's region and resource loading; and TimerController's
 * step delivery to an IPulsable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Xunit;

using IpptCtrl.Display;
using IpptCtrl.Text;
using IpptCtrl.Tools;

namespace IpptCtrl.Tests
{
    public class PartsTests
    {
        [Fact]
        public void KeyLabelShortensALongTextButKeepsAndEditsItWhole()
        {
            KeyLabel label = new KeyLabel(KeyLabel.LayoutAlign.Left);
            using (Ui.Show(label))
            {
                int number = 0;
                string edited = null;
                label.EditRequested += (inNumber, inText) => { number = inNumber; edited = inText; };
                // Surrounding spaces are trimmed from Text. The shown text is cut to fit and ends
                // in "...", while Text, and the EditRequested event raised by the double click,
                // keep the whole label along with number 5.
                label.SetState(5, "  A very long key label text ", true);

                Assert.Equal("A very long key label text", label.Text);
                Assert.StartsWith("A ver", Ui.Shown(label).Text);
                Assert.EndsWith("...", Ui.Shown(label).Text);
                Ui.Raise(Ui.Shown(label), "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(5, number);
                Assert.Equal("A very long key label text", edited);

                // A short text is shown whole.
                label.Text = "Short";
                Assert.Equal("Short", Ui.Shown(label).Text);
            }
        }

        /// <summary>
        /// Left puts the number at 0 and the text at 19; Right puts the text at 0 and the number at
        /// 58; both leave a text width of 58. Without a number, the text takes the full 78. The
        /// last row shows that an empty label keeps its number visible even though the flag is
        /// false.
        /// </summary>
        [Theory]
        [InlineData(KeyLabel.LayoutAlign.Left, true, "Key", 0, 19, 58)]
        [InlineData(KeyLabel.LayoutAlign.Right, true, "Key", 58, 0, 58)]
        [InlineData(KeyLabel.LayoutAlign.Right, false, "Key", -1, 0, 78)]
        [InlineData(KeyLabel.LayoutAlign.Left, false, "", 0, 19, 58)]
        public void KeyLabelPlacesItsNumberBesideTheText(KeyLabel.LayoutAlign inAlign, bool inNumbered,
            string inText, int inNumberLeft, int inTextLeft, int inTextWidth)
        {
            KeyLabel label = new KeyLabel(inAlign);
            using (Ui.Show(label))
            {
                label.SetState(7, inText, inNumbered);
                Assert.Equal(inNumberLeft >= 0, Ui.ShownNumber(label).Visible);
                if (inNumberLeft >= 0)
                {
                    Assert.Equal(inNumberLeft, Ui.ShownNumber(label).Left);
                    Assert.Equal("7", Ui.ShownNumber(label).Text);
                }
                Assert.Equal(inTextLeft, Ui.Shown(label).Left);
                Assert.Equal(inTextWidth, Ui.Shown(label).Width);
            }
        }

        [Fact]
        public void KeyLabelResetStateKeepsOnlyTheNumber()
        {
            KeyLabel label = new KeyLabel(KeyLabel.LayoutAlign.Unknown);
            using (Ui.Show(label))
            {
                // ResetState clears the text, sets the colours back to black on Gainsboro, turns
                // Numbered on and keeps number 7; ResetState(9) also changes the number.
                label.SetState(7, "Key", false, Color.White, Color.Red);
                Assert.Equal(Color.Red, label.BackColor);
                label.ResetState();
                Assert.Equal("", label.Text);
                Assert.True(label.Numbered);
                Assert.Equal(7, label.Number);
                Assert.Equal(Color.Black, label.ForeColor);
                Assert.Equal(Color.Gainsboro, label.BackColor);
                label.ResetState(9);
                Assert.Equal("9", Ui.ShownNumber(label).Text);
            }
        }

        [Fact]
        public void MultiStateControlDrawsItsStateOrItsDisabledImage()
        {
            MultiStateControl control = new MultiStateControl(
                new string[] { "page_00.png", "page_01.png", "page_02.png" }, 1, 0);
            using (Ui.Show(control))
            {
                Assert.Equal(Color.FromArgb(64, 96, 192).ToArgb(), Ui.Pixel(control));
                control.State = 2;
                Assert.Equal(Color.FromArgb(224, 160, 32).ToArgb(), Ui.Pixel(control));
                // While disabled, the control draws a colour different from either state.
                control.Enabled = false;
                Assert.Equal(Color.FromArgb(208, 208, 208).ToArgb(), Ui.Pixel(control));

                // An empty or null image list is refused with false, and the control keeps drawing
                // state 2 once it is enabled again.
                Assert.False(control.SetStates(new string[0], 1, 1));
                Assert.False(control.SetStates(null, 1, 1));
                control.Enabled = true;
                Assert.Equal(Color.FromArgb(224, 160, 32).ToArgb(), Ui.Pixel(control));

                bool repainted = false;
                control.Invalidated += delegate { repainted = true; };
                // A valid list triggers a repaint.
                control.SetStates(new string[] { "page_02.png", "page_01.png", "page_00.png" }, 2, 0);
                Assert.True(repainted);
            }
        }

        [Fact]
        public void CreateRegionLeavesOutExactlyTheKeyColouredPixels()
        {
            using (Bitmap bitmap = new Bitmap(5, 3))
            {
                // Each 'k' marks a pixel in the key colour Magenta. The region must leave out
                // those pixels and contain every other one.
                string[] rows = { "k..k.", "..k..", "kk..." };
                for (int y = 0; y < 3; ++y)
                {
                    for (int x = 0; x < 5; ++x)
                    {
                        bitmap.SetPixel(x, y, rows[y][x] == 'k' ? Color.Magenta : Color.White);
                    }
                }
                Region region = ImageUtility.CreateRegion(bitmap, Color.Magenta);
                for (int y = 0; y < 3; ++y)
                {
                    for (int x = 0; x < 5; ++x)
                    {
                        Assert.True(region.IsVisible(x, y) == (rows[y][x] != 'k'), x + "," + y);
                    }
                }
            }
        }

        [Fact]
        public void LoadImageRefusesEmptyAndUnknownNames()
        {
            Assembly library = typeof(ImageUtility).Assembly;
            Image image = null;
            Assert.True(ImageUtility.LoadImage(library, "IpptCtrl.IpptImages", "page_01.png", ref image));
            // A successful load returns true and gives the 14 by 12 page image.
            Assert.Equal(new Size(14, 12), image.Size);
            // An empty name fails and leaves the previously loaded image in place, while an
            // unknown resource set or image name fails and sets the image to null.
            Assert.False(ImageUtility.LoadImage(library, "IpptCtrl.IpptImages", "", ref image));
            Assert.NotNull(image);
            Assert.False(ImageUtility.LoadImage(library, "IpptCtrl.Missing", "page_01.png", ref image));
            Assert.Null(image);
            Assert.True(ImageUtility.LoadImage(library, "IpptCtrl.IpptImages", "page_01.png", ref image));
            Assert.False(ImageUtility.LoadImage(library, "IpptCtrl.IpptImages", "none.png", ref image));
            Assert.Null(image);
        }

        /// <summary>
        /// Records each step the timer passes in.
        /// </summary>
        private class StepRecorder : IPulsable
        {
            public List<int> Steps = new List<int>();

            public void OnTimerPulsed(int inStep)
            {
                Steps.Add(inStep);
            }
        }

        [Fact]
        public void TimerListenerGetsTheStepsInOrderUntilRemoved()
        {
            // Cleared first so that, with only this recorder listening, its first steps are 0, 1
            // and 2.
            TimerController.RemoveAllListeners();
            StepRecorder recorder = new StepRecorder();
            TimerController.AddListener(recorder);
            Assert.True(Ui.PumpUntil(() => recorder.Steps.Count >= 3));
            TimerController.RemoveListener(recorder);
            Assert.Equal(new int[] { 0, 1, 2 }, recorder.Steps.GetRange(0, 3));

            int count = recorder.Steps.Count;
            // After RemoveListener, no further step arrives during a wait of 400.
            Ui.PumpUntil(() => false, 400);
            Assert.Equal(count, recorder.Steps.Count);
        }
    }
}
