/*
 * A modal sign-in dialog. OK closes with DialogResult.OK only when the typed text is non-empty and
 * equals MainForm.Password. Otherwise it shows a red message, clears the box and refocuses it.
 * Enter triggers OK through AcceptButton, and Escape or Cancel closes with Cancel through
 * CancelButton and the button's DialogResult.
 */
using System;
using System.Windows.Forms;

namespace AUP_Console
{
    /// <summary>
    /// Окно ввода пароля при запуске программы. Пароль сравнивается с MainForm.Password
    /// </summary>
    public class PasswordForm : Form
    {
        private Label passwordLabel;
        private TextBox passwordTextBox;
        private Button okBtn;
        private Button cancelBtn;
        private Label messageLabel;

        public PasswordForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Верный пароль закрывает окно с результатом OK, неверный или пустой отклоняется с сообщением
        /// </summary>
        private void okBtn_Click(object sender, EventArgs e)
        {
            // The empty-text check means an empty MainForm.Password can never be matched.
            if (passwordTextBox.Text != "" && passwordTextBox.Text == MainForm.Password)
            {
                // With ShowDialog, setting DialogResult closes the form and returns this value to
                // the caller.
                DialogResult = DialogResult.OK;
                return;
            }
            messageLabel.Text = "Неверный пароль";
            // The message stays visible while the box is emptied for the next attempt.
            passwordTextBox.Clear();
            passwordTextBox.Focus();
        }

        #region InitializeComponent

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// автоматический метод инициализации полей формы
        /// </summary>
        private void InitializeComponent()
        {
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.messageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(12, 15);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(52, 13);
            this.passwordLabel.TabIndex = 0;
            this.passwordLabel.Text = "Пароль";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(80, 12);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(160, 20);
            this.passwordTextBox.TabIndex = 1;
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(80, 45);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 25);
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(165, 45);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 25);
            this.cancelBtn.TabIndex = 3;
            this.cancelBtn.Text = "Отмена";
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // messageLabel
            // 
            this.messageLabel.AutoSize = true;
            this.messageLabel.ForeColor = System.Drawing.Color.Red;
            this.messageLabel.Location = new System.Drawing.Point(80, 80);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(0, 13);
            this.messageLabel.TabIndex = 4;
            // 
            // PasswordForm
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(254, 102);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.messageLabel);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Конфигуратор АУП: вход";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
