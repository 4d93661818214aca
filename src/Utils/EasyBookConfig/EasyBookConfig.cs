using System.Runtime.InteropServices;

namespace Service.Utils.EasyBookConfig
{
    /// <summary>
    /// Pack = 1 keeps the layout at exactly 20 bytes, matching offsets 01-20: three groups of byte,
    /// byte, uint (6 each) plus two bytes. With default packing each uint moves to a 4-byte
    /// boundary and the size grows to 28.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EasyBookConfig
    {
        public byte Main_ReaderPrim_TypeID; // 01 P Тип считывателя: 00 = не используется, 0A = Quantum Ph3E
        public byte Main_ReaderPrim_ReadTypeID; //02 I Тип считывателя магнитных меток: 00 = Ленточный, 01 = Ручной
        public uint Main_ReaderPrim_Connect; //03-06 D ID серийного порта или RFID порта в ОС
        public byte Main_ReaderSec_TypeID; //07 P Тип вторичного считывателя 00 = не используется 1 - OMNIIV
        public byte Main_ReaderSec_ReadTypeID;  //08 I Тип считывателя магнитных меток 00= лентотяжный 01=ручной
        public uint Main_ReaderSec_Connect; // 09-12 DID серийного порта или RFID порта в ОС
        public byte Add_ReaderPrim_TypeID;  //13 P_ Тип доп. считывателя 00=не используется
        public byte Add_ReaderPrim_ReadTypeID;  // 14 I Тип доп. считывателя статических меток
        public uint Add_ReaderPrim_Connect; // 15-18 DID серийного порта или RFID порта в ОС
        public byte Radel_BSA_Value; // 19 D Радель действия обратной связи в контроллере защиты (IN : 0 … 100 %, OUT : 0 … 255)
        public byte Reserve; // 20 I Резервный byte
    }

    /// <summary>
    /// Pack = 1 removes padding between the password field and the two AFI bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EasyBookEASConfig
    {
        public string EASorAFIPassword;
        public byte Value_AFI_OFF;
        public byte Value_AFI_ON;
    }
}
