// Stand-in for Unity IAP (UnityEngine.Purchasing, .Extension): the store through which the game
// sells its currency packs. It is a BILLING STAND-IN and answers UNPAID: initialization succeeds
// with the configured products (no prices are known), but every purchase the game starts fails
// with PaymentDeclined. No platform, setting, date or class lets a purchase pass. Only a test's
// own call, StandInStore.Current.DeliverNext() (stand-in only), makes the next purchase arrive,
// with a receipt that says it is the stand-in's and carries no valid signature.
// Receipt validation (UnityEngine.Purchasing.Security) is in UI.cs: its Obfuscator refuses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule { }
	public interface IStoreExtension { }
	public interface IStoreConfiguration { }
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum AndroidStore { GooglePlay, CloudMoolah, SamsungApps }
	public enum FakeStoreUIMode { StandardUser }
	public enum SamsungAppsMode { AlwaysSucceed }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { ExistingPurchasePending, ProductUnavailable, PaymentDeclined }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum LoginResultState { LoginSucceed }
	public enum FastRegisterError { }

	public interface IMicrosoftConfiguration : IStoreConfiguration { bool useMockBillingSystem { get; set; } }
	public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey( string key ); }
	public interface IAmazonConfiguration : IStoreConfiguration { void WriteSandboxJSON( HashSet<ProductDefinition> products ); }
	public interface ISamsungAppsConfiguration : IStoreConfiguration { void SetMode( SamsungAppsMode mode ); }

	public interface IStoreListener
	{
		void OnInitialized( IStoreController controller, IExtensionProvider extensions );
		void OnInitializeFailed( InitializationFailureReason error );
		PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs e );
		void OnPurchaseFailed( Product i, PurchaseFailureReason p );
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase( Product product, string payload );
		void InitiatePurchase( Product product );
		void ConfirmPendingPurchase( Product product );
	}

	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions( Action<bool> callback );
		void RegisterPurchaseDeferredListener( Action<Product> callback );
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		internal ProductDefinition( string id ){ this.id = id; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; } = "";
		public string localizedTitle { get; internal set; } = "";
		public string localizedDescription { get; internal set; } = "";
		public string isoCurrencyCode { get; internal set; } = "";
		public decimal localizedPrice { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; } = new ProductMetadata();
		public bool availableToPurchase { get; internal set; }
		public string transactionID { get; internal set; }
		public string receipt { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty( receipt ); } }
	}

	public class ProductCollection
	{
		public Product[] all { get; internal set; } = new Product[ 0 ];
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		internal PurchaseEventArgs( Product product ){ purchasedProduct = product; }
	}

	/// <summary>A product's ids per store: { id, store, store, ... }.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly Dictionary<string, string> _ids = new Dictionary<string, string>();
		public void Add( string id, params string[] stores ){ foreach( string store in stores ) _ids[ store ] = id; }
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator(){ return _ids.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator(){ return GetEnumerator(); }
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		private static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance(){ return _instance; }
		public FakeStoreUIMode useFakeStoreUIMode { get; set; }
		public AndroidStore androidStore { get { return AndroidStore.GooglePlay; } }
	}

	public class ConfigurationBuilder
	{
		/// <summary>The stores' settings: kept, and read by nothing, as no store is reached.</summary>
		private sealed class Settings : IMicrosoftConfiguration, IGooglePlayConfiguration, IAmazonConfiguration, ISamsungAppsConfiguration
		{
			public bool useMockBillingSystem { get; set; }
			public string publicKey;
			public SamsungAppsMode samsungMode;
			public void SetPublicKey( string key ){ publicKey = key; }
			public void WriteSandboxJSON( HashSet<ProductDefinition> products ){ }
			public void SetMode( SamsungAppsMode mode ){ samsungMode = mode; }
		}

		private readonly Settings _settings = new Settings();
		public HashSet<ProductDefinition> products { get; } = new HashSet<ProductDefinition>();

		public static ConfigurationBuilder Instance( IPurchasingModule first, params IPurchasingModule[] rest ){ return new ConfigurationBuilder(); }
		public T Configure<T>() where T : IStoreConfiguration { return (T)(object)_settings; }
		public ConfigurationBuilder AddProduct( string id, ProductType type, IDs storeIDs )
		{
			products.Add( new ProductDefinition( id ) );
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Sets up the stand-in store with the configured products and tells the listener.</summary>
		public static void Initialize( IStoreListener listener, ConfigurationBuilder builder )
		{
			StandInStore store = new StandInStore( listener, builder.products );
			if( store.products.all.Length == 0 ){
				listener.OnInitializeFailed( InitializationFailureReason.NoProductsAvailable );
				return;
			}
			listener.OnInitialized( store, store );
		}
	}

	/// <summary>
	/// The stand-in store behind IStoreController and its extensions. It takes no payment: a
	/// purchase fails with PaymentDeclined, unless a test has called DeliverNext (STAND-IN ONLY),
	/// which makes the next purchase arrive as the store would deliver a paid one. A delivered
	/// purchase keeps its receipt until it is confirmed.
	/// </summary>
	public sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		/// <summary>STAND-IN ONLY. The store that the last initialization set up.</summary>
		public static StandInStore Current { get; private set; }

		private readonly IStoreListener _listener;
		private int _deliveries = 0;

		public ProductCollection products { get; } = new ProductCollection();

		internal StandInStore( IStoreListener listener, IEnumerable<ProductDefinition> definitions )
		{
			_listener = listener;
			products.all = definitions.Select( d => new Product { definition = d, availableToPurchase = true,
				metadata = new ProductMetadata { localizedTitle = d.id } } ).ToArray();
			Current = this;
		}

		/// <summary>
		/// STAND-IN ONLY: whether a store of this process delivered this transaction of this product,
		/// as a game server asks the store about a receipt.
		/// </summary>
		public static bool Delivered( string transactionId, string productId )
		{
			string product;
			lock( _delivered ) return transactionId != null && _delivered.TryGetValue( transactionId, out product ) && product == productId;
		}

		private static readonly Dictionary<string, string> _delivered = new Dictionary<string, string>();

		/// <summary>
		/// STAND-IN ONLY, for tests: the next purchase the game starts is delivered (once).
		/// </summary>
		public void DeliverNext()
		{
			_deliveries++;
		}

		public void InitiatePurchase( Product product ){ InitiatePurchase( product, "" ); }

		public void InitiatePurchase( Product product, string payload )
		{
			if( product == null || Array.IndexOf( products.all, product ) < 0 ){
				_listener.OnPurchaseFailed( product, PurchaseFailureReason.ProductUnavailable );
				return;
			}
			if( product.hasReceipt ){
				_listener.OnPurchaseFailed( product, PurchaseFailureReason.ExistingPurchasePending );
				return;
			}
			if( _deliveries == 0 ){
				Debug.Log( "StandInStore: no payment is taken in this build; " + product.definition.id + " is declined" );
				_listener.OnPurchaseFailed( product, PurchaseFailureReason.PaymentDeclined );
				return;
			}
			_deliveries--;
			product.transactionID = "STANDIN." + Guid.NewGuid().ToString( "N" );
			lock( _delivered ) _delivered[ product.transactionID ] = product.definition.id;
			product.receipt = Receipt( product, payload );
			if( _listener.ProcessPurchase( new PurchaseEventArgs( product ) ) == PurchaseProcessingResult.Complete ){
				ConfirmPendingPurchase( product );
			}
		}

		public void ConfirmPendingPurchase( Product product )
		{
			product.receipt = null;
		}

		public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

		/// <summary>Nothing was paid, so nothing is restored.</summary>
		public void RestoreTransactions( Action<bool> callback ){ callback( true ); }

		public void RegisterPurchaseDeferredListener( Action<Product> callback ){ }

		/// <summary>
		/// A receipt in Unity IAP's shape, marked as the stand-in's: on Google Play the payload
		/// nests the purchase JSON and a signature (not a valid one); elsewhere it is base64 text.
		/// </summary>
		private string Receipt( Product product, string payload )
		{
			bool google = Application.platform == RuntimePlatform.Android;
			string json = JsonUtility.ToJson( new GooglePurchase { orderId = product.transactionID, productId = product.definition.id,
				developerPayload = payload, purchaseToken = "standin-unpaid" } );
			string body = google
				? JsonUtility.ToJson( new GooglePayload { json = json, signature = "STANDIN-UNSIGNED" } )
				: Convert.ToBase64String( Encoding.UTF8.GetBytes( "STANDIN-UNPAID " + json ) );
			return JsonUtility.ToJson( new UnifiedReceipt { Store = google ? "GooglePlay" : "AppleAppStore", TransactionID = product.transactionID, Payload = body } );
		}

		[Serializable] private class GooglePurchase { public string orderId; public string productId; public string developerPayload; public string purchaseToken; }
		[Serializable] private class GooglePayload { public string json; public string signature; }
		[Serializable] private class UnifiedReceipt { public string Store; public string TransactionID; public string Payload; }
	}
}
