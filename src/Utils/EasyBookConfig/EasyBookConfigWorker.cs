using ClosedXML.Excel.CalcEngine.Exceptions;
using Service.Controllers.Web.DesktopDevices.Models;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Net.Sockets;
using System.Collections;
using System.IO;
using Utils;

namespace Service.Utils.EasyBookConfig
{
    /// <summary>
    /// Класс-помощник в работе со структурой easybook_rfid.cfg
    /// </summary>
    public class EasyBookConfigWorker
    {
        //публичное поле типа EasyBookConfig, которое отображает структуру
        public static EasyBookConfig config = new EasyBookConfig();
        public static EasyBookEASConfig EASConfig = new EasyBookEASConfig();

        /// <summary>
        /// Представление данных о станции обработки книг (БКС/Радель) в строковое представление для записи в файл конфигурации. С проверками.
        /// </summary>
        /// <param name="devsMain"></param>
        /// <param name="devsSec"></param>
        /// <returns></returns>
        public static string FromStructToString(DesktopReader devsMain, DesktopReader devsSec)
        {
            // Any failure in conversion or marshalling yields null rather than an exception, so
            // callers must check for null.
            try
            {
                // A config of this call's own, so concurrent calls do not write into one another's.
                var config = new EasyBookConfig();
                // задаем первый байт config данным о станции
                config.Main_ReaderPrim_TypeID = Convert.ToByte(devsMain.TypeCFGID - 1);

                // Bits 0 to 2 carry the read-mode flags; the other five stay zero. For example,
                // 15693SN and 14443SN set give byte 0x05.
                BitArray bitarr = new BitArray(8);              
                // устанавливаем значение БА из данных формы
                bitarr[0] = devsMain.Is15693SN;
                // Bit 1 holds the 15693DM flag, which the decoder reads back as masterReadTypeBits[1].
                bitarr[1] = devsMain.Is15693DM;
                // Bit 2 holds the 14443SN flag.
                bitarr[2] = devsMain.Is14443SN;
                // BitArray.CopyTo packs bit 0 into the low bit of the byte.
                byte[] bytearr = new byte[1];
                bitarr.CopyTo(bytearr, 0);
                // The decoder reads this value from byte 1 of the 20-byte block.
                config.Main_ReaderPrim_ReadTypeID = bytearr[0];

                // задаем COM порт
                config.Main_ReaderPrim_Connect = Convert.ToUInt32(devsMain.Port);
                // если выбран Радель, то задаем ему разъем для БСА
                if (devsMain.TypeCFGID == 7)
                    config.Radel_BSA_Value = Convert.ToByte(devsMain.PortAdditional);

                // The secondary reader is written only when present with a type above 0.
                if (devsSec != null && devsSec.TypeCFGID > 0)
                {
                    // Stored as TypeCFGID minus 1, the same as for the primary reader; TypeCFGID 0
                    // would throw from Convert.ToByte.
                    config.Main_ReaderSec_TypeID = Convert.ToByte(devsSec.TypeCFGID - 1);

                    // Same bit layout as the primary reader: bit 0 is 15693SN, bit 1 is 15693DM,
                    // bit 2 is 14443SN.
                    BitArray bitarrSec = new BitArray(8);
                    bitarrSec[0] = devsSec.Is15693SN;
                    bitarrSec[1] = devsSec.Is15693DM;
                    bitarrSec[2] = devsSec.Is14443SN;
                    byte[] bytearrSec = new byte[1];
                    bitarrSec.CopyTo(bytearrSec, 0);
                    // The decoder reads this from byte 7 of the block.
                    config.Main_ReaderSec_ReadTypeID = bytearrSec[0];

                    // Convert.ToUInt32 throws on a non-numeric or negative port, and the method
                    // then returns null.
                    config.Main_ReaderSec_Connect = Convert.ToUInt32(devsSec.Port);
                    // Type 7 gets a BSA connector value as with the primary reader, from its own
                    // PortAdditional; the block holds one, so a primary of type 7 keeps its value.
                    if (devsSec.TypeCFGID == 7 && devsMain.TypeCFGID != 7)
                        config.Radel_BSA_Value = Convert.ToByte(devsSec.PortAdditional);
                }

                // производим хитрые преобразования представления Структуры в строку
                byte[] bytearr20 = new byte[20];
                // The struct is copied to unmanaged memory to get its 20-byte native layout, with
                // the offsets the decoder expects: 0, 1, 2, 6, 7, 8 and 18.
                IntPtr structPtr = Marshal.AllocHGlobal(20);
                // With fDeleteOld true the memory is treated as an existing struct and released
                // before writing; the memory is uninitialized here.
                Marshal.StructureToPtr(config, structPtr, true);
                Marshal.Copy(structPtr, bytearr20, 0, 20);
                // Freed right after copying; an exception thrown between the allocation and here
                // leaks the block.
                Marshal.FreeHGlobal(structPtr);
                char[] chararr20 = new char[20];
                for (int j = 0; j < bytearr20.Length; j++)
                {
                    // Each byte is XORed with its position plus 34; for example, byte 0 with 34
                    // and byte 19 with 53. The decoders apply the same XOR to invert it.
                    chararr20[j] = (char)(bytearr20[j] ^ (j + 34));
                }
                // ASCII turns chars above 127 into '?', so a byte that is 128 or more after the
                // XOR does not survive.
                byte[] arr2 = Encoding.ASCII.GetBytes(chararr20);

                // Two uppercase hex digits per byte, 40 characters for the 20-byte block.
                // возвращаем строку файла конфигурации преобразованной структуры-модели
                return BitConverter.ToString(arr2).Replace("-", "");
            }
            catch (Exception)
            {
                // Callers receive null on any failure, including a non-numeric port or an
                // out-of-range type.
                return null; // при ошибке возвращаем null
            }
        }

