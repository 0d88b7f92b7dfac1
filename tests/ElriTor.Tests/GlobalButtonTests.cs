using Selmo.Core;
using Selmo.Core.Controls;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace ElriTor.Tests
{
    public class GlobalButtonTests : Hmi
    {
        private void Push(string button, bool down)
        {
            // A left button with one click, at (5, 5) in the button's own coordinates.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            Raise(Get<VarButtonTouch>(Main, button), down ? "OnMouseDown" : "OnMouseUp", e);
        }

        [Theory]
        [InlineData("m_vbGlobalReset", "GVL_Global_HMI.stHmiIf.xHmiFaultReset")]
        [InlineData("m_vbGlobalAutoRelease", "GVL_Global_HMI.stHmiIf.xHmiAutomaticRelease")]
        public void GlobalButtonIsTrueWhilePressed(string button, string path)
        {
            StartHmi();

            Push(button, true);
            Assert.Equal(true, PlcValue(path));
            Assert.Equal(Color.LightBlue, Get<VarButtonTouch>(Main, button).BackColor);
            Push(button, false);
            Assert.Equal(false, PlcValue(path));
            Assert.Equal(Color.Transparent, Get<VarButtonTouch>(Main, button).BackColor);
            // Exactly these two writes in this order: a press writes once on down and once on up.
            Assert.Equal(new[] { "ADS write: " + path + " = True", "ADS write: " + path + " = False" }, Writes());
        }

        [Fact]
        public void SequenceStepResetWritesEverySequenceInInitOrderOverOpcUa()
        {
            // Zones A and B over OPC UA give three sequence flags; each edge writes all of them in
            // zone order, then sequence order.
            StartHmi(Project("OPC_UA", Zone("A", "GVL_A1", "GVL_A2") + Zone("B", "GVL_B1")));

            Push("m_vbGlobalSeqReset", true);
            Push("m_vbGlobalSeqReset", false);
            Assert.Equal(new[]
            {
                "OPC UA write: GVL_A1.stHmiIf.xHmiPbReset = True",
                "OPC UA write: GVL_A2.stHmiIf.xHmiPbReset = True",
                "OPC UA write: GVL_B1.stHmiIf.xHmiPbReset = True",
                "OPC UA write: GVL_A1.stHmiIf.xHmiPbReset = False",
                "OPC UA write: GVL_A2.stHmiIf.xHmiPbReset = False",
                "OPC UA write: GVL_B1.stHmiIf.xHmiPbReset = False",
            }, Writes());
        }

        [Fact]
        public void SequenceStepResetIsDisabledWhileAutoManModeIsTrue()
        {
            StartHmi();
            VarButtonTouch reset = Get<VarButtonTouch>(Main, "m_vbGlobalSeqReset");

            Assert.True(reset.Enabled);
            // The assert comes straight after the write with no pumping, so Enabled follows the
            // variable at once.
            Controller.plcMainAds.Write("GVL_Global_HMI.stHmiIf.xHmiAutoManMode", true);
            Assert.False(reset.Enabled);
            Controller.plcMainAds.Write("GVL_Global_HMI.stHmiIf.xHmiAutoManMode", false);
            Assert.True(reset.Enabled);
        }
    }
}
