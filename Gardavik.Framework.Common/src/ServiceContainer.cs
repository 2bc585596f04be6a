using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Reflection;
using System.Globalization;
using Gardavik.Framework.Common.Properties;
using System;

namespace Gardavik.Framework.Common
{
	/// <summary>
	/// This is a simple service container to register and resolve instances of a specific type.
	/// </summary>
	public class ServiceContainer : IDisposable
	{
		#region Fields

		private readonly Dictionary<Type, object> _typesWithInstance;
		private readonly Dictionary<Type, Func<object>> _typesWithFactoryMethods;
		/// <summary>
		/// Recursion is allowed so code already holding this lock, such as a factory running during
		/// a resolve, can take the read lock again.
		/// </summary>
		private readonly ReaderWriterLockSlim _registerLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
		private bool _disposed;

		#endregion

		#region Events

		public event EventHandler<TypeEventArgs> NewRegistration;

		#endregion

		#region Constructor

		internal ServiceContainer()
			: this(new Dictionary<Type, object>(), new Dictionary<Type, Func<object>>())
			{
			}

		/// <summary>
		/// The given dictionaries are used as they are, not copied. Entries already in them count
		/// as registrations but never raise NewRegistration.
		/// </summary>
		internal ServiceContainer(Dictionary<Type, object> typesWithInstance, Dictionary<Type, Func<object>> typesWithFactoryMethod)
		{
			_typesWithInstance = typesWithInstance;
			_typesWithFactoryMethods = typesWithFactoryMethod;
		}

		#endregion

		#region Public interface

		/// <summary>
		/// Resolves an instance of the requested type.  
		/// </summary>
		/// <typeparam name="T">The type for which to resolve an instance.</typeparam>
		/// <returns>The instance of the requested type</returns>
		public T Resolve<T>()
		{
			return (T) Resolve(typeof (T));
		}

		private object Resolve(Type componentType)
		{
			if(componentType == null)
			{
				throw new ArgumentNullException("componentType");
			}

			if (!TryResolve(componentType, out object instance))
			{
				// Design mode falls back to the type's parameterless constructor. Interfaces and
				// abstract types have none, so null is returned there instead of throwing.
				if (OperationInfoBase.IsInDesignMode)
				{
					// on desinger mode we want a concrete (platform dependent) implementation
					// to provide the default data. Then we want to return an instance of
					// the type, which is the interface or abstract class

					var constructor = componentType.GetConstructor(new Type[] { });
					instance =
						constructor != null ? constructor.Invoke(new object[] { }) : null;
				}
				else
				{
					throw new FrameworkException(
						string.Format(CultureInfo.InvariantCulture,
							"can't resolve object for type [{0}]",
							componentType));
				}
			}
			return instance;
		}

		/// <summary>
		/// Tries to resolve an instance of the requested type.
		/// </summary>
		/// <typeparam name="T">The type for which to resolve an instance.</typeparam>
		/// <returns><c>True</c> when the instance was resolved, otherwise <c>false</c>.</returns>
		public bool TryResolve<T>(out T instance)
		{
			var result = TryResolve(typeof(T), out var resolved);
			// When nothing was resolved, resolved is null and a reference type receives null.
			instance = (T)resolved;
			return result;
		}

		private bool TryResolve(Type componentType, out object instance)
		{
			if (componentType == null)
			{
				throw new ArgumentNullException(nameof(componentType));
			}

			using (_registerLock.AcquireReaderLock())
			{
				if (_disposed)
				{
					throw new ObjectDisposedException(ToString());
				}

				// Instance registrations are checked before factories. A factory runs on every
				// resolve while the read lock is held.
				instance = _typesWithInstance.ContainsKey(componentType)
					? _typesWithInstance[componentType]
					: _typesWithFactoryMethods.ContainsKey(componentType)
						? _typesWithFactoryMethods[componentType]()
						: null;
			}

			// A null instance, or a factory that returns null, counts as not resolved.
			return instance != null;
		}

		public bool TryResolve<T>(int millisecondsTimeout, out T instance)
		{
			var result = TryResolve(typeof(T), millisecondsTimeout, out var resolved);
			instance = (T)resolved;
			return result;
		}

