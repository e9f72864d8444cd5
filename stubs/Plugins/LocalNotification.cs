// Stand-in for the local-notification plugin (native Android/iOS code behind LocalNotification): nothing is scheduled or shown.
public static class LocalNotification
{
	public static void NotificationOK()
	{
	}

	public static void SetNotification(string[] titles, string[] messages, long[] delaySeconds)
	{
	}

	public static void DeleteNotification()
	{
	}

	public static void Notification_Resume()
	{
	}
}
