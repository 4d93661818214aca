/*
 * Request shapes for desktop reader workplaces. WorkplaceDTO carries the body for adding, editing
 * and deleting a workplace. Its Workplace holds a master reader and an optional slave reader,
 * which the controller turns into the CFG and CFG2 strings through EasyBookConfigWorker. Info_Get
 * goes the other way: it parses those strings back into a Workplace and returns it, after filling
 * in the reader type IDs.
 */
using System;

namespace Service.Controllers.Web.DesktopDevices.Models
{
    public class WorkplaceDTO
    {
        public Guid? DeviceID { get; set; }
        public string? Name { get; set; }
        public int? TypeID { get; set; }
        public Workplace? Workplace { get; set; }
        public Guid? LibraryID { get; set; }
    }

    public class Workplace
    { 
        public DesktopReader? DesktopReaderMaster { get; set; }
        public DesktopReader? DesktopReaderSlave { get; set; }
    }
    
    public class DesktopReader
    {
        /// <summary>
        /// Info_Get overwrites ID and TypeCFGID with values from the desktop device type list
        /// whenever a matching type row is found.
        /// </summary>
        public int? ID {  get; set; }
        public string? Name { get; set; }
        public int? TypeCFGID { get; set; }
        public string? TypeName { get; set; }
        public string? ConnectionString { get; set; }
        public bool Is15693SN { get; set; }
        public bool Is15693DM { get; set; }
        public bool Is14443SN { get; set; }
        public bool? IsEAS { get; set; }
        public bool? IsAFI { get; set; }
        public bool? IsSlave { get; set; }
        public bool? IsMaster { get; set; }
        public bool? IsChecked { get; set; }
        public bool? IsManualConnect { get; set; }
        public string? Port { get; set; }
        /// <summary>
        /// The master's AFI, AFIOFF and AFION are passed on their own to build CFG2.
        /// </summary>
        public string? AFI { get; set; }
        public string AFION { get; set; }
        public string? AFIOFF { get; set; }
        public string? PortAdditional { get; set; }
    }
}
