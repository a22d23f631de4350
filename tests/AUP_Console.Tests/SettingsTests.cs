/*
 * Checks the settings window against the controller on AUP_PORT: reading fills every field, saving
 * writes values and reads them back, and link faults reach the status line without stopping later
 * exchanges. The fault test runs its own socat pseudo-terminal pair. It reads the program's
 * request frames from one end and answers with silence, a bad checksum or a Modbus exception.
 * Changed values are written back, since the controller keeps them between tests.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace AUP_Console.Tests
{
    [TestFixture]
    public class SettingsTests : ConnectedTest
    {
        Settings OpenSettings()
        {
            Settings settings = Helpers.OpenWindow<Settings>(mainForm, "settingsBtn");
            // The test treats the save button becoming enabled as the sign that the read answer
            // has filled the window.
            Helpers.WaitFor(() => Helpers.Find<Button>(settings, "saveSettingsBtn").Enabled, "ответа с настройками");
            return settings;
        }

        decimal Value(Settings settings, string name)
        {
            return Helpers.Find<NumericUpDown>(settings, name).Value;
        }

        bool Checked(Settings settings, string name)
        {
            return Helpers.Find<CheckBox>(settings, name).Checked;
        }

        [Test]
        public void ReadingFillsTheWindowWithTheControllerSettings()
        {
            Settings settings = OpenSettings();

            // Word 0x500 = 3 appears as "3.0", and 0x502 = 25 as 2.5, a value stored ×10.
            Assert.AreEqual("3.0", Helpers.Find<Label>(settings, "firmwareVersion").Text);
            Assert.AreEqual(2.5m, Value(settings, "gearSwitchTimeUpDown"));
            Assert.AreEqual(60, Value(settings, "maxSwitchTimeUpDown"));
            Assert.AreEqual(100, Value(settings, "currentDividerUpDown"));
            Assert.AreEqual(110, Value(settings, "highVoltageDividerUpDown"));
            Assert.AreEqual(50, Value(settings, "lowVoltageDividerUpDown"));
            Assert.AreEqual(40, Value(settings, "temperatureDividerUpDown"));
            Assert.AreEqual(180, Value(settings, "highVoltageThresholdUpDown"));
            Assert.AreEqual(70, Value(settings, "temperatureThresholdUpDown"));
            // обязательные модули 1010, инверсия сигналов ТС 0011
            Assert.AreEqual(new[] { true, false, true, false }, new[] {
                Checked(settings, "moduleIsEssentialCheckBox_1"), Checked(settings, "moduleIsEssentialCheckBox_2"),
                Checked(settings, "moduleIsEssentialCheckBox_3"), Checked(settings, "moduleIsEssentialCheckBox_4") });
            // Bits are matched left to right as the mask is written: 0x3 = 0011 sets boxes 3 and
            // 4.
            Assert.AreEqual(new[] { false, false, true, true }, new[] {
                Checked(settings, "signalInversionCheckBox_1"), Checked(settings, "signalInversionCheckBox_2"),
                Checked(settings, "signalInversionCheckBox_3"), Checked(settings, "signalInversionCheckBox_4") });
            Assert.IsTrue(Helpers.Find<TableLayoutPanel>(settings, "tableLayoutPanel1").Enabled);
            Assert.IsTrue(Helpers.Find<TableLayoutPanel>(settings, "tableLayoutPanel2").Enabled);
        }

        /// <summary>
        /// Меняет два значения и флажок, сохраняет и ждет обновления окна из контроллера
        /// </summary>
        void Save(Settings settings, decimal gearSwitchTime, decimal temperatureThreshold, bool module2)
        {
            Helpers.Find<NumericUpDown>(settings, "gearSwitchTimeUpDown").Value = gearSwitchTime;
            Helpers.Find<NumericUpDown>(settings, "temperatureThresholdUpDown").Value = temperatureThreshold;
            Helpers.Find<CheckBox>(settings, "moduleIsEssentialCheckBox_2").Checked = module2;
            // Runs the window's validation, as leaving the fields would, before the save.
            settings.ValidateChildren();
            Helpers.Find<Button>(settings, "saveSettingsBtn").PerformClick();
            // Saving disables the button at once; it is enabled again by the read that follows the
            // writes.
            Assert.IsFalse(Helpers.Find<Button>(settings, "saveSettingsBtn").Enabled);
            Helpers.WaitFor(() => Helpers.Find<Button>(settings, "saveSettingsBtn").Enabled, "обновления после записи");
        }

        [Test]
        public void SavedSettingsAreStoredAndReadBack()
        {
            Settings settings = OpenSettings();
            Save(settings, 4.5m, 55, true);

            // A fresh read must return the new values, while untouched ones, such as the current
            // divider and inversion box 4, keep theirs.
            Settings next = OpenSettings();
            Assert.AreEqual(4.5m, Value(next, "gearSwitchTimeUpDown"));
            Assert.AreEqual(55, Value(next, "temperatureThresholdUpDown"));
            Assert.IsTrue(Checked(next, "moduleIsEssentialCheckBox_2"));
            Assert.AreEqual(100, Value(next, "currentDividerUpDown"));
            Assert.IsTrue(Checked(next, "signalInversionCheckBox_4"));

            // Restores the start values that the reading test and the end of the link test expect.
            Save(next, 2.5m, 70, false); // прежние значения контроллера
            // The first window also received the read that followed this save, because every open
            // settings window gets it.
            Assert.AreEqual(2.5m, Value(settings, "gearSwitchTimeUpDown"));
        }

        [Test]
        public void LinkErrorsAreReportedAndTheNextRequestWorks()
        {
            // This click closes the port opened in SetUp, since the button toggles.
            Helpers.Find<Button>(mainForm, "connectBtn").PerformClick();
            Helpers.Connect(mainForm, "/dev/нет-такого-порта");
            StringAssert.Contains("Не удалось открыть порт", Helpers.Status(mainForm));
            Helpers.Find<Button>(mainForm, "settingsBtn").PerformClick();
            // With the port not open, Exchange fails before writing, and its message reaches the
            // status line.
            Helpers.WaitFor(() => Helpers.Status(mainForm).Contains("порт не открыт"), "ошибки закрытого порта");

            // линия, другой конец которой держит тест
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // socat links two pseudo-terminals: aup for the program, and line for the test, which
            // plays the controller.
            Process socat = Process.Start("socat", "pty,raw,echo=0,link=" + dir + "/aup pty,raw,echo=0,link=" + dir + "/line");
            try
            {
                Helpers.WaitFor(() => File.Exists(dir + "/aup") && File.Exists(dir + "/line"), "socat");
                Helpers.Connect(mainForm, dir + "/aup");
                // A buffer size of 1 keeps the stream from holding bytes back in either direction.
                using (FileStream line = new FileStream(dir + "/line", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
                {
                    // нет ответа
                    Helpers.Find<Button>(mainForm, "settingsBtn").PerformClick();
                    // The request for 20 settings registers at 0x500, with CRC 45 09 low byte
                    // first; no reply is written, so the 1 s read timeout produces the no-answer
                    // error.
                    Assert.AreEqual(new byte[] { 1, 3, 0x05, 0x00, 0x00, 0x14, 0x45, 0x09 }, Read(line, 8));
                    Helpers.WaitFor(() => Helpers.Status(mainForm).Contains("нет ответа"), "ошибки нет ответа");

                    // неверная контрольная сумма
                    Helpers.Find<Button>(mainForm, "settingsBtn").PerformClick();
                    Read(line, 8);
                    // 45 = 5 + 2·20 bytes is the full read length, so Exchange reads all of it and
                    // reaches the CRC check, which the test expects to fail.
                    byte[] answer = new byte[45];
                    answer[0] = 1;
                    answer[1] = 3;
                    answer[2] = 40;
                    line.Write(answer, 0, answer.Length);
                    Helpers.WaitFor(() => Helpers.Status(mainForm).Contains("контрольная сумма"), "ошибки CRC");

                    // ответ с кодом исключения 2
                    Helpers.Find<Button>(mainForm, "settingsBtn").PerformClick();
                    Read(line, 8);
                    // Function 0x83 has bit 0x80 set, so Exchange stops after 5 bytes, accepts CRC
                    // C0 F1 and reports code 2.
                    line.Write(new byte[] { 1, 0x83, 2, 0xC0, 0xF1 }, 0, 5);
                    line.Flush();
                    Helpers.WaitFor(() => Helpers.Status(mainForm).Contains("ошибкой 2"), "ответа с ошибкой");
                }
            }
            finally
            {
                // Runs even when an assertion fails, so no socat process or temporary directory is
                // left behind.
                socat.Kill();
                Directory.Delete(dir, true);
            }

            // Reconnected to the controller, a normal read must succeed after the errors and show
            // 2.5.
            Helpers.Find<Button>(mainForm, "connectBtn").PerformClick();
            Helpers.Connect(mainForm, devicePort);
            Assert.AreEqual(2.5m, Value(OpenSettings(), "gearSwitchTimeUpDown"));
        }

        static byte[] Read(FileStream line, int count)
        {
            byte[] data = new byte[count];
            // FileStream.Read may return fewer bytes than asked, so this loops until count bytes
            // have arrived.
            for (int read = 0; read < count; )
                read += line.Read(data, read, count - read);
            return data;
        }
    }
}
