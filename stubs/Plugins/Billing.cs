// Stand-in for the store's billing service: it prints the request ("store: …") and answers every
// purchase unpaid. Only a test's own call may set paid.
using System;

public static class BillingStore
{
	public static bool paid;

	public static void Purchase(string product, Action<bool> answer)
	{
		Console.WriteLine("store: buy " + product + ": " + (paid ? "paid" : "unpaid"));
		answer(paid);
	}
}