        /// <summary>
        /// Представление данных о пароле и передачи ЭП для обнуления и установки в файл конфигурации
        /// </summary>
        /// <param name="Password"></param>
        /// <param name="AFIoff"></param>
        /// <param name="AFIon"></param>
        /// <returns></returns>
        public static string FromEASStructToString(string Password, string AFIoff, string AFIon)
        {
            // Returns null on failure; otherwise the hex of password, AFI-off and AFI-on XORed
            // with their position plus 34.
            try
            {
                // A null or empty password becomes eight zero characters.
                if(String.IsNullOrEmpty(Password))
                    Password = "00000000";

                // A short password is padded on the right with '0' up to 8 characters; for
                // example, "12AB" becomes "12AB0000". Longer passwords are kept as they are, which
                // shifts the AFI fields.
                if (Password.Length < 8)
                {
                    char[] padding = new char[8 - Password.Length];
                    for (int i = 0; i < padding.Length; i++) { padding[i] = '0'; }
                    string paddingString = new string(padding);
                    Password = Password + paddingString;
                }

                // A single-character AFI value is padded on the left; for example, "7" becomes
                // "07".
                if (AFIoff != null && AFIoff.Length < 2)
                {
                    AFIoff = AFIoff.PadLeft(2, '0');
                }

                // Same left padding for AFI-on; null is handled below.
                if(AFIon != null && AFIon.Length < 2)
                {
                    AFIon = AFIon.PadLeft(2, '0');
                }

                // The password chars are expected to be hex digits; FromEASStringToStruct reads
                // each pair as one byte.
                char[] passwordChars = Password.ToArray();

                // A null AFI-off becomes two '\0' chars, which give non-hex chars after the
                // decoder's XOR.
                char[] afiOffChars = AFIoff == null ? new char[2] : AFIoff.ToArray();

                char[] afiOnChars = AFIon == null ? new char[2] : AFIon.ToArray();
                
                // Order is password, then AFI-off, then AFI-on; the decoder reads raw[4] as
                // AFI-off and raw[5] as AFI-on.
                char[] easChars = passwordChars.Concat(afiOffChars.Concat(afiOnChars)).ToArray();

                // Normally 12 chars: 8 for the password and 2 for each AFI value.
                char[] xoredChars = new char[easChars.Length];

                for (var k = 0; k < easChars.Length; k++)
                {
                    // Same position-plus-34 XOR as the station block, applied to text chars rather
                    // than struct bytes.
                    xoredChars[k] = (char)((byte)easChars[k] ^ (k + 34));
                }
                // Encoding.Default on .NET 8 is UTF-8, so a char above 127 becomes several bytes
                // and changes the hex length.
                byte[] arr2 = Encoding.Default.GetBytes(xoredChars);

                // The result is twice the byte count in hex digits; 24 for the usual 12 chars.
                // This is the text stored as the EAS part of the configuration.
                return BitConverter.ToString(arr2).Replace("-", "");
            }
            catch (Exception)
            {
                // Returns null on any exception.
                return null; // при ошибке возвращаем null
            }
        }

