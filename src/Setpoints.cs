/*
 * A small fixed-size dialog shows one channel's setpoints: the drive voltage chosen from a list,
 * the drive current, and a work-cycle counter. The buttons start disabled. Update, Save and Reset
 * pass their request to the owning MainForm and then disable the controls. The controls are
 * enabled again only when PacketFourReceivedHandler gets an answer packet and fills the fields
 * from byte offsets computed from the channel number. Every control update goes through an
 * Invoke-based setter, so that handler may be called from a thread other than the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AUP_Console
{
    public class Setpoints : Form
    {
        //параметры формы уставок, их названия

        int channelName;
        /// <summary>
        /// The owning main window, which the Update, Save and Reset handlers call into; it must be
        /// set before those buttons are used.
        /// </summary>
        public MainForm parent;

        Label gearVoltageLabel;
        Label gearCurrentLabel;
        Label channelNameLabel;
        Button saveSetPointsBtn;
        Label gearCounterLabel;
        TableLayoutPanel tableLayoutPanel1;
        NumericUpDown gearCurrentUpDown;
        Button resetCounterBtn;
        /// <summary>
        /// Its selected index, not the item text, is the value read from and sent to the device.
        /// The items are 0, 220, 230 and 240, so index 2 shows 230.
        /// </summary>
        public ComboBox gearVoltageComboBox;
        Button closeBtn;
        ToolTip saveSetpointsBtnToolTip;
        ToolTip updateSetPointsBtnToolTip;
        ToolTip resetCounterBtnToolTip;
        ToolTip closeBtnToolTip;
        Button updateSetPointsBtn;
        System.Windows.Forms.Label gearCounterValueLabel;

        /// <summary>
        /// конструктор класса Setpoints
        /// устанавливает значения переменных parent и channelName
        /// </summary>
        /// <param name="mf"></param>
        /// <param name="channelName"></param>
        public Setpoints(MainForm mf, int channelName)
        {
            parent = mf; // ссылка на главное окно
            InitializeComponent();
            ChannelName = channelName;
        }

        public Setpoints()
        {
            InitializeComponent();
            // Also disables the value table, which the designer code leaves enabled.
            DisableControls();
        }

        /// <summary>
        /// установка значения переменной channelName
        /// установка значения названия канала на форме уставок
        /// </summary>
        public int ChannelName
        {
            // Write-only: stores the number that every answer offset is computed from, and shows
            // it in the header, so 3 gives "Канал 3".
            set 
            {
                channelNameLabel.Text = "Канал " + value;
                channelName = value;
            }
        }

        /// <summary>
        /// название канала устанавливается здесь
        /// </summary>
        /// <param name="channelName"></param>
        public Setpoints(int channelName)
        {
            InitializeComponent();
            ChannelName = channelName;
        }

        /// <summary>
        /// Fills all three values from one answer packet, then enables the buttons and the table
        /// again. This ends the disabled state that Update, Save or Reset started.
        /// </summary>
        public void PacketFourReceivedHandler(byte[] answer)
        {
            SetNumericUpDownValue(gearCurrentUpDown, GetGearCurrentValue(answer));

            SetComboBoxValue(gearVoltageComboBox, GetGearVoltageValue(answer));

            SetLabelValue(gearCounterValueLabel, GetGearCounterValue(answer));

            EnableControls();
        }

        private void EnableControls()
        {
            EnableButtons();
            EnablePanels();
        }

        private void DisableControls()
        {
            DisableButtons();
            DisablePanels();
        }

        private void EnablePanels()
        {
            SetTableLayoutEnabledPropertyValue(tableLayoutPanel1, true);
        }

        private void DisablePanels()
        {
            SetTableLayoutEnabledPropertyValue(tableLayoutPanel1, false);
        }

        //получение напряжения привода
        private int GetGearVoltageValue(byte[] answer)
        {
            // The voltage field starts at byte 17 plus two per channel, so channel 3 reads from
            // index 23. The result is used directly as the combo box index, so it must be in the
            // range 0 to 3.
            int index = channelName * 2 + 17;
            return MainForm.GetIntValueFromTwoBytes(answer, index);
        }

        //получение счетчика рабочих циклов
        private string GetGearCounterValue(byte[] answer)
        { 
            // The counter field starts at byte 33 plus two per channel, so channel 3 reads from
            // index 39. It is kept as text for the label.
            int index = channelName * 2 + 33;
            return MainForm.GetStringValueFromTwoBytes(answer, index);
        }

        //получение тока привода
        private double GetGearCurrentValue(byte[] answer)
        {
            // The current field starts at byte 1 plus two per channel and is stored in tenths, so
            // a raw 125 becomes 12.5.
            int index = channelName * 2 + 1;
            int val = MainForm.GetIntValueFromTwoBytes(answer, index);
            return val / 10.0;
        }

        // устанавливаем
        private void SetTableLayoutEnabledPropertyValue(TableLayoutPanel tlp, bool IsEnabled)
        {
            // When called off the UI thread, Invoke runs this same method again on the UI thread,
            // where the else branch applies the change. The other setters below work the same way.
            if (tlp.InvokeRequired)
                tlp.Invoke(new ChangeTableLayoutStatusDelegate(SetTableLayoutEnabledPropertyValue), tlp, IsEnabled);
            else
                tlp.Enabled = IsEnabled;
        }

        private void SetButtonEnabledPropertyValue(Button btn, bool IsEnabled)
        {
            if (btn.InvokeRequired)
                btn.Invoke(new ChangeButtonStatusDelegate(SetButtonEnabledPropertyValue), btn, IsEnabled);
            else
                btn.Enabled = IsEnabled;
        }

        private void SetTextBoxValue(TextBox tb, string value)
        {
            if (tb.InvokeRequired)
                tb.Invoke(new SetTextBoxDelegate(SetTextBoxValue), tb, value);
            else
                tb.Text = value;
        }

        private void SetLabelValue(Label lbl, string value)
        {
            if (lbl.InvokeRequired)
                lbl.Invoke(new SetLabelDelegate(SetLabelValue), lbl, value);
            else
                lbl.Text = value;
        }

        private void SetComboBoxValue(ComboBox cb, int value)
        {
            if (cb.InvokeRequired)
                cb.Invoke(new SetComboBoxDelegate(SetComboBoxValue), cb, value);
            else
                cb.SelectedIndex = value;
        }

        /// <summary>
        /// The value must lie within the control's range of 0 to 25.6 set in the designer code,
        /// because NumericUpDown throws on values outside its range.
        /// </summary>
        private void SetNumericUpDownValue(NumericUpDown upDown, double value)
        {
            if (upDown.InvokeRequired)
                upDown.Invoke(new SetNumericUpDownDelegate(SetNumericUpDownValue), upDown, value);
            else
                upDown.Value = Convert.ToDecimal(value);
        }

        public delegate void AnswerEventHandler();

        //объявление делегатов
        private delegate void SetNumericUpDownDelegate(NumericUpDown upDown, double value);
        private delegate void SetTextBoxDelegate(TextBox textBox, string value);
        private delegate void ChangeButtonStatusDelegate(Button btn, bool IsEnabled);
        private delegate void ChangeTableLayoutStatusDelegate(TableLayoutPanel tlp, bool IsEnabled);
        private delegate void SetComboBoxDelegate(ComboBox comboBox, int value);
        private delegate void SetLabelDelegate(Label lbl, string value);

        //обработчик события, инициируемого при нажатии кнопки "Обновить" на форме Уставки
        private void updateSetPointsBtn_Click(object sender, EventArgs e)
        {
            // The controls stay disabled until the answer reaches PacketFourReceivedHandler.
            DisableControls();
            parent.UpdateSetpointForm();
        }

         //обработчик события, инициируемого при нажатии кнопки "Сохранить" на форме Уставки
        private void saveSetpointsBtn_Click(object sender, EventArgs e)
        {
            DisableControls();
            // The voltage is passed as the combo index. The current is passed as the displayed
            // decimal, such as 12.5, not as the raw tenths that GetGearCurrentValue reads.
            parent.SaveSetpoints(this, channelName, gearVoltageComboBox.SelectedIndex,
                gearCurrentUpDown.Value);
        }

        //обработчик события, инициируемого при нажатии кнопки "Сбросить" на форме Уставки
        private void resetCounter_Click(object sender, EventArgs e)
        {
            // The reset is requested before the refresh so that the following read can report the
            // new counter. Meanwhile the label shows 0.
            parent.ResetCounterSetpoints(channelName);
            gearCounterValueLabel.Text = "0";
            DisableControls();
            parent.UpdateSetpointForm();
        }

        private void EnableButtons()
        {
            SetButtonEnabledPropertyValue(updateSetPointsBtn, true);
            SetButtonEnabledPropertyValue(saveSetPointsBtn, true);
            SetButtonEnabledPropertyValue(resetCounterBtn, true);
        }

        /// <summary>
        /// Close is left out, so the dialog can still be closed while it waits for an answer.
        /// </summary>
        private void DisableButtons()
        {
            SetButtonEnabledPropertyValue(updateSetPointsBtn, false);
            SetButtonEnabledPropertyValue(saveSetPointsBtn, false);
            SetButtonEnabledPropertyValue(resetCounterBtn, false);
        }

        //обработчик события, инициируемого при нажатии кнопки "Закрыть" на форме Уставки
        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Setpoints_Load(object sender, EventArgs e)
        {
            saveSetpointsBtnToolTip.SetToolTip(saveSetPointsBtn, "Сохранить уставки канала");
            updateSetPointsBtnToolTip.SetToolTip(updateSetPointsBtn, "Обновить уставки канала");
            resetCounterBtnToolTip.SetToolTip(resetCounterBtn, "Обнулить показания счетчика рабочих циклов");
            closeBtnToolTip.SetToolTip(closeBtn, "Закрыть окно");
        }

        #region InitializeComponent

        /// <summary>
        /// The tooltips are created in this container, so they are disposed together with the form.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            //создани формы и всех компонентов
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Setpoints));
            this.gearVoltageLabel = new System.Windows.Forms.Label();
            this.gearCurrentLabel = new System.Windows.Forms.Label();
            this.channelNameLabel = new System.Windows.Forms.Label();
            this.saveSetPointsBtn = new System.Windows.Forms.Button();
            this.gearCounterLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gearCounterValueLabel = new System.Windows.Forms.Label();
            this.gearCurrentUpDown = new System.Windows.Forms.NumericUpDown();
            this.gearVoltageComboBox = new System.Windows.Forms.ComboBox();
            this.closeBtn = new System.Windows.Forms.Button();
            this.saveSetpointsBtnToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.updateSetPointsBtnToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.resetCounterBtnToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.closeBtnToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.updateSetPointsBtn = new System.Windows.Forms.Button();
            this.resetCounterBtn = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gearCurrentUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // gearVoltageLabel
            // 
            this.gearVoltageLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gearVoltageLabel.AutoSize = true;
            this.gearVoltageLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gearVoltageLabel.Location = new System.Drawing.Point(3, 6);
            this.gearVoltageLabel.Name = "gearVoltageLabel";
            this.gearVoltageLabel.Size = new System.Drawing.Size(150, 13);
            this.gearVoltageLabel.TabIndex = 0;
            this.gearVoltageLabel.Text = "Напряжение привода, В";
            // 
            // gearCurrentLabel
            // 
            this.gearCurrentLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gearCurrentLabel.AutoSize = true;
            this.gearCurrentLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gearCurrentLabel.Location = new System.Drawing.Point(3, 31);
            this.gearCurrentLabel.Name = "gearCurrentLabel";
            this.gearCurrentLabel.Size = new System.Drawing.Size(98, 13);
            this.gearCurrentLabel.TabIndex = 1;
            this.gearCurrentLabel.Text = "Ток привода, А";
            // 
            // channelNameLabel
            // 
            this.channelNameLabel.AutoSize = true;
            this.channelNameLabel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.channelNameLabel.Location = new System.Drawing.Point(12, 9);
            this.channelNameLabel.Name = "channelNameLabel";
            this.channelNameLabel.Size = new System.Drawing.Size(53, 16);
            this.channelNameLabel.TabIndex = 4;
            this.channelNameLabel.Text = "Канал";
            // 
            // saveSetPointsBtn
            // 
            this.saveSetPointsBtn.Enabled = false;
            this.saveSetPointsBtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.saveSetPointsBtn.Location = new System.Drawing.Point(11, 114);
            this.saveSetPointsBtn.Name = "saveSetPointsBtn";
            this.saveSetPointsBtn.Size = new System.Drawing.Size(80, 25);
            this.saveSetPointsBtn.TabIndex = 6;
            this.saveSetPointsBtn.Text = "Сохранить";
            this.saveSetPointsBtn.UseVisualStyleBackColor = true;
            this.saveSetPointsBtn.Click += new System.EventHandler(this.saveSetpointsBtn_Click);
            // 
            // gearCounterLabel
            // 
            this.gearCounterLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gearCounterLabel.AutoSize = true;
            this.gearCounterLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gearCounterLabel.Location = new System.Drawing.Point(3, 58);
            this.gearCounterLabel.Name = "gearCounterLabel";
            this.gearCounterLabel.Size = new System.Drawing.Size(156, 13);
            this.gearCounterLabel.TabIndex = 9;
            this.gearCounterLabel.Text = "Счетчик рабочих циклов";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 76.89243F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.10757F));
            this.tableLayoutPanel1.Controls.Add(this.gearCounterValueLabel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.gearCurrentUpDown, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.gearVoltageComboBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.gearVoltageLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gearCounterLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.gearCurrentLabel, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(9, 29);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(253, 79);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // gearCounterValueLabel
            // 
            this.gearCounterValueLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gearCounterValueLabel.AutoSize = true;
            this.gearCounterValueLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gearCounterValueLabel.Location = new System.Drawing.Point(216, 58);
            this.gearCounterValueLabel.Name = "gearCounterValueLabel";
            this.gearCounterValueLabel.Size = new System.Drawing.Size(14, 13);
            this.gearCounterValueLabel.TabIndex = 15;
            this.gearCounterValueLabel.Text = "0";
            // 
            // gearCurrentUpDown
            // 
            this.gearCurrentUpDown.DecimalPlaces = 1;
            this.gearCurrentUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.gearCurrentUpDown.Location = new System.Drawing.Point(197, 28);
            this.gearCurrentUpDown.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            65536});
            this.gearCurrentUpDown.Name = "gearCurrentUpDown";
            this.gearCurrentUpDown.ReadOnly = true;
            this.gearCurrentUpDown.Size = new System.Drawing.Size(48, 21);
            this.gearCurrentUpDown.TabIndex = 12;
            // 
            // gearVoltageComboBox
            // 
            this.gearVoltageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gearVoltageComboBox.FormattingEnabled = true;
            this.gearVoltageComboBox.Items.AddRange(new object[] {
            "0",
            "220",
            "230",
            "240"});
            this.gearVoltageComboBox.Location = new System.Drawing.Point(197, 3);
            this.gearVoltageComboBox.Name = "gearVoltageComboBox";
            this.gearVoltageComboBox.Size = new System.Drawing.Size(48, 21);
            this.gearVoltageComboBox.TabIndex = 12;
            // 
            // closeBtn
            // 
            this.closeBtn.CausesValidation = false;
            this.closeBtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.closeBtn.Location = new System.Drawing.Point(188, 114);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(70, 25);
            this.closeBtn.TabIndex = 13;
            this.closeBtn.Text = "Закрыть";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // updateSetPointsBtn
            // 
            this.updateSetPointsBtn.CausesValidation = false;
            this.updateSetPointsBtn.Enabled = false;
            this.updateSetPointsBtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.updateSetPointsBtn.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.updateSetPointsBtn.Location = new System.Drawing.Point(97, 114);
            this.updateSetPointsBtn.Name = "updateSetPointsBtn";
            this.updateSetPointsBtn.Size = new System.Drawing.Size(85, 25);
            this.updateSetPointsBtn.TabIndex = 14;
            this.updateSetPointsBtn.Tag = "";
            this.updateSetPointsBtn.Text = "Обновить";
            this.updateSetPointsBtn.UseVisualStyleBackColor = true;
            this.updateSetPointsBtn.Click += new System.EventHandler(this.updateSetPointsBtn_Click);
            // 
            // resetCounterBtn
            // 
            this.resetCounterBtn.CausesValidation = false;
            this.resetCounterBtn.Enabled = false;
            this.resetCounterBtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.resetCounterBtn.Image = ((System.Drawing.Image)(resources.GetObject("resetCounterBtn.Image")));
            this.resetCounterBtn.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.resetCounterBtn.Location = new System.Drawing.Point(175, 82);
            this.resetCounterBtn.Name = "resetCounterBtn";
            this.resetCounterBtn.Size = new System.Drawing.Size(23, 23);
            this.resetCounterBtn.TabIndex = 12;
            this.resetCounterBtn.Tag = "";
            this.resetCounterBtn.UseVisualStyleBackColor = true;
            this.resetCounterBtn.Click += new System.EventHandler(this.resetCounter_Click);
            // 
            // Setpoints
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 149);
            this.Controls.Add(this.resetCounterBtn);
            this.Controls.Add(this.updateSetPointsBtn);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.saveSetPointsBtn);
            this.Controls.Add(this.channelNameLabel);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(284, 187);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(284, 187);
            this.Name = "Setpoints";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Уставки";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Setpoints_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gearCurrentUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
