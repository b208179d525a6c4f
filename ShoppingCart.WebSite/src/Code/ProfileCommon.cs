/*
 * Builds a profile object for the currently signed-in membership user, created anew on every read
 * of Usuario.
 */
using System.Web;
using System.Web.Profile;
using System.Web.Security;

namespace ShoppingCart.WebSite.Code
{
    public class ProfileCommon : ProfileBase
    {
        public static ProfileCommon Usuario
        {
            get { return (ProfileCommon) ProfileBase.Create(Membership.GetUser().UserName); }
        }
    }
}
