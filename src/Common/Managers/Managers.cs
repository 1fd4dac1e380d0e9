using System;
using UnityEngine;

namespace Common.Managers {

	public abstract class Manager : MonoBehaviour {

		public abstract void Init();

		/// <summary>
		/// Looked up through the ManagersContainer singleton on every call.
		/// </summary>
		public static T Get<T> () where T : Manager {
			return MonoBehaviourSingleton<ManagersContainer>.get.GetManager<T>();
		}
	
		/// <summary>
		/// Null means no dependencies are declared.
		/// </summary>
		public virtual System.Type[] GetDependencies() {
			return null;
		}
	}

	public class UndefinedManagerException : Exception {
		public UndefinedManagerException (string message) : base (message) {
		}
	}
		
}
