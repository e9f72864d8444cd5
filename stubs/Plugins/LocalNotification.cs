// Stand-in for the local-notification plugin (native Android/iOS code behind LocalNotification): nothing is shown. It keeps what the
// game schedules (title, message, seconds from now) until the game deletes it or comes back to the front (Notification_Resume), when
// the pending notifications are cancelled.
using System.Collections.Generic;

public static class LocalNotification
{
	public class Notification
	{
		public string Title;
		public string Message;
		public long DelaySeconds;
	}

	public static readonly List<Notification> Scheduled = new List<Notification>();

	// the player allows the game's notifications
	public static bool IsPermitted { get; private set; }

	public static void NotificationOK()
	{
		IsPermitted = true;
	}

	public static void SetNotification(string[] titles, string[] messages, long[] delaySeconds)
	{
		for (int i = 0; i < titles.Length; i++)
			Scheduled.Add(new Notification { Title = titles[i], Message = messages[i], DelaySeconds = delaySeconds[i] });
	}

	public static void DeleteNotification()
	{
		Scheduled.Clear();
	}

	public static void Notification_Resume()
	{
		Scheduled.Clear();
	}
}
