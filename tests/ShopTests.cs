/*
 * Tests the furniture shops and the office upgrade by building each window with Scene.Window from
 * the children its code looks up, then calling its button handlers. Buying charges at once, but
 * the piece arrives only when the animation event fires. A piece already owned, or one beaten by a
 * better owned piece, leaves the list. Upgrading moves the company to the next office scene, with
 * bonus furniture only on the first move.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	static UIFurniture2 Shop()
	{
		// The window builds one row per piece from this template, and row i stands for
		// FurnitureList[i], as the purchase checks below confirm.
		GameObject row = new GameObject("FurnitureNode", typeof(Button));	// the row prefab
		Scene.Add(row.transform, "Item/Selected", "Item/Image:Image", "TextBG/Selected", "TextBG/Text:Text", "Lock");
		return Scene.Window<UIFurniture2>("Furniture Shop", null, f =>
		{
			f.furniturenode = row.transform;
			f.furnitureparent = f.transform.Find("Panel/List");
			f.furnituredetail = f.transform.Find("Panel/Detail");
			f.notif = f.transform.Find("Panel/Notif");
			f.buybutton = f.transform.Find("Panel/Buy");
			f.buyanim = f.transform.Find("BuyAnimation");
			// The animation is hidden before Awake, so it becomes active only when a purchase
			// starts, which is what the tests check.
			f.buyanim.gameObject.SetActive(false);
		}, "Panel/List", "Panel/Detail/Name:Text", "Panel/Detail/ImageDetail/Image:Image", "Panel/Detail/ImageDetail/Lock:Image",
			"Panel/Detail/Desc/Desc:Text", "Panel/Detail/Effect:Text", "Panel/Notif/Icon", "Panel/Notif/Box/Text:Text", "Panel/Buy/Text:Text",
			"BuyAnimation:UIBuyAnimation");
	}

	/// <summary>
	/// Whether row i is still on offer.
	/// </summary>
	static bool Shown(UIFurniture2 shop, int i) => shop.furnitureparent.GetChild(i).gameObject.activeSelf;

	// The paged shop: twelve slots, each with its highlight, price, picture and lock.
	static UIFurniture PagedShop()
	{
		// Four specs per slot, e.g. slot 0 gives "Panel/List/0:Image",
		// "Panel/List/0/Content/Text:Text", "Panel/List/0/Content/ImageBG/Image:Image" and
		// "Panel/List/0/Lock:Image", 48 in all.
		string[] slots = Enumerable.Range(0, 12).SelectMany(i => new[] { "Panel/List/" + i + ":Image", "Panel/List/" + i + "/Content/Text:Text",
			"Panel/List/" + i + "/Content/ImageBG/Image:Image", "Panel/List/" + i + "/Lock:Image" }).ToArray();
		return Scene.Window<UIFurniture>("Furniture Shop", null, f =>
		{
			f.Itemlist = f.transform.Find("Panel/List");
			f.Detail = f.transform.Find("Panel/Detail");
			f.Notif = f.transform.Find("Panel/Notif");
			f.BuyButton = f.transform.Find("Panel/Buy");
			f.pagetransform = f.transform.Find("Panel/Page");
			f.leftArrow = f.transform.Find("Panel/Left");
			f.rightArrow = f.transform.Find("Panel/Right");
			f.buyanim = f.transform.Find("BuyAnimation");
		}, slots.Concat(new[] { "Panel/Detail/Name:Text", "Panel/Detail/ImageDetail/BG/Image:Image", "Panel/Detail/ImageDetail/Lock:Image",
			"Panel/Detail/Price/Box/Text:Text", "Panel/Detail/Description:Text", "Panel/Detail/Effect:Text", "Panel/Notif/Icon", "Panel/Notif/Box/Text:Text",
			"Panel/Buy", "Panel/Page:Text", "Panel/Left", "Panel/Right", "BuyAnimation" }).ToArray());
	}

	static UIUpgradeOffice Upgrade()
	{
		string stats = "Panel/Properties/OfficeDetail/StatDetail/";
		// The query adds the six stat labels, Employee, Rent and Cost, under both Current and
		// Next; the animation starts hidden, so its activation shows that an upgrade began.
		return Scene.Window<UIUpgradeOffice>("UpgradeConfirm", null, u => { u.upgradeanimation = u.transform.Find("UpgradeAnimation"); u.upgradeanimation.gameObject.SetActive(false); },
			new[] { "Panel/Image:Image", "Panel/OfficeName:Text", "Panel/OfficeDesc:Text", "PanelMax", "UpgradeAnimation" }
			.Concat(from s in new[] { "Current/", "Next/" } from t in new[] { "Employee", "Rent", "Cost" } select stats + s + t + ":Text").ToArray());
	}

	[Fact]
	public void Buyfurniture_takes_the_price_and_the_furniture_arrives_at_the_end_of_the_animation()
	{
		Company c = Scene.NewGame().CompanyProperties;
		double cash = c.Cash;
		UIFurniture2 shop = Shop();
		// Clicking row 3 selects list[3] for buyfurniture.
		shop.furnitureparent.GetChild(3).GetComponent<Button>().onClick.Invoke();
		shop.buyfurniture();
		Assert.Equal(cash - DataStore.Instance.FurnitureList[3].FurniturePrice, c.Cash);
		Assert.Empty(c.FurnitureList);

		shop.buyanim.SendMessage("moveend");	// the animation event
		Assert.Equal(3, Assert.Single(c.FurnitureList).furnitureindex);
		Assert.Equal(1, c.StatsBoost["tech"]);	// the desk's "Tech +1"
		// Once bought, the desk's row hides, while the better desk in row 10 stays.
		Assert.False(Shown(shop, 3));
		Assert.True(Shown(shop, 10));	// the better desk stays on offer
		Assert.False(shop.gameObject.activeSelf);
		Assert.False(GameManager.Instance.IsPaused);
	}

	[Fact]
	public void A_better_piece_hides_a_worse_one_DeleteFurniture_removes_it_and_too_little_cash_buys_nothing()
	{
		Company c = Scene.NewGame().CompanyProperties;
		List<Furniture> list = DataStore.Instance.FurnitureList;
		GameManager.Instance.AddFurniture(list[10]);
		UIFurniture2 shop = Shop();
		// Owning list[10] counts list[3] as worse, so both rows are hidden while row 9 stays.
		Assert.True(GameManager.Instance.alreadyhavebetterquality(list[3]));
		Assert.False(Shown(shop, 3) || Shown(shop, 10));
		Assert.True(Shown(shop, 9));

		GameManager.Instance.DeleteFurniture(list[10]);
		Assert.Empty(c.FurnitureList);
		Assert.Equal(0, c.StatsBoost["tech"]);
		// The rows are rebuilt only when the window is enabled again.
		shop.gameObject.SetActive(false);
		shop.gameObject.SetActive(true);
		Assert.True(Shown(shop, 3) && Shown(shop, 10));

		// a piece placed in the office as a sprite leaves it when deleted
		GameObject plant = new GameObject("Plant", typeof(SpriteRenderer));
		Scene.Add(plant.transform, "Smoke:Animator,FurnitureAnimation");
		// The plant is the only Bunga position, so adding list[0] places its sprite there once the
		// smoke's event fires.
		Object.FindObjectOfType<FurnitureManager>().furnitureposition = new[] { new furnitureposition { type = furnituretype.Bunga, pos = new[] { plant.transform } } };
		GameManager.Instance.AddFurniture(list[0]);
		plant.transform.Find("Smoke").SendMessage("changefurniture");	// the animation event
		Assert.Equal(list[0]._spriteimage, plant.GetComponent<SpriteRenderer>().sprite);
		GameManager.Instance.DeleteFurniture(list[0]);
		Assert.Null(plant.GetComponent<SpriteRenderer>().sprite);
		Assert.Empty(c.FurnitureList);

		// Adds the difference so cash ends at exactly 100. For example, cash of 2500 gets -2400.
		GameManager.Instance.Addcash(100 - c.Cash);
		shop.furnitureparent.GetChild(4).GetComponent<Button>().onClick.Invoke();
		shop.buyfurniture();
		Assert.Equal(100, c.Cash);
		Assert.False(shop.buyanim.gameObject.activeSelf);
	}

	[Fact]
	public void The_paged_shop_shows_the_piece_it_bought_after_paging_to_a_shorter_page()
	{
		Company c = Scene.NewGame().CompanyProperties;
		List<Furniture> list = DataStore.Instance.FurnitureList;
		list.AddRange(Enumerable.Range(0, 3).Select(i => new Furniture { FurnitureName = "Stool " + i }));	// a second page of two
		UIFurniture shop = PagedShop();
		// Slot 1 is selected on the first page before paging to the shorter second one; the bought
		// piece and the detail still come from list[1].
		shop.setdetail(1);
		shop.changePage(1);
		shop.buyfurniture();
		shop.executebuy();	// the end of the animation
		Assert.Equal(1, Assert.Single(c.FurnitureList).furnitureindex);
		Assert.Equal(list[1].FurnitureName, shop.Detail.Find("Name").GetComponent<Text>().text);
		Assert.Equal("You Already Bought This Furniture", shop.Notif.GetChild(1).GetChild(0).GetComponent<Text>().text);
	}

	[Fact]
	public void UpgradeOffice_then_executeupgrade_moves_the_company_to_the_next_office_with_its_bonus_furniture()
	{
		Company c = Scene.NewGame().CompanyProperties;
		GameManager.Instance.Addcash(30000);
		double cash = c.Cash;
		UIUpgradeOffice up = Upgrade();
		// With 30000 added, the cost is covered, so the animation starts.
		up.UpgradeOffice();
		Assert.True(up.upgradeanimation.gameObject.activeSelf);
		up.executeupgrade();
		Host.Advance(GameProperties.Instance.fadedelay + 0.1f);

		Assert.Equal("2ndOffice", SceneManager.GetActiveScene().name);
		Assert.Equal(GameManager.gamestate.play, GameManager.Instance.state);
		Assert.Equal(1, c.companyID);
		Assert.Equal(cash - DataStore.Instance.office[1].officecost, c.Cash);
		// The first upgrade brings pieces 3, 6 and 9 as a bonus.
		Assert.Equal(new[] { 3, 6, 9 }, c.FurnitureList.Select(f => f.furnitureindex));
	}

	[Fact]
	public void No_upgrade_without_the_cost_nor_past_the_top_office_and_no_bonus_after_the_first()
	{
		Company c = Scene.NewGame().CompanyProperties;
		UIUpgradeOffice up = Upgrade();
		up.UpgradeOffice();
		Assert.False(up.upgradeanimation.gameObject.activeSelf);

		c.companyID = 1;
		GameManager.Instance.Addcash(1e6);
		// Re-enabling the window makes it read the new company ID and cash.
		up.gameObject.SetActive(false);
		up.gameObject.SetActive(true);
		up.UpgradeOffice();
		up.executeupgrade();
		Host.Advance(GameProperties.Instance.fadedelay + 0.1f);
		Assert.Equal("3rdOffice", SceneManager.GetActiveScene().name);
		Assert.Equal(2, c.companyID);
		Assert.Empty(c.FurnitureList);

		// Company ID 3 is past the last office, so a new window shows PanelMax and UpgradeOffice
		// starts nothing.
		c.companyID = 3;
		up = Upgrade();
		Assert.True(up.transform.Find("PanelMax").gameObject.activeSelf);
		up.UpgradeOffice();
		Assert.False(up.upgradeanimation.gameObject.activeSelf);
	}
}