		/// <summary>
		/// Tries to resolve an instance of the requested type within a timeout period.
		/// </summary>
		/// <typeparam name="T">The type for which to resolve an instance.</typeparam>
		/// <param name="millisecondsTimeout">The number of milliseconds to wait, or <c>Timeout.Infinite</c> (-1) to wait indefinitely</param>
		/// <returns><c>True</c> when the instance was resolved within the timeout period, otherwise <c>false</c>.</returns>
		private bool TryResolve(Type componentType, int millisecondsTimeout, out object instance)
		{
			// Only -1 (wait forever) or values of zero and above are accepted. Zero checks once
			// more without blocking.
			if (millisecondsTimeout < Timeout.Infinite)
			{
				throw new ArgumentOutOfRangeException("millisecondsTimeout", Resources.ArgumentOutOfRangeNonNegativeRequired);
			}
			// An AutoResetEvent stays signalled until the wait, so a registration made after the
			// first check but before WaitOne still releases the wait.
			var tryResolveWaitHandle = new AutoResetEvent(false);
			EventHandler<TypeEventArgs> handler = null;
			handler = (s, e) =>
			{
				// Registrations of other types must not wake this waiter.
				if (e.EventType != componentType) { return; }
				tryResolveWaitHandle.Set(); // releases the WaitOne below
				// The handler removes itself after the first matching registration, so it fires at
				// most once.
				NewRegistration -= handler;
			};

			// The handler is subscribed before the first check so a registration between the check
			// and the wait is not missed.
			NewRegistration += handler;
			bool withinTimeframe;
			if (TryResolve(componentType, out instance))
			{
				// The handler is not needed once the first check succeeds.
				NewRegistration -= handler;
				withinTimeframe = true; //stop waiting since instance is resolved
			}
			else
			{
				// The signal only says the type was registered. The lookup is repeated because the
				// registration may already have been released.
				withinTimeframe = tryResolveWaitHandle.WaitOne(millisecondsTimeout, false) && TryResolve(componentType, out instance);
				// The handler goes here too, so a wait that timed out leaves none behind.
				NewRegistration -= handler;
			}
			return withinTimeframe;
		}
		

		/// <summary>
		/// Register an instance for the specified type of service. 
		/// <c>Important:</c> non singleton instances wil be 
		/// disposed on the <see cref="ReleaseAll"/> and <see cref="Release(object)"/> method.
		/// </summary>
		/// <typeparam name="T">The registration type for which the instance of service must be added</typeparam>
		/// <param name="instance">The instance of the service</param>
		public void Register<T>(T instance)
		{
			// Only reference types, interfaces among them, are checked for null. Value types cannot
			// be null.
			var registrationType = typeof (T);

			// don't register null's for reference types :-)
			if (!registrationType.IsValueType && instance == null)
			{
				throw new ArgumentNullException(nameof(instance));
			}

			using (_registerLock.AcquireWriterLock())
			{
				// Validating inside the write lock makes the duplicate check and the insert
				// atomic. Registering a type twice throws.
				ValidateRegistration(registrationType);
				_typesWithInstance[registrationType] = instance;
			}

			// The event is raised after the write lock is released, so handlers run without it.
			OnNewRegistration(registrationType);
		}

		/// <summary>
		/// Register a factory method for the specified type of service. 
		/// <c>Important:</c> disposable instances wil be 
		/// disposed on the <see cref="ReleaseAll"/> and <see cref="Release(object)"/> methods.
		/// </summary>
		/// <typeparam name="T">The registration type for which the factory method must be added.</typeparam>
		/// <param name="factoryMethod">The factory method which will be invoked on a <see cref="Resolve{T}"/> call.</param>
		public void Register<T>(Func<T> factoryMethod)
		{
			if (factoryMethod == null)
			{
				throw new ArgumentNullException(nameof(factoryMethod));
			}

			var registrationType = typeof (T);
			using (_registerLock.AcquireWriterLock())
			{
				ValidateRegistration(registrationType);
				// Wraps Func<T> as Func<object>. For value types the result is boxed.
				_typesWithFactoryMethods[registrationType] = () => factoryMethod();
			}

			OnNewRegistration(registrationType);
		}

		private void ValidateRegistration(Type registrationType)
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(ToString());
			}

			if (_typesWithInstance.ContainsKey(registrationType))
			{
				throw new FrameworkException(
					string.Format(CultureInfo.InvariantCulture, 
						"An instance of type [{0}] is already registered.", 
						registrationType));
			}

