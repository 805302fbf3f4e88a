using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The shop's checkout: cart lines, delivery rows, the final row with Buy, and the item page.
/// </summary>
public static class CheckoutScreen
{
    public static int Run(string[] args)
    {
        Program.Boot(args.Contains("--esports") ? GameMode.DLC_ESPORTS : GameMode.CAREER);
        if (args.Contains("--arena"))
        {
            SceneManager.LoadScene("Arena");
        }
        string[] values = args.Where(a => !a.StartsWith("--")).ToArray();
        string unknown = values.Skip(1).FirstOrDefault(id => id.GetPart() == null);
        if (values.Length == 0 || unknown != null)
        {
            Console.WriteLine("Usage: checkout CASH PART_ID... [--esports] [--arena]" + (unknown != null ? "; unknown part " + unknown : ""));
            return 2;
        }
        new CareerStatus("Bench & Co", int.Parse(values[0]), new DateTime(2026, 1, 5));
        Shop shop = Build();
        foreach (string id in values.Skip(1).Distinct())
        {
            shop.AddItem(new ShopEntry(id.GetPart()));
        }
        Program.Frames();
        Print(shop, "the cart filled");
        Program.Click(Lines(shop).FirstOrDefault()?.m_add);
        Print(shop, "+ on the first line");
        Program.Click(Lines(shop).LastOrDefault()?.m_delete);
        Print(shop, "- on the last line");
        Program.Click(shop.m_deliveryRow.m_delivery[1].GetComponent<Button>());
        Print(shop, "the second delivery row");
        Program.Click(Lines(shop).FirstOrDefault()?.GetComponent<Button>());
        Print(shop, "the first line");
        Program.Click(shop.m_finalRow.m_buyButton);
        Print(shop, "Buy");
        BaseShopItem card = BuildCard(Program.Child(null, "Card").transform, "SavedComputer");
        card.Init(new ComputerSave { caseID = "case_tower", m_name = "Office PC" });
        Console.WriteLine("saved computer card: " + Card(card));
        return 0;
    }

    public static Shop Build()
    {
        CheckoutRow row = Program.Add<CheckoutRow>(Program.Root("Prefabs").transform, "CheckoutRow");
        row.m_category = Program.Add<Text>(row.transform, "Category");
        row.m_name = Program.Add<Text>(row.transform, "Name");
        row.m_image = Program.Add<Image>(row.transform, "Image");
        row.m_price = Program.Add<Text>(row.transform, "Price");
        row.m_quantity = Program.Add<Text>(row.transform, "Quantity");
        row.m_total = Program.Add<Text>(row.transform, "Total");
        row.m_add = Program.Button(row.transform, "Add", row.OnAdd);
        row.m_delete = Program.Button(row.transform, "Delete", row.OnDelete);
        Program.Button(row.transform, "Remove", row.OnRemove);
        row.gameObject.AddComponent<Button>().onClick.AddListener(row.OnShowItem);

        GameObject scene = Program.Root("ShopScene");
        if (GameController.IsEsportsDLC())
        {
            Program.Add<EsportsStoryDLC>(scene.transform, "EsportsStoryDLC");
        }
        Shop shop = Program.Add<Shop>(scene.transform, "Shop");
        shop.m_checkoutRowPrefab = row;
        shop.m_checkoutContainer = Program.Child(shop.transform, "Checkout").transform;
        shop.m_deliveryRow = Program.Add<CheckoutDeliveryRow>(shop.transform, "Delivery");
        shop.m_deliveryRow.m_delivery = Enumerable.Range(1, 3).Select(i =>
        {
            DeliveryOptionRow option = Program.Add<DeliveryOptionRow>(shop.m_deliveryRow.transform, "Option" + i);
            option.m_name = Program.Add<Text>(option.transform, "Name");
            option.m_cost = Program.Add<Text>(option.transform, "Cost");
            option.m_selection = Program.Child(option.transform, "Selection");
            option.gameObject.AddComponent<Button>().onClick.AddListener(option.OnClick);
            return option;
        }).ToArray();
        shop.m_finalRow = Program.Add<CheckoutFinalRow>(shop.transform, "Final");
        shop.m_finalRow.m_total = Program.Add<Text>(shop.m_finalRow.transform, "Total");
        shop.m_finalRow.m_cash = Program.Add<Text>(shop.m_finalRow.transform, "Cash");
        shop.m_finalRow.m_buyButton = Program.Button(shop.m_finalRow.transform, "Buy", shop.m_finalRow.OnBuy);
        shop.m_itemPage = BuildCard(shop.transform, "ItemPage");
        shop.m_itemPage.gameObject.SetActive(false);
        scene.SetActive(true);
        Program.Frames();
        return shop;
    }

    public static BaseShopItem BuildCard(Transform parent, string name)
    {
        BaseShopItem card = Program.Add<BaseShopItem>(parent, name);
        card.m_name = Program.Add<Text>(card.transform, "Name");
        card.m_productImage = Program.Add<Image>(card.transform, "Image");
        card.m_desc = Program.Add<Text>(card.transform, "Desc");
        card.m_longDesc = Program.Add<Text>(card.transform, "LongDesc");
        return card;
    }

    public static CheckoutRow[] Lines(Shop shop)
    {
        return shop.m_checkoutContainer.GetComponentsInChildren<CheckoutRow>();
    }

    public static string Card(BaseShopItem card)
    {
        return card.m_name.text + " | " + card.m_desc.text + " | " + card.m_longDesc.text + " | icon " + card.m_productImage.sprite?.name;
    }

    public static void Print(Shop shop, string step)
    {
        Console.WriteLine("== after " + step);
        foreach (CheckoutRow line in Lines(shop))
        {
            Console.WriteLine("line: " + line.m_category.text + " | " + line.m_name.text + " | " + line.m_price.text + " x " + line.m_quantity.text
                + " = " + line.m_total.text + (line.m_add.gameObject.activeSelf ? " [+][-]" : ""));
        }
        Console.WriteLine("delivery: " + string.Join(" / ", shop.m_deliveryRow.m_delivery.Select(d => !d.gameObject.activeSelf ? "(hidden)"
            : d.m_name.text + (d.m_selection.activeSelf ? " [selected, " + d.m_cost.text + "]" : ""))));
        CheckoutFinalRow final = shop.m_finalRow;
        Console.WriteLine("total " + final.m_total.text + ", cash " + final.m_cash.text + ", Buy " + (final.m_buyButton.interactable ? "enabled" : "disabled"));
        Console.WriteLine("item page: " + (shop.m_itemPage.gameObject.activeSelf ? Card(shop.m_itemPage) : "hidden"));
        Console.WriteLine("career: cash " + CareerStatus.Get().m_cash.ToCash() + ", inventory " + string.Join(", ", CareerStatus.Get().m_inventory.Select(p => p.m_id)));
    }
}
