/*
 * A flat copy of MonService holding its five scalar properties, with implicit operators in both
 * directions that each allocate a new object. Library and Type are left out, so the DTO carries
 * those relationships only as the LibraryId and TypeId values.
 */
using System;

namespace Service.Models.AppDbContext
{
    public partial class MonServiceAutoDTO
    {
        public int Id { get; set; }

        public int TypeId { get; set; }

        public System.DateTime? DateLastOnline { get; set; }

        public string Version { get; set; }

        public System.Guid LibraryId { get; set; }


        /// <summary>
        /// Null in gives null out, so a caller converting a possibly missing service must still
        /// check the result.
        /// </summary>
        public static implicit operator MonServiceAutoDTO(MonService entity)
        {
            if (entity == null)
                return null;

            return new MonServiceAutoDTO()
            {
                Id = entity.Id,
                TypeId = entity.TypeId,
                DateLastOnline = entity.DateLastOnline,
                Version = entity.Version,
                LibraryId = entity.LibraryId
            };
        }

        /// <summary>
        /// The rebuilt MonService has Library and Type null, whatever LibraryId and TypeId hold.
        /// </summary>
        public static implicit operator MonService(MonServiceAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonService()
            {
                Id = entity.Id,
                TypeId = entity.TypeId,
                DateLastOnline = entity.DateLastOnline,
                Version = entity.Version,
                LibraryId = entity.LibraryId
            };
        }
    }
}
