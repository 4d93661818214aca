/*
 * Entity with an int Id, a Name and an optional DeviceCfgTypeId, with no navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Service.Models.AppDbContext
{
    
    
    /// <summary>
    /// ?????? ?????????????????? ???????????? 
    /// </summary>
    public class MonitorDeviceType
    {

        
        public int Id { get; set; }

        
        public string Name { get; set; }

        
        public Nullable<int> DeviceCfgTypeId { get; set; }
    }
}
