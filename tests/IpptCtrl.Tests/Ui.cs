using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using IpptCtrl.FlexibleKey;
using IpptCtrl.Text;

// Windows Forms controls and TimerController's timer belong to the thread that made them, so all
// tests run one after another on one thread.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace IpptCtrl.Tests
{
    /// <summary>
    /// Drives the controls under Xvfb as a user would: shows them in a form, raises their mouse
    /// events, answers modal windows and reads back what they draw.
    /// </summary>
    internal static class Ui
    {
        public static Form Show(Control inControl)
        {
            Form form = new Form();
            form.ClientSize = new Size(inControl.Width, inControl.Height);
            form.Controls.Add(inControl);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static Form ShowPanel(FKeyProductType inType, out FKeyGroup outKeys)
        {
            outKeys = new FKeyGroup();
            outKeys.ProductType = inType;
            return Show(outKeys);
        }

        /// <summary>
        /// The slot whose label shows key number inNumber (1-based), or null.
        /// </summary>
        public static FKeyGroupItem Slot(FKeyGroup inKeys, int inNumber)
        {
            foreach (Control control in inKeys.Controls)
            {
                FKeyGroupItem item = control as FKeyGroupItem;
                if (item != null && item.Label.Number == inNumber)
                {
                    return item;
                }
            }
            return null;
        }

        public static T Find<T>(Control inParent) where T : Control
        {
            foreach (Control control in inParent.Controls)
            {
                if (control is T)
                {
                    return (T)control;
                }
            }
            return null;
        }

        /// <summary>
        /// The text label a KeyLabel draws, as shown on screen.
        /// </summary>
        public static Label Shown(KeyLabel inLabel)
        {
            return (Label)inLabel.Controls[0].Controls[1];
        }

        public static Label ShownNumber(KeyLabel inLabel)
        {
            return (Label)inLabel.Controls[0].Controls[0];
        }

        /// <summary>
        /// The colour the control draws at its centre.
        /// </summary>
        public static int Pixel(Control inControl)
        {
            using (Bitmap bitmap = new Bitmap(inControl.Width, inControl.Height))
            {
                inControl.DrawToBitmap(bitmap, new Rectangle(Point.Empty, inControl.Size));
                return bitmap.GetPixel(inControl.Width / 2, inControl.Height / 2).ToArgb();
            }
        }

        /// <summary>
        /// Raises a control's event the way Windows Forms does for real input, e.g. "OnClick".
        /// </summary>
        public static void Raise(Control inControl, string inMethod, EventArgs inArgs)
        {
            typeof(Control).GetMethod(inMethod, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(inControl, new object[] { inArgs });
        }

        public static MouseEventArgs Mouse(MouseButtons inButton)
        {
            return new MouseEventArgs(inButton, 1, 2, 2, 0);
        }

        /// <summary>
        /// Once a modal window opens, hands it to inAnswer, which fills it in and presses a button.
        /// Dispose the returned timer when the window should have come and gone.
        /// </summary>
        public static Timer Answer(Action<Form> inAnswer)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        timer.Stop();
                        inAnswer(form);
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        public static void Press(Form inForm, string inText)
        {
            foreach (Control control in inForm.Controls)
            {
                if (control is Button && control.Text.Replace("&", "") == inText)
                {
                    ((Button)control).PerformClick();
                }
            }
        }

        /// <summary>
        /// Runs the message loop until inDone is true or inMilliseconds have passed.
        /// </summary>
        public static bool PumpUntil(Func<bool> inDone, int inMilliseconds = 2500)
        {
            DateTime end = DateTime.Now.AddMilliseconds(inMilliseconds);
            while (!inDone() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return inDone();
        }
    }
}
