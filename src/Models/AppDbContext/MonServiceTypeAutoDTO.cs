/*
 * Carries MonServiceType's Id and Name and converts to and from it implicitly, giving null for
 * null and a new object otherwise.
 */
namespace Service.Models.AppDbContext
{
    public partial class MonServiceTypeAutoDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }


        public static implicit operator MonServiceTypeAutoDTO(MonServiceType entity)
        {
            if (entity == null)
                return null;

            return new MonServiceTypeAutoDTO()
            {
                Id = entity.Id,
                Name = entity.Name
            };
        }

        /// <summary>
        /// For example, a type with Id 2, Name "A" and three services becomes a DTO with Id 2 and
        /// Name "A". Converting that DTO back gives a new type whose MonServices list is empty.
        /// </summary>
        public static implicit operator MonServiceType(MonServiceTypeAutoDTO entity)
        {
            if (entity == null)
                return null;

            return new MonServiceType()
            {
                Id = entity.Id,
                Name = entity.Name
            };
        }
    }
}
