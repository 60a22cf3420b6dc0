using System;
using System.IO;
using System.Reflection;
using Utility;

namespace Workbench.Tests
{
    /// <summary>
    /// The plug-ins live in bin/Lib/ as the host loads them; the tests reference them without a copy, and
    /// this resolves those references to the same files, so each plug-in is loaded once, from Lib/.
    /// </summary>
    public static class Plugins
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(GlobalPaths.LibFolderFullPath, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
        }

        /// <summary>Calls the plug-in's Cls_Interface.Create() as MainForm.Invoke does.</summary>
        public static T Create<T>(string name) where T : class
        {
            Assembly asm = Assembly.LoadFrom(Path.Combine(GlobalPaths.LibFolderFullPath, name + ".dll"));
            Type type = asm.GetType(name + ".Cls_Interface");
            MethodInfo create = type.GetMethod("Create");
            return (T)create.Invoke(create.IsStatic ? null : Activator.CreateInstance(type), null);
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}
