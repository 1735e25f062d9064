// Stands in for the phone's billing and ad SDKs, which are not on these machines. A purchase answers
// unpaid ("false"); only a test's own call to AnswerPaidForTest makes it answer paid. An ad request
// prints one line.
using System;

namespace NativeBridge
{
	public static class Store
	{
		static bool mbPaid;

		public static void AnswerPaidForTest(bool paid)
		{
			mbPaid = paid;
		}

		public static string Purchase(string productId, bool consumable)
		{
			Console.WriteLine("Store: " + (consumable ? "consumable " : "non-consumable ") + productId + " -> " + (mbPaid ? "paid" : "unpaid"));
			return mbPaid ? "true" : "false";
		}
	}

	public static class Ads
	{
		public static void ShowBanner() { Console.WriteLine("Ads: banner shown"); }
		public static void HideBanner() { Console.WriteLine("Ads: banner hidden"); }
		public static void ShowFullScreen() { Console.WriteLine("Ads: full-screen ad"); }
	}
}
