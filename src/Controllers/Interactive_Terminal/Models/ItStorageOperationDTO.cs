/*
 * Storage operation record keyed by RecID: a cell number, ReaderRFID and ReaderFIO, and open and
 * close times that are both nullable.
 */
using System;

namespace Service.Controllers.Interactive_Terminal.Models
{
    public class ItStorageOperationDTO
    {
        public string? SN { get; set; }
        public int? RecID { get; set; }
        public DateTime? DateClose { get; set; }
        public int? CellNo { get; set; }
        public string? ReaderRFID { get; set; }
        public string? ReaderFIO { get; set; }
        public DateTime? DateOpen { get; set; }
    }
}
