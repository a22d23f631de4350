/*
 * Checks the login window against the Password value from the configuration: that value closes the
 * window with OK, while wrong passwords leave it open with an error message.
 */
using System.Configuration;
using System.Windows.Forms;
using NUnit.Framework;

namespace AUP_Console.Tests
{
    [TestFixture]
    public class LoginTests
    {
        [Test]
        public void OnlyThePasswordFromConfigOpensTheProgram()
        {
            MainForm.LoadPassword();
            PasswordForm accepted = Helpers.EnterPassword(ConfigurationManager.AppSettings["Password"]);
            Assert.AreEqual(DialogResult.OK, accepted.DialogResult);
            accepted.Close();

            foreach (string password in new[] { "неверный", "" })
            {
                PasswordForm refused = Helpers.EnterPassword(password);
                // DialogResult stays None, so the window is neither accepted nor closed; the
                // password doubles as the failure message.
                Assert.AreEqual(DialogResult.None, refused.DialogResult, password);
                Assert.AreEqual("Неверный пароль", Helpers.Find<Label>(refused, "messageLabel").Text);
                Assert.IsTrue(refused.Visible);
                refused.Close();
            }
        }
    }
}
