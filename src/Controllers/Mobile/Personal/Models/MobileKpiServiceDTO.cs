/*
 * Body of the Services POST; both nullable IDs reach MobKpiServiceApply unchanged.
 */
namespace Service.Controllers.Mobile.Personal.Models;

    public class MobileKpiServiceDTO
    {
        public int? ServiceID { get; set; }
        public int? PatronID { get; set; }
    }