			if (_typesWithFactoryMethods.ContainsKey(registrationType))
			{
				throw new FrameworkException(
					string.Format(CultureInfo.InvariantCulture, "Type [{0}] is already registered with a factory method.", 
						registrationType));
			}
		}

		private void OnNewRegistration(Type type)
		{
			// The local copy keeps the handler list stable if a subscriber unsubscribes during the
			// call.
			var handler = NewRegistration;
			if (handler != null)
			{
				var eventArgs = new TypeEventArgs(type);
				handler(this, eventArgs);
			}
		}

		/// <summary>
		/// Releases the provided instance by removing it from the container. 
		/// </summary>
		/// <remarks>
		/// This function will not work properly when the same type instance has been registered
		/// with more then one registration type. In that case the <see cref="Release(System.Type)"/>
		/// function must be used. in this situation.
		/// 
		/// Important: if a registered instance has implemented the <see cref="IDisposable"/> interface
		/// the instance will be disposed when when <see cref="IDisposable.Dispose"/> is not called outside
		/// the <see cref="ServiceContainer"/>.
		/// </remarks>
		/// <param name="instance">The instance for which to remove the type registration</param>
		public void Release(object instance)
		{
			using (_registerLock.AcquireWriterLock())
			{
				ReleaseInstance(instance);
			}
		}

		/// <summary>
		/// Releases the an instance with the provided registration type by removing 
		/// it from the <see cref="ServiceContainer"/>.
		/// </summary>
		/// <param name="registrationType">The registration type to be released.</param>
		public void Release(Type registrationType)
		{
			using (_registerLock.AcquireWriterLock())
			{
				ReleaseType(registrationType);
			}
		}

		private void ReleaseType(Type registrationType)
		{
			_typesWithFactoryMethods.Remove(registrationType);
			if(_typesWithInstance.ContainsKey(registrationType))
			{
				var instance = _typesWithInstance[registrationType] as IDisposable;
				_typesWithInstance.Remove(registrationType);
				if (instance != null)
				{
					// An instance registered under several types is disposed only when its last
					// registration goes.
					if (!_typesWithInstance.Values.Any(value => ReferenceEquals(value, instance)))
					{
						instance.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Releases all non singleton instances provided by the container. 
		/// </summary>
		public void ReleaseAll()
		{
			using (_registerLock.AcquireWriterLock())
			{
				// Distinct releases a shared instance only once. ToArray takes a snapshot because
				// releasing changes the dictionary.
				foreach (var instance in _typesWithInstance.Values.Distinct().ToArray())
				{
					ReleaseInstance(instance);
				}
				// Factories are removed but nothing they produced is disposed.
				_typesWithFactoryMethods.Clear();
			}
		}

		private void ReleaseInstance(object instance)
		{
			// The comparison is by reference. An instance that is not registered is neither
			// removed nor disposed.
			var registrationsToRelease = _typesWithInstance
				.Where(pair => pair.Value == instance)
				.Select(pair => pair.Key)
				.ToArray();

			if (registrationsToRelease.Any())
			{
				// remove all registrations for the instance
				foreach (var registration in registrationsToRelease)
				{
					_typesWithInstance.Remove(registration);
				}

				(instance as IDisposable)?.Dispose();
			}
		}

		/// <summary>
		/// Checks whether the specified type has been registered as service.
		/// </summary>
		/// <param name="registrationType">The type that must be checked.</param>
		/// <returns><c>True</c> when the type has been registered as service, <c>otherwise</c> false</returns>
		public bool IsRegistered(Type registrationType)
		{
			using (_registerLock.AcquireReaderLock())
			{
				return IsRegisteredInternal(registrationType);
			}
		}

		private bool IsRegisteredInternal(Type registrationType)
		{
			return _typesWithInstance.ContainsKey(registrationType)
				   || _typesWithFactoryMethods.ContainsKey(registrationType);
		}

		#endregion

		#region internal properties

		internal int RegistrationCount => _typesWithInstance.Count + _typesWithFactoryMethods.Count;

		#endregion

		#region IDisposable implementation

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					// ReleaseAll runs before the lock is disposed because it takes the write lock.
					ReleaseAll();
					_registerLock.Dispose();
				}
				_disposed = true;
			}
		}

		#endregion
	}
}
