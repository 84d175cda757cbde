// Stand-in for WebActivatorEx (not served by NuGet here): runs the start methods that
// the site's assemblies name before Application_Start, and their shutdown methods
// when the application ends.
using System;
using System.Reflection;
using System.Web.Compilation;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            this.Type = type;
            this.MethodName = methodName;
        }

        public Type Type { get; private set; }
        public string MethodName { get; private set; }

        public void Invoke()
        {
            this.Type.GetMethod(this.MethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
        }
    }

    public class ApplicationShutdownMethodAttribute : PreApplicationStartMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            RunAll(typeof(PreApplicationStartMethodAttribute));
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => RunAll(typeof(ApplicationShutdownMethodAttribute));
        }

        private static void RunAll(Type attributeType)
        {
            foreach (Assembly assembly in BuildManager.GetReferencedAssemblies())
                foreach (PreApplicationStartMethodAttribute attribute in assembly.GetCustomAttributes(attributeType, false))
                    if (attribute.GetType() == attributeType)
                        attribute.Invoke();
        }
    }
}
