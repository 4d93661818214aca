namespace Service.Utils.EasyBookConfig
{
    /// <summary>
    /// Модель конфига станции
    /// </summary>
    public class DesktopDeviceConfig
    {
        /// <summary>
        /// Decoded text of the first configuration string.
        /// </summary>
        public string CFG { get; set; }
        /// <summary>
        /// Decoded text of the second configuration string.
        /// </summary>
        public string CFG2 { get; set; }
    }
}
