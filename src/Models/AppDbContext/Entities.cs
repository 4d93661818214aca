/*
 * Declares plain data classes with properties and no behaviour. Several live records have snapshot
 * counterparts that repeat a subset of their fields, sometimes with different nullability. Links
 * between records are stored twice: once as an id value and once as a virtual reference or
 * collection property, and nothing here keeps the two in step. Every class is partial, so other
 * declarations may add members. Each class here has a matching AutoDTO in this namespace that
 * copies its non-navigation properties in both directions.
 */
using System;
using System.Collections.Generic;

namespace Service.Models.AppDbContext
{
    public partial class MonitorGatesEa
    {
        /// <summary>
        /// No constructor or initializer in these classes assigns values, so until set, Guid
        /// properties hold Guid.Empty and non-nullable DateTime properties hold DateTime.MinValue.
        /// </summary>
        public System.Guid IdKey { get; set; }

        /// <summary>
        /// Stored alongside IdKey, and the AutoDTO copies both unchanged. Nothing here derives one
        /// from the other or checks that they agree.
        /// </summary>
        public long Id { get; set; }

        public System.Guid InternalGuid { get; set; }

        public System.Guid GateId { get; set; }

        public System.DateTime DateValue { get; set; }

        public string Uid { get; set; }
    }

    public partial class MonitorGatesEventHistory
    {
        public System.Guid IdKey { get; set; }

        public long Id { get; set; }

        public System.Guid InternalGuid { get; set; }

        public System.DateTime DateValue { get; set; }

        public System.Guid GateId { get; set; }

        public int EventId { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Non-nullable, so an unset count reads as 0. MonitorStationsEventHistory.Count is int?
        /// and reads as null instead, which matters when moving values between the two.
        /// </summary>
        public int Count { get; set; }
    }

    public partial class MonitorInternal
    {
        public System.Guid Guid { get; set; }

        public string CustomName { get; set; }

        public int? FirmId { get; set; }

        public System.DateTime DateCreated { get; set; }

        public System.DateTime? PaymentDate { get; set; }

        public int? PaymentDemoMode { get; set; }

        public string Ip { get; set; }

        public string Comment { get; set; }
    }

    public partial class MonitorInternalsSnapshot
    {
        /// <summary>
        /// Repeats MonitorInternal's fields except CustomName and FirmId, which have no place in
        /// this class.
        /// </summary>
        public System.Guid Guid { get; set; }

        public System.DateTime DateCreated { get; set; }

        public System.DateTime? PaymentDate { get; set; }

        public int? PaymentDemoMode { get; set; }

        public string Ip { get; set; }

        public string Comment { get; set; }
    }

    public partial class MonitorLibrariesSnapshot
    {
        /// <summary>
        /// An int key, while MonitorLibrary's Id is a Guid; this class keeps separate Guid and
        /// InternalGuid values beside it.
        /// </summary>
        public int Id { get; set; }

        public System.Guid InternalGuid { get; set; }

        public System.Guid Guid { get; set; }

        public string Name { get; set; }

        public string FullName { get; set; }

        public string Manager { get; set; }

        public string Phone { get; set; }

        public string Address { get; set; }

        public System.DateTime DateCreated { get; set; }

        /// <summary>
        /// Declared int here but int? on MonitorLibrary, so a library's null count has no direct
        /// value in this snapshot.
        /// </summary>
        public int TagServiceCount { get; set; }

        public string TagServiceCountHash { get; set; }
    }

    public partial class MonitorLibrary
    {
        public System.Guid Id { get; set; }

        /// <summary>
        /// Setting OwnerId does not change Owner, and setting Owner does not change OwnerId. The
        /// AutoDTO keeps only OwnerId.
        /// </summary>
        public System.Guid OwnerId { get; set; }

        public System.DateTime DateCreated { get; set; }

        public int? BpUnitId { get; set; }

        public string Name { get; set; }

        public string FullName { get; set; }

        public string Manager { get; set; }

        public string Phone { get; set; }

        public string Address { get; set; }

        public int? TagServiceCount { get; set; }

        public string TagServiceCountHash { get; set; }

        public int? FirmId { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Null on a new instance. MonitorLibraryAutoDTO does not carry it, so a library rebuilt
        /// from a DTO has Owner null even when OwnerId is set.
        /// </summary>
        public virtual MonitorOwner Owner { get; set; }
    }

    public partial class MonitorOwner
    {
        public System.Guid Id { get; set; }

        public System.Guid InternalGuid { get; set; }

        public System.DateTime DateCreated { get; set; }

        public string NameOriginal { get; set; }

        public int? BpOwnerId { get; set; }

        public int? Version { get; set; }

