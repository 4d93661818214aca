using Newtonsoft.Json;

namespace Service.Controllers.Web.Safekeepers.Models
{
    /// <summary>
    /// Request body for editing a safekeeper card. All three fields are passed unchanged, together
    /// with the caller's owner ID.
    /// </summary>
    public class SafeKeeperDTO
    {
        /// <summary>
        /// Идентификатор камеры бронирования
        /// </summary>
        public Guid? ID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Наименование камеры бронирования
        /// </summary>
        public string? Name 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Идентификатор филиала, к которому относится камера
        /// </summary>
        public Guid? LibraryID 
        { 
            get; 
            set; 
        }
    }
}
