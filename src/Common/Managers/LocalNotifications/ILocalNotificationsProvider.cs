using System;

namespace Common.Managers.LocalNotifications {
	public interface ILocalNotificationsProvider {
		void Initialize();

		bool IsAuthorized();

		void CancelAllNotifications();

		void CancelNotification(int id);

		int ScheduleNotification(string callbackData, string name, string body, DateTime time);

		string GetOpenedWithNotificationCallbackData();
	}
}
