// Stand-in for the Unibill billing library (a billing service: not rebuilt; always answers unpaid).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public enum UnibillState
{
    SUCCESS,
    SUCCESS_WITH_ERRORS
}

/// <summary>A product of the store, as read from Resources/unibillInventory.json.</summary>
public class PurchasableItem
{
    [JsonProperty("id")] public string Id { get; private set; }
    [JsonProperty("title")] public string localizedTitle { get; private set; }
    [JsonProperty("description")] public string localizedDescription { get; private set; }
    [JsonProperty("price")] public string localizedPriceString { get; private set; }
    [JsonProperty("currency")] internal string Currency { get; private set; }
    [JsonProperty("amount")] internal decimal Amount { get; private set; }

    public string name { get { return localizedTitle; } }
    /// <summary>
    /// A fixed value in this stub, whatever the price string holds; Unibill reports the store's
    /// currency code for the product.
    /// </summary>
    public string isoCurrencySymbol { get { return "USD"; } }

    /// <summary>The number in the price string ("$0.99" -> 0.99).</summary>
    public decimal priceInLocalCurrency
    {
        get
        {
            decimal d;
            string s = (localizedPriceString ?? string.Empty).Trim('$', ' ');
            return decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0;
        }
    }
}

namespace Unibill
{
    public class PurchaseFailedEvent
    {
    }
}

/// <summary>The billing front: products, purchases (never paid) and saved virtual currencies.</summary>
public static class Unibiller
{
    class Inventory
    {
        public List<PurchasableItem> products = new List<PurchasableItem>();
    }

    class Wallet
    {
        public Dictionary<string, decimal> balances = new Dictionary<string, decimal>();
        public Dictionary<string, int> purchases = new Dictionary<string, int>();
    }

    static Inventory inventory;
    static Wallet wallet;

    /// <summary>Forgets the loaded products and wallet: the next call reads them (from the then persistentDataPath).</summary>
    internal static void Reset()
    {
        inventory = null;
        wallet = null;
    }

    public static event Action<UnibillState> onBillerReady;
    public static event Action<PurchasableItem> onPurchaseComplete;
    public static event Action<Unibill.PurchaseFailedEvent> onPurchaseFailed;

    static string WalletPath { get { return Path.Combine(Application.persistentDataPath, "unibill_wallet.json"); } }

    /// <summary>Reads the products and the saved balances, then raises onBillerReady.
    /// inventoryPath null = Resources/unibillInventory.json.</summary>
    public static void Initialise(string inventoryPath)
    {
        string file = inventoryPath ?? Path.Combine(AppContext.BaseDirectory, "Resources", "unibillInventory.json");
        bool found = File.Exists(file);
        inventory = found ? JsonConvert.DeserializeObject<Inventory>(File.ReadAllText(file)) : new Inventory();
        wallet = File.Exists(WalletPath) ? JsonConvert.DeserializeObject<Wallet>(File.ReadAllText(WalletPath)) : new Wallet();
        // The state is SUCCESS_WITH_ERRORS only when the inventory file is missing, and
        // onBillerReady is raised before Initialise returns, whereas Unibill raises it once the
        // platform store has answered.
        UnibillState state = found ? UnibillState.SUCCESS : UnibillState.SUCCESS_WITH_ERRORS;
        EngineHost.Print("[Unibill] Initialise -> " + state + " (" + inventory.products.Count + " products)");
        if (onBillerReady != null)
        {
            onBillerReady(state);
        }
    }

    static Wallet Loaded
    {
        get
        {
            if (wallet == null)
            {
                Initialise(null);
            }
            return wallet;
        }
    }

    static PurchasableItem Find(string id)
    {
        if (wallet == null)
        {
            Initialise(null);
        }
        return inventory.products.Find(p => p.Id == id);
    }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        PurchasableItem item = Find(id);
        EngineHost.Print("[Unibill] GetPurchasableItemById(" + id + ") -> " + (item == null ? "none" : item.localizedTitle));
        return item;
    }

    /// <summary>Always fails: nothing is ever paid here.</summary>
    public static void initiatePurchase(PurchasableItem item, string developerPayload)
    {
        // No store is opened and developerPayload is ignored: the call prints and raises
        // onPurchaseFailed at once with an empty event, so onPurchaseComplete fires only through
        // StandInCompletePurchase; Unibill hands the purchase to the platform store and reports
        // the outcome later.
        EngineHost.Print("[Unibill] initiatePurchase(" + (item == null ? "null" : item.Id) + ") -> failed (unpaid)");
        if (onPurchaseFailed != null)
        {
            onPurchaseFailed(new Unibill.PurchaseFailedEvent());
        }
    }

    /// <summary>Stand-in only (for tests): completes a purchase of product id as if paid: credits
    /// its currency amount, counts it, saves, raises onPurchaseComplete. False if no such product.</summary>
    public static bool StandInCompletePurchase(string id)
    {
        PurchasableItem item = Find(id);
        EngineHost.Print("[Unibill] StandInCompletePurchase(" + id + ") -> " + (item == null ? "unknown" : "complete"));
        if (item == null)
        {
            return false;
        }
        int n;
        wallet.purchases.TryGetValue(id, out n);
        wallet.purchases[id] = n + 1;
        if (!string.IsNullOrEmpty(item.Currency))
        {
            Change(item.Currency, item.Amount);
        }
        Save();
        if (onPurchaseComplete != null)
        {
            onPurchaseComplete(item);
        }
        return true;
    }

    public static int GetPurchaseCount(PurchasableItem item)
    {
        int n = 0;
        if (item != null)
        {
            Loaded.purchases.TryGetValue(item.Id, out n);
        }
        EngineHost.Print("[Unibill] GetPurchaseCount(" + (item == null ? "null" : item.Id) + ") -> " + n);
        return n;
    }

    public static decimal GetCurrencyBalance(string currency)
    {
        decimal b = Balance(currency);
        EngineHost.Print("[Unibill] GetCurrencyBalance(" + currency + ") -> " + b);
        return b;
    }

    public static void CreditBalance(string currency, decimal amount)
    {
        Change(currency, amount);
        Save();
        EngineHost.Print("[Unibill] CreditBalance(" + currency + ", " + Trim(amount) + ") -> " + Balance(currency));
    }

    /// <summary>Takes amount away; false (and nothing taken) past the balance.</summary>
    public static bool DebitBalance(string currency, decimal amount)
    {
        bool ok = Balance(currency) >= amount;
        if (ok)
        {
            Change(currency, -amount);
            Save();
        }
        EngineHost.Print("[Unibill] DebitBalance(" + currency + ", " + Trim(amount) + ") -> " + (ok ? Balance(currency).ToString() : "failed (short)"));
        return ok;
    }

    static decimal Balance(string currency)
    {
        decimal b;
        Loaded.balances.TryGetValue(currency, out b);
        return Trim(b);
    }

    static void Change(string currency, decimal amount)
    {
        Loaded.balances[currency] = Trim(Balance(currency) + amount);
    }

    /// <summary>Drops trailing zeros, so 100.0 shows as 100.</summary>
    static decimal Trim(decimal d)
    {
        return d / 1.000000000000000000000000000000000m;
    }

    static void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(WalletPath));
        File.WriteAllText(WalletPath, JsonConvert.SerializeObject(wallet, Formatting.Indented));
    }
}
