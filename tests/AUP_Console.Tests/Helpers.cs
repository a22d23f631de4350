using System;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace AUP_Console.Tests
{
    /// <summary>
    /// Общие действия тестов: вход, поиск элементов окон, ожидание ответа контроллера
    /// </summary>
    static class Helpers
    {
        internal static T Find<T>(Control window, string name) where T : Control
        {
            // Searches nested controls and takes the first match. A missing name throws
            // IndexOutOfRangeException.
            return (T)window.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Обрабатывает сообщения окон, пока условие не выполнится (не дольше 10 с)
        /// </summary>
        internal static void WaitFor(Func<bool> condition, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Answers reach the windows through Invoke, which waits for this thread's message
            // loop. Without DoEvents the condition would never change.
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 10000)
                    Assert.Fail("Не дождались: " + what);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Вводит пароль в окне входа и нажимает OK
        /// </summary>
        internal static PasswordForm EnterPassword(string password)
        {
            PasswordForm passwordForm = new PasswordForm();
            passwordForm.Show();
            Find<TextBox>(passwordForm, "passwordTextBox").Text = password;
            Find<Button>(passwordForm, "okBtn").PerformClick();
            return passwordForm;
        }

        /// <summary>
        /// Вход, как при запуске программы, и подключение главного окна к порту
        /// </summary>
        internal static MainForm LogInAndConnect(string portName)
        {
            MainForm.LoadPassword();
            // The expected password comes straight from the config, so this also checks what
            // LoadPassword stored.
            PasswordForm passwordForm = EnterPassword(ConfigurationManager.AppSettings["Password"]);
            Assert.AreEqual(DialogResult.OK, passwordForm.DialogResult);
            passwordForm.Close();

            MainForm mainForm = new MainForm();
            mainForm.Show();
            Connect(mainForm, portName);
            return mainForm;
        }

        internal static void Connect(MainForm mainForm, string portName)
        {
            Find<ComboBox>(mainForm, "portComboBox").Text = portName;
            Find<Button>(mainForm, "connectBtn").PerformClick();
        }

        /// <summary>
        /// Нажимает кнопку главного окна и возвращает открытое ею окно
        /// </summary>
        internal static T OpenWindow<T>(MainForm mainForm, string buttonName) where T : Form
        {
            Find<Button>(mainForm, buttonName).PerformClick();
            // Assumes the window the button just showed is last in OpenForms.
            return (T)Application.OpenForms[Application.OpenForms.Count - 1];
        }

        internal static string Status(MainForm mainForm)
        {
            return Find<Label>(mainForm, "statusLabel").Text;
        }
    }

    /// <summary>
    /// Тесты с главным окном, подключенным к заглушке контроллера (stubs/with-device передает порт в AUP_PORT)
    /// </summary>
    public abstract class ConnectedTest
    {
        protected MainForm mainForm;
        protected string devicePort;

        [SetUp]
        public void LogIn()
        {
            devicePort = Environment.GetEnvironmentVariable("AUP_PORT");
            // AUP_PORT is the port of the controller stub.
            Assert.IsNotNull(devicePort, "Тесты запускаются через stubs/with-device");
            mainForm = Helpers.LogInAndConnect(devicePort);
            StringAssert.Contains("открыт", Helpers.Status(mainForm));
        }

        [TearDown]
        public void CloseWindows()
        {
            // Closed forms leave OpenForms, so it is walked from the end. Closing MainForm also
            // stops its worker and closes the port.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                Application.OpenForms[i].Close();
            Application.DoEvents();
        }
    }
}
