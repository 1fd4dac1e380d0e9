using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common.Managers {

	public class ManagersContainer : MonoBehaviourSingleton<ManagersContainer> {

		private readonly List<Manager> initialized = new List<Manager>();

		/// <summary>
		/// The managers are the Manager components on the container's GameObject.
		/// </summary>
		public T GetManager<T> () where T : Manager {
			return (T)GetManager(typeof(T));
		}

		Manager GetManager (Type type) {
			Manager manager = gameObject.GetComponent(type) as Manager;
			if ( manager == null ) {
				throw new UndefinedManagerException("No manager " + type.Name + " in the container");
			}
			return manager;
		}

		void Start () {
			foreach(Manager manager in gameObject.GetComponents<Manager>()) {
				Init(manager);
			}
		}

		/// <summary>
		/// Once each, after the managers that GetDependencies names.
		/// </summary>
		void Init (Manager manager) {
			if ( initialized.Contains(manager) ) {
				return;
			}
			initialized.Add(manager);
			foreach(Type dependency in manager.GetDependencies() ?? new Type[0]) {
				Init(GetManager(dependency));
			}
			manager.Init();
		}
	}
}
