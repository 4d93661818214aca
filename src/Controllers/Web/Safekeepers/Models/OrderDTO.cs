using Newtonsoft.Json;

namespace Service.Controllers.Web.Safekeepers.Models
{
    /// <summary>
    /// Request body for creating, editing and cancelling an order. When an order is created,
    /// StateID is ignored and state 1 is sent instead.
    /// </summary>
    public class OrderDTO
    {
        /// <summary>
        /// Идентификатор заказа для камеры
        /// </summary>
        public int? ID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Номер заказа для камеры
        /// </summary>
        public string? Number 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Номер ячейки из заказа
        /// </summary>
        public int? CellNumber 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// RFID-метка читателя на заказ камеры
        /// </summary>
        public string? ReaderRFID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// ФИО читателя разместившего заказ
        /// </summary>
        public string? ReaderFIO 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Состояние заказа
        /// </summary>
        public int? StateID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Идентификатор камеры бронирования
        /// </summary>
        public Guid? SafeKeeperID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Логин библиотекаря, осуществляющего операцию
        /// </summary>
        public int? LoginID 
        { 
            // The controller never reads this field. The login sent with every order call comes
            // from the current user context.
            get; 
            set; 
        }
    }
}
