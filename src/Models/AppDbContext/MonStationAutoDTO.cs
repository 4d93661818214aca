/*
 * Holds all 21 scalar properties of MonStation and converts to and from it through a pair of
 * implicit operators. Both operators build a new object and copy the same 21 values one by one.
 * The station's GptVoiceAssistantSetting, Library and StationType references and its six
 * collections have no counterpart here, so they never pass through this DTO.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonStationAutoDTO
    {
        public System.Guid Id { get; set; }

        public System.DateTime DateCreated { get; set; }

        public string Name { get; set; }

        public int StationTypeId { get; set; }

        public System.DateTime? LastUpdate { get; set; }

        public string Sn { get; set; }

        /// <summary>
        /// Nullable on both sides, so a station without DeviceCameraId keeps null through both
        /// conversions instead of becoming 0.
        /// </summary>
        public int? DeviceCameraId { get; set; }

        public System.Guid LibraryId { get; set; }

        /// <summary>
        /// Each MonitorPart value is copied on its own. A null part stays null, and a set part
        /// keeps its exact DateTime, including its Kind, because DateTime is copied as a whole
        /// value.
        /// </summary>
        public System.DateTime? MonitorPart1 { get; set; }

        public System.DateTime? MonitorPart2 { get; set; }

        public System.DateTime? MonitorPart3 { get; set; }

        public System.DateTime? MonitorPart4 { get; set; }

        public System.DateTime? MonitorPart5 { get; set; }

        public System.DateTime? MonitorPart6 { get; set; }

        public System.DateTime? MonitorPart7 { get; set; }

        public System.DateTime? MonitorPart8 { get; set; }

        public System.DateTime? MonitorPart9 { get; set; }

        public string Coordinates { get; set; }

        public string Ip { get; set; }

        public System.DateTime? MonitorPart10 { get; set; }

        public System.DateTime? MonitorPart11 { get; set; }


        /// <summary>
        /// Null gives null. Any other station yields a separate DTO object, so edits to the DTO
        /// leave the station unchanged until the DTO is converted back and applied.
        /// </summary>
        public static implicit operator MonStationAutoDTO(MonStation entity)
        {
            if (entity == null)
                return null;

            return new MonStationAutoDTO()
            {
                Id = entity.Id,
                DateCreated = entity.DateCreated,
                Name = entity.Name,
                StationTypeId = entity.StationTypeId,
                LastUpdate = entity.LastUpdate,
                Sn = entity.Sn,
                DeviceCameraId = entity.DeviceCameraId,
                LibraryId = entity.LibraryId,
                MonitorPart1 = entity.MonitorPart1,
                MonitorPart2 = entity.MonitorPart2,
                MonitorPart3 = entity.MonitorPart3,
                MonitorPart4 = entity.MonitorPart4,
                MonitorPart5 = entity.MonitorPart5,
                MonitorPart6 = entity.MonitorPart6,
                MonitorPart7 = entity.MonitorPart7,
                MonitorPart8 = entity.MonitorPart8,
                MonitorPart9 = entity.MonitorPart9,
                Coordinates = entity.Coordinates,
                Ip = entity.Ip,
                MonitorPart10 = entity.MonitorPart10,
                MonitorPart11 = entity.MonitorPart11
            };
        }

        /// <summary>
        /// When a property is added to MonStation or to this DTO, both operators need a matching
        /// line; otherwise that value is dropped in one direction without any error.
        /// </summary>
        public static implicit operator MonStation(MonStationAutoDTO entity)
        {
            if (entity == null)
                return null;

            // The resulting station's collections come from MonStation's initializers and start
            // empty, and its three reference navigations are null.
            return new MonStation()
            {
                Id = entity.Id,
                DateCreated = entity.DateCreated,
                Name = entity.Name,
                StationTypeId = entity.StationTypeId,
                LastUpdate = entity.LastUpdate,
                Sn = entity.Sn,
                DeviceCameraId = entity.DeviceCameraId,
                LibraryId = entity.LibraryId,
                MonitorPart1 = entity.MonitorPart1,
                MonitorPart2 = entity.MonitorPart2,
                MonitorPart3 = entity.MonitorPart3,
                MonitorPart4 = entity.MonitorPart4,
                MonitorPart5 = entity.MonitorPart5,
                MonitorPart6 = entity.MonitorPart6,
                MonitorPart7 = entity.MonitorPart7,
                MonitorPart8 = entity.MonitorPart8,
                MonitorPart9 = entity.MonitorPart9,
                Coordinates = entity.Coordinates,
                Ip = entity.Ip,
                MonitorPart10 = entity.MonitorPart10,
                MonitorPart11 = entity.MonitorPart11
            };
        }
    }
}
