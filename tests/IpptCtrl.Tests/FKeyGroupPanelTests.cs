/*
 * Checks the NT366 and NT136 key layouts, and that an Unknown product type is ignored.
 */
using System.Windows.Forms;
using Xunit;

using IpptCtrl.Buttons;
using IpptCtrl.Display;
using IpptCtrl.FlexibleKey;

namespace IpptCtrl.Tests
{
    public class FKeyGroupPanelTests
    {
        [Fact]
        public void Nt366HasFortyEightKeysInTwoColumnsOfTwelve()
        {
            FKeyGroup keys;
            using (Form form = Ui.ShowPanel(FKeyProductType.NT366, out keys))
            {
                Assert.Equal(48u, keys.MaxKeyCount);
                FKeyGroupItem first = Ui.Slot(keys, 1);
                FKeyGroupItem last = Ui.Slot(keys, 24);
                Assert.Equal(0, first.Left);
                // Keys step down by one less than their height. Key 1, in the twelfth row, is
                // therefore 11 steps below the top; key 13 shares its row, and key 24 tops the
                // right column.
                Assert.Equal(11 * (first.Height - 1), first.Top);
                Assert.True(last.Left > first.Left);
                Assert.Equal(0, last.Top);
                Assert.Equal(first.Top, Ui.Slot(keys, 13).Top);
                Assert.True(Ui.Find<StandardButton>(keys).Enabled);
                Assert.True(Ui.Find<MultiStateControl>(keys).Enabled);
                Assert.True(form.Visible && first.Button.Visible && first.Label.Visible);
            }
        }

        [Fact]
        public void Nt136HasOnePageAndUnknownIsIgnored()
        {
            FKeyGroup keys;
            using (Ui.ShowPanel(FKeyProductType.NT136, out keys))
            {
                keys.SetData(0, "Kept", false, true, System.Drawing.Color.Black, System.Drawing.Color.White);
                // Setting Unknown changes nothing: the type stays NT136 with 24 keys, and the data
                // already set survives setting NT136 again.
                keys.ProductType = FKeyProductType.Unknown;
                keys.ProductType = FKeyProductType.NT136;

                Assert.Equal(FKeyProductType.NT136, keys.ProductType);
                Assert.Equal(24u, keys.MaxKeyCount);
                Assert.Equal("Kept", Ui.Slot(keys, 1).Label.Text);
                // With a single page, the page button and the indicator are disabled.
                Assert.False(Ui.Find<StandardButton>(keys).Enabled);
                Assert.False(Ui.Find<MultiStateControl>(keys).Enabled);
            }
        }
    }
}
