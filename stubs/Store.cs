// Stand-in for the app store's billing: it charges nothing and answers unpaid. Only a test's own
// call to AnswerPaidForTest makes it answer paid.
using System;
using UnityEngine;

public static class Store
{
    static bool answer_paid;

    public static void AnswerPaidForTest(bool paid) { answer_paid = paid; }

    public static void Charge(string product, float price_dollar, Action<bool> on_done)
    {
        Debug.Log("Store: " + product + " $" + price_dollar + (answer_paid ? " paid" : " unpaid"));
        on_done(answer_paid);
    }
}
