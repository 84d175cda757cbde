// Stand-in for Ninject (not served by NuGet here): a kernel that builds types
// through their constructors from its bindings, with only what the site calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        BindingSyntax<T> Bind<T>();
        object TryGet(Type type);
    }

    public class BindingSyntax<T>
    {
        private Dictionary<Type, Func<IKernel, object>> bindings;

        public BindingSyntax(Dictionary<Type, Func<IKernel, object>> bindings)
        {
            this.bindings = bindings;
        }

        public void To<TImpl>() where TImpl : T
        {
            this.bindings[typeof(T)] = k => k.TryGet(typeof(TImpl));
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            this.bindings[typeof(T)] = k => method(k);
        }
    }

    public class StandardKernel : IKernel
    {
        private Dictionary<Type, Func<IKernel, object>> bindings = new Dictionary<Type, Func<IKernel, object>>();

        public BindingSyntax<T> Bind<T>()
        {
            return new BindingSyntax<T>(this.bindings);
        }

        // The bound or constructed instance; null when the type can't be built.
        public object TryGet(Type type)
        {
            Func<IKernel, object> binding;
            if (this.bindings.TryGetValue(type, out binding))
                return binding(this);
            if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters || type.IsPrimitive || type == typeof(string))
                return null;
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var args = ctor.GetParameters().Select(p => this.TryGet(p.ParameterType)).ToArray();
                if (args.All(a => a != null))
                    return ctor.Invoke(args);
            }
            return null;
        }

        /// <summary>
        /// Only forgets the bindings in this stub; Ninject's kernel also disposes the instances it
        /// keeps in its scopes.
        /// </summary>
        public void Dispose()
        {
            this.bindings.Clear();
        }
    }
}