        /// <summary>
        /// Представление данных о станции обработки книг (БКС/Радель) из строкового представления файла конфигурации в структуру EasyBookConfig. С проверками.
        /// </summary>
        /// <param name="strConfig"></param>
        /// <returns></returns>
        public static EasyBookConfig FromStringToStruct(string strConfig)
        {
            // On failure a default struct is returned, so all-zero fields cannot be told apart
            // from a failed parse.
            EasyBookConfig config2 = new EasyBookConfig();
            // производим хитрые преобразования строки в Структуру
            try
            {
                // Starts from zeroed fields so bytes that are not read stay 0.
                config2 = default(EasyBookConfig);

                // A string shorter than 40 hex chars gives fewer than 20 chars, and indexing past
                // the end throws into the catch.
                strConfig = Encoding.UTF8.GetString(StringToByteArray(strConfig));
                // UTF-8 decoding of bytes above 127 gives replacement chars, which Convert.ToByte
                // rejects after the XOR.
                char[] chararr20 = strConfig.ToCharArray();
                byte[] bytearr20 = new byte[20];

                // Inverts the encoder's XOR with position plus 34.
                for (int j = 0; j < bytearr20.Length; j++)
                {
                    bytearr20[j] = Convert.ToByte(chararr20[j] ^ (j + 34));
                }
                
                // The stored type ID is TypeCFGID minus 1, as written by FromStructToString.
                config2.Main_ReaderPrim_TypeID = bytearr20[0];
                // Byte 1 is the read-mode bitmask.
                config2.Main_ReaderPrim_ReadTypeID = bytearr20[1];
                 // задаем COM порт
                config2.Main_ReaderPrim_Connect = bytearr20[2];

                // Offsets 6 to 8 follow the 4-byte primary connect field in the native layout.
                config2.Main_ReaderSec_TypeID = bytearr20[6];
                config2.Main_ReaderSec_ReadTypeID = bytearr20[7];
                config2.Main_ReaderSec_Connect = bytearr20[8];

                // Offset 18 holds the BSA value in the struct's native layout.
                config2.Radel_BSA_Value = bytearr20[18];

                 // возвращаем структуру, полученную из строки файла конфигурации
                return config2;
            }
            catch
            {
                // Any parse error falls back to all zeros.
                config2 = default(EasyBookConfig);

                return config2; // при ошибке возвращаем пустую структуру
            }
        }

