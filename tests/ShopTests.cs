/*
 * Opens the market from the menu and checks listing, buying, the not-enough-gold path and
 * equipping, reading each item card by its clone index under CONTENT. Results are checked both in
 * DataGameNinjaKnight.Instance and in the save file, so every purchase or equip is expected to be
 * written out.
 */
using CalveLin;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        static GameRun AtShop()
        {
            GameRun run = GameRun.AtMenu();
            run.Tap("tapSTART");
            run.Tap("OpenMARKET");
            return run;
        }

        /// <summary>
        /// Builds the path to a child of the k-th cloned ItemMarket card; for example, Item(2,
        /// "LABEL2") gives "CONTENT/ItemMarket(Clone)#2/LABEL2".
        /// </summary>
        static string Item(int k, string part) { return "CONTENT/ItemMarket(Clone)#" + k + "/" + part; }

        [Fact]
        public void TheShopListsEachKindWithTheWornItemEquipped()
        {
            using (GameRun run = AtShop())
            {
                // Card 1 is the worn weapon, found in MARKET by the description on its label, and
                // it carries the Equipped text and mark. Card 2 is priced 6,500.
                Assert.Equal(PlayerPerson.Instance.getWeapon().Name, DataGameNinjaKnight.Instance.MARKET.Find(i => i.Description == run.Text(Item(1, "imageBackName/LABELNAME"))).Name);
                Assert.Equal("Equipped", run.Text(Item(1, "buttonITEMSPRITE/propertyText")));
                Assert.NotNull(run.Find(Item(1, "itemEquippedOK")));
                Assert.Equal("6,500", run.Text(Item(2, "buttonITEMSPRITE/propertyText")));
                Assert.Equal("+15 ICE damage", run.Text(Item(2, "LABEL2")));
                Assert.Contains(Engine.AllActive(), g => g.name == "worldTEXT_ITEM" && g.GetComponent<UnityEngine.UI.Text>().text == "Complete World 1");

                // After addTomb(null) and the graves tab, updateMarket runs and a short wait lets
                // the grid refresh before it is read. With a null tomb, the first card has no
                // equipped mark.
                PlayerPerson.Instance.addTomb(null);
                run.Tap("getGraves");
                ExecutorSingleton.Instance.marketGRID.updateMarket();
                run.Wait(0.02f);
                Assert.Equal("Normal Tomb", run.Text(Item(1, "imageBackNameBIG/labelNAME2")));
                Assert.Null(run.Find(Item(1, "itemEquippedOK")));

                // Switching to armours turns that toggle on and the weapons toggle off, and the
                // first armour card is again the equipped one.
                run.Tap("getArmours");
                Assert.True(run.Get<UnityEngine.UI.Toggle>("getArmours").isOn);
                Assert.False(run.Get<UnityEngine.UI.Toggle>("getWeapons").isOn);
                Assert.Contains("HP", run.Text(Item(2, "LABEL1")));
                Assert.Equal("Equipped", run.Text(Item(1, "buttonITEMSPRITE/propertyText")));
            }
        }

        [Fact]
        public void BuyingTakesTheGoldAndEquipsTheItem()
        {
            using (GameRun run = AtShop())
            {
                // Worked numbers: 10000 gold minus the 6,500 price of card 2 leaves 3500, shown as
                // "3,500". The bought item becomes the worn weapon and is saved as owned with
                // price 0, and ITEMS_BOUGHT is 1.
                DataGameNinjaKnight.Instance.Score = 10000;
                run.Tap(Item(2, "buttonITEMSPRITE/onBuy"));
                Assert.Equal("Want to buy Ice Katana?", run.Text("panelSureBUY/LABEL_BUY_SURE"));
                run.Tap("onBuyItem");
                Assert.Null(run.Find("panelSureBUY"));
                Assert.Equal(3500f, DataGameNinjaKnight.Instance.Score);
                Assert.Equal("3,500", run.Text("GoldTEXTSCORE"));
                ItemSet bought = PlayerPerson.Instance.getWeapon();
                Assert.Equal("Ice Katana", bought.Description);
                DataGameNinjaKnight saved = run.SavedData;
                Assert.Equal(3500f, saved.Score);
                ItemSet inSave = saved.MARKET.Find(i => i.Name == bought.Name);
                Assert.True(inSave.STATE);
                Assert.Equal(0f, inSave.Price);
                Assert.Equal(1, saved.ITEMS_BOUGHT);
                Assert.Equal("Equipped", run.Text(Item(2, "buttonITEMSPRITE/propertyText")));
                Assert.Equal("Equip", run.Text(Item(1, "buttonITEMSPRITE/propertyText")));
            }
        }

        [Fact]
        public void TooLittleGoldOpensTheCoinPacksInstead()
        {
            using (GameRun run = AtShop())
            {
                // With the starting score of 0, the buy tap skips the confirmation and opens
                // panelPurchase, and both gold and ownership stay unchanged.
                run.Tap(Item(2, "buttonITEMSPRITE/onBuy"));
                Assert.Null(run.Find("panelSureBUY"));
                Assert.NotNull(run.Find("panelPurchase"));
                Assert.Equal(0f, DataGameNinjaKnight.Instance.Score);
                Assert.False(DataGameNinjaKnight.Instance.MARKET.Find(i => i.Description == "Ice Katana").STATE);
            }
        }

        [Fact]
        public void EquippingAnOwnedItemMovesTheMarkAndTheSaveFollows()
        {
            using (GameRun run = AtShop())
            {
                // The starter weapon is remembered, card 2 is bought, and then card 1's button
                // equips the owned starter instead of buying it, so the mark moves back to card 1.
                // The save is checked only after closePanelMarket, where ITEMS holds the starter
                // with Type 7.
                ItemSet starter = PlayerPerson.Instance.getWeapon();
                DataGameNinjaKnight.Instance.Score = 10000;
                run.Tap(Item(2, "buttonITEMSPRITE/onBuy"));
                run.Tap("onBuyItem");
                run.Tap(Item(1, "buttonITEMSPRITE/onBuy"));
                Assert.Equal("Equipped", run.Text(Item(1, "buttonITEMSPRITE/propertyText")));
                Assert.NotNull(run.Find(Item(1, "itemEquippedOK")));
                Assert.Equal("Equip", run.Text(Item(2, "buttonITEMSPRITE/propertyText")));
                Assert.Null(run.Find(Item(2, "itemEquippedOK")));
                Assert.Equal(starter.Name, PlayerPerson.Instance.getWeapon().Name);
                run.Tap("closePanelMarket");
                Assert.Contains(run.SavedData.ITEMS, i => i.Name == starter.Name && i.Type == 7);
            }
        }
    }
}
