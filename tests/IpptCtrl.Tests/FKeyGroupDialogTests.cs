/*
 * Drives the key edit and delete dialogs through FKeyGroup. A double click on a label, or a call
 * to ViewEditWind, opens a dialog; each test answers it from its callback, then checks what the
 * panel shows and which DataUpdated events fired. In these tests, ViewEditWind's first argument
 * chooses the action: 0 shows the page holding the index, 1 edits it and 2 asks to delete it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

using IpptCtrl.Display;
using IpptCtrl.FlexibleKey;
using IpptCtrl.Forms;

namespace IpptCtrl.Tests
{
    public class FKeyGroupDialogTests
    {
        /// <summary>
        /// NT366 and NT136 each open their own dialog type.
        /// </summary>
        [Theory]
        [InlineData(FKeyProductType.NT366, typeof(FKeyConfigNT366))]
        [InlineData(FKeyProductType.NT136, typeof(FKeyConfigNT136))]
        public void DoubleClickOnALabelEditsItThroughTheProductsDialog(FKeyProductType inType, Type inDialog)
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(inType, out keys))
            {
                // Index 2 is key 3. The false fourth argument must reach the dialog's checkbox as
                // unchecked, as the asserts below check.
                keys.SetData(2, "Old", false, false, Color.Black, Color.White);
                int updated = -1;
                keys.DataUpdated += (inIndex, inItem) => updated = inIndex;
                Form dialog = null;
                string label = null;
                bool numbered = true;
                using (Ui.Answer(inForm =>
                {
                    dialog = inForm;
                    label = Ui.Find<TextBox>(inForm).Text;
                    numbered = Ui.Find<CheckBox>(inForm).Checked;
                    // The text is changed before accepting, so the new value must reach key 3 and
                    // DataUpdated must report index 2.
                    Ui.Find<TextBox>(inForm).Text = "New";
                    ((Button)inForm.AcceptButton).PerformClick();
                }))
                {
                    Ui.Raise(Ui.Shown(Ui.Slot(keys, 3).Label), "OnDoubleClick", EventArgs.Empty);
                }

                Assert.IsType(inDialog, dialog);
                Assert.Equal("Old", label);
                Assert.False(numbered);
                Assert.Equal("New", Ui.Slot(keys, 3).Label.Text);
                Assert.Equal(2, updated);
                // IsConfigShow reads false once the dialog has closed.
                Assert.False(keys.IsConfigShow);
            }
        }

        [Fact]
        public void CancelInTheEditWindowChangesNothing()
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(FKeyProductType.NT366, out keys))
            {
                keys.SetData(30, "Old", false, true, Color.Black, Color.White);
                int updates = 0;
                keys.DataUpdated += (inIndex, inItem) => ++updates;
                string label = null;
                using (Ui.Answer(inForm =>
                {
                    label = Ui.Find<TextBox>(inForm).Text;
                    Ui.Find<TextBox>(inForm).Text = "New";
                    ((Button)inForm.CancelButton).PerformClick();
                }))
                {
                    // Edits index 30 (key 31, on page two) without a double click; cancelling must
                    // leave its label unchanged and raise no update.
                    keys.ViewEditWind(1, 30);
                }

                Assert.Equal("Old", label);
                Assert.Equal("Old", Ui.Slot(keys, 31).Label.Text);
                Assert.Equal(0, updates);
            }
        }

        [Theory]
        [InlineData("Yes", "")]
        [InlineData("No", "Keep")]
        public void DeleteAsksBeforeClearingAKeyOnTheOtherPage(string inAnswer, string inLeft)
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(FKeyProductType.NT366, out keys))
            {
                // Its first caption becomes the question window's title, checked below.
                keys.SetMessageText("Delete", "Delete this key label?");
                keys.SetData(26, "Keep", false, true, Color.Black, Color.White);
                string question = null;
                using (Ui.Answer(inForm => { question = inForm.Text; Ui.Press(inForm, inAnswer); }))
                {
                    // Index 26 is on page two, so asking to delete it leaves the page indicator at
                    // state 2; only the Yes answer clears the label.
                    keys.ViewEditWind(2, 26);
                }

                Assert.Equal("Delete", question);
                Assert.Equal(2, Ui.Find<MultiStateControl>(keys).State);
                Assert.Equal(inLeft, Ui.Slot(keys, 27).Label.Text);
            }
        }

        [Fact]
        public void DeleteOfTheLastFirstPageKeySwitchesBackFromPageTwo()
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(FKeyProductType.NT366, out keys))
            {
                keys.SetData(23, "Gone", false, true, Color.Black, Color.White);
                keys.SetData(47, "Keep", false, true, Color.Black, Color.White);
                // Shows page two first. Deleting index 23, the last key of page one, must switch
                // the indicator back to state 1 and clear key 24, while key 48 on page two keeps
                // its label.
                keys.ViewEditWind(0, 47);
                using (Ui.Answer(inForm => Ui.Press(inForm, "Yes")))
                {
                    keys.ViewEditWind(2, 23);
                }

                Assert.Equal(1, Ui.Find<MultiStateControl>(keys).State);
                Assert.Equal("", Ui.Slot(keys, 24).Label.Text);
                keys.ViewEditWind(0, 47);
                Assert.Equal("Keep", Ui.Slot(keys, 48).Label.Text);
            }
        }

        [Fact]
        public void DialogShowsTheCaptionsGivenAndHidesThoseLeftNull()
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(FKeyProductType.NT366, out keys))
            {
                // The null third caption hides the number checkbox. The first caption becomes the
                // title with the key number appended, as in "Change - Key 3".
                keys.SetConfigForm("Change - Key", "Typed here", null, "Fore", "Back", "From PBX",
                    "Fine", "Stop");
                string title = null, accept = null, cancel = null, sources = "";
                bool numberShown = true;
                using (Ui.Answer(inForm =>
                {
                    title = inForm.Text;
                    accept = ((Button)inForm.AcceptButton).Text;
                    cancel = ((Button)inForm.CancelButton).Text;
                    numberShown = Ui.Find<CheckBox>(inForm).Visible;
                    foreach (Control control in inForm.Controls)
                    {
                        // Collects radio button captions in Controls order, which puts the PBX
                        // source before the typed one.
                        sources += control is RadioButton ? control.Text + ";" : "";
                    }
                    ((Button)inForm.CancelButton).PerformClick();
                }))
                {
                    Ui.Raise(Ui.Shown(Ui.Slot(keys, 3).Label), "OnDoubleClick", EventArgs.Empty);
                }

                Assert.Equal("Change - Key 3", title);
                Assert.Equal("Fine", accept);
                Assert.Equal("Stop", cancel);
                Assert.False(numberShown);
                Assert.Equal("From PBX;Typed here;", sources);
            }
        }
    }
}