        /// <summary>
        /// Представление данных о станции обработки книг (БКС/Радель) из строкового представления в модели DesktopReader из файла конфигурации. С проверками.
        /// </summary>
        /// <param name="strConfig"></param>
        /// <param name="strEASConfig"></param>
        /// <returns></returns>
        public static Workplace FromStringToClass(string strConfig, string strEASConfig)
        {
            // Same block decoding as FromStringToStruct, then mapped onto the master and, if
            // present, slave reader models.
            EasyBookConfig config2 = new EasyBookConfig();
            // производим хитрые преобразования строки в Структуру
            try
            {
                // Fields not read from the block stay zero.
                config2 = default(EasyBookConfig);

                // Throws for an odd-length or non-hex string, which returns null from the catch
                // below.
                strConfig = Encoding.UTF8.GetString(StringToByteArray(strConfig));
                char[] chararr20 = strConfig.ToCharArray();
                byte[] bytearr20 = new byte[20];

                // Undoes the XOR with position plus 34.
                for (int j = 0; j < bytearr20.Length; j++)
                {
                    bytearr20[j] = Convert.ToByte(chararr20[j] ^ (j + 34));
                }

                // Note that the type ID is not copied into the DesktopReader models built below.
                config2.Main_ReaderPrim_TypeID = bytearr20[0];
                config2.Main_ReaderPrim_ReadTypeID = bytearr20[1];
                // задаем COM порт
                config2.Main_ReaderPrim_Connect = bytearr20[2];

                config2.Main_ReaderSec_TypeID = bytearr20[6];
                config2.Main_ReaderSec_ReadTypeID = bytearr20[7];
                config2.Main_ReaderSec_Connect = bytearr20[8];

                config2.Radel_BSA_Value = bytearr20[18];

                //очищенная эп
                // On a bad EAS string this returns a zeroed struct, which reads as EAS mode with
                // AFI values "00".
                EasyBookEASConfig parseEASConfig = EasyBookConfigWorker.FromEASStringToStruct(strEASConfig);

                Workplace workplace = new Workplace();
 
                DesktopReader controlM = new DesktopReader()
                {
                    IsChecked = true,
                    IsMaster = true,
                };

                // The bitmask is split back into the three read-mode flags in the same bit order
                // as encoding.
                BitArray masterReadTypeBits = new BitArray(new byte[] { config2.Main_ReaderPrim_ReadTypeID });

                controlM.Is15693SN = masterReadTypeBits[0];
                controlM.Is15693DM = masterReadTypeBits[1];
                controlM.Is14443SN = masterReadTypeBits[2];
                // An AFI-on value of 0 means EAS mode; any other value means AFI mode.
                controlM.IsEAS = parseEASConfig.Value_AFI_ON == 0;
                controlM.IsAFI = parseEASConfig.Value_AFI_ON != 0;
                // BitConverter text has dashes, for example "12-AB-00-00"; removing them gives
                // "12AB0000".
                controlM.AFI = parseEASConfig.EASorAFIPassword?.Replace("-", "");
                controlM.AFION = parseEASConfig.Value_AFI_ON.ToString("X2");
                controlM.AFIOFF = parseEASConfig.Value_AFI_OFF.ToString("X2");
                // Port 0 means no port and becomes null.
                controlM.Port = Convert.ToInt32(config2.Main_ReaderPrim_Connect) == 0 ? null : Convert.ToInt32(config2.Main_ReaderPrim_Connect).ToString();
                // The BSA value is always copied, even for reader types other than 7.
                controlM.PortAdditional = config2.Radel_BSA_Value.ToString();

                workplace.DesktopReaderMaster = controlM;

                // Secondary type 0 means no slave reader, so DesktopReaderSlave stays unset.
                if (config2.Main_ReaderSec_TypeID != 0)
                {
                    DesktopReader controlS = new DesktopReader()
                    {
                        IsChecked = true,
                        IsSlave = true,
                    };

                    // Same bit layout as the master's read-mode byte.
                    BitArray slaveReadTypeBits = new BitArray(new byte[] { config2.Main_ReaderSec_ReadTypeID });

                    controlS.Is15693SN = slaveReadTypeBits[0];
                    controlS.Is15693DM = slaveReadTypeBits[1];
                    controlS.Is14443SN = slaveReadTypeBits[2];
                    // As with the master, port 0 maps to null.
                    controlS.Port = Convert.ToInt32(config2.Main_ReaderSec_Connect) == 0 ? null : Convert.ToInt32(config2.Main_ReaderSec_Connect).ToString();
                    // Master and slave share the single BSA value in the block.
                    controlS.PortAdditional = config2.Radel_BSA_Value.ToString();

                    workplace.DesktopReaderSlave = controlS;
                }

                // возвращаем рабочее место, полученное из строк файлов конфигурации
                return workplace;
            }
            catch
            {
                // Any decoding error yields null.
                return null;
            }
        }

