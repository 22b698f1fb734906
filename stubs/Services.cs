// Stand-ins for Unity Ads (UnityEngine.Advertisements), Unity IAP (UnityEngine.Purchasing), Unity's
// Social API (UnityEngine.SocialPlatforms) and Google Play Games (GooglePlayGames): no network, no
// payment and no account. Only the members that the game's scripts and the tests call.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Advertisements {

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions {
    public Action<ShowResult> resultCallback;
}

/// <summary>No ad network: a shown ad is logged and reported as watched to the end.</summary>
public static class Advertisement {
    public static bool isInitialized { get; private set; }
    /// <summary>
    /// The game id is ignored and the stub is ready at once, whereas Unity Ads becomes ready only
    /// after an asynchronous initialization.
    /// </summary>
    public static void Initialize(string gameId) => isInitialized = true;
    public static bool IsReady() => isInitialized;

    public static void Show(string placementId, ShowOptions showOptions) {
        Debug.Log("Ad shown: " + placementId);
        // The callback runs inside Show, before it returns, and always gets Finished; Unity Ads
        // reports the result later, after the ad closes.
        showOptions.resultCallback?.Invoke(ShowResult.Finished);
    }
}
}

namespace UnityEngine.Purchasing {

public enum ProductType { NonConsumable }
public enum PurchaseProcessingResult { Complete }
public enum PurchaseFailureReason { PaymentDeclined }
public enum InitializationFailureReason { }

public class ProductDefinition {
    public string id, storeSpecificId;
}

public class Product {
    public ProductDefinition definition;
    public bool availableToPurchase;
    public string receipt;
    public bool hasReceipt => receipt != null;
}

public class ProductCollection {
    internal readonly List<Product> all = new();
    public Product WithID(string id) => all.Find(p => p.definition.id == id);
}

public class PurchaseEventArgs {
    public Product purchasedProduct;
}

public interface IPurchasingModule { }
public interface IExtensionProvider { }

public interface IStoreController {
    ProductCollection products { get; }
    void InitiatePurchase(Product product);
}

public interface IStoreListener {
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
}

public class StandardPurchasingModule : IPurchasingModule {
    public static StandardPurchasingModule Instance() => new();
}

public class ConfigurationBuilder {
    internal readonly List<string> productIds = new();
    public static ConfigurationBuilder Instance(IPurchasingModule first) => new();

    public ConfigurationBuilder AddProduct(string id, ProductType type) {
        productIds.Add(id);
        return this;
    }
}

public static class UnityPurchasing {
    /// <summary>Builds the added products, available and without a receipt, and reports the store ready.</summary>
    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
        var store = new Store(listener);
        foreach (var id in builder.productIds) {
            store.products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id }, availableToPurchase = true });
        }
        // OnInitialized runs before Initialize returns, whereas Unity IAP reports initialization
        // asynchronously.
        listener.OnInitialized(store, store);
    }
}

/// <summary>No billing service: every purchase answers unpaid.</summary>
public class Store : IStoreController, IExtensionProvider {
    readonly IStoreListener listener;
    internal Store(IStoreListener listener) => this.listener = listener;

    public ProductCollection products { get; } = new();

    public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);

    /// <summary>What a paid purchase does; only a test's own call makes one.</summary>
    public void CompletePurchase(string productId) {
        var product = products.WithID(productId);
        product.receipt = "receipt " + Guid.NewGuid();
        listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
    }
}
}

namespace UnityEngine.SocialPlatforms {

public interface ILocalUser {
    void Authenticate(Action<bool> callback);
}

public interface ISocialPlatform {
    ILocalUser localUser { get; }
    void ReportScore(long score, string board, Action<bool> callback);
    void ShowLeaderboardUI();
}
}

namespace UnityEngine {

public static class Social {
    public static ISocialPlatform Active { get; set; }
    public static ILocalUser localUser => Active.localUser;
    public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
}
}

namespace GooglePlayGames.BasicApi {

public struct PlayGamesClientConfiguration {
    public class Builder {
        public PlayGamesClientConfiguration Build() => new();
    }
}
}

namespace GooglePlayGames {

/// <summary>No account or server: a local player, and the best score per leaderboard kept while the program runs.</summary>
public class PlayGamesPlatform : ISocialPlatform {
    static PlayGamesPlatform instance;
    readonly SortedDictionary<string, long> best = new();

    public static void InitializeInstance(PlayGamesClientConfiguration configuration) => instance ??= new PlayGamesPlatform();

    public static PlayGamesPlatform Activate() {
        Social.Active = instance ??= new PlayGamesPlatform();
        return instance;
    }

    public ILocalUser localUser { get; } = new LocalPlayer();

    public void ReportScore(long score, string board, Action<bool> callback) {
        if (!best.TryGetValue(board, out var old) || score > old) best[board] = score;
        // The callback gets true at once with no server involved, whereas Play Games answers only
        // after its server replies.
        callback(true);
    }

    public void ShowLeaderboardUI() {
        Debug.Log("Leaderboards:");
        foreach (var (board, score) in best) Debug.Log(board + ": " + score);
    }

    class LocalPlayer : ILocalUser {
        public void Authenticate(Action<bool> callback) {
            Debug.Log("Play Games: signed in");
            callback(true);
        }
    }
}
}
