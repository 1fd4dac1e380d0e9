using System;
using UnityEngine;

namespace Common.Managers.LocalNotifications {
	/// <summary>
	/// Does nothing: never authorized, schedules nothing and returns -1 as the id, with no
	/// opened-with data.
	/// </summary>
	public class iOSNotificationsProvider : ILocalNotificationsProvider{
		public iOSNotificationsProvider () {
		}

		public void Initialize() {
		}

		public bool IsAuthorized() {
			return false;
		}

		public void CancelAllNotifications() {
		}

		public void CancelNotification(int id) {
		}

		public int ScheduleNotification(string callbackData, string name, string body, DateTime time) {
			return -1;
		}

		public string GetOpenedWithNotificationCallbackData() {
			return string.Empty;
		}
	}	
}
