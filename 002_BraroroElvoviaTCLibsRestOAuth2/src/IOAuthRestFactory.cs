namespace Braroro.Elvovia.TC.Libs.Rest.OAuth2
{
    /// <summary>
    /// Makes OAuth2 REST requests.
    /// </summary>
    public interface IOAuthRestFactory
    {
        /// <summary>
        /// A new request, with no token yet.
        /// </summary>
        IOAuthRest CreateRequest();
    }
}
