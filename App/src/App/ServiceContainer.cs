namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CommonServiceLocator;

    /// <summary>
    /// The program's service container behind ServiceLocator. Each registration is made once, on its
    /// first request, and shared after that. A type or name that was never registered fails with
    /// ActivationException.
    /// </summary>
    internal sealed class ServiceContainer : ServiceLocatorImplBase
    {
        private readonly Dictionary<(Type, string), Lazy<object>> registrations = new Dictionary<(Type, string), Lazy<object>>();

        public void Register<TService>(Func<TService> create, string name = null)
        {
            registrations[(typeof(TService), name)] = new Lazy<object>(() => create());
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            // A missing key throws here, and the base class wraps it in ActivationException.
            return registrations[(serviceType, key)].Value;
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return registrations.Where(r => r.Key.Item1 == serviceType).Select(r => r.Value.Value).ToList();
        }
    }
}
