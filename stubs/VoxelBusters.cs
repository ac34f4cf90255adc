// Stand-ins for VoxelBusters' native plugins: dialogs (printed, and answered with their one
// button), Google Play sign-in (a sign-in service: it signs in) and billing (a store: it answers
// unpaid unless a test's own call sets it to answer paid).
using System;
using System.Collections;
using System.Linq;
using UnityEngine.SocialPlatforms;
using VoxelBusters.NativePlugins;

public static class NPBinding
{
    public static UI UI { get; } = new UI();

    public static GameServices GameServices { get; } = new GameServices();

    public static Billing Billing { get; } = new Billing();
}

namespace UnityEngine.SocialPlatforms
{
    public class Achievement
    {
        public string identifier;

        public override string ToString() => identifier;
    }
}

namespace VoxelBusters.NativePlugins
{
    public class UI
    {
        public delegate void AlertDialogCompletion(string _buttonPressed);

        public void ShowAlertDialogWithSingleButton(string title, string message, string button, AlertDialogCompletion onCompletion)
        {
            Console.WriteLine($"[dialog] {title}: {message} [{button}]");
            onCompletion(button);
        }
    }

    public class LocalUser
    {
        public bool IsAuthenticated { get; private set; }

        public void Authenticate(Action<bool> onCompletion)
        {
            IsAuthenticated = true;
            onCompletion(true);
        }

        public override string ToString() => "[LocalUser signed in: " + IsAuthenticated + "]";
    }

    public class GameServices
    {
        public LocalUser LocalUser { get; } = new LocalUser();

        // None unless a caller gives some.
        public Achievement[] achievements = new Achievement[0];

        public void LoadAchievements(Action<Achievement[]> onCompletion) => onCompletion(achievements);
    }

    public class BillingProduct
    {
        public string ProductIdentifier;
    }

    public class BillingSettings
    {
        public BillingProduct[] Products = new BillingProduct[0];
    }

    public static class NPSettings
    {
        public static BillingSettings Billing { get; } = new BillingSettings();
    }

    public enum eBillingTransactionState
    {
        PURCHASED,
        FAILED,
        RESTORED,
    }

    public class BillingTransaction
    {
        public string ProductIdentifier, Error;
        public eBillingTransactionState TransactionState;
    }

    public class Billing
    {
        BillingProduct[] requested = new BillingProduct[0];

        // Only a test's own call sets this.
        public bool answersPaid;

        public static event Action<IList, string> BillingProductsRequestFinishedEvent;
        public static event Action<IList> TransactionFinishedEvent;

        public void RequestForBillingProducts(BillingProduct[] products)
        {
            requested = products;
            BillingProductsRequestFinishedEvent?.Invoke(products, null);
        }

        // One transaction for the product; a product that was not requested is an error.
        public void BuyProduct(string productIdentifier)
        {
            var transaction = new BillingTransaction
            {
                ProductIdentifier = productIdentifier,
                TransactionState = answersPaid ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED,
            };
            if (!requested.Any(product => product.ProductIdentifier == productIdentifier))
                transaction.Error = "Unknown product " + productIdentifier;
            TransactionFinishedEvent?.Invoke(new[] { transaction });
        }
    }
}
