/*
 * Enumerates four screen types, WEBSERVER through WEBSERVICES, implicitly valued zero to three.
 */
namespace BeldeLix.Console.Webserver.ResultPanes
{
    public enum VTWebServerScreenType
    {
        WEBSERVER,
        SERVICES,
        FOLDERS,
        WEBSERVICES
    }
}
