/*
 * Shows and edits a device's system settings in a dialog window. Reading goes through
 * PacketFiveArrivedHandler. It decodes fixed offsets of the controller's answer into up-downs, a
 * firmware label and two four-bit checkbox rows, then enables the panels and buttons, which are
 * disabled at construction. Writing is staged: each up-down's Validated handler replaces any
 * queued write request for its address in settingsToSave. The save button then appends the two
 * bitmask requests, hands the list to the parent form, clears it and asks for a fresh read.
 * Control updates on the answer path go through Invoke-based helpers so that handler can run off
 * the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AUP_Console
{
    /// <summary>
    /// Класс окна системных настроек. Наследуется от класса Form
    /// </summary>
    public class Settings : Form
    {
        /// <summary>
        /// Хранит список запросов на запись, сформированных обработчиками Validated до отправки в устройство
        /// </summary>
        private List<Request> settingsToSave = new List<Request>();

        /// <summary>
        /// Ссылка на главное окно, через которую окно взаимодействует с конфигуратором в целом
        /// </summary>
        public MainForm parent;

        /// <summary>
        /// Версия прошивки
        /// </summary>
        private Label firmwareVersionLabel;

        /// <summary>
        /// Время переключения привода
        /// </summary>
        private Label gearSwitchTimeLabel;

        /// <summary>
        /// Максимальное время включенного состояния цепи ТУ
        /// </summary>
        private Label maxSwitchTimeLabel;

        /// <summary>
        /// Делитель для настройки измерителя тока
        /// </summary>
        private Label currentDividerLabel;

        /// <summary>
        /// Делитель для настройки измерителя напряжения 220 В
        /// </summary>
        private Label highVoltageDividerLabel;

        /// <summary>
        /// Делитель для настройки измерителя температуры
        /// </summary>
        private Label temperatureDividerLabel;

        /// <summary>
        /// Пороговое напряжение 220В
        /// </summary>
        private Label highVoltageThresholdLabel;

        /// <summary>
        /// Обязательные модули
        /// </summary>
        private Label modulesAreEssentialLabel;

        /// <summary>
        /// Инверсия сигналов ТС
        /// </summary>
        private Label signalInversionBitMaskLabel;

        /// <summary>
        /// Кнопка обновления содержимого полей соответственно текущим значениям на устройстве
        /// </summary>
        private System.Windows.Forms.Button updateSettingsBtn;

        /// <summary>
        /// Кнопка сохранения отредактированных на форме значений в устройство
        /// </summary>
        private System.Windows.Forms.Button saveSettingsBtn;

        /// <summary>
        /// Пороговая температура, °С
        /// </summary>
        private Label temperatureThresholdLabel;

        /// <summary>
        /// UpDown для настройки времени переключения привода
        /// </summary>
        private NumericUpDown gearSwitchTimeUpDown;

        /// <summary>
        /// UpDown для настройки максимального времени включения цепи ТУ
        /// </summary>
        private NumericUpDown maxSwitchTimeUpDown;

        /// <summary>
        /// UpDown для настройки делителя измерителя тока
        /// </summary>
        private NumericUpDown currentDividerUpDown;

        /// <summary>
        /// UpDown для настройки делителя измерителя напряжения 220 В
        /// </summary>
        private NumericUpDown highVoltageDividerUpDown;

        /// <summary>
        /// UpDown для настройки делителя измерителя температуры
        /// </summary>
        private NumericUpDown temperatureDividerUpDown;

        /// <summary>
        /// Делитель для настройки измерителя напряжения 5 В
        /// </summary>
        private Label lowVoltageDividerLabel;

        /// <summary>
        /// UpDown для настройки делителя измерителя напряжения 5 В
        /// </summary>
        private NumericUpDown lowVoltageDividerUpDown;

        /// <summary>
        /// UpDown для настройки порогового напряжения 220 В
        /// </summary>
        private NumericUpDown highVoltageThresholdUpDown;

        /// <summary>
        /// UpDown для настройки пороговой температуры
        /// </summary>
        private NumericUpDown temperatureThresholdUpDown;

        /// <summary>
        /// Кнопка закрытия окна системных настроек
        /// </summary>
        private System.Windows.Forms.Button closeBtn;

        /// <summary>
        /// Подсказка кнопки updateSettingsBtn
        /// </summary>
        private ToolTip updateSettingsBtnToolTip;

        /// <summary>
        /// Подсказка кнопки saveSettingsBtn
        /// </summary>
        private ToolTip saveSettingsBtnToolTip;

        /// <summary>
        /// Подсказка кнопки closeBtn
        /// </summary>
        private ToolTip closeBtnToolTip;

        /// <summary>
        /// Module checkboxes 1 to 4 map to the four characters of the mask string from left to
        /// right, so checkbox 1 is bit 3 and checkbox 4 is bit 0 of the mask byte.
        /// </summary>
        private CheckBox moduleIsEssentialCheckBox_1;
        private CheckBox moduleIsEssentialCheckBox_2;
        private CheckBox moduleIsEssentialCheckBox_4;
        private CheckBox moduleIsEssentialCheckBox_3;
        /// <summary>
        /// Signal inversion checkboxes use the same order as the module checkboxes: checkbox 1 is
        /// the leftmost mask character (bit 3) and checkbox 4 the rightmost (bit 0).
        /// </summary>
        private CheckBox signalInversionCheckBox_4;
        private CheckBox signalInversionCheckBox_3;
        private CheckBox signalInversionCheckBox_2;
        private CheckBox signalInversionCheckBox_1;

        /// <summary>
        /// Обязательные модули и инверсия сигналов ТС
        /// </summary>
        private TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Holds the firmware version and the eight parameter up-downs with their labels; it is
        /// enabled and disabled together with tableLayoutPanel2.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Отображение версии прошивки
        /// </summary>
        private Label firmwareVersion;

        /// <summary>
        /// Конструктор. Отключает элементы управления настройками, которые стоят по умолчанию в режиме Дизайнера
        /// </summary>
        /// <param name="mf"></param>
        public Settings(MainForm mf)
        {
            // InitializeComponent has to run first because the lines below use the panels and
            // buttons it creates.
            InitializeComponent();
            parent = mf;
            // Everything editable starts disabled, so nothing can be edited or saved before the
            // first answer from the controller fills the fields; PacketFiveArrivedHandler enables
            // them again.
            tableLayoutPanel1.Enabled = false;
            tableLayoutPanel2.Enabled = false;
            DisableButtons();
        }

        /// <summary>
        /// Отключает кнопки сохранения и обновления
        /// </summary>
        private void DisableButtons()
        {
            // Goes through the Invoke helper, so DisableButtons may be called from any thread.
            SetButtonEnabledPropertyValue(updateSettingsBtn, false);
            SetButtonEnabledPropertyValue(saveSettingsBtn, false);
        }

        /// <summary>
        /// Включает кнопки сохранения и обновления
        /// </summary>
        private void EnableButtons()
        {
            SetButtonEnabledPropertyValue(updateSettingsBtn, true);
            SetButtonEnabledPropertyValue(saveSettingsBtn, true);
        }

        /// <summary>
        /// Метод принимает ответ от контроллера и переформатирует его значения в соответствии с форматом полей.
        /// После заполнения полей элементы управления формы снова становятся доступны
        /// </summary>
        /// <param name="answer">Ответное сообщение контроллера на запрос параметров настройки</param>
        public void PacketFiveArrivedHandler(byte[] answer)
        {
            // Each getter reads a fixed offset of the answer, and answer[28] is indexed directly,
            // so a shorter array throws IndexOutOfRangeException before anything is enabled.
            SetLabelValue(firmwareVersion, GetFirmwareVersionValue(answer));

            SetNumericUpDownValue(gearSwitchTimeUpDown, GetGearSwitchTimeValue(answer));
            SetNumericUpDownValue(maxSwitchTimeUpDown, GetMaxSwitchTimeValue(answer));
            SetNumericUpDownValue(currentDividerUpDown, GetCurrentDividerValue(answer));
            SetNumericUpDownValue(highVoltageDividerUpDown, GetHighVoltageDividerValue(answer));
            SetNumericUpDownValue(lowVoltageDividerUpDown, GetLowVoltageDividerValue(answer));
            SetNumericUpDownValue(temperatureDividerUpDown, GetTemperatureDividerValue(answer));
            SetNumericUpDownValue(highVoltageThresholdUpDown, GetHighVoltageThresholdValue(answer));
            SetNumericUpDownValue(temperatureThresholdUpDown, GetTemperatureThresholdValue(answer));
            SetModulesAreEssentialCheckBoxesValue(GetModulesAreEssentialValue(answer));
            SetSignalInversionCheckBoxesValue(GetSignalInversionBitMaskValue(answer));

            // Panels and buttons are enabled only after every field has been filled, so the user
            // never edits a half-updated form; if any setter above throws, the controls stay
            // disabled.
            SetTableLayoutEnabledPropertyValue(tableLayoutPanel1, true);
            SetTableLayoutEnabledPropertyValue(tableLayoutPanel2, true);
            SetButtonEnabledPropertyValue(updateSettingsBtn, true);
            SetButtonEnabledPropertyValue(saveSettingsBtn, true);
        }

        private string GetFirmwareVersionValue(byte[] answer)
        {
            // Offset 4 is a single byte, and the label shows the helper's string for it with ".0"
            // appended, so the minor part shown is always 0.
            return MainForm.GetStringValueFromOneByte(answer, 4) + ".0";
        }

        private double GetGearSwitchTimeValue(byte[] answer)
        {
            // The two bytes from offset 5 hold tenths of a second: a raw 25 becomes 2.5, which
            // fits the up-down's range of 1 to 8 with one decimal place.
            return MainForm.GetIntValueFromTwoBytes(answer, 5) / 10.0;
        }

        private double GetMaxSwitchTimeValue(byte[] answer)
        {
            // Two bytes from offset 7, shown unscaled; the up-down accepts 0 to 254 because no
            // Minimum is set for it.
            return MainForm.GetIntValueFromTwoBytes(answer, 7);
        }

        private int GetRelayModeValue(byte[] answer) // Deprecated
        {
            return MainForm.GetIntValueFromTwoBytes(answer, 9);
        }

        /// <summary>
        /// Offsets 11, 13, 15, 17, 19 and 21 are consecutive two-byte fields: the current divider,
        /// 220 V divider, 5 V divider, temperature divider, 220 V threshold and temperature
        /// threshold.
        /// </summary>
        private int GetCurrentDividerValue(byte[] answer)
        {
            return MainForm.GetIntValueFromTwoBytes(answer, 11);
        }

        private int GetHighVoltageDividerValue(byte[] answer)
        {
            return MainForm.GetIntValueFromTwoBytes(answer, 13);
        }

        private int GetLowVoltageDividerValue(byte[] answer)
        {
            return MainForm.GetIntValueFromTwoBytes(answer, 15);
        }

        private int GetTemperatureDividerValue(byte[] answer)
        {
            return MainForm.GetIntValueFromTwoBytes(answer, 17);
        }

        private int GetHighVoltageThresholdValue(byte[] answer)
        {
            return MainForm.GetIntValueFromTwoBytes(answer, 19);
        }

        private int GetTemperatureThresholdValue(byte[] answer)
        {
            return MainForm.GetIntValueFromTwoBytes(answer, 21);
        }

        private string GetFactoryResetValue(byte[] answer) // Deprecated
        {
            return MainForm.GetStringValueFromOneByte(answer, 23);
        }

        /// <summary>
        /// Reads the single byte at offset 26 as a binary string padded to four digits, e.g. 5
        /// gives "101" and then "0101". A byte above 15 yields more than four digits, and only the
        /// leading four are read into the checkboxes.
        /// </summary>
        private string GetModulesAreEssentialValue(byte[] answer)
        {
            // Хранится в побитовом порядке
            return Convert.ToString(answer[26], 2).PadLeft(4, '0');
        }

        /// <summary>
        /// Same conversion for the byte at offset 28: e.g. 12 gives "1100", which checks inversion
        /// boxes 1 and 2.
        /// </summary>
        private string GetSignalInversionBitMaskValue(byte[] answer)
        {
            // Хранится в побитовом порядке
            return Convert.ToString(answer[28], 2).PadLeft(4, '0');
        }

        private int GetPortSpeedValue(byte[] answer) // Deprecated
        {
            int speedIndex = 0;
            // Raw values 0, 2, 4 and 6 map to indexes 0 to 3; any other raw value leaves the index
            // at 0.
            switch (MainForm.GetIntValueFromTwoBytes(answer, 29))
            {
                case 0: speedIndex = 0; break;
                case 2: speedIndex = 1; break;
                case 4: speedIndex = 2; break;
                case 6: speedIndex = 3; break;
            }
            return speedIndex;
        }

        private int GetDeviceAddressValue(byte[] answer) // Deprecated
        {
            return MainForm.GetIntValueFromTwoBytes(answer, 31);
        }

        private int GetTelesignalDelayValue(byte[] answer) // Deprecated
        {
            return MainForm.GetIntValueFromTwoBytes(answer, 33);
        }

        private int GetTelemetryDelayValue(byte[] answer) // Deprecated
        {
            return MainForm.GetIntValueFromTwoBytes(answer, 35);
        }

        private string GetFastSpeedDefenseSettingValue(byte[] answer) // Deprecated
        {
            return MainForm.GetStringValueFromOneByte(answer, 38);
        }

        private string GetSwitchingPauseValue(byte[] answer) // Deprecated
        {
            return MainForm.GetStringValueFromOneByte(answer, 40);
        }

        private string GetTriacTestTurningOffVoltageValue(byte[] answer) // Deprecated
        {
            return MainForm.GetStringValueFromOneByte(answer, 42);
        }

        /// <summary>
        /// Character 0 drives checkbox 1, so the most significant of the four bits goes to the
        /// first box; the string needs at least four characters or the indexing throws.
        /// </summary>
        private void SetModulesAreEssentialCheckBoxesValue(string p)
        {
            SetCheckBoxValue(moduleIsEssentialCheckBox_1, (p[0].ToString() == "1")); // Этот, и следующие три
            SetCheckBoxValue(moduleIsEssentialCheckBox_2, (p[1].ToString() == "1"));
            SetCheckBoxValue(moduleIsEssentialCheckBox_3, (p[2].ToString() == "1"));
            SetCheckBoxValue(moduleIsEssentialCheckBox_4, (p[3].ToString() == "1"));
        }

        private void SetSignalInversionCheckBoxesValue(string p)
        {
            SetCheckBoxValue(signalInversionCheckBox_1, (p[0].ToString() == "1")); // Этот, и следующие три
            SetCheckBoxValue(signalInversionCheckBox_2, (p[1].ToString() == "1"));
            SetCheckBoxValue(signalInversionCheckBox_3, (p[2].ToString() == "1"));
            SetCheckBoxValue(signalInversionCheckBox_4, (p[3].ToString() == "1"));
        }

        // Процедуры безопасного обращения к элементам GUI через Invoke, Delegate и т.Д.
        #region
        /*
         * Обращения из других потоков к элементам формы вызывают исключения, чтобы этого избежать с помощью InvokeRequired мы 
         * проверяем, требуется ли нам обратиться к UI, если да то создается делегат Del и запускается в основном UI
         * потоке с помощью Control.Invoke(del).
         */

        private delegate void SetLabelDelegate(Label lbl, String value);

        /// <summary>
        /// On a non-UI thread InvokeRequired is true, so the method calls itself through
        /// Control.Invoke, which waits until the call has run on the UI thread; there
        /// InvokeRequired is false and the text is assigned directly.
        /// </summary>
        private void SetLabelValue(Label lbl, String value)
        {
            if (lbl.InvokeRequired)
            {
                SetLabelDelegate Del = new SetLabelDelegate(SetLabelValue);
                lbl.Invoke(Del, lbl, value);
            }
            else
            {
                lbl.Text = value;
            }
        }

        private delegate void SetCheckBoxDelegate(CheckBox cb, bool IsChecked);

        /// <summary>
        /// Same marshalling pattern as SetLabelValue, applied to a checkbox's Checked state.
        /// </summary>
        private void SetCheckBoxValue(CheckBox cb, bool IsChecked)
        {
            if (cb.InvokeRequired)
            {
                SetCheckBoxDelegate Del = new SetCheckBoxDelegate(SetCheckBoxValue);
                cb.Invoke(Del, cb, IsChecked);
            }
            else
            {
                cb.Checked = IsChecked;
            }
        }

        private delegate void SetTextBoxDelegate(TextBox textBox, String value);

        private void SetTextBoxValue(TextBox tb, String value)
        {
            if (tb.InvokeRequired)
            {
                SetTextBoxDelegate Del = new SetTextBoxDelegate(SetTextBoxValue);
                tb.Invoke(Del, tb, value);
            }
            else
            {
                tb.Text = value;
            }
        }

        private delegate void SetNumericUpDownDelegate(NumericUpDown upDown, Double value);

        /// <summary>
        /// Convert.ToDecimal turns the double into the up-down's decimal. A value outside the
        /// control's Minimum..Maximum makes the Value setter throw ArgumentOutOfRangeException; for
        /// example, a raw gear switch time of 90 becomes 9.0, above the maximum of 8.
        /// </summary>
        private void SetNumericUpDownValue(NumericUpDown upDown, Double value)
        {
            if (upDown.InvokeRequired)
            {
                SetNumericUpDownDelegate Del = new SetNumericUpDownDelegate(SetNumericUpDownValue);
                upDown.Invoke(Del, upDown, value);
            }
            else
            {
                upDown.Value = Convert.ToDecimal(value);
            }
        }

        private delegate void SetComboBoxDelegate(ComboBox comboBox, int value);

        private void SetComboBoxValue(ComboBox cb, int value)
        {
            if (cb.InvokeRequired)
            {
                SetComboBoxDelegate Del = new SetComboBoxDelegate(SetComboBoxValue);
                cb.Invoke(Del, cb, value);
            }
            else
            {
                cb.SelectedIndex = value;
            }
        }

        private delegate void ChangeTableLayoutStatusDelegate(TableLayoutPanel tlp, bool IsEnabled);

        /// <summary>
        /// Changing Enabled on a TableLayoutPanel also enables or disables every control inside it,
        /// so one call locks or unlocks a whole group of fields.
        /// </summary>
        private void SetTableLayoutEnabledPropertyValue(TableLayoutPanel tlp, bool IsEnabled)
        {
            if (tlp.InvokeRequired)
            {
                ChangeTableLayoutStatusDelegate Del = new ChangeTableLayoutStatusDelegate(SetTableLayoutEnabledPropertyValue);
                tlp.Invoke(Del, tlp, IsEnabled);
            }
            else
            {
                tlp.Enabled = IsEnabled;
            }
        }

        private delegate void ChangeButtonStatusDelegate(Button btn, bool IsEnabled);

        /// <summary>
        /// Same Invoke pattern for a button's Enabled flag; both DisableButtons and the answer
        /// handler go through it.
        /// </summary>
        private void SetButtonEnabledPropertyValue(Button btn, bool IsEnabled)
        {
            if (btn.InvokeRequired)
            {
                ChangeButtonStatusDelegate Del = new ChangeButtonStatusDelegate(SetButtonEnabledPropertyValue);
                btn.Invoke(Del, btn, IsEnabled);
            }
            else
            {
                btn.Enabled = IsEnabled;
            }
        }
        #endregion

        // Обработчики событий кнопок
        #region
        /// <summary>
        /// Обработка нажатия кнопки updateSettingsBtn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateSettingsBtn_Click(object sender, EventArgs e)
        {
            // Asks the main form for fresh settings, then locks the form; PacketFiveArrivedHandler
            // is the method here that unlocks the fields and buttons again.
            parent.UpdateSettingsForm();
            DisableControls();
        }

        /// <summary>
        /// Обработчик нажатия кнопки сохранения параметров в устройство
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveSettingsBtn_Click(object sender, EventArgs e)
        {
            // The controls are locked before the queue is sent and stay locked through the reload
            // below, so nothing can be edited until the device's values are read back.
            DisableControls();

            // Добавление в очередь на запись необязательных или служебных параметров
            settingsToSave.Add(new Request(1302, 1, Request.Type.Save, GetModulesAreEssentialBytes()));
            // Together with the line above, this appends the module and inversion masks on every
            // save, whether or not a box changed, so addresses 1302 and 1304 always receive the
            // current checkbox state.
            settingsToSave.Add(new Request(1304, 1, Request.Type.Save, GetSignalInversionBitMask()));
            
            // Among the up-downs, only those that raised Validated since the last save have a
            // request in the list; fields the user never left are not written.
            parent.SaveSettings(settingsToSave); // Сохранение
            // Emptying the list means the next save sends only up-down edits made after this one.
            settingsToSave.Clear();
            // Reuses the update handler to read the settings back from the device, which also
            // keeps the controls disabled until the answer arrives.
            updateSettingsBtn_Click(sender, e); // Обновление
        }
        #endregion

        #region
        /// <summary>
        /// Builds a four-character binary string with checkbox 1 first, parses it as a byte, widens
        /// it to Int16 and reverses the BitConverter bytes. On a little-endian machine, checkboxes
        /// 1 and 3 checked give "1010" = 10, and the bytes {0x0A, 0x00} are reversed to {0x00,
        /// 0x0A}, high byte first. The bit order matches GetModulesAreEssentialValue.
        /// </summary>
        private byte[] GetModulesAreEssentialBytes() // Формирование байтового представления обязательных модулей из битовой матрицы 
        {
            String mask = "";
            mask += (moduleIsEssentialCheckBox_1.Checked ? 1 : 0);
            mask += (moduleIsEssentialCheckBox_2.Checked ? 1 : 0);
            mask += (moduleIsEssentialCheckBox_3.Checked ? 1 : 0);
            mask += (moduleIsEssentialCheckBox_4.Checked ? 1 : 0);

            byte[] x = BitConverter.GetBytes(Convert.ToInt16(Convert.ToByte(mask, 2)));
            Array.Reverse(x);

            return x;
        }

        /// <summary>
        /// Same layout as GetModulesAreEssentialBytes, applied to the inversion checkboxes: only
        /// checkbox 4 checked gives "0001" = 1, sent as {0x00, 0x01} on a little-endian machine.
        /// </summary>
        private byte[] GetSignalInversionBitMask() // Формирование байтового представления инверсии сигналов ТС из битовой матрицы 
        {
            String mask = "";
            mask += (signalInversionCheckBox_1.Checked ? 1 : 0);
            mask += (signalInversionCheckBox_2.Checked ? 1 : 0);
            mask += (signalInversionCheckBox_3.Checked ? 1 : 0);
            mask += (signalInversionCheckBox_4.Checked ? 1 : 0);

            byte[] x = BitConverter.GetBytes(Convert.ToInt16(Convert.ToByte(mask, 2)));
            Array.Reverse(x);

            return x;
        }

        /// <summary>
        /// Each per-field helper here passes the up-down value straight to GetBytes; only the gear
        /// switch time helper scales it first.
        /// </summary>
        private byte[] GetTemperatureThresholdUpDownBytes(decimal p)
        {
            return GetBytes(p);
        }

        private byte[] GetHighVoltageThresholdUpDownBytes(decimal p)
        {
            return GetBytes(p);
        }

        private byte[] GetTemperatureDividerUpDownBytes(decimal p)
        {
            return GetBytes(p);
        }

        private byte[] GetCurrentDividerUpDownBytes(decimal p)
        {
            return GetBytes(p);
        }

        private byte[] GetLowVoltageDividerUpDownBytes(decimal p)
        {
            return GetBytes(p);
        }

        private byte[] GetHighVoltageDividerUpDownBytes(decimal p)
        {
            return GetBytes(p);
        }

        private byte[] GetСurrentDividerUpDownBytes(decimal p)
        {
            return GetBytes(p);
        }

        private byte[] GetMaxSwitchTimeUpDownBytes(decimal p)
        {
            return GetBytes(p);
        }

        private byte[] GetGearSwitchTimeUpDownBytes(decimal p)
        {
            // Converts seconds back to tenths, the inverse of the division by 10 on read: 2.5 s
            // becomes 25, sent as {0x00, 0x19} on a little-endian machine, and the maximum of 8.0
            // becomes 80.
            return GetBytes(p * 10);
        }

        private byte[] GetBytes(decimal p)
        {
            // The cast to ushort drops any fractional part, and reversing puts the high byte first
            // on a little-endian machine, e.g. 160 gives {0x00, 0xA0}. The values passed here are
            // bounded by the up-downs' maximums, at most 254 or 80 after scaling, so they fit in
            // two bytes.
            byte[] x = BitConverter.GetBytes((ushort)p);
            Array.Reverse(x);
            return x;
        }

        #endregion

        // Блокировка элементов управления
        #region
        private void DisableControls()
        {
            // Called before each exchange with the device; it locks both the buttons and the field
            // panels.
            DisableButtons();
            DisableLayoutPanels();
        }

        private void DisableLayoutPanels()
        {
            SetTableLayoutEnabledPropertyValue(tableLayoutPanel1, false);
            SetTableLayoutEnabledPropertyValue(tableLayoutPanel2, false);
        }

        private void EnableLayoutPanels()
        {
            SetTableLayoutEnabledPropertyValue(tableLayoutPanel1, true);
            SetTableLayoutEnabledPropertyValue(tableLayoutPanel2, true);
        }
        #endregion

        #region
        private void closeBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Settings_Load(object sender, EventArgs e)
        {
            // Attaches a hint to each of the three buttons when the form loads; each button has
            // its own ToolTip component.
            updateSettingsBtnToolTip.SetToolTip(updateSettingsBtn, "Обновить настройки устройства");
            saveSettingsBtnToolTip.SetToolTip(saveSettingsBtn, "Сохранить изменения в настройках");
            closeBtnToolTip.SetToolTip(closeBtn, "Закрыть окно");
        }

        private void gearSwitchTimeUpDown_Validated(object sender, EventArgs e)
        {
            // Removing the old request before adding the new one keeps at most one queued write
            // per address, so the last edit wins if the user leaves the field several times before
            // saving.
            RemoveRequestFromQueue(1282); // 0x502
            settingsToSave.Add(new Request(1282, 1, Request.Type.Save, GetGearSwitchTimeUpDownBytes(gearSwitchTimeUpDown.Value)));
        }

        private void RemoveRequestFromQueue(int address)
        {
            int index = -1;
            if (RequestIsInQueue(address, out index))
            {
                settingsToSave.RemoveAt(index); // Удаляет предыдущий запрос из очереди на запись
            }
        }

        /// <summary>
        /// Linear search that returns true with the index of the first request for the given
        /// address, or false with index -1 when the list is empty or has no match.
        /// </summary>
        private bool RequestIsInQueue(int address, out int index)
        {
            for (int i = 0; i < settingsToSave.Count; i++)
            {
                if (settingsToSave[i].Address == address)
                {
                    index = i;
                    return true;
                }
            }
            index = -1;
            return false;
        }

        private void maxSwitchTimeUpDown_Validated(object sender, EventArgs e)
        {
            RemoveRequestFromQueue(1284); // 0x504
            // Same replace-then-add step as for the gear switch time, for address 1284, with the
            // value sent unscaled.
            settingsToSave.Add(new Request(1284, 1, Request.Type.Save, GetMaxSwitchTimeUpDownBytes(maxSwitchTimeUpDown.Value)));
        }

        /// <summary>
        /// This handler and the five below repeat the replace-then-add step for addresses 1288,
        /// 1290, 1292, 1294, 1296 and 1298, each sending its up-down's whole value.
        /// </summary>
        private void currentDividerUpDown_Validated(object sender, EventArgs e)
        {
            RemoveRequestFromQueue(1288); // 0x508
            settingsToSave.Add(new Request(1288, 1, Request.Type.Save, GetCurrentDividerUpDownBytes(currentDividerUpDown.Value)));
        }

        private void highVoltageDividerUpDown_Validated(object sender, EventArgs e)
        {
            RemoveRequestFromQueue(1290); // 0x50A
            settingsToSave.Add(new Request(1290, 1, Request.Type.Save, GetHighVoltageDividerUpDownBytes(highVoltageDividerUpDown.Value)));
        }

        private void lowVoltageDividerUpDown_Validated(object sender, EventArgs e)
        {
            RemoveRequestFromQueue(1292); // 0x50C
            settingsToSave.Add(new Request(1292, 1, Request.Type.Save, GetLowVoltageDividerUpDownBytes(lowVoltageDividerUpDown.Value)));
        }

        private void temperatureDividerUpDown_Validated(object sender, EventArgs e)
        {
            RemoveRequestFromQueue(1294); // 0x50E
            settingsToSave.Add(new Request(1294, 1, Request.Type.Save, GetTemperatureDividerUpDownBytes(temperatureDividerUpDown.Value)));
        }

        private void highVoltageThresholdUpDown_Validated(object sender, EventArgs e)
        {
            RemoveRequestFromQueue(1296); // 0x510
            settingsToSave.Add(new Request(1296, 1, Request.Type.Save, GetHighVoltageThresholdUpDownBytes(highVoltageThresholdUpDown.Value)));
        }

        private void temperatureThresholdUpDown_Validated(object sender, EventArgs e)
        {
            RemoveRequestFromQueue(1298); // 0x512
            settingsToSave.Add(new Request(1298, 1, Request.Type.Save, GetTemperatureThresholdUpDownBytes(temperatureThresholdUpDown.Value)));
        }

        /// <summary>
        /// Rebuilds the whole four-bit mask from all four checkboxes, so one queued request covers
        /// any number of changed boxes. Because nothing here reads its arguments, the checkbox
        /// handlers below can call it with a new CancelEventArgs.
        /// </summary>
        private void modulesAreEssential_Validated(object sender, CancelEventArgs e)
        {
            RemoveRequestFromQueue(1302); // 0x516
            settingsToSave.Add(new Request(1302, 1, Request.Type.Save, GetModulesAreEssentialBytes()));
        }

        private void signalInversionBitMask_Validated(object sender, CancelEventArgs e)
        {
            RemoveRequestFromQueue(1304); // 0x518
            settingsToSave.Add(new Request(1304, 1, Request.Type.Save, GetSignalInversionBitMask()));
        }

        /// <summary>
        /// A change to any module checkbox rebuilds the shared mask request through
        /// modulesAreEssential_Validated.
        /// </summary>
        private void moduleIsEssentialCheckBox_1_CheckedChanged(object sender, EventArgs e)
        {
            modulesAreEssential_Validated(sender, new CancelEventArgs());
        }

        private void moduleIsEssentialCheckBox_2_CheckedChanged(object sender, EventArgs e)
        {
            modulesAreEssential_Validated(sender, new CancelEventArgs());
        }

        private void moduleIsEssentialCheckBox_3_CheckedChanged(object sender, EventArgs e)
        {
            modulesAreEssential_Validated(sender, new CancelEventArgs());
        }

        private void moduleIsEssentialCheckBox_4_CheckedChanged(object sender, EventArgs e)
        {
            modulesAreEssential_Validated(sender, new CancelEventArgs());
        }

        /// <summary>
        /// A change to any inversion checkbox rebuilds the shared mask request through
        /// signalInversionBitMask_Validated.
        /// </summary>
        private void signalInversionCheckBox_1_CheckedChanged(object sender, EventArgs e)
        {
            signalInversionBitMask_Validated(sender, new CancelEventArgs());
        }

        private void signalInversionCheckBox_2_CheckedChanged(object sender, EventArgs e)
        {
            signalInversionBitMask_Validated(sender, new CancelEventArgs());
        }

        private void signalInversionCheckBox_3_CheckedChanged(object sender, EventArgs e)
        {
            signalInversionBitMask_Validated(sender, new CancelEventArgs());
        }

        private void signalInversionCheckBox_4_CheckedChanged(object sender, EventArgs e)
        {
            signalInversionBitMask_Validated(sender, new CancelEventArgs());
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the three ToolTips created with it in InitializeComponent, so
            // disposing the container releases them too. This runs only when disposing is true,
            // not on the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region
        #region

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
            this.firmwareVersionLabel = new System.Windows.Forms.Label();
            this.gearSwitchTimeLabel = new System.Windows.Forms.Label();
            this.maxSwitchTimeLabel = new System.Windows.Forms.Label();
            this.currentDividerLabel = new System.Windows.Forms.Label();
            this.highVoltageDividerLabel = new System.Windows.Forms.Label();
            this.temperatureDividerLabel = new System.Windows.Forms.Label();
            this.highVoltageThresholdLabel = new System.Windows.Forms.Label();
            this.modulesAreEssentialLabel = new System.Windows.Forms.Label();
            this.signalInversionBitMaskLabel = new System.Windows.Forms.Label();
            this.updateSettingsBtn = new System.Windows.Forms.Button();
            this.saveSettingsBtn = new System.Windows.Forms.Button();
            this.temperatureThresholdLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.temperatureDividerUpDown = new System.Windows.Forms.NumericUpDown();
            this.maxSwitchTimeUpDown = new System.Windows.Forms.NumericUpDown();
            this.currentDividerUpDown = new System.Windows.Forms.NumericUpDown();
            this.highVoltageDividerUpDown = new System.Windows.Forms.NumericUpDown();
            this.lowVoltageDividerLabel = new System.Windows.Forms.Label();
            this.lowVoltageDividerUpDown = new System.Windows.Forms.NumericUpDown();
            this.gearSwitchTimeUpDown = new System.Windows.Forms.NumericUpDown();
            this.highVoltageThresholdUpDown = new System.Windows.Forms.NumericUpDown();
            this.temperatureThresholdUpDown = new System.Windows.Forms.NumericUpDown();
            this.firmwareVersion = new System.Windows.Forms.Label();
            this.closeBtn = new System.Windows.Forms.Button();
            this.updateSettingsBtnToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.saveSettingsBtnToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.closeBtnToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.moduleIsEssentialCheckBox_1 = new System.Windows.Forms.CheckBox();
            this.moduleIsEssentialCheckBox_2 = new System.Windows.Forms.CheckBox();
            this.moduleIsEssentialCheckBox_4 = new System.Windows.Forms.CheckBox();
            this.moduleIsEssentialCheckBox_3 = new System.Windows.Forms.CheckBox();
            this.signalInversionCheckBox_4 = new System.Windows.Forms.CheckBox();
            this.signalInversionCheckBox_3 = new System.Windows.Forms.CheckBox();
            this.signalInversionCheckBox_2 = new System.Windows.Forms.CheckBox();
            this.signalInversionCheckBox_1 = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.temperatureDividerUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxSwitchTimeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.currentDividerUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.highVoltageDividerUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowVoltageDividerUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gearSwitchTimeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.highVoltageThresholdUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.temperatureThresholdUpDown)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // firmwareVersionLabel
            // 
            this.firmwareVersionLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.firmwareVersionLabel.AutoSize = true;
            this.firmwareVersionLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.firmwareVersionLabel.Location = new System.Drawing.Point(3, 6);
            this.firmwareVersionLabel.Name = "firmwareVersionLabel";
            this.firmwareVersionLabel.Size = new System.Drawing.Size(111, 13);
            this.firmwareVersionLabel.TabIndex = 0;
            this.firmwareVersionLabel.Text = "Версия прошивки";
            // 
            // gearSwitchTimeLabel
            // 
            this.gearSwitchTimeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gearSwitchTimeLabel.AutoSize = true;
            this.gearSwitchTimeLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gearSwitchTimeLabel.Location = new System.Drawing.Point(3, 31);
            this.gearSwitchTimeLabel.Name = "gearSwitchTimeLabel";
            this.gearSwitchTimeLabel.Size = new System.Drawing.Size(202, 13);
            this.gearSwitchTimeLabel.TabIndex = 1;
            this.gearSwitchTimeLabel.Text = "Время переключения привода, с";
            // 
            // maxSwitchTimeLabel
            // 
            this.maxSwitchTimeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.maxSwitchTimeLabel.AutoSize = true;
            this.maxSwitchTimeLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.maxSwitchTimeLabel.Location = new System.Drawing.Point(3, 56);
            this.maxSwitchTimeLabel.Name = "maxSwitchTimeLabel";
            this.maxSwitchTimeLabel.Size = new System.Drawing.Size(342, 13);
            this.maxSwitchTimeLabel.TabIndex = 2;
            this.maxSwitchTimeLabel.Text = "Максимальное время включенного состояния цепи ТУ, с";
            // 
            // currentDividerLabel
            // 
            this.currentDividerLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.currentDividerLabel.AutoSize = true;
            this.currentDividerLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.currentDividerLabel.Location = new System.Drawing.Point(3, 81);
            this.currentDividerLabel.Name = "currentDividerLabel";
            this.currentDividerLabel.Size = new System.Drawing.Size(253, 13);
            this.currentDividerLabel.TabIndex = 4;
            this.currentDividerLabel.Text = "Делитель для настройки измерителя тока";
            // 
            // highVoltageDividerLabel
            // 
            this.highVoltageDividerLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.highVoltageDividerLabel.AutoSize = true;
            this.highVoltageDividerLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.highVoltageDividerLabel.Location = new System.Drawing.Point(3, 106);
            this.highVoltageDividerLabel.Name = "highVoltageDividerLabel";
            this.highVoltageDividerLabel.Size = new System.Drawing.Size(336, 13);
            this.highVoltageDividerLabel.TabIndex = 5;
            this.highVoltageDividerLabel.Text = "Делитель для настройки измерителя напряжения 220 В";
            // 
            // temperatureDividerLabel
            // 
            this.temperatureDividerLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.temperatureDividerLabel.AutoSize = true;
            this.temperatureDividerLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.temperatureDividerLabel.Location = new System.Drawing.Point(3, 156);
            this.temperatureDividerLabel.Name = "temperatureDividerLabel";
            this.temperatureDividerLabel.Size = new System.Drawing.Size(302, 13);
            this.temperatureDividerLabel.TabIndex = 6;
            this.temperatureDividerLabel.Text = "Делитель для настройки измерителя температуры";
            // 
            // highVoltageThresholdLabel
            // 
            this.highVoltageThresholdLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.highVoltageThresholdLabel.AutoSize = true;
            this.highVoltageThresholdLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.highVoltageThresholdLabel.Location = new System.Drawing.Point(3, 181);
            this.highVoltageThresholdLabel.Name = "highVoltageThresholdLabel";
            this.highVoltageThresholdLabel.Size = new System.Drawing.Size(178, 13);
            this.highVoltageThresholdLabel.TabIndex = 7;
            this.highVoltageThresholdLabel.Text = "Пороговое напряжение 220В";
            // 
            // modulesAreEssentialLabel
            // 
            this.modulesAreEssentialLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.modulesAreEssentialLabel.AutoSize = true;
            this.modulesAreEssentialLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.modulesAreEssentialLabel.Location = new System.Drawing.Point(3, 7);
            this.modulesAreEssentialLabel.Name = "modulesAreEssentialLabel";
            this.modulesAreEssentialLabel.Size = new System.Drawing.Size(139, 13);
            this.modulesAreEssentialLabel.TabIndex = 9;
            this.modulesAreEssentialLabel.Text = "Обязательные модули";
            // 
            // signalInversionBitMaskLabel
            // 
            this.signalInversionBitMaskLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.signalInversionBitMaskLabel.AutoSize = true;
            this.signalInversionBitMaskLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.signalInversionBitMaskLabel.Location = new System.Drawing.Point(3, 36);
            this.signalInversionBitMaskLabel.Name = "signalInversionBitMaskLabel";
            this.signalInversionBitMaskLabel.Size = new System.Drawing.Size(140, 13);
            this.signalInversionBitMaskLabel.TabIndex = 10;
            this.signalInversionBitMaskLabel.Text = "Инверсия сигналов ТС";
            // 
            // updateSettingsBtn
            // 
            this.updateSettingsBtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.updateSettingsBtn.Location = new System.Drawing.Point(183, 307);
            this.updateSettingsBtn.Name = "updateSettingsBtn";
            this.updateSettingsBtn.Size = new System.Drawing.Size(72, 23);
            this.updateSettingsBtn.TabIndex = 35;
            this.updateSettingsBtn.Text = "Обновить";
            this.updateSettingsBtn.UseVisualStyleBackColor = true;
            this.updateSettingsBtn.Click += new System.EventHandler(this.updateSettingsBtn_Click);
            // 
            // saveSettingsBtn
            // 
            this.saveSettingsBtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.saveSettingsBtn.Location = new System.Drawing.Point(261, 307);
            this.saveSettingsBtn.Name = "saveSettingsBtn";
            this.saveSettingsBtn.Size = new System.Drawing.Size(83, 23);
            this.saveSettingsBtn.TabIndex = 36;
            this.saveSettingsBtn.Text = "Сохранить";
            this.saveSettingsBtn.UseVisualStyleBackColor = true;
            this.saveSettingsBtn.Click += new System.EventHandler(this.saveSettingsBtn_Click);
            // 
            // temperatureThresholdLabel
            // 
            this.temperatureThresholdLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.temperatureThresholdLabel.AutoSize = true;
            this.temperatureThresholdLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.temperatureThresholdLabel.Location = new System.Drawing.Point(3, 206);
            this.temperatureThresholdLabel.Name = "temperatureThresholdLabel";
            this.temperatureThresholdLabel.Size = new System.Drawing.Size(169, 13);
            this.temperatureThresholdLabel.TabIndex = 39;
            this.temperatureThresholdLabel.Text = "Пороговая температура, °С";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 88.47059F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11.52941F));
            this.tableLayoutPanel1.Controls.Add(this.temperatureDividerUpDown, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.maxSwitchTimeUpDown, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.firmwareVersionLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gearSwitchTimeLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.maxSwitchTimeLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.temperatureDividerLabel, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.currentDividerLabel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.highVoltageDividerLabel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.currentDividerUpDown, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.highVoltageDividerUpDown, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lowVoltageDividerLabel, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lowVoltageDividerUpDown, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.gearSwitchTimeUpDown, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.highVoltageThresholdLabel, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.temperatureThresholdLabel, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.highVoltageThresholdUpDown, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.temperatureThresholdUpDown, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.firmwareVersion, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 9;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(402, 225);
            this.tableLayoutPanel1.TabIndex = 41;
            // 
            // temperatureDividerUpDown
            // 
            this.temperatureDividerUpDown.Location = new System.Drawing.Point(358, 153);
            this.temperatureDividerUpDown.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.temperatureDividerUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.temperatureDividerUpDown.Name = "temperatureDividerUpDown";
            this.temperatureDividerUpDown.ReadOnly = true;
            this.temperatureDividerUpDown.Size = new System.Drawing.Size(41, 20);
            this.temperatureDividerUpDown.TabIndex = 46;
            this.temperatureDividerUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.temperatureDividerUpDown.Validated += new System.EventHandler(this.temperatureDividerUpDown_Validated);
            // 
            // maxSwitchTimeUpDown
            // 
            this.maxSwitchTimeUpDown.Location = new System.Drawing.Point(358, 53);
            this.maxSwitchTimeUpDown.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.maxSwitchTimeUpDown.Name = "maxSwitchTimeUpDown";
            this.maxSwitchTimeUpDown.ReadOnly = true;
            this.maxSwitchTimeUpDown.Size = new System.Drawing.Size(41, 20);
            this.maxSwitchTimeUpDown.TabIndex = 43;
            this.maxSwitchTimeUpDown.Validated += new System.EventHandler(this.maxSwitchTimeUpDown_Validated);
            // 
            // currentDividerUpDown
            // 
            this.currentDividerUpDown.Location = new System.Drawing.Point(358, 78);
            this.currentDividerUpDown.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.currentDividerUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.currentDividerUpDown.Name = "currentDividerUpDown";
            this.currentDividerUpDown.ReadOnly = true;
            this.currentDividerUpDown.Size = new System.Drawing.Size(41, 20);
            this.currentDividerUpDown.TabIndex = 44;
            this.currentDividerUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.currentDividerUpDown.Validated += new System.EventHandler(this.currentDividerUpDown_Validated);
            // 
            // highVoltageDividerUpDown
            // 
            this.highVoltageDividerUpDown.Location = new System.Drawing.Point(358, 103);
            this.highVoltageDividerUpDown.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.highVoltageDividerUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.highVoltageDividerUpDown.Name = "highVoltageDividerUpDown";
            this.highVoltageDividerUpDown.ReadOnly = true;
            this.highVoltageDividerUpDown.Size = new System.Drawing.Size(41, 20);
            this.highVoltageDividerUpDown.TabIndex = 45;
            this.highVoltageDividerUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.highVoltageDividerUpDown.Validated += new System.EventHandler(this.highVoltageDividerUpDown_Validated);
            // 
            // lowVoltageDividerLabel
            // 
            this.lowVoltageDividerLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lowVoltageDividerLabel.AutoSize = true;
            this.lowVoltageDividerLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lowVoltageDividerLabel.Location = new System.Drawing.Point(3, 131);
            this.lowVoltageDividerLabel.Name = "lowVoltageDividerLabel";
            this.lowVoltageDividerLabel.Size = new System.Drawing.Size(322, 13);
            this.lowVoltageDividerLabel.TabIndex = 47;
            this.lowVoltageDividerLabel.Text = "Делитель для настройки измерителя напряжения 5 В";
            // 
            // lowVoltageDividerUpDown
            // 
            this.lowVoltageDividerUpDown.Location = new System.Drawing.Point(358, 128);
            this.lowVoltageDividerUpDown.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.lowVoltageDividerUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lowVoltageDividerUpDown.Name = "lowVoltageDividerUpDown";
            this.lowVoltageDividerUpDown.ReadOnly = true;
            this.lowVoltageDividerUpDown.Size = new System.Drawing.Size(41, 20);
            this.lowVoltageDividerUpDown.TabIndex = 48;
            this.lowVoltageDividerUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lowVoltageDividerUpDown.Validated += new System.EventHandler(this.lowVoltageDividerUpDown_Validated);
            // 
            // gearSwitchTimeUpDown
            // 
            this.gearSwitchTimeUpDown.DecimalPlaces = 1;
            this.gearSwitchTimeUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.gearSwitchTimeUpDown.Location = new System.Drawing.Point(358, 28);
            this.gearSwitchTimeUpDown.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.gearSwitchTimeUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.gearSwitchTimeUpDown.Name = "gearSwitchTimeUpDown";
            this.gearSwitchTimeUpDown.ReadOnly = true;
            this.gearSwitchTimeUpDown.Size = new System.Drawing.Size(41, 20);
            this.gearSwitchTimeUpDown.TabIndex = 42;
            this.gearSwitchTimeUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.gearSwitchTimeUpDown.Validated += new System.EventHandler(this.gearSwitchTimeUpDown_Validated);
            // 
            // highVoltageThresholdUpDown
            // 
            this.highVoltageThresholdUpDown.Location = new System.Drawing.Point(358, 178);
            this.highVoltageThresholdUpDown.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.highVoltageThresholdUpDown.Minimum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.highVoltageThresholdUpDown.Name = "highVoltageThresholdUpDown";
            this.highVoltageThresholdUpDown.ReadOnly = true;
            this.highVoltageThresholdUpDown.Size = new System.Drawing.Size(41, 20);
            this.highVoltageThresholdUpDown.TabIndex = 49;
            this.highVoltageThresholdUpDown.Value = new decimal(new int[] {
            160,
            0,
            0,
            0});
            this.highVoltageThresholdUpDown.Validated += new System.EventHandler(this.highVoltageThresholdUpDown_Validated);
            // 
            // temperatureThresholdUpDown
            // 
            this.temperatureThresholdUpDown.Location = new System.Drawing.Point(358, 203);
            this.temperatureThresholdUpDown.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.temperatureThresholdUpDown.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.temperatureThresholdUpDown.Name = "temperatureThresholdUpDown";
            this.temperatureThresholdUpDown.ReadOnly = true;
            this.temperatureThresholdUpDown.Size = new System.Drawing.Size(41, 20);
            this.temperatureThresholdUpDown.TabIndex = 50;
            this.temperatureThresholdUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.temperatureThresholdUpDown.Validated += new System.EventHandler(this.temperatureThresholdUpDown_Validated);
            // 
            // firmwareVersion
            // 
            this.firmwareVersion.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.firmwareVersion.AutoSize = true;
            this.firmwareVersion.Location = new System.Drawing.Point(367, 6);
            this.firmwareVersion.Name = "firmwareVersion";
            this.firmwareVersion.Size = new System.Drawing.Size(22, 13);
            this.firmwareVersion.TabIndex = 51;
            this.firmwareVersion.Text = "0.0";
            // 
            // closeBtn
            // 
            this.closeBtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.closeBtn.Location = new System.Drawing.Point(350, 307);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(64, 23);
            this.closeBtn.TabIndex = 42;
            this.closeBtn.Text = "Закрыть";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // moduleIsEssentialCheckBox_1
            // 
            this.moduleIsEssentialCheckBox_1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.moduleIsEssentialCheckBox_1.AutoSize = true;
            this.moduleIsEssentialCheckBox_1.Location = new System.Drawing.Point(255, 5);
            this.moduleIsEssentialCheckBox_1.Name = "moduleIsEssentialCheckBox_1";
            this.moduleIsEssentialCheckBox_1.Size = new System.Drawing.Size(25, 17);
            this.moduleIsEssentialCheckBox_1.TabIndex = 43;
            this.moduleIsEssentialCheckBox_1.Text = "1";
            this.moduleIsEssentialCheckBox_1.UseVisualStyleBackColor = true;
            // 
            // moduleIsEssentialCheckBox_2
            // 
            this.moduleIsEssentialCheckBox_2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.moduleIsEssentialCheckBox_2.AutoSize = true;
            this.moduleIsEssentialCheckBox_2.Location = new System.Drawing.Point(286, 5);
            this.moduleIsEssentialCheckBox_2.Name = "moduleIsEssentialCheckBox_2";
            this.moduleIsEssentialCheckBox_2.Size = new System.Drawing.Size(30, 17);
            this.moduleIsEssentialCheckBox_2.TabIndex = 44;
            this.moduleIsEssentialCheckBox_2.Text = "2";
            this.moduleIsEssentialCheckBox_2.UseVisualStyleBackColor = true;
            // 
            // moduleIsEssentialCheckBox_4
            // 
            this.moduleIsEssentialCheckBox_4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.moduleIsEssentialCheckBox_4.AutoSize = true;
            this.moduleIsEssentialCheckBox_4.Location = new System.Drawing.Point(361, 5);
            this.moduleIsEssentialCheckBox_4.Name = "moduleIsEssentialCheckBox_4";
            this.moduleIsEssentialCheckBox_4.Size = new System.Drawing.Size(32, 17);
            this.moduleIsEssentialCheckBox_4.TabIndex = 46;
            this.moduleIsEssentialCheckBox_4.Text = "4";
            this.moduleIsEssentialCheckBox_4.UseVisualStyleBackColor = true;
            // 
            // moduleIsEssentialCheckBox_3
            // 
            this.moduleIsEssentialCheckBox_3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.moduleIsEssentialCheckBox_3.AutoSize = true;
            this.moduleIsEssentialCheckBox_3.Location = new System.Drawing.Point(322, 5);
            this.moduleIsEssentialCheckBox_3.Name = "moduleIsEssentialCheckBox_3";
            this.moduleIsEssentialCheckBox_3.Size = new System.Drawing.Size(28, 17);
            this.moduleIsEssentialCheckBox_3.TabIndex = 45;
            this.moduleIsEssentialCheckBox_3.Text = "3";
            this.moduleIsEssentialCheckBox_3.UseVisualStyleBackColor = true;
            // 
            // signalInversionCheckBox_4
            // 
            this.signalInversionCheckBox_4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.signalInversionCheckBox_4.AutoSize = true;
            this.signalInversionCheckBox_4.Location = new System.Drawing.Point(361, 34);
            this.signalInversionCheckBox_4.Name = "signalInversionCheckBox_4";
            this.signalInversionCheckBox_4.Size = new System.Drawing.Size(32, 17);
            this.signalInversionCheckBox_4.TabIndex = 50;
            this.signalInversionCheckBox_4.Text = "4";
            this.signalInversionCheckBox_4.UseVisualStyleBackColor = true;
            // 
            // signalInversionCheckBox_3
            // 
            this.signalInversionCheckBox_3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.signalInversionCheckBox_3.AutoSize = true;
            this.signalInversionCheckBox_3.Location = new System.Drawing.Point(322, 34);
            this.signalInversionCheckBox_3.Name = "signalInversionCheckBox_3";
            this.signalInversionCheckBox_3.Size = new System.Drawing.Size(28, 17);
            this.signalInversionCheckBox_3.TabIndex = 49;
            this.signalInversionCheckBox_3.Text = "3";
            this.signalInversionCheckBox_3.UseVisualStyleBackColor = true;
            // 
            // signalInversionCheckBox_2
            // 
            this.signalInversionCheckBox_2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.signalInversionCheckBox_2.AutoSize = true;
            this.signalInversionCheckBox_2.Location = new System.Drawing.Point(286, 34);
            this.signalInversionCheckBox_2.Name = "signalInversionCheckBox_2";
            this.signalInversionCheckBox_2.Size = new System.Drawing.Size(30, 17);
            this.signalInversionCheckBox_2.TabIndex = 48;
            this.signalInversionCheckBox_2.Text = "2";
            this.signalInversionCheckBox_2.UseVisualStyleBackColor = true;
            // 
            // signalInversionCheckBox_1
            // 
            this.signalInversionCheckBox_1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.signalInversionCheckBox_1.AutoSize = true;
            this.signalInversionCheckBox_1.Location = new System.Drawing.Point(255, 34);
            this.signalInversionCheckBox_1.Name = "signalInversionCheckBox_1";
            this.signalInversionCheckBox_1.Size = new System.Drawing.Size(25, 17);
            this.signalInversionCheckBox_1.TabIndex = 47;
            this.signalInversionCheckBox_1.Text = "1";
            this.signalInversionCheckBox_1.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 5;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 88.88889F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel2.Controls.Add(this.moduleIsEssentialCheckBox_1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.signalInversionCheckBox_4, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.moduleIsEssentialCheckBox_4, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.signalInversionCheckBox_3, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.signalInversionCheckBox_2, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.moduleIsEssentialCheckBox_3, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.signalInversionCheckBox_1, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.signalInversionBitMaskLabel, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.modulesAreEssentialLabel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.moduleIsEssentialCheckBox_2, 2, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(12, 243);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.27586F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 51.72414F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(402, 58);
            this.tableLayoutPanel2.TabIndex = 51;
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 337);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.saveSettingsBtn);
            this.Controls.Add(this.updateSettingsBtn);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Системные настройки";
            this.Load += new System.EventHandler(this.Settings_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.temperatureDividerUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxSwitchTimeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.currentDividerUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.highVoltageDividerUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowVoltageDividerUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gearSwitchTimeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.highVoltageThresholdUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.temperatureThresholdUpDown)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
