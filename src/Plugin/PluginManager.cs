using System;
using System.Collections.Generic;
using System.Reflection;

namespace gdml.Plugin
{
    /// <summary>
    /// This singleton is responsible for all the management of plugins (i.e. user-defined extension of gdml).
    /// </summary>
    public class PluginManager
    {
        #region Properties

        /// <summary>
        /// Instance of the singleton.
        /// </summary>
        static PluginManager instance = null;

        /// <summary>
        /// Search path for plugins.
        /// </summary>
        List<string> searchPath = new List<string>();

        /// <summary>
        /// Macros known to the plugin manager.
        /// </summary>
        Dictionary<string, IMacro> knownMacros = new Dictionary<string, IMacro>();

        #endregion

        #region Instatiation

        /// <summary>
        /// Creates and initializes the singleton.
        /// </summary>
        public PluginManager()
        {

        }

        #endregion

        #region Singleton Access

        /// <summary>
        /// Gets or creates the instance of the plugin manager.
        /// </summary>
        static public PluginManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PluginManager();
                }
                return instance;
            }
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Gets the search path for plugins. The plugin search path also determines the search path
        /// accessible to plugins.
        /// </summary>
        public IList<string> SearchPath
        {
            // The live list is returned, so callers can change the path later loaders will see.
            get
            {
                return searchPath;
            }
        }

        /// <summary>
        /// Gets all macros known to the plugin manager.
        /// </summary>
        public IDictionary<string, IMacro> KnownMacros
        {
            get
            {
                return knownMacros;
            }
        }

        #endregion

        /// <summary>
        /// Loads all assemblies in the plugin directory and calls their init methods.
        /// </summary>
        public void CollectMacros()
        {
            // The directory searched is that of the assembly that calls this method, not
            // necessarily the one holding this class.
            string pluginDir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().Location);

            // Every DLL in that directory is tried, including ones that are not plugins; those
            // fail or yield no loader and are skipped.
            foreach (string assemblyFile in System.IO.Directory.GetFiles(pluginDir, "*.dll"))
            {
                try
                {
                    Assembly assembly = Assembly.LoadFrom(assemblyFile);

                    // GetTypes throws if any type in the assembly cannot be loaded, which skips
                    // the whole file.
                    foreach (var type in assembly.GetTypes())
                    {
                        if (typeof(IPluginLoader).IsAssignableFrom(type) && !type.IsAbstract)
                        {
                            IPluginLoader loader = Activator.CreateInstance(type) as IPluginLoader;
                            // Loaders receive the shared lists themselves, so whatever they add or
                            // remove is visible through SearchPath and KnownMacros.
                            loader.CollectMacros(searchPath, knownMacros);
                            // Only the first concrete loader type found in each assembly is used.
                            break;
                        }
                    }
                }
                catch(Exception)
                { }
            }
           
        }
    }
}
