/*
 * Tests how zone buttons choose the zone page in front, how the web view button is added, and how
 * the parameter pane shows and writes PLC values. Row order is checked by position on screen, so
 * the order of the controls collection does not matter.
 */
using Selmo.Core;
using Selmo.Core.Controls;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ElriTor.Tests
{
    public class ZonePageTests : Hmi
    {
        private static string[] Rows(Control page)
        {
            // Sorting by Top gives the rows in visual order, top to bottom.
            return page.Controls.Cast<Control>().OrderBy(c => c.Top).Select(c => c.Text).ToArray();
        }

        [Fact]
        public void EachZoneButtonBringsItsOwnSequencesToTheFront()
        {
            StartHmi();
            Panel pages = Get<Panel>(Main, "m_pHwZones");

            Assert.EndsWith(Environment.NewLine + "Sequences | Drill", Start.m_lblStatus.Text);
            // The loop goes in reverse order because the first button is already selected at
            // start; clicking the last button first makes every click change the selection.
            foreach (Button button in ZoneButtons().AsEnumerable().Reverse())
            {
                button.PerformClick();
                // Each button's Tag holds its page, and index 0 of the Controls collection is the
                // front of the z-order.
                Assert.Same(button.Tag, pages.Controls[0]);
                // Exactly one button, the one just clicked, may be highlighted.
                Assert.Equal(new[] { button }, ZoneButtons().Where(b => b.BackColor == Color.SkyBlue));
            }
            Assert.Equal(new[] { "Magazine", "Gripper" }, Rows((Control)ZoneButtons()[0].Tag));
            Assert.Equal(new[] { "Clamping", "Drill" }, Rows((Control)ZoneButtons()[1].Tag));
        }

        [Fact]
        public void WebViewGetsAButtonWithItsTitleAfterTheZones()
        {
            StartHmi(Project("ADS", Zone("A", "GVL_A"), "<EnableWebView>true</EnableWebView><WebViewButtonTitle>Reports</WebViewButtonTitle>"));

            Button web = ZoneButtons().Last();
            Assert.Equal(new[] { "A", "Reports" }, ZoneButtons().Select(b => b.Text));
            web.PerformClick();
            Assert.Same(Main.fmWeb, Get<Panel>(Main, "m_pHwZones").Controls[0]);
            Assert.Equal(Color.SkyBlue, web.BackColor);
        }

        [Fact]
        public void ParameterPaneListsTheParametersAndWritesAChangedValue()
        {
            StartHmi();
            SelmoGlobalSettingsControl pane = Get<SelmoGlobalSettingsControl>(Main, "m_pParameters");
            Panel settings = Get<Panel>(Main, "m_pSettings");

            Raise(Get<Panel>(Main, "m_pSettingsButton"), "OnClick", EventArgs.Empty);
            Raise(Get<Panel>(Main, "m_pPlantSettings"), "OnClick", EventArgs.Empty);
            Assert.True(pane.Visible);
            Assert.False(settings.Visible);
            // Each parameter row must hold exactly one Label, and that Label's text is the row's
            // title.
            Assert.Equal(new[] { "Drill speed [rpm]", "Drill depth [mm]", "Parts per magazine" },
                pane.Controls.Cast<Control>().OrderBy(c => c.Top).Select(row => row.Controls.OfType<Label>().Single().Text));

            // The recursive Find matches the PLC variable path used as the control name; Single
            // requires exactly one match.
            TextBox speed = (TextBox)pane.Controls.Find("GVL_Parameters.stPlant.rDrillSpeed", true).Single();
            Assert.Equal("0", speed.Text);
            speed.Text = "1500.5";
            // Setting Text in code clears Modified, so it has to be set again afterwards or the
            // value would be treated as unchanged.
            speed.Modified = true;
            Raise(speed, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Assert.Equal(1500.5, PlcValue("GVL_Parameters.stPlant.rDrillSpeed"));
            // Exactly one ADS write is recorded, so pressing Enter writes only the changed value.
            Assert.Equal(new[] { "ADS write: GVL_Parameters.stPlant.rDrillSpeed = 1500.5" }, Writes());

            // A second click on the settings button closes the parameter pane and shows the
            // settings panel again.
            Raise(Get<Panel>(Main, "m_pSettingsButton"), "OnClick", EventArgs.Empty);
            Assert.False(pane.Visible);
            Assert.True(settings.Visible);
        }

        [Fact]
        public void PlantWithoutZonesOrParametersHasNoZoneButtonsAndNoParameterIcon()
        {
            StartHmi(Project("ADS", ""));

            Assert.Empty(ZoneButtons());
            // With no parameters, the plant settings icon stays hidden.
            Assert.False(Get<Panel>(Main, "m_pPlantSettings").Visible);
        }
    }
}
