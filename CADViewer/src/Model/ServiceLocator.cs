/*
 * Static map from a type to one instance. Registering again replaces the instance, and resolving
 * an unregistered type throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

namespace CADViewer.Model;

public class ServiceLocator {

	private static Dictionary<Type, object> _services = [];

	public static void Register<T>(T service) {
		_services[typeof(T)] = service;
	}

	public static T Resolve<T>() {
		return (T)_services[typeof(T)];
	}
}
