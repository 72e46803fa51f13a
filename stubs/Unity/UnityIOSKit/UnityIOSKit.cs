/*
 * Stand-in for the iOS store kit plug-in. The store answers unpaid: PurchaseItem sends IOSIAPCallback
 * to UGameObject with a message that names no product. ShowWarningBox prints its title and text.
 */
using System;
using UnityEngine;

public static class UnityIOSKit
{
    public static void Init()
    {
    }

    public static void PurchaseItem(string productId)
    {
        Console.WriteLine("Store: purchase of " + productId + " not paid");
        GameObject.Find("UGameObject").SendMessage("IOSIAPCallback", "payment not completed");
    }

    public static void ShowWarningBox(string title, string content)
    {
        Console.WriteLine(title + ": " + content);
    }
}