        public int? FirmId { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Starts as an empty List, so callers can add to it without a null check. Adding a library
        /// here does not set that library's Owner or OwnerId.
        /// </summary>
        public virtual ICollection<MonitorLibrary> MonitorLibraries { get; set; } = new List<MonitorLibrary>();
    }

    public partial class MonitorOwnersSnapshot
    {
        public System.Guid Id { get; set; }

        public System.Guid InternalGuid { get; set; }

        public System.DateTime DateCreated { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Declared int, whereas MonitorOwner.Version is int?, so an owner without a version has no
        /// direct value here.
        /// </summary>
        public int Version { get; set; }
    }

    public partial class MonitorServicesSnapshot
    {
        public System.Guid Id { get; set; }

        public int IdLocal { get; set; }

        public System.Guid InternalGuid { get; set; }

        public int TypeId { get; set; }

        public string Version { get; set; }
    }

    public partial class MonitorStation
    {
        /// <summary>
        /// Has the same leading fields as MonStation, but no camera id, monitor-part timestamps,
        /// coordinates, ip or navigation properties.
        /// </summary>
        public System.Guid Id { get; set; }

        public System.DateTime DateCreated { get; set; }

        public string Name { get; set; }

        public int StationTypeId { get; set; }

        public System.DateTime? LastUpdate { get; set; }

        public string Sn { get; set; }

        public System.Guid LibraryId { get; set; }
    }

    public partial class MonitorStationsEventHistory
    {
        public long Id { get; set; }

        public System.Guid IdKey { get; set; }

        public System.Guid InternalGuid { get; set; }

        public System.Guid StationId { get; set; }

        public System.DateTime DateEvent { get; set; }

        public int EventId { get; set; }

        public string Message { get; set; }

        public int? Count { get; set; }

        public string UserCode { get; set; }

        public int? PairId { get; set; }
    }

    public partial class MonMonoGateCountDevice
    {
        public System.Guid Id { get; set; }

        public string Name { get; set; }

        public string Ip { get; set; }

        public int Port { get; set; }

        public System.DateTime? DateLastOnline { get; set; }

        /// <summary>
        /// GateId and Gate are independent: assigning one leaves the other as it was.
        /// </summary>
        public System.Guid GateId { get; set; }

        public System.DateTime DateCreated { get; set; }

        public virtual MonGate Gate { get; set; }
    }

    public partial class MonService
    {
        public int Id { get; set; }

        public int TypeId { get; set; }

        public System.DateTime? DateLastOnline { get; set; }

        public string Version { get; set; }

        public System.Guid LibraryId { get; set; }

        /// <summary>
        /// MonServiceAutoDTO copies neither Library nor Type, so only LibraryId and TypeId survive
        /// a round trip through it.
        /// </summary>
        public virtual LibLibrary Library { get; set; }

        public virtual MonServiceType Type { get; set; }
    }

    public partial class MonServiceType
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Starts empty. A MonServiceType rebuilt from its AutoDTO has this list empty, because the
        /// DTO carries only Id and Name.
        /// </summary>
        public virtual ICollection<MonService> MonServices { get; set; } = new List<MonService>();
    }

    public partial class MonStation
    {
        public System.Guid Id { get; set; }

        public System.DateTime DateCreated { get; set; }

        public string Name { get; set; }

        public int StationTypeId { get; set; }

        public System.DateTime? LastUpdate { get; set; }

        public string Sn { get; set; }

        public int? DeviceCameraId { get; set; }

        public System.Guid LibraryId { get; set; }

        /// <summary>
        /// MonitorPart1 to MonitorPart11 are independent nullable timestamps that stay null until
        /// set. Coordinates and Ip are declared between parts 9 and 10.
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
        /// Reference navigations start null and the six collections start as empty Lists.
        /// MonStationAutoDTO copies none of them, so converting a station to the DTO and back drops
        /// these links.
        /// </summary>
        public virtual GptVoiceAssistantSetting GptVoiceAssistantSetting { get; set; }

        public virtual LibLibrary Library { get; set; }

        public virtual MonStationType StationType { get; set; }

        public virtual ICollection<GptVoiceInteraction> GptVoiceInteractions { get; set; } = new List<GptVoiceInteraction>();

        public virtual ICollection<GptVoiceTemplateStation> GptVoiceTemplateStations { get; set; } = new List<GptVoiceTemplateStation>();

        public virtual ICollection<MonBookShelvesStat> MonBookShelvesStats { get; set; } = new List<MonBookShelvesStat>();

        public virtual ICollection<MonStationsBannersTask> MonStationsBannersTasks { get; set; } = new List<MonStationsBannersTask>();

        public virtual ICollection<MonStationsEventHistory> MonStationsEventHistories { get; set; } = new List<MonStationsEventHistory>();

        public virtual ICollection<MonStationsMonitoring> MonStationsMonitorings { get; set; } = new List<MonStationsMonitoring>();
    }
}
