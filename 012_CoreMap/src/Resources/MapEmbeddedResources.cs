/*
 * Loads cursors from resources embedded in this assembly. A slash-separated path is mapped to a
 * manifest resource name under this class's namespace. The three cursors are built during static
 * initialization, and the first lookup fills the assembly, namespace and resource-name list.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace Core.Map.Resources
{
    public static class MapEmbeddedResources
    {
        private static Assembly s_currentAssembly;

        private static string s_currentNamespace;

        /// <summary>
        /// These initializers run when the type is initialized. A missing resource throws there, so
        /// the exception reaches callers wrapped in a TypeInitializationException.
        /// </summary>
        public static Cursor Cross { get; } = GetCursorFromResources("Cursors/cross.cur");

        public static Cursor CrossPlus { get; } = GetCursorFromResources("Cursors/cross_plus.cur");

        public static Cursor CrossMinus { get; } = GetCursorFromResources("Cursors/cross_minus.cur");

        public static string[] AvailableResources { get; private set; }

        /// <summary>
        /// Maps "Cursors/cross.cur" to "Core.Map.Resources.Cursors.cross.cur". A name not in the
        /// list throws with every available name in the message.
        /// </summary>
        private static Stream GetResourceStream(string resourcePath)
        {
            if (string.IsNullOrEmpty(s_currentNamespace))
            {
                InitResources();
            }

            // Translate "MyFolder\MyFile.xxx" to "<CurrentNamespace>.MyFolder.MyFile.xxx"
            resourcePath = s_currentNamespace + "." + resourcePath.Replace("/", ".");

            if (!AvailableResources.Contains(resourcePath))
            {
                throw new Exception(resourcePath + " dosen't exist in AvailableResources.\r\nAvailableResources: " + string.Join("\r\n", AvailableResources));
            }

            return s_currentAssembly.GetManifestResourceStream(resourcePath);
        }

        private static Cursor GetCursorFromResources(string resourcePath)
        {
            return new Cursor(GetResourceStream(resourcePath));
        }

        private static void InitResources()
        {
            s_currentAssembly = Assembly.GetExecutingAssembly();
            // Uses this class's namespace, not the assembly's root namespace, so embedded
            // resources must be named under Core.Map.Resources.
            s_currentNamespace = MethodBase.GetCurrentMethod().DeclaringType.Namespace;
            AvailableResources = s_currentAssembly.GetManifestResourceNames();
        }
    }
}
