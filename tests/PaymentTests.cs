/*
 * Checks the payment object that GameData holds when run in the editor. Products come from the ids
 * offered through OuyaSDK, and each purchase answers through an event, which reports paid only for
 * an id marked as bought.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PaymentTests : MenuTestBase
    {
        [Fact]
        public void TheStoreListsItsOffersAndAnswersAPurchaseUnpaidUnlessATestMarksItBought()
        {
            Boot();
            Assert.IsType<EditorPayment>(GameData.Current.Payment);
            // Offers ids 1 and 3, which GetProducts reports as ints in the order given.
            OuyaSDK.Offer("1", "3");
            var answers = new List<string>();
            PaymentBase payment = GameData.Current.Payment;
            payment.GetProductsSuccessful += () => answers.Add("products");
            payment.PaymentFailed += () => answers.Add("failed");
            payment.PaymentSuccessful += () => answers.Add("paid");

            payment.GetProducts();
            Assert.Equal(new List<int> { 1, 3 }, payment.ProductIds);
            payment.PurchaseItem(1);
            payment.PurchaseGame();
            // Id 1 and the game purchase fail, and id 3 succeeds once marked, so the answers
            // arrive in call order; the game's purchased entry is left as an empty string.
            OuyaSDK.MarkBoughtForTest("3");
            payment.PurchaseItem(3);
            Assert.Equal(new[] { "products", "failed", "failed", "paid" }, answers);
            Assert.Equal(string.Empty, OuyaSDK.getGameData("KEY__GAME_IS_PURCHASED"));
        }
    }
}
