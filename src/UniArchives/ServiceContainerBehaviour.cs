using System;
using System.ComponentModel.Design;
using UnityEngine;

namespace UniArchives
{
    /// <summary>
    /// A behaviour that holds services by type for others to get.
    /// </summary>
    public class ServiceContainerBehaviour : MonoBehaviour, IServiceProvider
    {
        readonly ServiceContainer _services = new ServiceContainer();

        public void AddService(Type serviceType, object service)
        {
            _services.AddService(serviceType, service);
        }

        public object GetService(Type serviceType)
        {
            return _services.GetService(serviceType);
        }
    }
}
