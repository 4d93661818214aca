using Newtonsoft.Json;

namespace Service.Controllers.Web.Safekeepers.Models
{
    /// <summary>
    /// Links one administrator to one safekeeper. The same body both adds and removes the link.
    /// </summary>
    public class SafekeeperAndAdministratorDTO
    {
        /// <summary>
        /// Идентификатор администратора камер
        /// </summary>
        public int? AdministratorID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Идентификатор камеры
        /// </summary>
        public Guid? SafekeeperID 
        { 
            get; 
            set; 
        }
    }
}
