/*
 * Body of the Patron POST; its three strings reach MobKpiPatronAdd unchanged.
 */
namespace Service.Controllers.Mobile.Personal.Models;

    public class MobileKpiPatronDTO
    {
        public string Name { get; set; }
        public string AbisCode { get; set; }
        public string Comment { get; set; }
    }
