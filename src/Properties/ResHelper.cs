/*
 * Maps enum values to resource text, falling back to a generated key, and caches the calling
 * assembly's version plus a parsed build date.
 */
using global::gdml.Nodes;
using global::BinarySpaces.OpenGL;
using global::System;
using global::System.Reflection;

namespace gdml.Properties
{
    static class ResHelper
    {

        public static string EnumName<E>(E value)
        {
            if (!(value is Enum)) return "";
            var type = value.GetType();
            // Value Red of enum Color gives key Enum_Color_Red; an undefined value leaves the last
            // part empty.
            var name = $"Enum_{type.Name}_{Enum.GetName(type, value)}";
            return Resources.ResourceManager.GetString( name ) ?? name;
        }
    }

    static class Build
    {
        public static Version version;
        public static DateTime buildDate;
        static Build()
        {
            version = Assembly.GetCallingAssembly().GetName().Version;
            buildDate = DateTime.Parse(Constants.GetString( Constants.Build ));
        }
    }
}
