// Stand-in for the store's in-app billing. No purchase is ever paid: each call prints that it went
// unpaid, changes nothing and raises no event. The events exist for the game to subscribe to.
using System;
using UnityEngine;

public static class InAppHandler
{
    public static event Action<int> CashPurchased;
    public static event Action<bool> AdStatusRecieved;

    public static void initialize() { Debug.Log("[InAppHandler] initialize"); }
    public static void Purchase_Cash1() { Unpaid("Purchase_Cash1"); }
    public static void Purchase_Cash2() { Unpaid("Purchase_Cash2"); }
    public static void Purchase_Cash3() { Unpaid("Purchase_Cash3"); }
    public static void Purchase_Cash4() { Unpaid("Purchase_Cash4"); }
    public static void Purchase_Cash5() { Unpaid("Purchase_Cash5"); }
    public static void Purchase_AdRemoval() { Unpaid("Purchase_AdRemoval"); }

    static void Unpaid(string purchase) { Debug.Log("[InAppHandler] " + purchase + ": not paid"); }
}
