/*
 * Mirrors the seven scalar properties of MonMonoGateCountDevice and converts to and from it
 * through implicit operators, so either type can be assigned where the other is expected. Each
 * conversion builds a new object and copies values one by one; the Gate reference is never
 * carried.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonMonoGateCountDeviceAutoDTO
    {
        public System.Guid Id { get; set; }

        public string Name { get; set; }

        public string Ip { get; set; }

        public int Port { get; set; }

        public System.DateTime? DateLastOnline { get; set; }

        public System.Guid GateId { get; set; }

        public System.DateTime DateCreated { get; set; }


        /// <summary>
        /// A null device yields a null DTO rather than throwing. Otherwise a fresh object is
        /// returned, so later edits to the DTO do not reach the device.
        /// </summary>
        public static implicit operator MonMonoGateCountDeviceAutoDTO(MonMonoGateCountDevice entity)
        {
            if (entity == null)
                return null;

            return new MonMonoGateCountDeviceAutoDTO()
            {
                Id = entity.Id,
                Name = entity.Name,
                Ip = entity.Ip,
                Port = entity.Port,
                DateLastOnline = entity.DateLastOnline,
                GateId = entity.GateId,
                DateCreated = entity.DateCreated
            };
        }

        /// <summary>
        /// The rebuilt device keeps GateId but has Gate null even if the original had one, so code
        /// that needs Gate must set or load it again.
        /// </summary>
        public static implicit operator MonMonoGateCountDevice(MonMonoGateCountDeviceAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonMonoGateCountDevice()
            {
                Id = entity.Id,
                Name = entity.Name,
                Ip = entity.Ip,
                Port = entity.Port,
                DateLastOnline = entity.DateLastOnline,
                GateId = entity.GateId,
                DateCreated = entity.DateCreated
            };
        }
    }
}
