/*
 * Checks the channel setpoints windows against the controller on AUP_PORT. For channel n the
 * controller starts with current ×10 = 10·n + 5, voltage index n mod 4 and counter 100·n. Each
 * test uses its own channels, so values one test changes do not affect another in any order.
 */
using System.Windows.Forms;
using NUnit.Framework;

namespace AUP_Console.Tests
{
    [TestFixture]
    public class SetpointsTests : ConnectedTest
    {
        Setpoints OpenSetpoints(int channel)
        {
            Helpers.Find<NumericUpDown>(mainForm, "channelUpDown").Value = channel;
            Setpoints setpoints = Helpers.OpenWindow<Setpoints>(mainForm, "setpointsBtn");
            // The test treats the update button becoming enabled as the sign that the read answer
            // has reached this window.
            Helpers.WaitFor(() => Helpers.Find<Button>(setpoints, "updateSetPointsBtn").Enabled, "ответа с уставками");
            return setpoints;
        }

        /// <summary>
        /// Напряжение, ток и счетчик, как их показывает окно
        /// </summary>
        static string Shown(Setpoints setpoints)
        {
            return setpoints.gearVoltageComboBox.Text + " В, " + Helpers.Find<NumericUpDown>(setpoints, "gearCurrentUpDown").Value
                + " А, " + Helpers.Find<Label>(setpoints, "gearCounterValueLabel").Text;
        }

        [Test]
        public void EachChannelShowsItsOwnSetpoints()
        {
            Setpoints first = OpenSetpoints(1);
            Setpoints third = OpenSetpoints(3);
            Assert.AreEqual("Канал 1", Helpers.Find<Label>(first, "channelNameLabel").Text);
            // Channel 1 has 15, shown as 1.5 A, and index 1, shown as 220 V; channel 3 has 35,
            // shown as 3.5 A, index 3 as 240 V, and counter 300.
            Assert.AreEqual("220 В, 1.5 А, 100", Shown(first));
            Assert.AreEqual("240 В, 3.5 А, 300", Shown(third));
        }

        [Test]
        public void SavingStoresTheChannelAlone()
        {
            // Channels 4 and 6 sit two bytes on either side of channel 5's words, so they would
            // catch a write of the wrong width or address.
            string before = Shown(OpenSetpoints(4)) + " | " + Shown(OpenSetpoints(6));
            Setpoints fifth = OpenSetpoints(5);
            fifth.gearVoltageComboBox.SelectedIndex = 2;
            Helpers.Find<NumericUpDown>(fifth, "gearCurrentUpDown").Value = 5.5m;
            Helpers.Find<Button>(fifth, "saveSetPointsBtn").PerformClick();
            Helpers.WaitFor(() => Helpers.Find<Button>(fifth, "updateSetPointsBtn").Enabled, "обновления после записи");

            // Index 2 is shown as 230 V, and counter 500 stays as it was.
            Assert.AreEqual("230 В, 5.5 А, 500", Shown(OpenSetpoints(5)));
            Assert.AreEqual(before, Shown(OpenSetpoints(4)) + " | " + Shown(OpenSetpoints(6)));
        }

        [Test]
        public void ResetZeroesTheChannelCounterAlone()
        {
            string before = Shown(OpenSetpoints(6)) + " | " + Shown(OpenSetpoints(8));
            Setpoints seventh = OpenSetpoints(7);
            Helpers.Find<Button>(seventh, "resetCounterBtn").PerformClick();
            Helpers.WaitFor(() => Helpers.Find<Button>(seventh, "updateSetPointsBtn").Enabled, "обновления после сброса");

            Assert.AreEqual("0", Helpers.Find<Label>(OpenSetpoints(7), "gearCounterValueLabel").Text);
            Assert.AreEqual(before, Shown(OpenSetpoints(6)) + " | " + Shown(OpenSetpoints(8)));
        }
    }
}
