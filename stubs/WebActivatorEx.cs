// Stand-in for the WebActivatorEx package, which the package registry here does not serve.
// Through System.Web's PreApplicationStartMethod it calls the start methods that the bin
// assemblies name, and their shutdown methods when the application ends.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;

[assembly: PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : ActivationMethodAttribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ApplicationShutdownMethodAttribute : ActivationMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    public abstract class ActivationMethodAttribute : Attribute
    {
        private readonly MethodInfo method;

        protected ActivationMethodAttribute(Type type, string methodName)
        {
            method = type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }

        public void Invoke()
        {
            method.Invoke(null, null);
        }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            var assemblies = Directory.GetFiles(HttpRuntime.BinDirectory, "*.dll").Select(Load).Where(a => a != null).ToList();
            // This stub runs start methods in attribute order and has no Order property, unlike
            // WebActivatorEx, which sorts them by Order.
            foreach (var start in assemblies.SelectMany(a => a.GetCustomAttributes<PreApplicationStartMethodAttribute>()))
                start.Invoke();
            // Shutdown methods run here on AppDomain unload, whereas WebActivatorEx calls them
            // when its HTTP module is disposed at application end.
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                foreach (var stop in assemblies.SelectMany(a => a.GetCustomAttributes<ApplicationShutdownMethodAttribute>()))
                    stop.Invoke();
            };
        }

        private static Assembly Load(string file)
        {
            try
            {
                return Assembly.Load(AssemblyName.GetAssemblyName(file));
            }
            catch (BadImageFormatException)
            {
                return null; // a native library such as SQLite.Interop.dll
            }
        }
    }
}