        /// <summary>
        /// Представление данных о пароле и передачи ЭП из строкового представления для обнуления и установки
        /// </summary>
        /// <param name="strConfig"></param>
        /// <returns></returns>
        public static EasyBookEASConfig FromEASStringToStruct(string strConfig)
        {
            // Decodes the EAS string: hex to bytes, XOR with position plus 34, then the resulting
            // hex text into password and AFI bytes.
            EasyBookEASConfig config2 = new EasyBookEASConfig();

            // производим хитрые преобразования строки в Структуру
            try
            {
                // The catch returns this zeroed struct, with a null password.
                config2 = default(EasyBookEASConfig);
                // ASCII maps bytes above 127 to '?', so XORed chars outside ASCII do not
                // round-trip.
                strConfig = Encoding.ASCII.GetString(StringToByteArray(strConfig));
                char[] encodedChars = strConfig.ToCharArray();
                char[] hexChars = new char[encodedChars.Length];

                // After the XOR the chars should be the hex text written by FromEASStructToString.
                for (int j = 0; j < encodedChars.Length; j++)
                {
                    hexChars[j] = Convert.ToChar(encodedChars[j] ^ (j + 34));
                }

                string hex = new string(hexChars);

                // Takes each char pair as one hex byte; for example, 12 chars "12AB00000107" give
                // 6 bytes. An odd length makes the last Substring throw.
                byte[] raw = Enumerable.Range(0, hex.Length)
                     .Where(x => x % 2 == 0)
                     .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                     .ToArray();

                // The first 4 bytes are the 8-digit password.
                byte[] passwordBytes = raw.Take(4).ToArray();

                // Stored as dash-separated hex, for example "12-AB-00-00"; FromStringToClass
                // removes the dashes.
                config2.EASorAFIPassword = BitConverter.ToString(passwordBytes, 0);
                // Fewer than 6 bytes throws IndexOutOfRangeException, which gives the zeroed
                // result.
                config2.Value_AFI_OFF = raw[4];
                config2.Value_AFI_ON = raw[5];

                return config2;
            }
            catch (Exception)
            {
                // Every failure gives the zeroed struct rather than null.
                config2 = default(EasyBookEASConfig);

                return config2; // при ошибке возвращаем пустую структуру
            }
        }

        /// <summary>
        /// Представление данных о конфиге rfid-станции
        /// </summary>
        /// <param name="cfg"></param>
        /// <param name="cfg2"></param>
        /// <returns></returns>
        public static DesktopDeviceConfig CFG(string cfg, string cfg2)
        {
            // Decodes two hex strings into ASCII text; returns null if either is null, odd-length
            // or non-hex.
            try
            {
                byte[] byteArray = StringToByteArray(cfg);
                byte[] byteArray2 = StringToByteArray(cfg2);

                // Dashes are removed so BitConverter-style text becomes plain hex.
                string asciiString = Encoding.ASCII.GetString(byteArray).Replace("-", "");
                string ascii2String = Encoding.ASCII.GetString(byteArray2).Replace("-", "");

                // Both strings are set only if both decode.
                return new DesktopDeviceConfig()
                {
                    CFG = asciiString,
                    CFG2 = ascii2String,
                };
            }
            catch (Exception)
            {
                // при ошибке возвращаем null
                return null;
            }
        }

