/*
 * Checks that the store screen follows what the store SDK reports as offered. Offered items stay
 * enabled, and the rest are disabled and covered by their transparent panel. Pad input moves the
 * selection over disabled items and asks for a purchase. With nothing offered, every item is
 * disabled and the selection falls to the Back button.
 */
using Example;
using InControl;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoreTests : MenuTestBase
    {
        [Fact]
        public void ItemsTheStoreDoesNotOfferAreDisabledAndAPurchaseIsAnsweredUnpaid()
        {
            MenuScene.Start(null, "Pad");
            // Only items 0 and 2 are offered, so buttons 1 and 3 must come up disabled.
            OuyaSDK.Offer("0", "2");
            Host.Advance(MenuScene.PreloadWait + 0.2f);
            Click("StoreButton");
            var store = LevelLoader.Current.Store.GetComponent<StoreEventHandler>();
            Assert.True(store.StoreItemButtons[0].GetComponent<UIButton>().isEnabled);
            Assert.False(store.StoreItemButtons[1].GetComponent<UIButton>().isEnabled);
            Assert.True(store.StoreItemButtons[1].TransparentPanel.activeSelf);
            Assert.True(store.StoreItemButtons[2].GetComponent<UIButton>().isEnabled);
            Assert.False(store.StoreItemButtons[3].GetComponent<UIButton>().isEnabled);
            // The first enabled item takes the selection when the store opens.
            Assert.Same(store.StoreItemButtons[0].gameObject, UICamera.selectedObject);

            Host.Advance(0.3f);
            // Right on the pad skips the disabled item 1 and lands on item 2.
            Pad(InputControlType.DPadRight);
            Assert.Same(store.StoreItemButtons[2].gameObject, UICamera.selectedObject);
            Host.Advance(0.3f);
            // The purchase is requested and logged as not paid. The transparent layer does not
            // stay up, and item 2 keeps the selection.
            Pad(InputControlType.Action1);
            Assert.Contains("OUYA purchase asked: 2 (not paid)", Log);
            Assert.False(store.TransparentLayer.activeSelf);
            Assert.Same(store.StoreItemButtons[2].gameObject, UICamera.selectedObject);
        }

        [Fact]
        public void WithNothingOfferedEveryItemIsDisabledAndBackIsSelected()
        {
            Boot();
            Click("StoreButton");
            var store = LevelLoader.Current.Store.GetComponent<StoreEventHandler>();
            // No products were offered after a plain Boot, so every button is disabled.
            foreach (WW_StoreItemButton item in store.StoreItemButtons) Assert.False(item.GetComponent<UIButton>().isEnabled);
            Assert.Equal("BackButton", Selected);
            Click("BackButton");
            Assert.Equal("Menu", LevelLoader.Current.ActiveScene.name);
        }
    }
}
