/*
 * Carries the module-visibility flags for one login as a request body; UsersController passes
 * every flag, in declared order, to a single access-modify procedure for both adding and editing
 * access.
 */
namespace Service.Controllers.Web.Users.Models
{
    public class LoginAccessDTO
    {
        /// <summary>
        /// Identifies the login whose flags are written; the controller pairs it with the caller's
        /// owner ID.
        /// </summary>
        public int LoginID { get; set; }
        /// <summary>
        /// Each flag is a plain bool, so a flag missing from the JSON body binds as false.
        /// </summary>
        public bool IsViewMonitoring { get; set; }
        public bool IsViewEAS { get; set; }
        public bool IsViewSafeKeepers { get; set; }
        public bool IsViewStations { get; set; }
        public bool IsViewSmartShelves { get; set; }
        public bool IsViewDesktopReaders { get; set; }
        public bool IsViewACS { get; set; }
        public bool IsViewLibrarian { get; set; }
        public bool IsViewBookKeeping { get; set; }
        public bool IsViewReports { get; set; }
        public bool IsViewKPIAnalytic { get; set; }
        public bool isViewFaceDetect { get; set; }
        public bool IsViewUsers { get; set; }
        public bool IsViewSettings { get; set; }
    }
}
