// Stand-in for WebActivatorEx (not served by NuGet here): runs the start methods that
// the site's assemblies name before Application_Start, and their shutdown methods
// when the application ends.
using System;
using System.Reflection;
using System.Web.Compilation;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    // A static method of a type, named by an assembly attribute.
    public abstract class MethodAttribute : Attribute
    {
        protected MethodAttribute(Type type, string methodName)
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

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : MethodAttribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ApplicationShutdownMethodAttribute : MethodAttribute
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
                foreach (MethodAttribute attribute in assembly.GetCustomAttributes(attributeType, false))
                    attribute.Invoke();
        }
    }
}
