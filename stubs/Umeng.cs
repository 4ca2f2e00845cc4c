// Stand-in for the Umeng analytics SDK, whose server can't be had: each event is recorded.
namespace Umeng
{
	public class GA
	{
		public enum PaySource { AppStore }

		public static List<string> events = new List<string> ();

		public static void FailLevel (string level) { events.Add ("FailLevel " + level); }

		public static void Pay (double cash, PaySource source, double coin) {
			events.Add ("Pay " + cash + " " + source + " " + coin);
		}

		public static void Pay (double cash, PaySource source, string item, int amount, double price) {
			events.Add ("Pay " + cash + " " + source + " " + item + " " + amount + " " + price);
		}
	}
}
