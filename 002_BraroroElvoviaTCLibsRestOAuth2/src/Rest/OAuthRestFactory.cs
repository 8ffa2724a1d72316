/*
 * Supplies IOAuthRest instances, building a new OAuthRest on every CreateRequest call.
 */
namespace Braroro.Elvovia.TC.Libs.Rest.OAuth2.Rest
{
    public class OAuthRestFactory : IOAuthRestFactory
    {
        public IOAuthRest CreateRequest()
        {
            return new OAuthRest();
        }
    }
}
