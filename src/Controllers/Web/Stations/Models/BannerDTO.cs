/*
 * Request and response shapes for station banners. BannerDTO is the body of the banner create,
 * edit and delete endpoints. StationBannerGetDTO carries the read side, including the login that
 * made the banner. Every member is nullable, so a missing JSON field binds as null.
 */
namespace Service.Controllers.Web.Stations.Models
{
    public class BannerDTO
    {
        public int? ID { get; set; }
        public string? Name { get; set; }
        public DateTime? PeriodFrom { get; set; }
        public DateTime? PeriodTo { get; set; }
        public int? Interval { get; set; }
        public byte[]? Image { get; set; }
        /// <summary>
        /// The banner endpoints in StationsController pass false rather than this value, so a
        /// client cannot set deletion through it.
        /// </summary>
        public bool? IsDeleted { get; set; }
        public bool? IsEnabled { get; set; }
        public DateTime? DateCreated { get; set; }
    }

    public class StationBannerGetDTO
    {
        public int? ID { get; set; }
        public string? Name { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? PeriodFrom { get; set; }
        public DateTime? PeriodTo { get; set; }
        public int? Interval { get; set; }
        /// <summary>
        /// The image goes through ByteArrayConverter instead of default int-array JSON handling,
        /// while BannerDTO carries it as byte[].
        /// </summary>
        [System.Text.Json.Serialization.JsonConverter(typeof(Service.Utils.Converters.ByteArrayConverter))]
        public int[]? Image { get; set; }
        public int? LoginID { get; set; }
        public bool? IsDeleted { get; set; }
        public string? LoginName { get; set; }
        public bool? IsEnabled { get; set; }
    }
}
