namespace GalroVo.SlideoutModule
{
    using System.Web;

    public static class WebHelper
    {
        /// <summary>
        /// The request's value of the parameter, or the default when it is missing or empty.
        /// </summary>
        public static string GetStringParam(HttpRequest request, string name, string defaultValue)
        {
            string value = request[name];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
