// Stand-in for the SIS in-app store's currency database. Billing is not rebuilt: every currency
// holds 0 unless a test's own SetFunds call (stand-in only) sets it. EngineLoop.Reset clears it.
using System.Collections.Generic;
using UnityEngine;

namespace SIS
{
    public static class DBManager
    {
        static readonly Dictionary<string, int> funds = new Dictionary<string, int>();

        static DBManager()
        {
            EngineLoop.Resetting += funds.Clear;
        }

        public static int GetFunds(string currency)
        {
            return funds.TryGetValue(currency, out int amount) ? amount : 0;
        }

        public static void SetFunds(string currency, int amount)
        {
            funds[currency] = amount;
        }
    }
}
