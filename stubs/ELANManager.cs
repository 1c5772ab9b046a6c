// Stand-in for the phone's notification plug-in: each call prints "notify: …" with its values.
public static class ELANManager
{
	public static void CancelRepeatingNotification() => System.Console.WriteLine("notify: cancel repeating");
	public static void CancelAllNotifications() => System.Console.WriteLine("notify: cancel all");
	public static void ScheduleRepeatingNotification(string title, string message, int delay, int interval) =>
		System.Console.WriteLine("notify: schedule \"" + title + "\" \"" + message + "\" in " + delay + " s, every " + interval + " s");
}
