// Stand-in for Ninject.Web.Common and Ninject's MVC resolver (not served by NuGet
// here): one kernel for the application, its HTTP modules, and MVC building
// controllers through the kernel.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernel)
        {
            kernel = createKernel();
            DependencyResolver.SetResolver(new KernelResolver(kernel));
        }

        public void ShutDown()
        {
            if (kernel != null)
                kernel.Dispose();
            kernel = null;
        }
    }

    public class KernelResolver : IDependencyResolver
    {
        private IKernel kernel;

        public KernelResolver(IKernel kernel)
        {
            this.kernel = kernel;
        }

        public object GetService(Type serviceType)
        {
            return this.kernel.TryGet(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            var service = this.kernel.TryGet(serviceType);
            return service == null ? new object[0] : new[] { service };
        }
    }

    // Ninject ends request-scoped objects with it; this kernel keeps none.
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }
        public void Dispose() { }
    }

    // Starts the IHttpModule bound in the kernel for each application instance.
    public class NinjectHttpModule : IHttpModule
    {
        private IHttpModule module;

        public void Init(HttpApplication context)
        {
            this.module = (IHttpModule)new Bootstrapper().Kernel.TryGet(typeof(IHttpModule));
            if (this.module != null)
                this.module.Init(context);
        }

        public void Dispose()
        {
            if (this.module != null)
                this.module.Dispose();
        }
    }

    // Ninject injects the application instance with it; the site asks for no injection there.
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }
        public void Dispose() { }
    }
}
