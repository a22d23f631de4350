/*
 * Keeps the Modbus RTU link to the controller at line address 1 and routes the controller's
 * answers to open windows. The public Update, Save and Reset methods only add Request objects to a
 * queue. One background thread, started in the constructor, takes the requests in order: GetFrame
 * builds each frame, Exchange sends it, and DeliverAnswer passes read answers to windows. The port
 * field is set and closed on the UI thread and read by the worker. The windows list is shared by
 * both threads under a lock. A window must be in windows before its read is queued, or the answer
 * reaches nobody.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace AUP_Console
{
    /// <summary>
    /// Главное окно конфигуратора. Держит связь с контроллером по последовательному порту (Modbus RTU)
    /// и передает ответы открытым окнам настроек и уставок
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Пароль входа в программу, читается из файла конфигурации
        /// </summary>
        public static string Password;

        /// <summary>
        /// Адрес контроллера на линии
        /// </summary>
        private const byte SlaveAddress = 1;

        /// <summary>
        /// Блок уставок всех каналов: ток ×10 с 0x400, индекс напряжения с 0x410, счетчик циклов с 0x420
        /// (адреса байтовые, регистр занимает 2 байта: 24 регистра — байты 0x400..0x42F)
        /// </summary>
        private const ushort SetpointsAddress = 0x400;
        /// <summary>
        /// Reading 24 registers covers all three 8-channel blocks in one request: the answer is 5 +
        /// 2·24 = 53 bytes, with data in bytes 3..50.
        /// </summary>
        private const ushort SetpointsRegisters = 24;

        /// <summary>
        /// Блок системных настроек
        /// </summary>
        private const ushort SettingsAddress = 0x500;
        /// <summary>
        /// 20 registers give a 5 + 2·20 = 45-byte answer, with data in bytes 3..42.
        /// </summary>
        private const ushort SettingsRegisters = 20;

        /// <summary>
        /// Открытый порт, через который идет обмен с контроллером
        /// </summary>
        private SerialPort port;

        /// <summary>
        /// Очередь запросов, которые фоновый поток отправляет по одному
        /// </summary>
        private BlockingCollection<Request> requests = new BlockingCollection<Request>();

        /// <summary>
        /// Открытые окна настроек и уставок, которым раздаются ответы
        /// </summary>
        private List<Form> windows = new List<Form>();

        private Label portLabel;
        /// <summary>
        /// Editable, so a port name missing from the startup list can still be typed;
        /// connectBtn_Click uses its Text.
        /// </summary>
        private ComboBox portComboBox;
        private Button connectBtn;
        private Button settingsBtn;
        private Label channelLabel;
        /// <summary>
        /// InitializeComponent limits it to 1..8 and makes it read-only, so only the arrows change
        /// it; its value becomes the channel of a new Setpoints window.
        /// </summary>
        private NumericUpDown channelUpDown;
        private Button setpointsBtn;
        /// <summary>
        /// Written on the UI thread by connectBtn_Click and from the worker thread through
        /// SetLabelValue.
        /// </summary>
        private Label statusLabel;

        /// <summary>
        /// Конструктор. Заполняет список портов и запускает поток обмена с контроллером
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // Port names are taken once here; a port that appears later is not listed but can
            // still be typed.
            portComboBox.Items.AddRange(SerialPort.GetPortNames());
            Thread worker = new Thread(ProcessRequests);
            // Background, so this thread does not keep the process alive after the windows close;
            // MainForm_FormClosed ends its loop.
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>
        /// Читает пароль из файла конфигурации (appSettings, ключ Password)
        /// </summary>
        public static void LoadPassword()
        {
            // AppSettings returns null when the key is absent.
            Password = ConfigurationManager.AppSettings["Password"];
        }

        public static int GetIntValueFromTwoBytes(byte[] answer, int index)
        {
            // Big-endian 16-bit word as the controller sends it: bytes 0x01, 0x2C give 1·256 + 44
            // = 300, so results range 0..65535; in an Exchange answer the data starts at index 3.
            return answer[index] * 256 + answer[index + 1];
        }

        public static string GetStringValueFromTwoBytes(byte[] answer, int index)
        {
            return GetIntValueFromTwoBytes(answer, index).ToString();
        }

        public static string GetStringValueFromOneByte(byte[] answer, int index)
        {
            return answer[index].ToString();
        }

        /// <summary>
        /// Ставит в очередь чтение системных настроек; ответ получат открытые окна настроек
        /// </summary>
        public void UpdateSettingsForm()
        {
            // At least one settings window must already be in windows when the answer arrives,
            // otherwise DeliverAnswer drops it.
            requests.Add(new Request(SettingsAddress, SettingsRegisters, 1, Request.Type.Once));
        }

        /// <summary>
        /// Ставит в очередь запись измененных настроек
        /// </summary>
        /// <param name="settingsToSave">Запросы на запись; окно очищает список сразу после вызова</param>
        internal void SaveSettings(List<Request> settingsToSave)
        {
            // Each Request is queued by reference before the caller clears its list, so clearing
            // cancels nothing; they go out in list order.
            foreach (Request request in settingsToSave)
                requests.Add(request);
        }

        /// <summary>
        /// Ставит в очередь чтение уставок всех каналов; ответ получат открытые окна уставок
        /// </summary>
        public void UpdateSetpointForm()
        {
            requests.Add(new Request(SetpointsAddress, SetpointsRegisters, 1, Request.Type.Once));
        }

        /// <summary>
        /// Ставит в очередь запись тока и напряжения привода канала, затем чтение уставок для обновления окна
        /// </summary>
        public void SaveSetpoints(Setpoints setpoints, int channelName, int gearVoltage, decimal gearCurrent)
        {
            // Current is stored ×10 and truncated: 5.5 A gives 55, bytes 0x00 0x37; for channel 5
            // it goes to 0x400 + 2·4 = 0x408 and the voltage index to 0x418.
            requests.Add(new Request(GetChannelAddress(SetpointsAddress, channelName), 1, 1, Request.Type.Save,
                (byte)channelName, GetBytes((int)(gearCurrent * 10))));
            requests.Add(new Request(GetChannelAddress(0x410, channelName), 1, 1, Request.Type.Save,
                (byte)channelName, GetBytes(gearVoltage)));
            // The queue is first-in first-out with one consumer, so this read runs after both
            // writes and shows what the controller kept.
            UpdateSetpointForm();
        }

        /// <summary>
        /// Ставит в очередь обнуление счетчика рабочих циклов канала
        /// </summary>
        public void ResetCounterSetpoints(int channelName)
        {
            // Channel 7 gets 0x0000 written at 0x420 + 2·6 = 0x42C; no read is queued here.
            requests.Add(new Request(GetChannelAddress(0x420, channelName), 1, 1, Request.Type.Save,
                (byte)channelName, GetBytes(0)));
        }

        private ushort GetChannelAddress(int blockAddress, int channelName)
        {
            // Each register spans two byte addresses, so channel n lies 2·(n−1) above the block
            // start: channel 1 at +0, channel 8 at +14.
            return (ushort)(blockAddress + 2 * (channelName - 1));
        }

        private byte[] GetBytes(int value)
        {
            // Only the low 16 bits survive, high byte first: 70000 (0x11170) becomes 0x11, 0x70.
            return new byte[] { (byte)(value >> 8), (byte)value };
        }

        // Обмен с контроллером
        #region
        /// <summary>
        /// Фоновый поток: отправляет запросы из очереди по одному и раздает ответы окнам.
        /// Ошибки связи выводятся в строку состояния
        /// </summary>
        private void ProcessRequests()
        {
            // Blocks while the queue is empty; the loop ends once CompleteAdding has been called
            // and the queue is drained.
            foreach (Request request in requests.GetConsumingEnumerable())
            {
                // An exception from one request is caught here, so the loop continues and the next
                // request is sent normally.
                try
                {
                    byte[] answer = Exchange(request);
                    // Only reads are delivered; the answer to a write is just the echo that
                    // Exchange checks.
                    if (request.QueryType == Request.Type.Once)
                        DeliverAnswer(request.Address, answer);
                }
                catch (Exception ex)
                {
                    try
                    {
                        SetLabelValue(statusLabel, "Ошибка связи: " + ex.Message);
                    }
                    catch (Exception)
                    {
                        // главное окно уже закрыто
                    }
                }
            }
        }

        /// <summary>
        /// Отправляет запрос и возвращает весь кадр ответа вместе с заголовком (данные с индекса 3)
        /// </summary>
        private byte[] Exchange(Request request)
        {
            // Read once into a local, so the whole exchange uses one port object even if the UI
            // thread replaces the field meanwhile.
            SerialPort sp = port;
            if (sp == null || !sp.IsOpen)
                throw new IOException("порт не открыт");

            byte[] frame = GetFrame(request);
            // Drops stray bytes, such as a late answer to an earlier timed-out request, that would
            // otherwise be read as the start of this answer.
            sp.DiscardInBuffer();
            sp.Write(frame, 0, frame.Length);

            // A write answer echoes address, function, start address and register count, then the
            // CRC: 8 bytes. A read answer is address, function, byte count, 2·N data bytes and the
            // CRC, so 20 registers give 45 bytes.
            int length = request.QueryType == Request.Type.Save ? 8 : 5 + 2 * request.NumberOfRegisters;
            byte[] answer = new byte[length];
            int count = 0;
            try
            {
                while (count < length)
                {
                    // Read returns whatever has arrived so far, hence the loop; each wait is
                    // bounded by ReadTimeout, which connectBtn_Click sets to 1000 ms.
                    count += sp.Read(answer, count, length - count);
                    // An exception reply is only 5 bytes long, so the expected length shrinks as
                    // soon as byte 1 shows bit 0x80.
                    if (count >= 2 && (answer[1] & 0x80) != 0)
                        length = 5; // ответ с кодом ошибки
                }
            }
            catch (TimeoutException)
            {
                throw new IOException("нет ответа от контроллера");
            }
            Array.Resize(ref answer, length);

            // The CRC covers all bytes but the last two, which carry it low byte first.
            if (GetCrc(answer, length - 2) != (answer[length - 2] | answer[length - 1] << 8))
                throw new IOException("неверная контрольная сумма ответа");
            // Tested after the CRC, so a corrupted reply reports the checksum rather than an
            // exception code; byte 2 holds the code.
            if ((answer[1] & 0x80) != 0)
                throw new IOException("контроллер ответил ошибкой " + answer[2]);
            return answer;
        }

        /// <summary>
        /// Формирует кадр Modbus RTU: чтение (0x03) или запись (0x10) регистров
        /// </summary>
        private byte[] GetFrame(Request request)
        {
            List<byte> frame = new List<byte>();
            frame.Add(SlaveAddress);
            // Function 0x10 writes and 0x03 reads; start address and register count follow, high
            // byte first.
            frame.Add((byte)(request.QueryType == Request.Type.Save ? 0x10 : 0x03));
            frame.Add((byte)(request.Address >> 8));
            frame.Add((byte)request.Address);
            frame.Add((byte)(request.NumberOfRegisters >> 8));
            frame.Add((byte)request.NumberOfRegisters);
            if (request.QueryType == Request.Type.Save)
            {
                // The byte count is 2·N; for N = 1 the Parameters bytes from GetBytes match it.
                frame.Add((byte)(2 * request.NumberOfRegisters));
                frame.AddRange(request.Parameters);
            }
            // For the settings read the frame is 01 03 05 00 00 14, and the CRC adds 45 09.
            int crc = GetCrc(frame.ToArray(), frame.Count);
            frame.Add((byte)crc); // младший байт первым
            frame.Add((byte)(crc >> 8));
            return frame.ToArray();
        }

        /// <summary>
        /// Контрольная сумма CRC-16/MODBUS первых length байтов
        /// </summary>
        private static int GetCrc(byte[] data, int length)
        {
            // Starts at 0xFFFF; for each bit it shifts right and XORs 0xA001 when a 1 is shifted
            // out, so the result stays within 16 bits.
            int crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            return crc;
        }

        /// <summary>
        /// Передает ответ на чтение открытым окнам: блок 0x500 окнам настроек, блок 0x400 окнам уставок
        /// </summary>
        private void DeliverAnswer(ushort address, byte[] answer)
        {
            Form[] forms;
            // Copies the list under the lock and runs the handlers outside it, so
            // window_FormClosed on the UI thread does not wait while handlers run.
            lock (windows)
                forms = windows.ToArray();
            foreach (Form form in forms)
            {
                try
                {
                    // Routing uses only the request's start address, so a read at any other
                    // address reaches no window; every open window of the matching type gets the
                    // answer, not just the one that asked.
                    if (address == SettingsAddress && form is Settings)
                        ((Settings)form).PacketFiveArrivedHandler(answer);
                    else if (address == SetpointsAddress && form is Setpoints)
                        ((Setpoints)form).PacketFourReceivedHandler(answer);
                }
                catch (ObjectDisposedException)
                {
                    // окно закрыли, пока шел ответ
                }
                catch (InvalidOperationException)
                {
                    // окно закрыли, пока шел ответ
                }
            }
        }
        #endregion

        // Обработчики событий
        #region
        /// <summary>
        /// Открывает или закрывает порт, имя которого выбрано или введено в списке
        /// </summary>
        private void connectBtn_Click(object sender, EventArgs e)
        {
            // The button toggles: with an open port it closes the port and returns.
            if (port != null && port.IsOpen)
            {
                port.Close();
                connectBtn.Text = "Подключить";
                statusLabel.Text = "Порт " + port.PortName + " закрыт";
                return;
            }
            try
            {
                // Each attempt replaces the previous SerialPort. If Open fails, the field keeps
                // this unopened port, and later requests fail in Exchange with the closed-port
                // error.
                port = new SerialPort(portComboBox.Text, 9600, Parity.None, 8, StopBits.One);
                // Bounds each read in Exchange; when it runs out, Exchange reports the no-answer
                // error.
                port.ReadTimeout = 1000;
                port.Open();
                connectBtn.Text = "Отключить";
                statusLabel.Text = "Порт " + port.PortName + " открыт";
            }
            catch (Exception ex)
            {
                statusLabel.Text = "Не удалось открыть порт " + portComboBox.Text + ": " + ex.Message;
            }
        }

        private void settingsBtn_Click(object sender, EventArgs e)
        {
            // Shown and registered before the read is queued, so the answer has a window to reach.
            ShowWindow(new Settings(this));
            UpdateSettingsForm();
        }

        private void setpointsBtn_Click(object sender, EventArgs e)
        {
            ShowWindow(new Setpoints(this, (int)channelUpDown.Value));
            UpdateSetpointForm();
        }

        /// <summary>
        /// Показывает окно и подписывает его на ответы контроллера до закрытия
        /// </summary>
        private void ShowWindow(Form form)
        {
            lock (windows)
                windows.Add(form);
            form.FormClosed += window_FormClosed;
            form.Show();
        }

        private void window_FormClosed(object sender, FormClosedEventArgs e)
        {
            lock (windows)
                windows.Remove((Form)sender);
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The worker leaves its loop once the remaining items are taken; any later Add on the
            // queue throws InvalidOperationException.
            requests.CompleteAdding();
            if (port != null)
                port.Close();
        }
        #endregion

        private delegate void SetLabelDelegate(Label lbl, String value);

        private void SetLabelValue(Label lbl, String value)
        {
            // The worker thread takes this branch; Invoke runs the same method on the label's UI
            // thread, where InvokeRequired is false, and waits for it to finish.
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
            this.portLabel = new System.Windows.Forms.Label();
            this.portComboBox = new System.Windows.Forms.ComboBox();
            this.connectBtn = new System.Windows.Forms.Button();
            this.settingsBtn = new System.Windows.Forms.Button();
            this.channelLabel = new System.Windows.Forms.Label();
            this.channelUpDown = new System.Windows.Forms.NumericUpDown();
            this.setpointsBtn = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.channelUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // portLabel
            // 
            this.portLabel.AutoSize = true;
            this.portLabel.Location = new System.Drawing.Point(12, 16);
            this.portLabel.Name = "portLabel";
            this.portLabel.Size = new System.Drawing.Size(36, 13);
            this.portLabel.TabIndex = 0;
            this.portLabel.Text = "Порт";
            // 
            // portComboBox
            // 
            this.portComboBox.FormattingEnabled = true;
            this.portComboBox.Location = new System.Drawing.Point(70, 12);
            this.portComboBox.Name = "portComboBox";
            this.portComboBox.Size = new System.Drawing.Size(150, 21);
            this.portComboBox.TabIndex = 1;
            // 
            // connectBtn
            // 
            this.connectBtn.Location = new System.Drawing.Point(230, 10);
            this.connectBtn.Name = "connectBtn";
            this.connectBtn.Size = new System.Drawing.Size(100, 25);
            this.connectBtn.TabIndex = 2;
            this.connectBtn.Text = "Подключить";
            this.connectBtn.UseVisualStyleBackColor = true;
            this.connectBtn.Click += new System.EventHandler(this.connectBtn_Click);
            // 
            // settingsBtn
            // 
            this.settingsBtn.Location = new System.Drawing.Point(12, 45);
            this.settingsBtn.Name = "settingsBtn";
            this.settingsBtn.Size = new System.Drawing.Size(318, 25);
            this.settingsBtn.TabIndex = 3;
            this.settingsBtn.Text = "Системные настройки";
            this.settingsBtn.UseVisualStyleBackColor = true;
            this.settingsBtn.Click += new System.EventHandler(this.settingsBtn_Click);
            // 
            // channelLabel
            // 
            this.channelLabel.AutoSize = true;
            this.channelLabel.Location = new System.Drawing.Point(12, 86);
            this.channelLabel.Name = "channelLabel";
            this.channelLabel.Size = new System.Drawing.Size(42, 13);
            this.channelLabel.TabIndex = 4;
            this.channelLabel.Text = "Канал";
            // 
            // channelUpDown
            // 
            this.channelUpDown.Location = new System.Drawing.Point(70, 83);
            this.channelUpDown.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.channelUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.channelUpDown.Name = "channelUpDown";
            this.channelUpDown.ReadOnly = true;
            this.channelUpDown.Size = new System.Drawing.Size(41, 20);
            this.channelUpDown.TabIndex = 5;
            this.channelUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // setpointsBtn
            // 
            this.setpointsBtn.Location = new System.Drawing.Point(130, 80);
            this.setpointsBtn.Name = "setpointsBtn";
            this.setpointsBtn.Size = new System.Drawing.Size(200, 25);
            this.setpointsBtn.TabIndex = 6;
            this.setpointsBtn.Text = "Уставки";
            this.setpointsBtn.UseVisualStyleBackColor = true;
            this.setpointsBtn.Click += new System.EventHandler(this.setpointsBtn_Click);
            // 
            // statusLabel
            // 
            this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.statusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.statusLabel.Location = new System.Drawing.Point(0, 120);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(342, 40);
            this.statusLabel.TabIndex = 7;
            this.statusLabel.Text = "Порт не открыт";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(342, 160);
            this.Controls.Add(this.portLabel);
            this.Controls.Add(this.portComboBox);
            this.Controls.Add(this.connectBtn);
            this.Controls.Add(this.settingsBtn);
            this.Controls.Add(this.channelLabel);
            this.Controls.Add(this.channelUpDown);
            this.Controls.Add(this.setpointsBtn);
            this.Controls.Add(this.statusLabel);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Конфигуратор АУП";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.channelUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
