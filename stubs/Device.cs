// Заглушка контроллера АУП (не часть программы): устройства на этих машинах нет,
// поэтому его заменяет эта консольная программа на одном конце линии из псевдотерминалов (stubs/with-device).
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace AUP_Device
{
    /// <summary>
    /// Заглушка контроллера: хранит байтовую карту памяти (слово по четному адресу, старший байт первым),
    /// отвечает на чтение (0x03) из нее и сохраняет в нее запись (0x10). Адрес на линии 1
    /// </summary>
    static class Device
    {
        static byte[] memory = new byte[0x10000];

        static void Main(string[] args)
        {
            // системные настройки, слово i по адресу 0x500 + 2·i
            SetWord(0x500, 3);    // версия прошивки
            SetWord(0x502, 25);   // время переключения привода ×10
            SetWord(0x504, 60);   // максимальное время включения цепи ТУ
            SetWord(0x508, 100);  // делитель тока
            SetWord(0x50A, 110);  // делитель напряжения 220 В
            SetWord(0x50C, 50);   // делитель напряжения 5 В
            SetWord(0x50E, 40);   // делитель температуры
            SetWord(0x510, 180);  // пороговое напряжение 220 В
            SetWord(0x512, 70);   // пороговая температура
            SetWord(0x516, 0xA);  // обязательные модули, 1010
            SetWord(0x518, 0x3);  // инверсия сигналов ТС, 0011
            // уставки каналов 1–8
            for (int n = 1; n <= 8; n++)
            {
                SetWord(0x400 + 2 * (n - 1), 10 * n + 5); // ток привода ×10
                SetWord(0x410 + 2 * (n - 1), n % 4);      // индекс напряжения привода
                SetWord(0x420 + 2 * (n - 1), 100 * n);    // счетчик рабочих циклов
            }

            SerialPort port = new SerialPort(args[0], 9600, Parity.None, 8, StopBits.One);
            port.ReadTimeout = 20; // тишина на линии означает конец кадра
            port.Open();
            Console.WriteLine("Заглушка контроллера АУП на " + args[0]);

            List<byte> frame = new List<byte>();
            while (true)
            {
                try
                {
                    frame.Add((byte)port.ReadByte());
                }
                catch (TimeoutException)
                {
                    if (frame.Count == 0)
                        continue;
                    byte[] answer = GetAnswer(frame.ToArray());
                    frame.Clear();
                    if (answer != null)
                        port.Write(answer, 0, answer.Length);
                }
            }
        }

        static void SetWord(int address, int value)
        {
            memory[address] = (byte)(value >> 8);
            memory[address + 1] = (byte)value;
        }

        /// <summary>
        /// Ответ на кадр запроса; null, если кадр не этому устройству или с неверной контрольной суммой
        /// </summary>
        static byte[] GetAnswer(byte[] request)
        {
            int n = request.Length;
            if (n < 4 || request[0] != 1 || GetCrc(request, n - 2) != (request[n - 2] | request[n - 1] << 8))
                return null;

            int address = request[2] << 8 | request[3];
            byte[] answer;
            switch (request[1])
            {
                case 0x03:
                    int count = 2 * (request[4] << 8 | request[5]);
                    answer = new byte[5 + count];
                    answer[0] = 1;
                    answer[1] = 0x03;
                    answer[2] = (byte)count;
                    Array.Copy(memory, address, answer, 3, count);
                    break;
                case 0x10:
                    Array.Copy(request, 7, memory, address, request[6]);
                    answer = new byte[8];
                    Array.Copy(request, answer, 6);
                    break;
                default:
                    answer = new byte[] { 1, (byte)(request[1] | 0x80), 1, 0, 0 }; // неизвестная функция
                    break;
            }
            int crc = GetCrc(answer, answer.Length - 2);
            answer[answer.Length - 2] = (byte)crc;
            answer[answer.Length - 1] = (byte)(crc >> 8);
            return answer;
        }

        static int GetCrc(byte[] data, int length)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            return crc;
        }
    }
}
