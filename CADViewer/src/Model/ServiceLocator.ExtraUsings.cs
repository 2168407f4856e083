/*
 * Static map from a type to one instance: registering T again replaces the old instance, and
 * resolving an unregistered T throws KeyNotFoundException. The key is the exact T given.
 */
using System;
using System.Collections.Generic;
using CADViewer.Common.Helper;
using CADViewer.Common.Model;

namespace CADViewer.Model
{
    // 服务注册和获取策略  
    public class ServiceLocator
    {
        private static Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public static void Register<T>(T service)
        {
            _services[typeof(T)] = service;
        }

        public static T Resolve<T>()
        {
            return (T)_services[typeof(T)];
        }
    }
}
