/*
 * Lists four toolbar buttons as enum values, numbered zero through three by default.
 */
namespace BeldeLix.Console.Webserver
{
    public enum ModuleWebStdScopeToolBarButtons { Import, Del, Refresh, Help }
}