        /// <summary>
        /// Представление данных о конфиге для сервиса
        /// </summary>
        /// <param name="DeviceID"></param>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static FileInfo CFG3(Guid? DeviceID, string connectionString)
        {
            // Writes the service INI file under a relative Configurations folder, resolved against
            // the current directory; returns null on any failure.
            try
            {
                // The folder is created first so the INI writer has a target directory.
                if(!Directory.Exists("Configurations"))
                    Directory.CreateDirectory("Configurations");

                // A backslash separator; on non-Windows systems this is a file name containing a
                // backslash, not a subfolder.
                FileInfo fileInfo = new FileInfo("Configurations\\easybook_rfid.cfg3");
                INIManager manager = new INIManager(fileInfo.FullName);

                // A null DeviceID writes an empty value, since ToString on an empty Nullable
                // returns "".
                manager.WritePrivateString("Main", "DeviceID", DeviceID.ToString().ToUpper());
                manager.WritePrivateString("Main", "ServiceURL", connectionString);
                // A fixed 5000 read timeout; the same value is written by CreateConfigData.
                manager.WritePrivateString("Main", "ReadTimeout", "5000");
                manager.WritePrivateString("Main", "UseWebLog", "0");

                // The returned FileInfo points at the file on disk; it is overwritten on each
                // call.
                return fileInfo;
            }
            catch (Exception)
            {
                // при ошибке возвращаем null
                return null;
            }
        }

        /// <summary>
        /// Упаковка конфигураций rfid-станции в zip-архив
        /// </summary>
        /// <param name="cfg"></param>
        /// <param name="cfg2"></param>
        public static async Task<bool> AddFilesToZip(string cfg, string cfg2)
        {
            // Returns false on any failure, so a caller that awaits it knows whether the archive
            // was written.
            try
            {
                // cfg is hex text; a null cfg throws and no archive is written.
                byte[] byteArray = StringToByteArray(cfg);
                cfg = Encoding.ASCII.GetString(byteArray);

                // cfg2 is optional; the second entry is added only when it decodes to non-empty
                // text.
                if (cfg2 != null)
                {
                    byte[] byteArray2 = StringToByteArray(cfg2);
                    cfg2 = Encoding.ASCII.GetString(byteArray2);
                }

                // FileMode.Create truncates any earlier archive at this relative path; concurrent
                // calls share the same file.
                using (FileStream zipToOpen = new FileStream("Configurations\\EasyBook_Rfid.zip", FileMode.Create))
                {
                    // Update mode needs a seekable, readable stream, which FileStream provides.
                    using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Update))
                    {
                        ZipArchiveEntry entry = archive.CreateEntry("easybook_rfid.cfg");
                        using (StreamWriter writer = new StreamWriter(entry.Open()))
                        {
                            // StreamWriter writes UTF-8 without a BOM, so ASCII text is stored
                            // byte for byte.
                            await writer.WriteAsync(cfg);
                        }

                        // The second entry is added only when cfg2 decoded to non-empty text.
                        if (!string.IsNullOrEmpty(cfg2))
                        {
                            entry = archive.CreateEntry("easybook_rfid.cfg2");
                            using (StreamWriter writer = new StreamWriter(entry.Open()))
                            {
                                await writer.WriteAsync(cfg2);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Преобразование шестнадцатеричной строки конфигурации rfid-станции в массив байтов
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static byte[] StringToByteArray(string hex)
        {
            // Expects an even count of hex digits; an odd length makes the last Substring throw,
            // and null throws NullReferenceException.
            int numberChars = hex.Length;
            // Two hex digits per byte; for example, "0A1F" gives { 0x0A, 0x1F }.
            byte[] bytes = new byte[numberChars / 2];
            for (int i = 0; i < numberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }


        /// <summary>
        /// Builds the same INI content as CFG3 in memory instead of on disk.
        /// </summary>
        public static byte[] CreateConfigData(Guid? deviceID, string connectionString)
        {
            // Disposal order: the writer is disposed first, then the stream; ToArray works even
            // after the stream closes.
            using (var memoryStream = new MemoryStream())
            using (var writer = new StreamWriter(memoryStream))
            {
                writer.WriteLine("[Main]");
                // A null deviceID gives "DeviceID=" with an empty value.
                writer.WriteLine("DeviceID=" + deviceID.ToString().ToUpper());
                writer.WriteLine("ServiceURL=" + connectionString);
                writer.WriteLine("ReadTimeout=5000");
                writer.WriteLine("UseWebLog=0");
                // Flush is required before ToArray, or buffered text would be missing.
                writer.Flush();

                // UTF-8 without BOM; WriteLine uses the platform newline.
                return memoryStream.ToArray();
            }
        }
    }
}
