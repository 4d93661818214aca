using Newtonsoft.Json;

namespace Service.Controllers.Web.Safekeepers.Models
{
    /// <summary>
    /// Request body for adding, editing and deleting an administrator. The controller passes the
    /// name parts as FirstName, SecondName, LastName, which is not the order they are declared in.
    /// </summary>
    public class SafeKeeperAdministratorDTO
    {
        /// <summary>
        /// Идентификатор администратора камер
        /// </summary>
        public int? ID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// RFID-метка администратора камер
        /// </summary>
        public string? Rfid 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Фамилия администратора
        /// </summary>
        public string? LastName 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Имя администратора
        /// </summary>
        public string? FirstName 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Отчество администратора
        /// </summary>
        public string? SecondName 
        { 
            get; 
            set; 
        }
    }
}
