using Newtonsoft.Json;

namespace Service.Controllers.Web.Safekeepers.Models
{
    /// <summary>
    /// Request body for adding a book to an order or removing one. The controller passes every
    /// field unchanged and always sends both flags after BookInfo as false.
    /// </summary>
    public class OrderBodyDTO
    {
        /// <summary>
        /// Идентификатор книги в позиции заказа
        /// </summary>
        public int? ID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Идентификатор заказа для камеры
        /// </summary>
        public int? OrderID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// RFID-метка книги, которая будет помещена в ячейку камеры
        /// </summary>
        public string? BookRfid 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Информация о книге
        /// </summary>
        public string? BookInfo 
        { 
            get; 
            set; 
        }
    }
}
