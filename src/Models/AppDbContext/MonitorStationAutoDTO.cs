/*
 * Holds MonitorStation's seven properties and converts to and from it through implicit operators.
 * Each direction returns null for null and a newly built object otherwise. Because MonitorStation
 * has fewer fields than MonStation, this DTO cannot carry the camera id, monitor-part timestamps,
 * coordinates or ip that MonStationAutoDTO does.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonitorStationAutoDTO
    {
        public System.Guid Id { get; set; }

        public System.DateTime DateCreated { get; set; }

        public string Name { get; set; }

        public int StationTypeId { get; set; }

        public System.DateTime? LastUpdate { get; set; }

        public string Sn { get; set; }

        public System.Guid LibraryId { get; set; }


        /// <summary>
        /// A null station gives a null DTO. Otherwise every value is copied into a separate object,
        /// and LastUpdate stays null when it is unset.
        /// </summary>
        public static implicit operator MonitorStationAutoDTO(MonitorStation entity)
        {
            if (entity == null)
                return null;

            return new MonitorStationAutoDTO()
            {
                Id = entity.Id,
                DateCreated = entity.DateCreated,
                Name = entity.Name,
                StationTypeId = entity.StationTypeId,
                LastUpdate = entity.LastUpdate,
                Sn = entity.Sn,
                LibraryId = entity.LibraryId
            };
        }

        /// <summary>
        /// Returns a new MonitorStation, so edits made to it after conversion do not flow back into
        /// the DTO.
        /// </summary>
        public static implicit operator MonitorStation(MonitorStationAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonitorStation()
            {
                Id = entity.Id,
                DateCreated = entity.DateCreated,
                Name = entity.Name,
                StationTypeId = entity.StationTypeId,
                LastUpdate = entity.LastUpdate,
                Sn = entity.Sn,
                LibraryId = entity.LibraryId
            };
        }
    }
}
