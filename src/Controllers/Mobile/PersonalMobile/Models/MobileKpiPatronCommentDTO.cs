/*
 * Body of Patron/Comment POST; PatronID and Comment reach MobKpiPatronCommentModify unchanged.
 */
namespace Service.Controllers.Mobile.PersonalMobile.Models;

    public class MobileKpiPatronCommentDTO
    {
        public int? PatronID { get; set; }
        public string? Comment { get; set; }
    }
